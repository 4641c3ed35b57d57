/*
 * Reads six bitmaps by name from the assembly's embedded resources through one ResourceManager.
 * Every property access fetches the image again, and a missing name gives null through the cast.
 */
using System.Drawing;
using System.Resources;

namespace PWwrapper.FunctionCalls.Properties
{
    internal class Resources
    {
        static readonly ResourceManager resourceMan = new ResourceManager("PWwrapper.FunctionCalls.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap Success => (Bitmap)resourceMan.GetObject("Success");
        internal static Bitmap doccode => (Bitmap)resourceMan.GetObject("doccode");
        internal static Bitmap folder_add => (Bitmap)resourceMan.GetObject("folder_add");
        internal static Bitmap folder_delete => (Bitmap)resourceMan.GetObject("folder_delete");
        internal static Bitmap login_16 => (Bitmap)resourceMan.GetObject("login_16");
        internal static Bitmap projecttype_ProjectWise_16 => (Bitmap)resourceMan.GetObject("projecttype_ProjectWise_16");
    }
}

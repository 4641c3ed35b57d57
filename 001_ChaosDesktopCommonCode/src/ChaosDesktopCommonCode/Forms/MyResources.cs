using System.Drawing;
using System.Resources;

namespace ChaosDesktopCommonCode.Forms
{
    /// <summary>
    /// Images and the line break of the metadata exchange form, read from MyResources.resx.
    /// </summary>
    internal static class MyResources
    {
        private static readonly ResourceManager resourceMan = new ResourceManager("ChaosDesktopCommonCode.Forms.MyResources", typeof(MyResources).Assembly);

        internal static Bitmap lock16 => (Bitmap)resourceMan.GetObject("lock16");
        internal static Bitmap eigenschaft2_15 => (Bitmap)resourceMan.GetObject("eigenschaft2_15");
        internal static Bitmap spell => (Bitmap)resourceMan.GetObject("spell");
        internal static string cr => resourceMan.GetString("cr");
    }
}

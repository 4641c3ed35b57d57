/*
 * Lazily creates one cached ResourceManager for this assembly's Resources set; login_16x16 fetches
 * that key on each access and casts it to a Bitmap.
 */
namespace Bratenix.Common.Classes.Properties
{
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get { return resourceMan ?? (resourceMan = new System.Resources.ResourceManager("Bratenix.Common.Classes.Properties.Resources", typeof(Resources).Assembly)); }
        }

        internal static System.Drawing.Bitmap login_16x16
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("login_16x16"); }
        }
    }
}

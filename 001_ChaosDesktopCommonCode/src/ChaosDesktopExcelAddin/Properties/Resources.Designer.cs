namespace ChaosDesktopExcelAddin.Properties
{
    /// <summary>
    /// Strings and images of the Excel add-in, read from Resources.resx.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("ChaosDesktopExcelAddin.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string cdprojectShortcutsLocal => ResourceManager.GetString("cdprojectShortcutsLocal", Culture);
        internal static string cdprojectShortcutsCommon => ResourceManager.GetString("cdprojectShortcutsCommon", Culture);
        internal static string projectWiseDatasource => ResourceManager.GetString("projectWiseDatasource", Culture);
        internal static string chaosDesktopAddinError => ResourceManager.GetString("chaosDesktopAddinError", Culture);
        internal static string BRATENIX_RES_DirectionsOrderingWrong => ResourceManager.GetString("BRATENIX_RES_DirectionsOrderingWrong", Culture);
        internal static global::System.Drawing.Bitmap ProjectWise_16x16 => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ProjectWise_16x16", Culture);
    }
}

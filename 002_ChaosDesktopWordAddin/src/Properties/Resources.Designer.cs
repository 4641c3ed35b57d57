namespace ChaosDesktopWordAddin.Properties
{
    /// <summary>
    /// The add-in's texts, read from Resources.resx.
    /// </summary>
    internal class Resources
    {
        internal static global::System.Resources.ResourceManager ResourceManager { get; } = new global::System.Resources.ResourceManager("ChaosDesktopWordAddin.Properties.Resources", typeof(Resources).Assembly);

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string ERROR_MESSAGE => ResourceManager.GetString("ERROR_MESSAGE", Culture);
        internal static string JOB_DOCUMENT_TABLE_EXISTS => ResourceManager.GetString("JOB_DOCUMENT_TABLE_EXISTS", Culture);
        internal static string CREATE_JOB_DOCUMENTS_TABLE => ResourceManager.GetString("CREATE_JOB_DOCUMENTS_TABLE", Culture);
        internal static string SET_TABLE_STYLES => ResourceManager.GetString("SET_TABLE_STYLES", Culture);
        internal static string NO_COLUMN_HEADERS_DEFINED => ResourceManager.GetString("NO_COLUMN_HEADERS_DEFINED", Culture);
        internal static string LOGGED_IN_AS => ResourceManager.GetString("LOGGED_IN_AS", Culture);
    }
}

/*
 * Reads the insert list's two column captions from the Excel add-in's resources, in
 * Resources.Culture. A missing key gives null.
 */
using ChaosDesktopExcelAddin.Properties;

namespace ChaosDesktopCommonCode
{
    /// <summary>
    /// Column captions of the insert list.
    /// </summary>
    internal static class ResourceStrings
    {
        internal static string strInsertMetaColumnHeader1 => Resources.ResourceManager.GetString("strInsertMetaColumnHeader1", Resources.Culture);
        internal static string strInsertMetaColumnHeader2 => Resources.ResourceManager.GetString("strInsertMetaColumnHeader2", Resources.Culture);
    }
}

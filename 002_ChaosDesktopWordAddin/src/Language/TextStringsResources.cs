/*
 * Holds English texts as compile-time constants. function_call ends with a space and failed starts
 * and ends with one, so a call name and a message can be joined around them: function_call +
 * "Open" + failed + text reads "The call Open failed: text".
 */
namespace ChaosDesktopWordAddin.Language
{
    /// <summary>
    /// Texts of the engine: project tabs, the insert metadata window and its messages.
    /// </summary>
    internal static class TextStringsResources
    {
        internal const string my_projects = "My projects";
        internal const string common_projects = "Common projects";
        internal const string function_call = "The call ";
        internal const string failed = " failed: ";
        internal const string get_file_local_path_failed = "The local path of the document could not be found: ";
        internal const string column_metadata_name = "Name";
        internal const string column_metadata_value = "Value";
        internal const string insert_metadata_title = "Insert metadata";
        internal const string insert_metadata_name_column = "Metadata";
        internal const string insert_metadata_value_column = "Value";
    }
}

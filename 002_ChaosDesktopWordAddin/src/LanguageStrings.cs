/*
 * Holds English interface texts as internal constants, so every use in the assembly is fixed when
 * it is compiled. They cover the base-class error messages, the wizard's page texts and buttons,
 * the table style labels, a general error and the history row words.
 */
namespace ChaosDesktopWordAddin
{
    /// <summary>
    /// Texts of the base object, the job documents table wizard, the table styles form and the table's history rows.
    /// </summary>
    internal static class LanguageStrings
    {
        internal const string NotImplemented_in_Base_Class = "Not implemented in the base class.";
        internal const string Function_must_be_overridden_in_child_classes = "The function must be overridden in child classes.";
        internal const string Job_Documents_Table = "Job documents table";
        internal const string Next = "Next";
        internal const string Cancel = "Cancel";
        internal const string Finish = "Finish";
        internal const string Welcome = "Welcome";
        internal const string The_wizard_helps_users_to_create_a_list_of_documents_table = "This wizard creates a table that lists the documents of the job.";
        internal const string Choose_metatypes_to_display = "Choose the metadata types to show as columns";
        internal const string Select_All = "Up";
        internal const string Unselect_All = "Down";
        internal const string Summary = "Summary";
        internal const string The_wizard_has_gathered_the_following_information = "The table is created at the cursor.";
        internal const string Update_table_if_already_exists = "Fill in the table now";
        internal const string Include_sub_Jobs = "Include sub jobs";
        internal const string Include_Empty_Parent_Document_Subsets = "Include empty parent jobs";
        internal const string Failed_to_get_job_metadata = "The metadata types of the job could not be read.";
        /// <summary>
        /// The shown labels do not follow the constant names; for example,
        /// PluginTextNumberedTableStyle reads "Expired document row style". To match a visible
        /// label to its constant, search by the text.
        /// </summary>
        internal const string PluginTextTableStyle = "Document row style";
        internal const string PluginTextTableHeadingStyle = "Column header style";
        internal const string PluginTextNumberedTableStyle = "Expired document row style";
        internal const string PluginTextNumberedTableHeadingStyle = "Job row style";
        internal const string TableParagraphTableStyle = "History row style";
        internal const string ErrorGeneral = "An error occurred.";
        internal const string History = "History";
        internal const string Added = "added";
        internal const string Removed = "removed";
    }
}

/*
 * Holds the fixed English texts of the kernel's errors, prompts, validation messages and progress
 * captions, each group a static class of methods or constants returning literals. Texts with {0}
 * or {1} are composite format patterns whose placeholders must be filled, for example with
 * string.Format. Exceptions.Text hands back its id unchanged, and Resources looks its four texts
 * up in a resource manager at every access, by a key equal to the property name.
 */
namespace Bratenix.ChaosKernel.Api
{
    internal static class Error
    {
        internal static string AssertParent() { return "The item has no parent."; }
        internal static string Error_Title() { return "Error"; }
        internal static string Failure_InvalidDocumentState() { return "The document is in an invalid state."; }
        internal static string Failure_NoTopVersion() { return "The document has no top version."; }
        /// <summary>
        /// Worded as a yes/no question, so it suits a confirmation prompt rather than a plain
        /// error.
        /// </summary>
        internal static string FileReadOnly() { return "The file is read-only. Move it anyway?"; }
        internal static string InvalidDocumentTypesToAssign() { return "Only document types of all documents can be assigned."; }
        internal static string Locked() { return "The document is locked."; }
        internal static string MDCfgNotFound() { return "The document type is not in the configuration."; }
    }

    internal static class ErrorMessages
    {
        /// <summary>
        /// Two placeholders, function name then message: e.g. "Save" and "Access denied" give
        /// "Error in function Save: Access denied".
        /// </summary>
        internal static string FunctionErrorFormat() { return "Error in function {0}: {1}"; }
        internal static string IndexOutOfBounds() { return "Index out of bounds."; }
        /// <summary>
        /// Formatting with this pattern just yields the first argument's text.
        /// </summary>
        internal static string MessageFormat() { return "{0}"; }
        internal static string ObjectExists() { return "The object already exists."; }
        internal static string SunkError() { return "The object is no longer valid."; }
        internal static string UnableToLoadSaveIniFile() { return "Unable to load or save the ini file."; }
    }

    internal static class Sr
    {
        internal static string cannotCreateInstance() { return "Cannot create the instance."; }
        internal static string eObjDestoyed() { return "The object has been destroyed."; }
        internal static string eProjVarRemoved() { return "The project variable has been removed."; }
        internal static string everIndexOutOfRange() { return "Index out of range."; }
        internal static string everValueAlreadyExists() { return "The value already exists."; }
        internal static string notImplemented() { return "Not implemented."; }
    }

    internal static class Messages
    {
        /// <summary>
        /// Unlike the method-based groups above, these are const fields, whose values C# inlines
        /// into the code that uses them.
        /// </summary>
        internal const string DocumentNamePartExists = "The document name part already exists.";
        internal const string DocumentTypeFolderNotInitializedCollection = "The document type folder collection is not initialized.";
        internal const string ErrorLoadingClass = "Error loading the class.";
        internal const string InvalidArgument = "Invalid argument.";
        internal const string NotInitializedCollection = "The collection is not initialized.";
    }

    internal static class c_kernel_globalStrings
    {
        internal const string CorruptedOrEmptyDefinition = "The definition is corrupted or empty.";
        internal const string DefaultListNotLoaded = "The default list could not be loaded.";
        internal const string ForbiddenCharacterForDocNamePart = "The value contains a character not allowed in a document name part.";
        internal const string MetadataTaxonomyTermsNotLoaded = "The taxonomy terms could not be loaded.";
        internal const string MetadataTypeItemRemoved = "The metadata type has been removed.";
        internal const string UnknownMetadataDataType = "Unknown metadata data type.";
        /// <summary>
        /// The parenthesized patterns use .NET custom date and time format notation.
        /// </summary>
        internal const string ValidationDate = "The value is not a date (yyyy-MM-dd).";
        internal const string ValidationDateTime = "The value is not a date and time (yyyy-MM-ddTHH:mm:ss).";
        /// <summary>
        /// Each text with {0} needs one argument; calling string.Format with it and no arguments
        /// throws FormatException.
        /// </summary>
        internal const string ValidationDefaultValueSpecified = "{0}: the value is longer than allowed.";
        internal const string ValidationDocNamePart = "{0}: the value is longer than the document name part.";
        internal const string ValidationFloat = "The value is not a number.";
        internal const string ValidationInteger = "The value is not an integer.";
        internal const string ValidationList = "{0}: the value is longer than allowed for the list.";
        internal const string ValidationMaxLength = "{0}: the value is longer than allowed.";
    }

    internal static class LibResources
    {
        internal const string E_METATYPENAME_EXISTS = "A metadata type with this name already exists.";
        internal const string E_NODE_MISSING = "The XML node is missing.";
        internal const string E_PARENT_MISSING = "The parent is missing.";
        /// <summary>
        /// A progress caption rather than an error, although it sits among the E_ texts.
        /// </summary>
        internal const string S_COPY_METATYPES_INIT = "Copying metadata types";
    }

    internal static class Exceptions
    {
        /// <summary>
        /// The id itself becomes the text, so whatever is passed in is shown as is.
        /// </summary>
        internal static string Text(string id) { return id; }
    }

    internal sealed partial class Resources
    {
        /// <summary>
        /// nameof makes the resource key equal the property name, so renaming a property changes
        /// which key is looked up; resourceCulture picks the culture for every lookup.
        /// </summary>
        internal static string Generic_InvalidState => GetResourceManager().GetString(nameof(Generic_InvalidState), resourceCulture);
        internal static string MetaTaxonomyTerms_Exception_InvalidState => GetResourceManager().GetString(nameof(MetaTaxonomyTerms_Exception_InvalidState), resourceCulture);
        internal static string MetadataItem_Exception_ErrorSettingValue => GetResourceManager().GetString(nameof(MetadataItem_Exception_ErrorSettingValue), resourceCulture);
        internal static string MetadataTaxonomyTerms_Exception_Add_AlreadyExistsWithSameItemId => GetResourceManager().GetString(nameof(MetadataTaxonomyTerms_Exception_Add_AlreadyExistsWithSameItemId), resourceCulture);
    }
}

/*
 * Constant strings for the metadata exchange form: the grid's column field names, the words stored
 * as a PropertySet's default sync direction, and the English texts the form shows.
 */
namespace ChaosDesktopCommonCode.Forms
{
    /// <summary>
    /// Column field names of MetadataExchange, the stored sync directions and the texts of the
    /// metadata exchange form.
    /// </summary>
    internal static class MyResourceNames
    {
        /// <summary>
        /// These values must equal the names of the bound row's properties, otherwise the column
        /// shows no data.
        /// </summary>
        internal const string DOCPROPERTYNAME = "DocProperty";
        internal const string LABELTEXT = "DocLabel";
        internal const string DOCVALUE = "DocValue";
        internal const string DMSPROPERTYNAME = "PWAttribute";
        internal const string MAPPEDPROP = "PWLabel";
        internal const string PWVALUE = "PWValue";
        internal const string SYNCDIRECTIONORDERING = "SyncDirection";
        internal const string CLVISIBLE = "Visible";
        /// <summary>
        /// Use the values rather than the constant names: CLMISSING is the "Editable" field,
        /// CLFORMERROR is "IsMissing" and LOOKUPROP is "IsEqual".
        /// </summary>
        internal const string CLMISSING = "Editable";
        internal const string CLFORMERROR = "IsMissing";
        internal const string LOOKUPROP = "IsEqual";

        // The values PropertySet.DefaultSyncDirection holds (see FormMetadataExchangeSettings.LoadDataToControls).
        internal const string ToDocument = "UpdateDoc";
        /// <summary>
        /// These texts equal SyncDirection's member names, for example "UpdateDMS" and
        /// SyncDirection.UpdateDMS.
        /// </summary>
        internal const string ToZalsaVel = "UpdateDMS";
        /// <summary>
        /// ToSystem is another name for the same value, so either constant stores "UpdateDMS".
        /// </summary>
        internal const string ToSystem = ToZalsaVel;
        internal const string OnlyDocument = "OnlyDoc";

        internal const string Word = "Document";
        internal const string ZalsavelClient = "ProjectWise";
        internal const string LookupsOnMetaItem = "Text replacement on this value";
        internal const string LOCKEDVALUE = "Locked value";
        internal const string LookuyForProperty = "Text replacement:";
        internal const string WillBeReplacedWith = "is replaced with";
        internal const string PropertiesAreMandatory = "These properties are mandatory and empty:";
        internal const string PleaseMaintainProperties = "Please fill them in.";
        internal const string hint = "Hint";
    }
}

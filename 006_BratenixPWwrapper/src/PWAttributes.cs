/*
 * Wraps native calls in dmscli.dll that read and write environment attribute data on documents,
 * and assembles attribute descriptions from several native result sets. Natives that return
 * strings are declared privately as IntPtr and exposed through public wrappers that copy the text
 * with Marshal.PtrToStringUni. Each native Select call loads a result set that the matching
 * Get*Property calls then read by index, so a select must come before its getters.
 * SetAttributesValues either inserts a new attribute record linked to a document or updates the
 * document's existing linked records. GetAttributesByProject maps column names to column IDs,
 * GetAttributeColumnNamesFromEnvironment merges GUI definitions, attribute definitions, column
 * names and document code definitions into BratenixAttribute objects, and CheckIfDocumentCode
 * tests one column for a numbered document code.
 */
#region

using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;

#endregion

namespace Bratenix.PWwrapper
{
    /// <summary>
    /// Holds only static members and keeps no state of its own, so every result depends on what the
    /// native library has most recently selected.
    /// </summary>
    public class PWAttributes
    {
        /// <summary>
        /// Every DllImport in this class names this library, so changing the value redirects all of
        /// them at once.
        /// </summary>
        private const string DmsLibrary = "dmscli.dll";

        #region unsafe-methods

        /// <summary>
        /// Private because it returns a raw pointer; the public aaApi_GetLinkDataColumnValue
        /// wrapper turns it into a managed string.
        /// </summary>
        [DllImport(DmsLibrary, CharSet = CharSet.Unicode, EntryPoint = "aaApi_GetLinkDataColumnValue")]
        private static extern IntPtr unsafe_aaApi_GetLinkDataColumnValue(int lRowIndex, int lColumnIndex);

        /// <summary>
        /// Raw pointer form, wrapped by the public aaApi_GetLinkDataColumnStringProperty further
        /// down.
        /// </summary>
        [DllImport(DmsLibrary, CharSet = CharSet.Unicode, EntryPoint = "aaApi_GetLinkDataColumnStringProperty")]
        private static extern IntPtr unsafe_aaApi_GetLinkDataColumnStringProperty(PWConstants.LinkDataProperty propertyID, int index);

        /// <summary>
        /// Reads a numeric property of the column at the given index in the link data loaded by
        /// aaApi_SelectLinkDataByObject; the update path uses it to get each column's ID.
        /// </summary>
        [DllImport(DmsLibrary, CharSet = CharSet.Unicode, EntryPoint = "aaApi_GetLinkDataColumnNumericProperty")]
        public static extern int aaApi_GetLinkDataColumnNumericProperty(PWConstants.LinkDataProperty property, int index);

        /// <summary>
        /// Used on the update path after aaApi_FreeLinkDataUpdateDesc; columnValue is marshalled as
        /// a Unicode string.
        /// </summary>
        [DllImport(DmsLibrary, CharSet = CharSet.Unicode, EntryPoint = "aaApi_UpdateLinkDataColumnValue")]
        public static extern bool aaApi_UpdateLinkDataColumnValue(int tableID, int columnID, string columnValue);

        [DllImport(DmsLibrary, CharSet = CharSet.Unicode, EntryPoint = "aaApi_UpdateLinkData")]
        public static extern bool aaApi_UpdateLinkData(int tableID, int columnID, string columnValue);

        /// <summary>
        /// Takes the record ID that the update path parses from the link's column value, and is
        /// called once any column update has been accepted.
        /// </summary>
        [DllImport(DmsLibrary, CharSet = CharSet.Unicode, EntryPoint = "aaApi_UpdateEnvAttr")]
        public static extern bool aaApi_UpdateEnvAttr(int tableID, int attrRecId);

        /// <summary>
        /// Takes the linkage as an unmanaged pointer, so callers go through
        /// CreateEnvironmentAttributes, which copies the structure into native memory; the new
        /// record ID comes back through lplAttrRecId.
        /// </summary>
        [DllImport(DmsLibrary, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, EntryPoint = "aaApi_CreateEnvAttr")]
        static extern bool aaApi_CreateEnvAttr( int lTableId, IntPtr lpLinkage, ref int lplAttrRecId);
        #endregion

        #region safe-methods

        /// <summary>
        /// PtrToStringUni returns null when the native call returns a zero pointer, so callers can
        /// receive null rather than an empty string.
        /// </summary>
        public static string aaApi_GetLinkDataColumnValue(int lRowIndex, int lColumnIndex)
        {
            return Marshal.PtrToStringUni(unsafe_aaApi_GetLinkDataColumnValue(lRowIndex, lColumnIndex));
        }

        [DllImport(DmsLibrary, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, EntryPoint = "aaApi_GetColumnId")]
        public static extern int aaApi_GetColumnId(int lIndex);

        /// <summary>
        /// CharSet.Auto marshals lpctstrWhere as Unicode on Windows NT-based systems; passing
        /// lplColumnIds by ref hands the native side the address of a single int.
        /// </summary>
        [DllImport(DmsLibrary, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, EntryPoint = "aaApi_SelectLinkDataDataBuffer")]
        public static extern IntPtr aaApi_SelectLinkDataDataBuffer(int lTableId, int lItemType, int lItemId1, int lItemId2, 
            string lpctstrWhere, int lColumnCount, ref int lplColumnIds, uint ulFlags);

        /// <summary>
        /// lplColumnCount is filled in by the call. SetAttributesValues passes null for the where
        /// clause and the column IDs and zero flags, then reads only the returned count.
        /// </summary>
        [DllImport(DmsLibrary, CharSet = CharSet.Unicode, EntryPoint = "aaApi_SelectLinkDataByObject")]
        public static extern int aaApi_SelectLinkDataByObject(int lTableId, PWConstants.ObjectTypeForLinkData lItemType, 
            int lItemId1, int lItemId2, string lpctstrWhere, ref int lplColumnCount, int[] lplColumnIds, 
            PWConstants.LinkDataSelectFlags ulFlags);

        /// <summary>
        /// Fills the environment ID, attribute table ID and ID column ID for a project; both public
        /// readers below stop when this returns false.
        /// </summary>
        [DllImport(DmsLibrary, CharSet = CharSet.Unicode, EntryPoint = "aaApi_GetEnvTableInfoByProject")]
        public static extern bool aaApi_GetEnvTableInfoByProject(int lProjectId, ref int lplEnvironmentId, ref int lplTableId, ref int lplIdColumnId);

        [DllImport(DmsLibrary, CharSet = CharSet.Unicode, EntryPoint = "aaApi_SelectEnvAttrDefs")]
        public static extern int aaApi_SelectEnvAttrDefs( int environmentID, int tableID, int columnID );

        [DllImport(DmsLibrary, CharSet = CharSet.Unicode, EntryPoint = "aaApi_GetEnvTableIdColumnId")]
        public static extern int aaApi_GetEnvTableIdColumnId(int lTableId);

        /// <summary>
        /// Returns the number of links on the document; the links are then read by index through
        /// aaApi_GetLinkStringProperty.
        /// </summary>
        [DllImport(DmsLibrary, CharSet = CharSet.Unicode, EntryPoint = "aaApi_SelectLinks")]
        public static extern int aaApi_SelectLinks(int lProjectId, int lDocumentId);

        /// <summary>
        /// Called on the update path before column values are staged with
        /// aaApi_UpdateLinkDataColumnValue.
        /// </summary>
        [DllImport(DmsLibrary, CharSet = CharSet.Unicode, EntryPoint = "aaApi_FreeLinkDataUpdateDesc")]
        public static extern bool aaApi_FreeLinkDataUpdateDesc();

        /// <summary>
        /// Called on the insert path before column values are staged with
        /// aaApi_SetLinkDataColumnValue.
        /// </summary>
        [DllImport(DmsLibrary, CharSet = CharSet.Unicode, EntryPoint = "aaApi_FreeLinkDataInsertDesc")]
        public static extern bool aaApi_FreeLinkDataInsertDesc();

        /// <summary>
        /// lptstrValueBuffer and lLenghtBuffer describe a caller-owned text buffer;
        /// SetAttributesValues passes a StringBuilder of capacity 30 together with that capacity.
        /// </summary>
        [DllImport(DmsLibrary, CharSet = CharSet.Unicode, EntryPoint = "aaApi_CreateLinkDataAndLink")]
        public static extern bool aaApi_CreateLinkDataAndLink(int lTableId, int lLinkType, int lObjectId1, int lObjectId2, ref int lplColumnId,
            StringBuilder lptstrValueBuffer, int lLenghtBuffer);

        /// <summary>
        /// Returns the column count of the table; columns are then read by index with the
        /// GetColumn*Property calls.
        /// </summary>
        [DllImport(DmsLibrary, CharSet = CharSet.Unicode, EntryPoint = "aaApi_SelectColumnsByTable")]
        public static extern int aaApi_SelectColumnsByTable(int iTableId);

        /// <summary>
        /// CheckIfDocumentCode treats a return of 1 as "column found" and then reads its properties
        /// at index 0.
        /// </summary>
        [DllImport(DmsLibrary, CharSet = CharSet.Unicode, EntryPoint = "aaApi_SelectColumn")]
        public static extern int aaApi_SelectColumn(int iTableId, int iColumnId);

        [DllImport(DmsLibrary, CharSet = CharSet.Unicode, EntryPoint = "aaApi_GetColumnNumericProperty")]
        public static extern int aaApi_GetColumnNumericProperty(PWConstants.ColumnProperty PropertyId, int iIndex);

        /// <summary>
        /// Reads a string property of the column at lIndex from the most recent column selection;
        /// the result may be null if the native side returns no pointer.
        /// </summary>
        public static string aaApi_GetColumnStringProperty(PWConstants.ColumnProperty PropertyId, int lIndex)
        {
            return Marshal.PtrToStringUni(unsafe_aaApi_GetColumnStringProperty(PropertyId, lIndex));
        }

        [DllImport(DmsLibrary, CharSet = CharSet.Unicode, EntryPoint = "aaApi_GetColumnStringProperty")]
        private static extern IntPtr unsafe_aaApi_GetColumnStringProperty(PWConstants.ColumnProperty propertyId, int lIndex);

        /// <summary>
        /// GetAttributeColumnNamesFromEnvironment maps the value check type List to SQLSelect, Dll
        /// to DLLFunction, Strict to FixedList and anything else to None, and marks some document
        /// code columns as DocCodePlaceHolder.
        /// </summary>
        public enum PWValueListType
        {
            None = 0,    SQLSelect = 1,   DLLFunction = 2,   FixedList = 3,   DocCodePlaceHolder = 4,
        }

        /// <summary>
        /// Stages one column value for a new record on the insert path; any single true result is
        /// enough for that path to go on and create the link.
        /// </summary>
        [DllImport(DmsLibrary, CharSet = CharSet.Unicode, EntryPoint = "aaApi_SetLinkDataColumnValue")]
        public static extern bool aaApi_SetLinkDataColumnValue(int tableID, int columnID, string columnValue);

        /// <summary>
        /// Reads a string property of the link at index from the set loaded by aaApi_SelectLinks;
        /// the update path reads ColumnValue and converts it to the record ID.
        /// </summary>
        public static string aaApi_GetLinkStringProperty(PWConstants.LinkProperty propertyID, int index)
        {
            return Marshal.PtrToStringUni(unsafe_aaApi_GetLinkStringProperty(propertyID, index));
        }

        [DllImport(DmsLibrary, CharSet = CharSet.Unicode, EntryPoint = "aaApi_GetLinkStringProperty")]
        private static extern IntPtr unsafe_aaApi_GetLinkStringProperty(PWConstants.LinkProperty propertyID, int index);

        public static string aaApi_GetLinkDataColumnStringProperty(PWConstants.LinkDataProperty propertyID, int index)
        {
            return Marshal.PtrToStringUni(unsafe_aaApi_GetLinkDataColumnStringProperty(propertyID, index));
        }

        /// <summary>
        /// Copies the managed linkage structure into CoTaskMem-allocated native memory and hands
        /// its address to aaApi_CreateEnvAttr; the returned bool and the record ID in lplAttrRecId
        /// come straight from the native call.
        /// </summary>
        public static bool CreateEnvironmentAttributes(int lTableId, PWConstants._AAEALINKAGE lpLinkage, ref int lplAttrRecId)
            {
            // The block is sized from the structure's marshalled layout, not its managed size, so
            // the native side sees the field layout declared on _AAEALINKAGE.
            IntPtr linkPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(lpLinkage));
            // fDeleteOld is false because the freshly allocated block holds no earlier structure
            // whose contents would need releasing.
            Marshal.StructureToPtr(lpLinkage, linkPtr, false);
            return aaApi_CreateEnvAttr(lTableId, linkPtr, ref lplAttrRecId);
            }



        /// <summary>
        /// Writes attribute values to a document's environment record: with no existing links, or
        /// when bAddSheet is true, it stages values and creates a new linked record; otherwise it
        /// updates the existing linked records. Returns true after the first successful create or
        /// commit. The out record is set to null here and is not assigned anywhere else in this
        /// method.
        /// </summary>
        public static bool SetAttributesValues(int iProjectNo, int iDocumentNo, SortedList<string, string> slPossiblyCaseSensitive, bool bAddSheet, out EnvironmentAttributeLinkageRecord envAttrLinkRecord)
        {
            envAttrLinkRecord = null;
            int iEnvironmentId = 0;
            int iEnvironmentTableId = 0;
            int idColumnId = 0;

            //need to make sure that case insensitive
            var slAttributes = new SortedList<string, string>(StringComparer.CurrentCultureIgnoreCase);
            // When input keys differ only in case, the one met first in the input list's order is
            // kept and later ones are dropped; for example, "Title" and "TITLE" leave a single
            // entry.
            foreach (var kvp in slPossiblyCaseSensitive)
                {
                // SortedList.Add throws ArgumentException on a duplicate key, so this skip is what
                // lets case variants through without an exception.
                if (slAttributes.ContainsKey(kvp.Key)) continue;
                slAttributes.Add(kvp.Key, kvp.Value);
                }

            // If the project has no environment table information, nothing is written and the
            // method falls through to return false.
            if( aaApi_GetEnvTableInfoByProject(iProjectNo, ref iEnvironmentId, ref iEnvironmentTableId, ref idColumnId))
            {
                int iAttributeCount = aaApi_SelectLinks(iProjectNo, iDocumentNo);

                // The non-short-circuit | evaluates both operands; since both are plain bools, the
                // result is the same as with ||.
                if (iAttributeCount == 0 | bAddSheet)
                    {
                    aaApi_FreeLinkDataInsertDesc();
                    bool bAllValuesSuccessfullyAdded = false;
                    // Builds a case-insensitive map from column name to column ID for the table,
                    // leaving out the ID column; Add throws if two column names are equal apart
                    // from case.
                    int iColumnCount = aaApi_SelectColumnsByTable(iEnvironmentTableId);
                    var iColumnIds = new SortedList<string, int>(StringComparer.CurrentCultureIgnoreCase);
                    for (int i = 0; i < iColumnCount; i++)
                        {
                        string sColumnName = aaApi_GetColumnStringProperty( PWConstants.ColumnProperty.Name, i );
                        int iColumnId = aaApi_GetColumnNumericProperty( PWConstants.ColumnProperty.ColumnID, i );
                        if (iColumnId != idColumnId)
                            iColumnIds.Add(sColumnName, iColumnId);
                        }
                    foreach (KeyValuePair<string, string> attribute in slAttributes)
                        {
                        // Attributes with an empty value, or whose name matches no column, are
                        // skipped without affecting the result.
                        if (string.IsNullOrEmpty(attribute.Value.ToString()) || !iColumnIds.ContainsKey(attribute.Key.ToString()))
                            continue;
                        int iColumnId = iColumnIds[attribute.Key.ToString()];
                        string sValues = attribute.Value.ToString();

                        if(iColumnId != idColumnId)
                            if ( aaApi_SetLinkDataColumnValue( iEnvironmentTableId, iColumnId, sValues ) )
                                bAllValuesSuccessfullyAdded = true;
                        }

                    // The flag is set as soon as any one column value is accepted. For example,
                    // with three attributes where only one native call returns true, the link is
                    // still created.
                    if (bAllValuesSuccessfullyAdded)
                        {
                        int lp = 0;
                        var sErrorBuffer = new StringBuilder(30);
                        // Creates the record and binds it to the document identified by project
                        // and document IDs; lp receives a column ID that is not read afterwards.
                        if ( aaApi_CreateLinkDataAndLink( iEnvironmentTableId, (int)PWConstants.LinkType.BoundDocument, iProjectNo, iDocumentNo, ref lp, sErrorBuffer, sErrorBuffer.Capacity ))
                            {
                                
                            return true;
                            }
                        }
                    } //no attributes in, or add sheet
                else
                    {
                    // Update path: one pass per existing link, stopping at the first link whose
                    // changes are committed.
                    for (int i = 0; i < iAttributeCount; i++)
                        {
                        // Read before the link data selection below, because this value is later
                        // converted to the record ID passed to aaApi_UpdateEnvAttr.
                        string sLinkNo = aaApi_GetLinkStringProperty(PWConstants.LinkProperty.ColumnValue, i);
                        int iColumnCount = 0;
                        // The arguments do not depend on i, so every pass selects the same link
                        // data for the document; only iColumnCount is taken from the call.
                        aaApi_SelectLinkDataByObject(iEnvironmentTableId, PWConstants.ObjectTypeForLinkData.Document, iProjectNo, iDocumentNo, null, ref iColumnCount,  null, (PWConstants.LinkDataSelectFlags)0);
                        aaApi_FreeLinkDataUpdateDesc();
                        bool bAllValuesSuccessfullyUpdated = false;
                        
                        for (int j = 0; j < iColumnCount; j++)
                            {
                            string sColumnName = aaApi_GetLinkDataColumnStringProperty( PWConstants.LinkDataProperty.ColumnName, j);
                            // slAttributes already compares ignoring case, so ToLower does not
                            // change which keys match.
                            if (slAttributes.ContainsKey(sColumnName.ToLower()))
                                {
                                // Any exception while reading or updating one column is swallowed,
                                // so the remaining columns are still processed.
                                try
                                    {
                                    string sColumnValue = slAttributes[sColumnName.ToLower()].ToString();

                                    int iColumnid = aaApi_GetLinkDataColumnNumericProperty(PWConstants.LinkDataProperty.ColumnID, j);
                                    // The && short-circuit keeps the ID column from ever being
                                    // passed to the update call.
                                    if (iColumnid != idColumnId && aaApi_UpdateLinkDataColumnValue(iEnvironmentTableId, iColumnid, sColumnValue))
                                        bAllValuesSuccessfullyUpdated = true;
                                    }
                                catch
                                    {
                                    }
                                }
                            }
                        // As on the insert path, a single accepted column is enough to commit the
                        // record.
                        if (bAllValuesSuccessfullyUpdated)
                            {
                                                                // Convert.ToInt32 runs outside the try, so a
                                                                // non-numeric link value throws FormatException to
                                                                // the caller, while a null value converts to 0.
                                                                if (aaApi_UpdateEnvAttr(iEnvironmentTableId,Convert.ToInt32(sLinkNo)))
                                return true;

                            }
                        }
                    //don't have to write a failure
                    }

                }
            // Reached when the table lookup fails, no value was accepted, link creation failed, or
            // no update was committed.
            return false;
        }

        /// <summary>
        /// Returns a case-insensitive map from attribute column name to column ID for the project's
        /// environment table, leaving out the ID column; the map is empty if the table lookup
        /// fails, and Add throws on column names equal apart from case.
        /// </summary>
        public static SortedList<string, int> GetAttributesByProject(int iProjectNo)
            {
                int iColumnIndex;
                var slAttributes = new SortedList<string, int>(StringComparer.CurrentCultureIgnoreCase);
            int iEnvironmentId = 0;
                int iEnvironmentTableId = 0;
                int idColumnId = 0;

                if (aaApi_GetEnvTableInfoByProject(iProjectNo, ref iEnvironmentId, ref iEnvironmentTableId, ref idColumnId))
                    {

                    int iColumnCount = aaApi_SelectColumnsByTable(iEnvironmentTableId);
                    for (iColumnIndex = 0; iColumnIndex < iColumnCount; iColumnIndex++)
                        {
                        string sColumnName = aaApi_GetColumnStringProperty(PWConstants.ColumnProperty.Name, iColumnIndex);
                        int iColumnId = aaApi_GetColumnNumericProperty(PWConstants.ColumnProperty.ColumnID, iColumnIndex);
                        if (iColumnId != idColumnId)
                            slAttributes.Add(sColumnName, iColumnId);
                        }
                    }
                return slAttributes;
            }
        /// <summary>
        /// Builds attribute descriptions in four passes over one environment: GUI definitions for
        /// the active interface, attribute definitions, table column names, and document code
        /// definitions, each pass matching earlier entries by column and table ID. Returns an empty
        /// list if the environment select does not return 1, null if the table has no columns, and
        /// otherwise the list sorted by FieldName. iDocId is not read in the body, and iProjId is
        /// used only to resolve system variables in SQL value lists.
        /// </summary>
        public static List<BratenixAttribute> GetAttributeColumnNamesFromEnvironment(int iProjId, int iDocId, int iEnvId)
            {
            var attributes = new List<BratenixAttribute>();
            // A return of 1 means the environment was found; table ID and GUI definitions are then
            // read from this selection at index 0.
            if (PWEnvironment.aaApi_SelectEnv(iEnvId) == 1)
                {


                int iTableId = (PWEnvironment.aaApi_GetEnvNumericProperty(PWConstants.EnvironmentProperty.TableID, 0));
                int iColId = -1;
                // Only GUI definitions belonging to the currently active interface are selected
                // below.
                int iAttrGuiDefs = PWInterface.aaApi_GetActiveInterface();
                string sGuitName = PWInterface.GetInterfaceNameById( iAttrGuiDefs );

                int iEnvAttrGuiDefs = PWEnvironment.aaApi_SelectEnvAttrGuiDefs(iEnvId, -1, -1, iAttrGuiDefs, -1);
                // Creates one attribute per GUI definition, keyed by column ID and table ID, which
                // the later passes use to find and extend it.
                for (int i = 0; i < iEnvAttrGuiDefs; i++)
                    {
                    BratenixAttribute atAttribute = new BratenixAttribute();
                    iColId = (PWEnvironment.aaApi_GetEnvAttrGuiDefNumericProperty(PWConstants.EnvAttrGuiProps.COLUMNID, i));
                    atAttribute.Label = PWInterface.aaApi_GetEnvAttrGuiDefStringProperty(PWConstants.EnvAttrGuiProps.LABEL, i);
                    string sPrompt = PWInterface.aaApi_GetEnvAttrGuiDefStringProperty(PWConstants.EnvAttrGuiProps.PROMPT, i);
                    string sEnvName = atAttribute.Label;
                    int iGuiId = PWInterface.aaApi_GetEnvAttrGuiDefNumericProperty(PWConstants.EnvAttrGuiProps.GUIID, i);
                    // An attribute counts as having a GUI when the definition's GUI ID is
                    // positive.
                    atAttribute.PWGui = iGuiId > 0 ? true : false;
                    atAttribute.PWColumnID = iColId;
                    atAttribute.PWTableID = iTableId;
                    attributes.Add(atAttribute);
                    }

                

                int iAttrDefs = PWEnvironment.aaApi_SelectEnvAttrDefs(iEnvId, iTableId, -1);
                for (int i = 0; i < iAttrDefs; i++)
                    {
                    iColId = PWEnvironment.aaApi_GetEnvAttrDefNumericProperty(PWConstants.AttributeDefinitionProperty.ColumnID, i);
                    // If several GUI definitions share a column, FirstOrDefault gives only the
                    // first, so only that entry receives the definition's settings.
                    BratenixAttribute atAttribute = (attributes.Where(x => x.PWColumnID == iColId && x.PWTableID == iTableId).FirstOrDefault());
                    if (atAttribute == null)
                        {
                        atAttribute = new BratenixAttribute();
                        atAttribute.PWTableID = iTableId;
                        attributes.Add(atAttribute);
                        }
                    atAttribute.PWColumnID = iColId;
                    // Bit value 2 of FieldFlags marks a required field. For example, flags 6
                    // (binary 110) gives 6 & 2 = 2, so Required is true; flags 5 (binary 101)
                    // gives 0, so Required is false.
                    if (GetFieldFlag(PWEnvironment.aaApi_GetEnvAttrDefNumericProperty(PWConstants.AttributeDefinitionProperty.FieldFlags, i), 2))
                        atAttribute.Required = true;
                    else
                        atAttribute.Required = false;

                    // Only the Write and ReadOnly access values change ReadOnly; any other value
                    // leaves the attribute's existing setting in place.
                    int iFieldAccess = PWEnvironment.aaApi_GetEnvAttrDefNumericProperty(PWConstants.AttributeDefinitionProperty.FieldAccess, i);
                    if (iFieldAccess == (int)PWConstants.AttributeDefinitionFieldAccess.Write)
                        atAttribute.ReadOnly = false;
                    else if (iFieldAccess == (int)(PWConstants.AttributeDefinitionFieldAccess.ReadOnly))
                        atAttribute.ReadOnly = true;
                    int iDefaultValueType = PWEnvironment.aaApi_GetEnvAttrDefNumericProperty(
                        PWConstants.AttributeDefinitionProperty.DefaultValueType, i);
                    // Keeps an existing value list, so a column met by more than one definition
                    // accumulates into one object.
                    atAttribute.PWValueList = atAttribute.PWValueList ?? new ValueList();
                    int iFormatInherited = (PWEnvironment.aaApi_GetEnvAttrDefNumericProperty(
                        PWConstants.AttributeDefinitionProperty.FieldLength, i));
                    atAttribute.PWValueList.FieldLength = iFormatInherited;
                    string sFormat = (PWEnvironment.aaApi_GetEnvAttrDefStringProperty(
                        PWConstants.AttributeDefinitionProperty.FieldFormat, i));
                    atAttribute.PWValueList.FieldFormat = sFormat;

                    string sDefaultValue = (PWEnvironment.aaApi_GetEnvAttrDefStringProperty(
                    PWConstants.AttributeDefinitionProperty.DefaultValue, i));
                    // An empty default leaves DefaultValueSource unchanged; a default that is a
                    // valid system variable name is also marked as a system variable default.
                    if (!string.IsNullOrEmpty(sDefaultValue))
                        {
                        atAttribute.PWValueList.DefaultValueSource = sDefaultValue;
                        if (PWSystemVariable.aaApi_IsValidSystemVariableName(sDefaultValue))
                            atAttribute.DefaultValueType = PWConstants.AttributeDefaultValueTypes.SystemVariable;
                        }
                    string sValueListSource = PWEnvironment.aaApi_GetEnvAttrDefStringProperty(
                        PWConstants.AttributeDefinitionProperty.ValueListSource, i);
                    if (!string.IsNullOrEmpty(sValueListSource))
                        atAttribute.PWValueList.ValueListSource = sValueListSource;
                    int iValueCheckType =  PWEnvironment.aaApi_GetEnvAttrDefNumericProperty(
                        PWConstants.AttributeDefinitionProperty.ValueListType, i);
                    // Maps the native value check type onto PWValueListType and, for SQL and fixed
                    // lists, loads the list values into PrerequisiteValueList.
                    switch (iValueCheckType)
                        {
                        case (int)PWConstants.AttributeDefinitionValueCheck.List:
                            atAttribute.ValueListType = PWAttributes.PWValueListType.SQLSelect;
                            // Every system variable found in the SQL source is resolved for this
                            // project and environment, and each occurrence is replaced with its
                            // value; for example, if a variable resolves to "42", all its
                            // occurrences become "42". Variables that resolve to empty text are
                            // left as they are.
                            if (atAttribute.PWValueList != null && atAttribute.PWValueList.ValueListSource != null)
                            {
                                string systemVariableInValueList;
                                foreach (string sValueList in PWSystemVariable.GetSystemVariablesFromString(atAttribute?.PWValueList?.ValueListSource))
                                    {
                                        SortedList<string, string> parameters = new SortedList<string, string>();
                                        systemVariableInValueList = "";
                                        PWSystemVariable.SystemVariableGet(iProjId, -1, iEnvId, sValueList, ref systemVariableInValueList, parameters, true);
                                        if (!string.IsNullOrEmpty(systemVariableInValueList))
                                            atAttribute.PWValueList.ValueListSource = atAttribute.PWValueList.ValueListSource.Replace(sValueList, systemVariableInValueList);

                                    }
                                
                            }
                            // Loads the values using the source after substitution.
                            var slValueList = BratenixValueList.GetValueList( atAttribute.ValueListType, iEnvId, iTableId, iColId, -1, atAttribute?.PWValueList.ValueListSource);
                            atAttribute.PWValueList.PrerequisiteValueList = slValueList;
                            break;
                        case (int)PWConstants.AttributeDefinitionValueCheck.Dll:
                            atAttribute.ValueListType = PWAttributes.PWValueListType.DLLFunction;
                            break;
                        case (int)PWConstants.AttributeDefinitionValueCheck.Strict:
                            atAttribute.ValueListType = PWAttributes.PWValueListType.FixedList;
                            // A fixed list is loaded by environment, table and column alone, so an
                            // empty source string is passed.
                            var slFixedList = BratenixValueList.GetValueList(atAttribute.ValueListType, iEnvId, iTableId, iColId, -1, string.Empty);
                            atAttribute.PWValueList.PrerequisiteValueList = slFixedList;
                            break;
                        default:
                            atAttribute.ValueListType = PWAttributes.PWValueListType.None;
                            break;
                        }

                    // The final default value type is taken directly from the native property and
                    // cast to the enum.
                    atAttribute.DefaultValueType =
                        (PWConstants.AttributeDefaultValueTypes)PWEnvironment.aaApi_GetEnvAttrDefNumericProperty(
                            PWConstants.AttributeDefinitionProperty.DefaultValueType, i);
                    }

                // If the table reports no columns, the attributes collected so far are discarded
                // and null is returned.
                int iColumnCount = aaApi_SelectColumnsByTable(iTableId);
                if (iColumnCount < 1)
                    return null;
                for (int i = 0; i < iColumnCount; i++)
                    {
                    iColId = aaApi_GetColumnNumericProperty(PWConstants.ColumnProperty.ColumnID, i);
                    // Columns with no matching attribute get no entry; matched attributes receive
                    // their column name, which the final sort uses.
                    BratenixAttribute atAttribute = attributes.Where(x => x.PWColumnID == iColId && x.PWTableID == iTableId).FirstOrDefault();
                    if (atAttribute != null)
                        {
                        atAttribute.FieldName = aaApi_GetColumnStringProperty(PWConstants.ColumnProperty.Name, i);
                        string sColName = atAttribute.FieldName;

                        }
                    }

                //fields that need new attributes, like docid, docindex etc.
                int iCodeDefCount = PWDocCode.aaApi_SelectEnvCodeDefs( iEnvId, iTableId, -1, PWConstants.CodeDefinitionType.All);
                // Document code definitions are matched using the environment's table ID. An
                // attribute created here gets only a column ID, so its table ID and FieldName keep
                // their defaults.
                for (int i = 0; i < iCodeDefCount; i++)
                    {
                    int iEnvironmentId = PWDocCode.aaApi_GetEnvCodeDefNumericProperty(PWConstants.DocumentCodeDefinitionProperty.EnvironmentID, i);
                    int iTableId2 = PWDocCode.aaApi_GetEnvCodeDefNumericProperty(PWConstants.DocumentCodeDefinitionProperty.TableID, i);
                    int iColId2 = PWDocCode.aaApi_GetEnvCodeDefNumericProperty(PWConstants.DocumentCodeDefinitionProperty.ColumnID, i);
                    BratenixAttribute atAttribute = attributes.Where(x => x.PWColumnID == iColId2 && x.PWTableID == iTableId).FirstOrDefault();
                    if (atAttribute == null)
                    {
                        atAttribute = new BratenixAttribute();
                        atAttribute.PWColumnID = iColId2;
                        attributes.Add(atAttribute);
                    }
                    // The DocumentCode object is created once per attribute; when several code
                    // definitions share a column, the last one read sets EnvID, TableID and
                    // ColumnID.
                    atAttribute.DocumentCode = atAttribute.DocumentCode ?? new BratenixDocCode();
                    atAttribute.DocumentCode.EnvID = iEnvironmentId;
                    atAttribute.DocumentCode.TableID = iTableId2;
                    atAttribute.DocumentCode.ColumnID = iColId2;
                    // Exceptions while reading type, order or serial type are swallowed, so the
                    // definition still keeps the IDs already set above.
                    try
                        {
                        int iType = PWDocCode.aaApi_GetEnvCodeDefNumericProperty(PWConstants.DocumentCodeDefinitionProperty.Type, i);
                        int iOrderNo = PWDocCode.aaApi_GetEnvCodeDefNumericProperty(PWConstants.DocumentCodeDefinitionProperty.OrderNumber, i);
                        PWConstants.DocumentCodeSerialType docCodeSerial = (PWConstants.DocumentCodeSerialType)PWDocCode.aaApi_GetEnvCodeDefNumericProperty(PWConstants.DocumentCodeDefinitionProperty.SerialType, i);
                        atAttribute.DocumentCode.SerialType = docCodeSerial;

                        // OrderNumber is only set for positive order numbers; zero or negative
                        // values leave it unchanged.
                        if (iOrderNo > 0)
                            atAttribute.DocumentCode.OrderNumber = iOrderNo;

                        // A definition that is not CodeType and has order number 0 makes the
                        // column a placeholder, replacing any value list type set in the attribute
                        // definition pass.
                        if (iType != (int)PWConstants.DocumentCodeTypes.CodeType && iOrderNo == 0)
                            atAttribute.ValueListType = PWAttributes.PWValueListType.DocCodePlaceHolder;

                        }
                    catch { }
                    int iFlags = PWDocCode.aaApi_GetEnvCodeDefNumericProperty(PWConstants.DocumentCodeDefinitionProperty.Flags, i);
                    string sConnectString = PWDocCode.aaApi_GetEnvCodeDefStringProperty(PWConstants.DocumentCodeDefinitionProperty.ConnectString, i);

                    }

                }

            // OrderBy with the default string comparer puts attributes with a null FieldName, such
            // as those added only by the code definition pass, first; equal names keep their list
            // order.
            return attributes.OrderBy(x => x.FieldName).ToList();
            }

        /// <summary>
        /// Returns true only when every bit of fieldFlag is set. For example, flags 6 with mask 2
        /// gives true, while with mask 3 it gives 6 &amp; 3 = 2, which is not 3, so false.
        /// </summary>
        private static bool GetFieldFlag(int DEFFIELDFLAGS, int fieldFlag)
            {
            if ((DEFFIELDFLAGS & fieldFlag) == fieldFlag)
                return true;
            return false;
            }

        /// <summary>
        /// Returns true when the column exists and any document code definition selected for that
        /// environment, table and column has a positive order number; otherwise returns false.
        /// </summary>
        public static bool CheckIfDocumentCode( int iEnvId, int iTableId, int iColId )
            {
            // Column name, GUI label and prompt are read here, but only the code definitions below
            // decide the result.
            if (aaApi_SelectColumn(iTableId, iColId) == 1)
                {
                string sColName = aaApi_GetColumnStringProperty(PWConstants.ColumnProperty.Name, 0);
                int iAttrGuiDefs = PWInterface.aaApi_GetActiveInterface();
                int iEnvAttrGuiDefs = PWEnvironment.aaApi_SelectEnvAttrGuiDefs(iEnvId, iTableId, iColId, iAttrGuiDefs, -1);
                if( iEnvAttrGuiDefs > 0 )
                {
                        string sLabel = PWInterface.aaApi_GetEnvAttrGuiDefStringProperty(PWConstants.EnvAttrGuiProps.LABEL, 0);
                        string sPrompt = PWInterface.aaApi_GetEnvAttrGuiDefStringProperty(PWConstants.EnvAttrGuiProps.PROMPT, 0);

                }
                // Unlike GetAttributeColumnNamesFromEnvironment, this selection is narrowed to the
                // given column.
                int iCodeDefCount = PWDocCode.aaApi_SelectEnvCodeDefs(iEnvId, iTableId, iColId, PWConstants.CodeDefinitionType.All);
                for (int i = 0; i < iCodeDefCount; i++)
                {
                    int iEnvironmentId = PWDocCode.aaApi_GetEnvCodeDefNumericProperty(PWConstants.DocumentCodeDefinitionProperty.EnvironmentID, i);
                    int iTableId2 = PWDocCode.aaApi_GetEnvCodeDefNumericProperty(PWConstants.DocumentCodeDefinitionProperty.TableID, i);
                    int iColId2 = PWDocCode.aaApi_GetEnvCodeDefNumericProperty(PWConstants.DocumentCodeDefinitionProperty.ColumnID, i);
                    // An exception while reading one definition is swallowed and the loop moves on
                    // to the next definition.
                    try
                    {
                        int iType = PWDocCode.aaApi_GetEnvCodeDefNumericProperty(PWConstants.DocumentCodeDefinitionProperty.Type, i);
                        int iOrderNo = PWDocCode.aaApi_GetEnvCodeDefNumericProperty(PWConstants.DocumentCodeDefinitionProperty.OrderNumber, i);
                        int iSerialType = PWDocCode.aaApi_GetEnvCodeDefNumericProperty(PWConstants.DocumentCodeDefinitionProperty.SerialType, i);

                        // Returns at the first definition with a positive order number, without
                        // reading the rest.
                        if (iOrderNo > 0)
                            return true;


                    }
                    catch { }

                    int iFlags = PWDocCode.aaApi_GetEnvCodeDefNumericProperty(PWConstants.DocumentCodeDefinitionProperty.Flags, i);
                    string sConnectString = PWDocCode.aaApi_GetEnvCodeDefStringProperty(PWConstants.DocumentCodeDefinitionProperty.ConnectString, i);


                }

            }
            // Reached when the column is not found or no definition has a positive order number.
            return false;
        } 
        #endregion
    }
}

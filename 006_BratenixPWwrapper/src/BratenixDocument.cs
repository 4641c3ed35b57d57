/*
 * Holds one document's identity, its links to parents and references, and two bindable property
 * lists, and fills them through the static PW* wrappers around the document management API. A
 * caller sets ProjectID and ID first, because every loader selects or queries the document by that
 * pair. GetSystemProperties selects the document, copies version, sequence, paths and updater into
 * SystemProperties and the matching fields, then calls GetEnvironment. GetEnvironmentAttributes
 * reads the project's environment column definitions and the document's linked attribute data into
 * Attributes. GetReferences lists nested references and can build a loaded child for each, and the
 * static helpers resolve document system variables and build attribute value lists by substituting
 * tokens into a value-list source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using Bratenix.PWwrapper;

namespace Bratenix.PWwrapper
{
    /// <summary>
    /// One document record. Its fields are filled either directly through the setters or by the
    /// Get* loaders, which overwrite them with values read from the API.
    /// </summary>
    public class BratenixDocument
    {
        private string _Name;
        private string _FileName;
        private string _Version;
        private int _Sequence;
        private string _Environment;
        private int _EnvironmentID;
        private string _URL;
        private string _URN;
        private string _DmsFilePath;
        /// <summary>
        /// Starts at -1, and GetEnvironmentAttributes tests for that value. A loader that selects
        /// by ProjectID and ID needs a real ID set first.
        /// </summary>
        private int _ID = -1;
        private int _ProjectID;
        private int _MasterFileId;

        private BratenixDocumentSet _ParentDocumentSet = null;
        /// <summary>
        /// Stays null until a caller assigns it. Nothing in this class fills it.
        /// </summary>
        private List<BratenixDocument> _Documents = null;
        private BratenixDocument _ParentDocument = null;
        /// <summary>
        /// IsReference is set true only on children built by GetReferences, and HasReferences is
        /// set only by GetReferences when the reference count is above zero.
        /// </summary>
        private bool _IsReference = false;
        private bool _HasReferences = false;
        private List<BratenixDocument> _References = null;

        /// <summary>
        /// BindingList raises ListChanged on Add and Clear, so a bound view follows each reload of
        /// these lists.
        /// </summary>
        private System.ComponentModel.BindingList<BratenixProperty> _SystemProperty = new System.ComponentModel.BindingList<BratenixProperty>();
        private System.ComponentModel.BindingList<BratenixProperty> _Attributes = new System.ComponentModel.BindingList<BratenixProperty>();

        public BratenixDocument()
        {

        }

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; }
        }

        public string Version
        {
            get { return _Version; }
            set { _Version = value; }
        }

        public int Sequence
        {
            get { return _Sequence; }
            set { _Sequence = value; }
        }

        public string Environment
        {
            get { return _Environment; }
            set { _Environment = value; }
        }

        /// <summary>
        /// Browsable(false) hides the internal numeric IDs from a PropertyGrid, while the readable
        /// fields stay visible.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int EnvironmentID
        {
            get { return _EnvironmentID; }
            set { _EnvironmentID = value; }
        }

        public string URL
        {
            get { return _URL; }
            set { _URL = value; }
        }

        public string URN
        {
            get { return _URN; }
            set { _URN = value; }
        }

        public string DmsFilePath
        {
            get { return _DmsFilePath; }
            set { _DmsFilePath = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public int ProjectID
        {
            get { return _ProjectID; }
            set { _ProjectID = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public int MasterFileId
        {
            get { return _MasterFileId; }
            set { _MasterFileId = value; }
        }

        public BratenixDocumentSet ParentDocumentSet
        {
            get { return _ParentDocumentSet; }
            set { _ParentDocumentSet = value; }
        }

        public List<BratenixDocument> Documents
        {
            get { return _Documents; }
            set { _Documents = value; }
        }

        public BratenixDocument ParentDocument
        {
            get { return _ParentDocument; }
            set { _ParentDocument = value; }
        }

        public bool IsReference
        {
            get { return _IsReference; }
            set { _IsReference = value; }
        }

        public bool HasReferences
        {
            get { return _HasReferences; }
            set { _HasReferences = value; }
        }

        public List<BratenixDocument> References
        {
            get { return _References; }
            set { _References = value; }
        }

        public System.ComponentModel.BindingList<BratenixProperty> SystemProperties
        {
            get { return _SystemProperty; }
            set { _SystemProperty = value; }
        }

        public System.ComponentModel.BindingList<BratenixProperty> Attributes
        {
            get { return _Attributes; }
            set { _Attributes = value; }
        }

        /// <summary>
        /// Pass true only when the caller has just selected this same document. The select is then
        /// skipped, and the property reads at index 0 take whatever the last selection returned.
        /// </summary>
        public void GetSystemProperties(bool docalreadyselected = false)
        {
            // Cleared before the select, so a failed select leaves the list empty and the other
            // fields keep their old values.
            SystemProperties.Clear();

            // The select must return exactly 1 to continue; any other result skips all reads.
            if (docalreadyselected || PWDocument.aaApi_SelectDocument(ProjectID, ID) == 1)
            {
                string sDocProp = "";
                // Index 0 reads the first document of the current selection, which is this
                // document after the select above.
                sDocProp = PWDocument.aaApi_GetDocumentStringProperty(PWConstants.DocumentProperty.Version, 0);
                SystemProperties.Add(new BratenixProperty("DOC_PROP_VERSION", "Version", sDocProp.ToString()));
                Version = sDocProp;

                // Added only when above zero, so for a document with no original MasterFileId
                // keeps its previous value and no "Orig File Id" entry appears.
                int iDocProp = PWDocument.aaApi_GetDocumentNumericProperty(PWConstants.DocumentProperty.OriginalNumber, 0);
                if (iDocProp > 0)
                {
                    SystemProperties.Add(new BratenixProperty("DOC_PROP_ORIGINALNO", "Orig File Id", iDocProp.ToString()));
                    MasterFileId = iDocProp;
                }

                // The version number is stored both in the list and in Sequence, even when it is
                // 0.
                iDocProp = PWDocument.aaApi_GetDocumentNumericProperty(PWConstants.DocumentProperty.VersionNumber, 0);
                SystemProperties.Add(new BratenixProperty("DOC_PROP_VERSIONNO", "Sequence", iDocProp.ToString()));
                Sequence = iDocProp;

                // The URL, URN and local path calls take ProjectID and ID directly rather than
                // reading the selection buffer.
                URL = PWDocument.aaApi_GetDocumentNamePath2(ProjectID, ID, false, '\\');
                SystemProperties.Add(new BratenixProperty("DOC_PROP_URL", "URL", URL));

                URN = BratenixFolder.GetDocumentURN(ProjectID, ID, PWConnection.GetActiveDataSourceName());
                SystemProperties.Add(new BratenixProperty("DOC_PROP_URN", "URN", URN));

                DmsFilePath = PWDocument.aaApi_GetDocumentFileName(ProjectID, ID);
                SystemProperties.Add(new BratenixProperty("DOC_PROP_PATH", "LocalPath", DmsFilePath));

                sDocProp = PWDocument.aaApi_GetDocumentStringProperty(PWConstants.DocumentProperty.UpdateTime, 0);
                SystemProperties.Add(new BratenixProperty("DOC_PROP_FILE_UPDATE_TIME", "File Updated", sDocProp));

                // Both updater entries appear only for a positive user ID. Otherwise the list ends
                // without them.
                iDocProp = PWDocument.aaApi_GetDocumentNumericProperty(PWConstants.DocumentProperty.FileUpdater, 0);
                if (iDocProp > 0)
                {
                    SystemProperties.Add(new BratenixProperty("DOC_PROP_FILE_UPDATER_NAME", "Updated By", PWUser.GetUserName(iDocProp)));
                    SystemProperties.Add(new BratenixProperty("DOC_PROP_FILE_UPDATER_DESCRIPTION", "Updated By Description", PWUser.GetUserNameDescription(iDocProp)));
                }

                // Its return value is ignored, so a project without environment info still
                // completes here and Environment keeps its old value.
                GetEnvironment();
            }
        }

        /// <summary>
        /// Returns the Value of the first entry whose Name equals property, for example a key added
        /// above such as "DOC_PROP_URL".
        /// </summary>
        public string GetSystemProperty(string property)
        {
            var firstOrDefault = SystemProperties.Where(x => x.Name == property).FirstOrDefault();

            if (firstOrDefault != null)
                return firstOrDefault.Value;

            // Returns "" rather than null for a missing key, and also before any load has run,
            // since the list starts empty.
            return "";
        }

        /// <summary>
        /// Sets Environment and EnvironmentID only when the project lookup succeeds. On false both
        /// keep their previous values.
        /// </summary>
        public bool GetEnvironment()
        {
            int iEnvID = 0;
            int iTableID = 0;
            int iKind = 0;

            // The lookup fills iEnvID through the ref parameter, and that is the value stored in
            // EnvironmentID.
            if (!PWAttributes.aaApi_GetEnvTableInfoByProject(ProjectID, ref iEnvID, ref iTableID, ref iKind))
                return false;

            string sEnv = PWEnvironment.aaApi_GetEnvStringProperty(PWConstants.EnvironmentProperty.Name, 0);
            Environment = sEnv;
            EnvironmentID = iEnvID;

            return true;
        }

        /// <summary>
        /// Returns false when the project has no environment or the environment has no GUI
        /// attribute definitions. Attributes is empty in both cases.
        /// </summary>
        public bool GetEnvironmentAttributes()
        {
            // Cleared first, so every early return leaves no stale attributes behind.
            Attributes.Clear();

            int iEnvID = 0;
            int iTableID = 0;
            int iKind = 0;
            int iRow;
            int iCol;
            int iEnvAttrGuiCnt;

            string s_Header;
            string s_Value;
            string s_Label;

            int iLinkedData;

            if (!PWAttributes.aaApi_GetEnvTableInfoByProject(ProjectID, ref iEnvID, ref iTableID, ref iKind))
                return false;

            int iEnvTableID = PWEnvironment.aaApi_GetEnvNumericProperty(PWConstants.EnvironmentProperty.TableID, 0);
            string sEnv = PWEnvironment.aaApi_GetEnvStringProperty(PWConstants.EnvironmentProperty.Name, 0);

            // Environment is updated before the GUI definition check, so it changes even when the
            // method then returns false.
            Environment = sEnv;
            EnvironmentID = iEnvID;

            iEnvAttrGuiCnt = 0;
            // The count of GUI definitions is kept as the bound for the label search in the loop
            // below.
            if ((iEnvAttrGuiCnt = PWEnvironment.aaApi_SelectEnvAttrGuiDefs(iEnvID, iTableID, -1, -1, -1)) == 0)
                return false;

            int iRet = PWEnvironment.aaApi_SelectEnvAttrDefs(iEnvID, iTableID, -1);

            // The select call writes the count of linked data into this variable through ref. If
            // it stays 0 the loop is skipped and the method returns true with an empty list.
            iLinkedData = 0;

            if (ID != -1)
            {
                if ((iRet = PWAttributes.aaApi_SelectLinkDataByObject(iTableID, PWConstants.ObjectTypeForLinkData.Document, ProjectID, ID, "", ref iLinkedData, null, 0)) <= 0)
                {
                }
            }
            else
            {
                PWAttributes.aaApi_SelectLinkDataByObject(iTableID, PWConstants.ObjectTypeForLinkData.Document, ProjectID, ID, "", ref iLinkedData, null, 0);
            }

            // iLinkedData bounds this counter, which is used as the second index for the column
            // ID, name and value reads, with 0 as the first index of the value read.
            for (iRow = 0; iRow < iLinkedData; iRow++)
            {
                s_Label = "";

                // Finds the GUI definition whose COLUMNID equals this column's ID. For example,
                // with definitions for column IDs 10, 11 and 12 and a column ID of 11, the label
                // comes from definition index 1, and with no match the label stays "".
                for (iCol = 0; iCol < iEnvAttrGuiCnt; iCol++)
                {
                    if (PWEnvironment.aaApi_GetEnvAttrGuiDefNumericProperty(PWConstants.EnvAttrGuiProps.COLUMNID, iCol) == (PWAttributes.aaApi_GetLinkDataColumnNumericProperty(PWConstants.LinkDataProperty.ColumnID, iRow)))
                    {
                        s_Label = PWEnvironment.aaApi_GetEnvAttrGuiDefStringProperty(PWConstants.EnvAttrGuiProps.LABEL, iCol);
                        break;
                    }
                }

                s_Header = PWAttributes.aaApi_GetLinkDataColumnStringProperty(PWConstants.LinkDataProperty.ColumnName, iRow);
                s_Value = PWAttributes.aaApi_GetLinkDataColumnValue(0, iRow);

                // The "a_attrno" column is read but never added to Attributes.
                if (s_Header != "a_attrno")
                {
                    Attributes.Add(new BratenixProperty(s_Header, s_Label, s_Value));
                }
            }

            return true;
        }

        /// <summary>
        /// Resolves one document system variable to text. It returns false with sysVariableValue ""
        /// for unknown names and for an empty name or description.
        /// </summary>
        public static bool GetDocumentInfos(int iProjId, int iDocId, string sysVariableName, out string sysVariableValue)
        {
            sysVariableValue = "";

            // A select result of 0 or less means the document was not found, and the method
            // returns false.
            if (PWDocument.aaApi_SelectDocument(iProjId, iDocId) <= 0)
                return false;

            switch (sysVariableName)
            {
                // An int always formats to a non-empty string, so this case returns true whenever
                // the select succeeded, for example "1234" for document 1234.
                case "$DOCUMENT$":

                    sysVariableValue = iDocId.ToString();

                    if (sysVariableValue != "")
                        return true;

                    break;
                case "$DOCUMENT.FULLNAME$":

                    sysVariableValue = PWDocument.aaApi_GetDocumentStringProperty(PWConstants.DocumentProperty.Name, 0);

                    if (sysVariableValue != "")
                        return true;

                    break;
                case "$DOCUMENT.FULLDESCR$":

                    sysVariableValue = PWDocument.aaApi_GetDocumentStringProperty(PWConstants.DocumentProperty.Desc, 0);

                    if (sysVariableValue != "")
                        return true;

                    break;
            }

            return false;
        }

        /// <summary>
        /// Without getRefInfo, only HasReferences is updated and References stays an empty list.
        /// </summary>
        public void GetReferences(bool getRefInfo = false)
        {
            // Each call replaces the list, so children from an earlier call are dropped.
            References = new List<BratenixDocument>();


            IntPtr l_lstRef = PWReferences.aaApi_SelectNestedReferencesList(ProjectID, ID, 0, -1);

            int iRefCnt = PWGuid.aaApi_GuidListGetSize(l_lstRef);

            // HasReferences is only ever set true here. A count of 0 leaves an earlier true in
            // place.
            if (iRefCnt > 0)
                HasReferences = true;

            if (getRefInfo)
            {
                for (int i = 0; i < iRefCnt; i++)
                {
                    // A GUID that does not resolve to a document is skipped, so References can
                    // hold fewer entries than iRefCnt.
                    int iDoc = PWGuid.aaApi_GUIDSelectDocument(PWGuid.aaApi_GuidListGetAt(l_lstRef, i));

                    if (iDoc > 0)
                    {
                        BratenixDocument oDoc = new BratenixDocument();

                        // These four reads come straight after the GUID select and before
                        // GetSystemProperties, which selects again by ID and ProjectID. Those two
                        // must already be set at that point.
                        oDoc.ID = PWDocument.aaApi_GetDocumentNumericProperty(PWConstants.DocumentProperty.ID, 0);
                        oDoc.ProjectID = PWDocument.aaApi_GetDocumentNumericProperty(PWConstants.DocumentProperty.ProjectID, 0);
                        oDoc.Name = PWDocument.aaApi_GetDocumentStringProperty(PWConstants.DocumentProperty.Name, 0);
                        oDoc.FileName = PWDocument.aaApi_GetDocumentStringProperty(PWConstants.DocumentProperty.FileName, 0);
                        // False makes the child run its own select by the ID and ProjectID just
                        // read. Its own References are not loaded, so nesting stops at one level.
                        oDoc.GetSystemProperties(false);
                        oDoc.GetEnvironmentAttributes();

                        // Links each child back to this document so a caller can walk from a
                        // reference to the document that holds it.
                        oDoc.ParentDocument = this;
                        oDoc.IsReference = true;

                        References.Add(oDoc);
                    }
                }
            }
        }

        /// <summary>
        /// Plain holder for one extra field: a label, a field name, an SQL text and a key-to-value
        /// list.
        /// </summary>
        public class AdditionalItem
        {
            private string _Label;
            private string _Fieldname;
            private string _SQL;
            /// <summary>
            /// SortedList keeps keys unique and in sorted order, and adding a duplicate key throws.
            /// </summary>
            private SortedList<string, string> _ValueList = new SortedList<string, string>();

            public AdditionalItem()
            {

            }

            public string Label
            {
                get { return _Label; }
                set { _Label = value; }
            }

            public string Fieldname
            {
                get { return _Fieldname; }
                set { _Fieldname = value; }
            }

            public string SQL
            {
                get { return _SQL; }
                set { _SQL = value; }
            }

            public SortedList<string, string> ValueList
            {
                get { return _ValueList; }
                set { _ValueList = value; }
            }
        }

        /// <summary>
        /// Wraps a list of AdditionalItem entries. It starts empty, not null.
        /// </summary>
        public class AdditionalValues
        {
            private List<AdditionalItem> _Items = new List<AdditionalItem>();

            public AdditionalValues()
            {

            }

            public List<AdditionalItem> Items
            {
                get { return _Items; }
                set { _Items = value; }
            }
        }

        /// <summary>
        /// This builds the selectable values for one attribute from its value-list source.
        /// "$EDIT#field$" tokens load the list of the attribute named by field, and that list is
        /// the result. Other system variables are substituted into the source text in place.
        /// </summary>
        public static SortedList<string, string> GetAttributeValueList(AttributesOnEnvironment attribLinkedToEnv, int iEnvID, int iProjID, int iTableID, int iColID, ref BratenixAttribute attribute)
        {
            BratenixAttribute dependentAttrib;
            string dependentValue;
            bool dependentListLoaded = false;

            var valueList = new SortedList<string, string>();

            // With no PWValueList, both passes are skipped and an empty list is returned.
            if (attribute.PWValueList != null)
            {
                if (attribute.PWValueList.ValueListSource != null)
                {
                    // Each token found in the source is handled in order. When several "$EDIT#"
                    // tokens match attributes, the list from the last one is the one that
                    // survives.
                    var valuesLists = PWSystemVariable.GetSystemVariablesFromString(attribute.PWValueList.ValueListSource);

                    foreach (var sysVariableValue in valuesLists)
                    {
                        if (sysVariableValue.Contains("$EDIT#"))
                        {
                            // Strips the marker and dollar signs, so "$EDIT#STATUS$" becomes
                            // "STATUS", which must equal a FieldName in attribLinkedToEnv exactly.
                            var strAttribute = sysVariableValue.Replace("$EDIT#", "").Replace("$", "").Trim();

                            dependentAttrib = attribLinkedToEnv.Attributes.Where(x => x.FieldName == strAttribute).FirstOrDefault();

                            if (dependentAttrib != null)
                            {
                                valueList = BratenixValueList.GetValueList(dependentAttrib.ValueListType, iEnvID, dependentAttrib.PWTableID,
                                                dependentAttrib.PWColumnID, -1, dependentAttrib.PWValueList?.ValueListSource);
                                dependentListLoaded = true;
                            }
                        }
                        else
                        {
                            var sortedList = new SortedList<string, string>();
                            dependentValue = "";

                            // Resolves the token for this project and environment with document
                            // -1, writing the result into dependentValue through ref.
                            PWSystemVariable.SystemVariableGet(iProjID, -1, iEnvID, sysVariableValue, ref dependentValue, sortedList, true);

                            // This edits the source stored on the attribute, and the attribute is
                            // passed by ref, so the caller keeps the substituted text after the
                            // call. An unresolved token stays in the source as it was.
                            if (!string.IsNullOrEmpty(dependentValue))
                                attribute.PWValueList.ValueListSource = attribute.PWValueList.ValueListSource.Replace(sysVariableValue, dependentValue);
                        }
                    }

                    // The SQL select runs after every token is handled, and only when no "$EDIT#"
                    // token loaded a dependent list above, which stays the result.
                    if (!dependentListLoaded)
                        valueList = BratenixValueList.GetValueList(PWAttributes.PWValueListType.SQLSelect, iEnvID, iTableID, iColID, -1, attribute.PWValueList.ValueListSource);
                }
            }

            // This second pass scans DefaultValueSource for tokens and then runs the value-list
            // source again. Its result replaces the list from the first pass, unless an "$EDIT#"
            // token in either pass loaded a dependent list.
            if (attribute.PWValueList != null && attribute.PWValueList.DefaultValueSource != null)
            {
                var defaultValueLists = PWSystemVariable.GetSystemVariablesFromString(attribute.PWValueList.DefaultValueSource);

                foreach (var sysVariableValue in defaultValueLists)
                {
                    if (sysVariableValue.Contains("$EDIT#"))
                    {
                        // The same "$EDIT#" handling as in the first pass. A dependent list found
                        // here also sets dependentListLoaded and blocks the SQL run below.
                        var strAttribute = sysVariableValue.Replace("$EDIT#", "").Replace("$", "").Trim();

                        dependentAttrib = attribLinkedToEnv.Attributes.Where(x => x.FieldName == strAttribute).FirstOrDefault();

                        if (dependentAttrib != null)
                        {
                            valueList = BratenixValueList.GetValueList(dependentAttrib.ValueListType, iEnvID, dependentAttrib.PWTableID,
                                                dependentAttrib.PWColumnID, -1, dependentAttrib.PWValueList?.ValueListSource);
                            dependentListLoaded = true;
                        }
                    }
                    else
                    {
                        var sortedList = new SortedList<string, string>();
                        dependentValue = "";

                        PWSystemVariable.SystemVariableGet(iProjID, -1, iEnvID, sysVariableValue, ref dependentValue, sortedList, true);

                        // Tokens found in DefaultValueSource are substituted into ValueListSource,
                        // not into DefaultValueSource. The SQL run below therefore sees both sets
                        // of substitutions.
                        if (!string.IsNullOrEmpty(dependentValue))
                            attribute.PWValueList.ValueListSource = attribute.PWValueList.ValueListSource.Replace(sysVariableValue, dependentValue);
                    }
                }

                if (!dependentListLoaded)
                    valueList = BratenixValueList.GetValueList(PWAttributes.PWValueListType.SQLSelect, iEnvID, iTableID, iColID, -1, attribute.PWValueList.ValueListSource);
            }

            // Returns a fresh, possibly empty list. It is either from the last dependent lookup or
            // from the last SQL run.
            return valueList;
        }

        /// <summary>
        /// Shows the document by Name in bound lists and combo boxes. It returns null when Name was
        /// never set.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}

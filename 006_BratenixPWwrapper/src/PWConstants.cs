/*
 * Holds the numeric codes, enums and record layouts shared with the native client. Each property
 * enum gives several names to one number, so any alias reads the same property; many small enums
 * carry a single member whose value the wrapper passes or compares. The structs use sequential
 * layout so their fields line up with the native records when marshalled, and the Unicode ones
 * send strings as UTF-16 pointers.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.PWwrapper
{
    /// <summary>
    /// Numbers shared with the client: a property number is the column a Get*Property call reads
    /// (1 = first), and every name a caller uses for a property carries that property's one number.
    /// </summary>
    public static class PWConstants
    {
        public const int AAERR_USERERROR_FIRST = 60000;

        public enum DataSourceType { Unknown = 0 }
        public enum VaultType { Normal = 0 }
        public enum aaProjectType { aaPT_RICH = 1 }
        public enum aaDocSetType { aaDST_DOC_SET = 1 }
        public enum aaReturnCodes { aaSUCCESS = 1 }
        public enum PWResultEnum { IDOK = 1 }
        public enum LinkType { BoundDocument = 1 }
        public enum ObjectTypeForLinkData { Document = 1 }
        /// <summary>
        /// An enum with no members still converts to and from any int by cast, so callers can pass
        /// numeric flag values without named members.
        /// </summary>
        public enum LinkDataSelectFlags { }
        public enum SelectProjectFlags { ShowSoftLinks = 1 }
        public enum CodeDefinitionType { All = -1 }
        public enum DocumentCodeTypes { CodeType = 1 }
        public enum DocumentCodeFieldTypes { }
        public enum DocumentCodeSerialType { SerialNumber = 1, DYNAMISK = 2 }
        public enum AttributeDefinitionFieldAccess { Write = 1, ReadOnly = 2 }
        public enum AttributeDefinitionValueCheck { List = 1, Dll = 2, Strict = 3 }
        /// <summary>
        /// Aliases share values, so Enum.ToString on 1 may give either TextValue or FreeValue;
        /// compare these by value, never by name.
        /// </summary>
        public enum AttributeDefaultValueTypes { Undefined = 0, None = 0, TextValue = 1, FreeValue = 1, SystemValue = 2, SystemVariable = 2, DataSource = 3, ValueList = 3, ListValue = 4, LocalValue = 5 }

        /// <summary>
        /// Flags lets masks be combined with | and makes ToString list each set member.
        /// </summary>
        [Flags]
        public enum AccessMasks { AAPROJMASK_NEW_SUBPROJECT = 1 }

        public enum ProjectProperty
        {
            /// <summary>
            /// Names on one line are aliases: PROJECTNAME and aaPROJ_NAME are both 2, so either
            /// reads the same property.
            /// </summary>
            ID = 1, aaPROJ_ID = 1, PROJECTID = 1,
            Name = 2, aaPROJ_NAME = 2, PROJECTNAME = 2,
            Desc = 3, aaPROJ_DESC = 3, PROJECT_PROP_DESCRIPTION = 3, PW_WSPJP_PROJECT_DESCRIPTION = 3,
            Code = 4, Type = 5, aaPROJ_TYPE = 5,
            EnvironmentID = 6, aaPROJ_ENVP_ID = 6, TABLEID = 6,
            StorageID = 7, STORAGEID = 7, ManagerID = 8, CreatorID = 9, UpdaterID = 10, CreateTime = 11, UpdateTime = 12,
            WorkflowID = 13, StateID = 14, ClassID = 15, ClassInstanceID = 16,
        }

        public enum DocumentProperty
        {
            ID = 1, DOCUMENTID = 1, aaDOC_ID = 1,
            ProjectID = 2, PROJECTID2 = 2, aaDOC_PROJECT_ID = 2,
            /// <summary>
            /// Six names share 3; a switch over DocumentProperty cannot have case labels for two of
            /// them, as duplicate case values do not compile.
            /// </summary>
            Name = 3, DOCUMENTNAME = 3, DOC_PROP_NAME = 3, ATTR_pdmNAME = 3, aaDOC_NAME = 3, DOC_PROP_USER_FILENAME = 3,
            Desc = 4, DM_PROP_DESC = 4,
            FileName = 5, FILENAME = 5, DOC_PROP_FILENAME = 5, DOC_PROP_FILE_NAME = 5, ATTR_pdmFILE = 5, aaDOC_FILE_NAME = 5, DM_PROP_ACTUAL_FILENAME = 5,
            Version = 6, VERSIONNAME = 6, VersionNumber = 7,
            OriginalNumber = 8, DOCUMENTROOT = 8, aaDOC_MASTERFILE_ID = 8,
            /// <summary>
            /// SetID is 10 and aaDOC_SET_TYPE is 11, so these two are different properties.
            /// </summary>
            ItemType = 9, aaDOC_TYPE = 9, SetID = 10, aaDOC_SET_TYPE = 11, IsLogicalSetMaster = 12, aaDOC_STATUS = 13,
            FileUpdater = 14, UpdateTime = 15,
        }

        public enum EnvironmentProperty { ID = 1, aaENVP_ID = 1, Name = 2, aaENVP_NAME = 2, ENV_PROP_NAME = 2, Desc = 3, TableID = 4, EnvProp_DocClassID = 4, AttrNo = 5, Flags = 6 }
        public enum UserProperty { CURRENT_USER_NAME = 2, CURRENT_USER_USER_DESCRIPTION = 3, CURRENT_USER_EMAIL = 4 }
        public enum GuiProperty { Name = 2 }
        public enum EnvAttrGuiProps { GUIID = 1, COLUMNID = 3, LABEL = 4, PROMPT = 5 }
        public enum AttributeDefinitionProperty { ColumnID = 3, FieldFlags = 4, FieldAccess = 5, FieldLength = 6, FieldFormat = 7, DefaultValueType = 8, DefaultValue = 9, ValueListType = 10, ValueListSource = 11 }
        public enum ColumnProperty { ColumnID = 1, ColumnProp_ID = 1, Name = 2, ColumnProp_Name = 2 }
        public enum DocumentCodeDefinitionProperty { EnvironmentID = 1, TableID = 2, ColumnID = 3, Type = 4, SerialType = 5, Flags = 6, OrderNumber = 7, ConnectString = 8 }
        public enum LinkDataProperty { ColumnID = 1, ColumnName = 2 }
        public enum LinkProperty { ColumnValue = 3 }
        public enum SqlSelectProperties { SQLSELECT_COLUMN_NAME = 1 }
        public enum StorageProperty { Name = 2 }
        public enum StateProperty { Name = 2 }
        public enum TableProperty { Name = 2 }
        public enum ODSAttributeProperty { Name = 1, DataLength = 2 }

        /// <summary>
        /// With CharSet.Unicode, lpctstrTitle is marshalled as a pointer to UTF-16 text;
        /// plProjectIds and plDocumentIds are raw pointers, so the marshaller copies no array for
        /// them and whatever memory they point to is the caller's to allocate and free.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct AAOPENDOCSDLG2_PARAM
        {
            public uint ulMask;
            public uint ulFlags;
            public IntPtr hWndParent;
            public string lpctstrTitle;
            public int lStartProjectId;
            public int lStartDocId;
            public int lCount;
            public IntPtr plProjectIds;
            public IntPtr plDocumentIds;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct AADOCSELECT_ITEM
        {
            public IntPtr lpProject;
            public string lpctstrFileName;
        }

        /// <summary>
        /// Field order fixes the offsets native code reads; reordering Flags, VaultID and
        /// EnvironmentID changes the layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct VaultDescriptor
        {
            public uint Flags;
            public int VaultID;
            public int EnvironmentID;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct AaDocItem
        {
            public int lProjectId;
            public int lDocumentId;
        }

        /// <summary>
        /// Same two ints as AaDocItem, giving both the same 8-byte layout; _AAEALINKAGE embeds it
        /// inline after two ints, making a 16-byte record.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct _AADOC_ITEM
        {
            public int lProjectId;
            public int lDocumentId;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct _AAEALINKAGE
        {
            public int lEnvironmentId;
            public int lLinkageType;
            public _AADOC_ITEM documentId;
        }

        public struct AaProjItem { }
        public struct DocumentCreateParam { }
    }
}

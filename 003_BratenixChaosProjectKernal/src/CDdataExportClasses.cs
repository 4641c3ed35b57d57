/*
 * Data classes that make up the export tree and its processing log. FolderInfo describes one
 * folder relative to a chosen root and holds its MainFile list, its Dms-prefixed ids, workflow and
 * value-list settings. Members marked XmlIgnore live in memory only and are dropped when the tree
 * is written as XML. LogResult pairs a LogItem, naming the folder or file acted on, with a
 * LogMessage describing the action and its FunctionResult. LogView carries those values together
 * with a vault id as one flat record.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace Bratenix.ChaosProjectKernal
{
    public class FolderInfo
    {
        public List<MainFile> Files { get; set; } = new List<MainFile>();

        [Browsable(false)]
        public int DmsVaultID { get; set; } = -1;
        [Browsable(false)]
        public int DmsParentVaultID { get; set; } = -1;

        [Browsable(false)]
        public int DmsStorageID { get; set; } = -1;

        public string EnvironmentName { get; set; } = "";

        public string DmsWorkflowName { get; set; } = "";
        /// <summary>
        /// Used when XML is read back. It recreates LogResults, which XmlIgnore keeps out of the
        /// file.
        /// </summary>
        public FolderInfo()
        {
            LogResults = new List<LogResult>();
        }

        /// <summary>
        /// Describes the directory that contains path; SubRootFolder is that directory relative to
        /// selectedroot, plus a trailing backslash. For example, root C:\Root and path
        /// C:\Root\A\B\x.dwg give Name B and SubRootFolder A\B\, and a document set drops one more
        /// leading character. When the directory is no longer than the root plus one character,
        /// such as the root itself, SubRootFolder falls back to Name followed by a backslash.
        /// </summary>
        public FolderInfo(string selectedroot, string path, bool isDocSet = false)
        {
            var info = new DirectoryInfo(Path.GetDirectoryName(path));
            if (info == null)
                return;

            Name = info.Name;
            if (info.FullName.Length >= selectedroot.Length + 1)
            {
                if (!isDocSet)
                    SubRootFolder = info.FullName.Substring(selectedroot.Length + 1) + "\\";
                else
                    SubRootFolder = info.FullName.Substring(selectedroot.Length + 2) + "\\";
            }
            else
            {
                SubRootFolder = Name + "\\";
            }
            RealPath = info.FullName;
            LogResults = new List<LogResult>();
        }

        [DisplayName("Folder")]
        public string Name { get; set; }
        public string RealPath { get; set; }
        public string SubRootFolder { get; set; }
        [Browsable(false)]
        public bool IsDocumentSet { get; set; }
        public bool Created { get; set; }
        [Browsable(false)]
        public bool Exists { get; set; }

        [Browsable(false)]
        public int DmsEnvironmentID { get; set; }

        [Browsable(false)]
        public ValueList DmsValueList { get; set; }

        [Browsable(false), System.Xml.Serialization.XmlIgnore]
        public bool PermissionToCreate { get; set; }
        [Browsable(false), System.Xml.Serialization.XmlIgnore]
        public string AccessMasks { get; set; }

        /// <summary>
        /// Excluded from XML, so log entries stay in memory and are not part of saved exports or
        /// clones.
        /// </summary>
        [Browsable(false), System.Xml.Serialization.XmlIgnore]
        public List<LogResult> LogResults { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public List<FolderInfo> FoldersParts { get; set; }
        
        /// <summary>
        /// The text form is the relative folder path, so it is null for instances built with the
        /// parameterless constructor until SubRootFolder is set.
        /// </summary>
        public override string ToString()
        {
            return SubRootFolder;
        }
    }

    public class LogResult
    {
        public LogMessage Message { get; set; } = new LogMessage();

        public LogResult(int sequence)
        {
            Sequence = sequence;
        }

        /// <summary>
        /// Uses the numeric value of the item type as the sequence number.
        /// </summary>
        public LogResult(ItemType itemType) : this((int)itemType) { }

        public int Sequence { get; set; }

        public LogItem Item { get; set; }

        public override string ToString()
        {
            return "LogResult [" + Item.Name + "]";
        }
    }

    public class LogItem
    {
        public LogItem(string name, ItemType itemType)
        {
            Name = name;
            ItemType = itemType;
        }

        /// <summary>
        /// Accepts a FolderInfo or a System.IO.FileInfo. Any other object, including null, leaves
        /// Name null and ItemType at its default value.
        /// </summary>
        public LogItem(object logitem)
        {
            var folderInfo = logitem as FolderInfo;
            if (folderInfo != null)
            {
                Name = folderInfo.Name;
                ItemType = ItemType.Folder;
                return;
            }
            var fileInfo = logitem as FileInfo;
            if (fileInfo != null)
            {
                Name = fileInfo.Name;
                ItemType = ItemType.File;
            }
        }

        public string Name { get; set; }

        public ItemType ItemType { get; set; }

        public override string ToString()
        {
            return string.Format("{0} - {1}", Name, ItemType);
        }
    }
    public class LogMessage
    {
        public string Action { get; set; }
        public string Path { get; set; }

        public FunctionResult Result { get; set; }

        public string Message { get; set; }

        public string Detail { get; set; }

        public override string ToString()
        {
            return string.Format("{0} = Result: {1} [ Message: {2} Detail: {3} ]", Action, Result, Message, Detail);
        }
    }

    /// <summary>
    /// Holds the fields of a LogItem and its LogMessage together with a vault id in one flat
    /// record.
    /// </summary>
    public class LogView
    {
        public LogView()
        {

        }

        public LogView(int vaultid, int sequence, string name, ItemType itemType, FunctionResult result, string action, string path, string message, string detail)
        {
            DmsVaultID = vaultid;
            Sequence = sequence;
            Name = name;
            ItemType = itemType;
            Result = result;
            Action = action;
            Path = path;
            Message = message;
            Detail = detail;
        }

        public int DmsVaultID { get; set; }
        public int Sequence { get; set; }

        public string Name { get; set; }

        public ItemType ItemType { get; set; }

        public FunctionResult Result { get; set; }

        public string Action { get; set; }
        public string Path { get; set; }
        public string Message { get; set; }

        public string Detail { get; set; }

    }

    public class ValueList
    {
        public string DefaultValue { get; set; }

        public ValueListType ValueListType { get; set; }

        public string ValueListString { get; set; }

        public string DefaultValueString { get; set; }

        public List<string> PrerequisiteValueList { get; set; }
    }

}

/*
 * Declares the contract for an export object that can be cloned, serialized and saved and that has
 * paths and a bindable folder list, plus enums for operation results, item kinds and value-list
 * sources.
 */
using System;

namespace Bratenix.ChaosProjectKernal
{
    public interface ICDdataExport
    {
        CDdataExport Clone();
        void Save();
        void Save(string fileName);
        bool Save(string fileName, out Exception exception);
        string Serialize();
        string ChaosDesktopPath { get; set; }
        System.ComponentModel.BindingList<FolderInfo> FilesAndFolders { get; set; }
        string Path { get; set; }
    }

    public enum FunctionResult
    {
        NONE,
        SUCCESS,
        CANCEL,
        FAILED,
        EXISTS,
        MISSING,
        NOWRITEACCESS,
        INFORMATION,
        CHECKEDOUT,
        CHECKEDIN,
        WARNING

    }

    /// <summary>
    /// The explicit numbers fix each member's integer value, so reordering members does not change
    /// stored or compared integers.
    /// </summary>
    public enum ItemType
    {
        File=0,
        Folder=1,
        Metadata=2,
        Datasource=3,
        Document=4,
        Attribute=5
    }
    

    public enum ValueListType
    {
        SQLSelect=0,
        DLLFunction=1,
        FixedList=2,
        DocCodePlaceHolder=3,
        None=4
    }
    
}

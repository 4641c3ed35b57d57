/*
 * Declares the COM contract for a folder. It reaches its parent and the IFolders and IDocuments
 * beneath it, creates documents and sub-folders, finds items by path and runs searches. It also
 * handles project settings such as IsContainer, IsTemplate, CreateProject and ProjectIsOff. Like
 * IDocument, it redeclares many IFolderItem members under its own dispatch ids and adds overloads
 * such as Refresh2(bool) beside the base Refresh2(bool, bool).
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [Guid("48C4F4D1-AB00-40D0-9091-9896AFA2846C"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface IFolder : IFolderItem
    {
        [DispId(256)]
        IFolders Parent { get; }
        [DispId(257)]
        IFolder ParentFolder { get; }
        [DispId(258)]
        IFolders SubFolders { get; }
        [DispId(259)]
        IDocuments Documents { get; }
        [DispId(260)]
        FolderType FolderType { get; }
        [DispId(261)]
        bool IsContainer { get; set; }
        [DispId(262)]
        bool IsTemplate { get; set; }
        [DispId(263)]
        bool HasConfig { get; }
        [DispId(264)]
        ILog ProjectLog { get; }
        [DispId(265)]
        IJobs Jobs { get; }
        [DispId(272)]
        bool CanHaveConfig { get; }
        [DispId(273)]
        bool CanContainProjects { get; }
        [DispId(274)]
        void Close();
        [DispId(275)]
        void Refresh();
        [DispId(276)]
        IDocument CreateDocument(string DocumentName, object TypeOrTemplate);
        [DispId(277)]
        IFolder CreateFolder(string FolderName);
        [DispId(278)]
        void RefreshSubFolders();
        /// <summary>
        /// FindFolderOrDocument returns IFolderItem, so a caller checks ItemType or casts to
        /// IFolder or IDocument before using type-specific members; FindFolderOrDocumentNoRefresh
        /// returns the same type.
        /// </summary>
        [DispId(279)]
        IFolderItem FindFolderOrDocument(string Path);
        [DispId(280)]
        void Search(ISearchCriteria Criteria, bool Recursive, ISearchProgressMeter Progress);
        [DispId(281)]
        void CreateProject();
        [DispId(288)]
        bool HasCapability(FolderCapability Capability);
        [DispId(289)]
        IEffectiveRights EffectiveRights { get; }
        [DispId(290)]
        IFolder ProjectRoot { get; }
        [DispId(291)]
        string FullName { get; }
        [DispId(292)]
        string Name { get; set; }
        [DispId(293)]
        string PhysicalStorage { get; }
        [DispId(294)]
        IMetadataConfig Config { get; }
        [DispId(295)]
        IConnection Connection { get; }
        [DispId(296)]
        IFolderItem MirrorItem { get; set; }
        [DispId(297)]
        IFolder Folder { get; }
        [DispId(304)]
        void Delete(bool Recursive);
        [DispId(305)]
        bool HasProperty(PropertyType Property);
        [DispId(306)]
        IMetadata Metadata { get; }
        /// <summary>
        /// CopyTo3 is redeclared from IFolderItem with id 307 here instead of 304; one public
        /// method in an implementing class satisfies both.
        /// </summary>
        [DispId(307)]
        void CopyTo3(IFolder Destination, IProgressMeter Progress, CopyIncludeTypes IncludeTypes, string NewName, bool CopyChilds);
        [DispId(308)]
        bool IsValidDocName(string DocName);
        [DispId(309)]
        DateTime CreationTime { get; }
        [DispId(310)]
        IUser Owner { get; }
        [DispId(311)]
        string GetOwnerGroup();
        [DispId(312)]
        DateTime LastWriteTime { get; }
        /// <summary>
        /// Refresh2 here takes one flag, while IFolderItem.Refresh2 takes doNotify and fullRefresh,
        /// so an implementer must provide both overloads.
        /// </summary>
        [DispId(313)]
        void Refresh2(bool fullRefresh);
        [DispId(320)]
        void ClearItem();
        [DispId(321)]
        void ClearChildItems(bool ClearDocumentsOnly);
        [DispId(322)]
        IFolderItem FindFolderOrDocumentNoRefresh(string Path);
        [DispId(323)]
        bool ProjectIsOff { get; set; }
        [DispId(324)]
        bool IsReady { get; }
        [DispId(325)]
        string VolumeLabel { get; }
    }
}

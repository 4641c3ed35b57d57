/*
 * Declares the members shared by folders, documents and document versions: name and location,
 * metadata, permissions and effective rights, owner, timestamps, mirror and remote links, and
 * copy, move and delete. IFolder, IDocument and IDocVersion all derive from it, so code walking a
 * tree can hold any node as IFolderItem and inspect ItemType.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    /// <summary>
    /// The Guid is the interface's COM IID; changing it, or any dispatch id below, breaks clients
    /// already bound to the old values.
    /// </summary>
    [Guid("87228332-BDF1-4295-B229-8CF48FF3E02F"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface IFolderItem
    {
        [DispId(256)]
        IFolderItem ParentItem { get; }
        [DispId(257)]  
        IDocManager DocManager { get; }
        [DispId(258)]
        IConnection Connection { get; }
        [DispId(259)]
        IMetadataConfig Config { get; }
        [DispId(260)]
        string Name { get; set; }
        [DispId(261)]
        string FullName { get; }
        [DispId(262)]
        FolderItemType ItemType { get; }
        [DispId(263)]
        IMetadata Metadata { get; }
        [DispId(264)]
        IPermissions Permissions { get; }
        [DispId(265)]
        IEffectiveRights EffectiveRights { get; }
        [DispId(272)]
        IUser Owner { get; }
        [DispId(273)]
        string PhysicalStorage { get; }
        [DispId(274)]
        IFolder ProjectRoot { get; }
        [DispId(275)]
        ILog Log { get; }
        [DispId(276)]
        IFolder Folder { get; }
        [DispId(277)]
        DateTime CreationTime { get; }
        [DispId(278)]
        DateTime LastWriteTime { get; }
        [DispId(279)]
        IFolderItem MirrorItem { get; set; }
        [DispId(280)]
        IFolderItem RemoteItem { get; set; }
        [DispId(281)]
        bool ReadOnly { get; set; }
        [DispId(288)]
        string ShortName { get; }
        [DispId(289)]
        void Delete(bool Recursive);
        [DispId(290)]
        void CopyTo(IFolder Destination, IProgressMeter Progress, string NewName);
        [DispId(291)]
        void MoveTo(IFolder Destination, IProgressMeter Progress);
        [DispId(292)]
        string GetRelativePath(IFolderItem RelativeTo);
        [DispId(293)]
        bool HasProperty(PropertyType Property);
        [DispId(294)]
        void ResetMirrorItem();
        [DispId(295)]
        void ResetRemoteItem();
        /// <summary>
        /// CopyTo, CopyTo2 and CopyTo3 add parameters step by step (IncludeTypes, then CopyChilds),
        /// and MoveTo2 adds IncludeTypes and a long Options; each keeps its own dispatch id, so the
        /// shorter forms remain callable.
        /// </summary>
        [DispId(296)]
        void CopyTo2(IFolder Destination, IProgressMeter Progress, CopyIncludeTypes IncludeTypes, string NewName);
        [DispId(297)]
        void MoveTo2(IFolder Destination, IProgressMeter Progress, CopyIncludeTypes IncludeTypes, long Options);
        [DispId(304)]
        void CopyTo3(IFolder Destination, IProgressMeter Progress, CopyIncludeTypes IncludeTypes, string NewName, bool CopyChilds);
        [DispId(305)]
        string GetOwnerGroup();
        [DispId(306)]
        void Refresh2(bool doNotify, bool fullRefresh);
    }
}

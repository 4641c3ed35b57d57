/*
 * Declares the COM contract for a document held in a folder: its type, size, versions and current
 * version, lock state, comments, addons and metadata, plus the operations that act on it as a
 * whole. Lock and Unlock, and CheckOut and CheckIn, come in pairs, and CheckOut returns an
 * IDocument rather than void. Like IDocVersion, it redeclares many IFolderItem members under
 * different dispatch ids.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [Guid("DC1ECFA2-A058-4EFA-93D4-DC50D92F4356"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDocument : IFolderItem
    {
        [DispId(256)]
        IDocuments Parent { get; }
        /// <summary>
        /// DocumentType has a setter, so a document's type can be reassigned through this interface
        /// after creation.
        /// </summary>
        [DispId(257)]
        IDocumentType DocumentType { get; set; }
        [DispId(258)]
        long Size { get; }
        [DispId(259)]
        bool IsVersionControlled { get; }
        [DispId(260)]
        IDocVersions Versions { get; }
        [DispId(261)]
        IDocVersion CurrentVersion { get; }
        [DispId(262)]
        IUser LockedBy { get; }
        [DispId(263)]
        IDocComments Comments { get; }
        [DispId(264)]
        IDocumentAddons Addons { get; }
        [DispId(265)]
        DateTime LockedTime { get; }
        [DispId(272)]
        void Lock();
        [DispId(273)]
        void Unlock();
        [DispId(274)]
        IDocument CheckOut(CheckOutMode Mode, bool IncludeLinkedDocuments, IProgressMeter Progress);
        [DispId(275)]
        void CheckIn(bool AsNewVersion, bool KeepLocked, IProgressMeter Progress, bool UpdateLinks);
        /// <summary>
        /// Size is a signed 64-bit long and SizeLarge an unsigned 64-bit ulong; both stay in the
        /// contract, and removing either would break COM callers bound to its dispatch id.
        /// </summary>
        [DispId(277)]
        ulong SizeLarge { get; }
        [DispId(278)]
        IMetadata Metadata { get; }
        [DispId(279)]
        string FullName { get; }
        [DispId(280)]
        string Name { get; set; }
        [DispId(281)]
        bool HasProperty(PropertyType Property);
        [DispId(288)]
        IFolderItem MirrorItem { get; set; }
        [DispId(289)]
        IEffectiveRights EffectiveRights { get; }
        [DispId(290)]
        IConnection Connection { get; }
        [DispId(291)]
        IFolder Folder { get; }
        [DispId(292)]
        DateTime LastWriteTime { get; }
        [DispId(293)]
        void CopyTo(IFolder Destination, IProgressMeter Progress, string NewName);
        [DispId(294)]
        IMetadataConfig Config { get; }
        [DispId(295)]
        void MoveTo(IFolder Destination, IProgressMeter Progress);
        /// <summary>
        /// Delete takes a Recursive flag because its signature matches IFolderItem.Delete(bool);
        /// here it carries id 296 rather than 289.
        /// </summary>
        [DispId(296)]
        void Delete(bool Recursive);
        [DispId(297)]
        IFolderItem ParentItem { get; }
        [DispId(304)]
        string PhysicalStorage { get; }
        [DispId(305)]
        IFolder ProjectRoot { get; }
        [DispId(306)]
        IUser Owner { get; }
        [DispId(307)]
        DateTime CreationTime { get; }
        [DispId(308)]
        bool ReadOnly { get; set; }
    }
}

/*
 * Declares the COM-visible contract for one document version. It links back to the IDocVersions
 * collection that holds it and to its IDocument. It reports Size, SizeLarge and CRC, carries a
 * Published flag, and exposes the doc links and addons attached to that version. It derives from
 * IFolderItem but redeclares Name, FullName, Folder, ParentItem and other base members under new
 * dispatch ids, so the same value answers at two ids depending on which interface a late-bound
 * caller holds.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [Guid("8752C006-1753-4CCB-84B9-4D78AB8CBE7B"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDocVersion : IFolderItem
    {
        [DispId(257)]
        IDocVersions Parent { get; }
        [DispId(258)]
        IDocument Document { get; }
        [DispId(259)]
        long Size { get; }
        [DispId(260)]
        long CRC { get; }
        [DispId(261)]
        bool Published { get; set; }
        [DispId(262)]
        IDocLinks ChildDocLinks { get; }
        [DispId(263)]
        bool HasDocument { get; }
        [DispId(264)]
        IDocumentAddons Addons { get; }
        [DispId(265)]
        long VerNumber { get; }
        [DispId(272)]
        void Refresh();
        [DispId(274)]
        IDocument CheckOut(CheckOutMode Mode, bool IncludeLinkedDocuments, IProgressMeter Progress);
        [DispId(275)]
        ulong SizeLarge { get; }
        [DispId(276)]
        IEffectiveRights EffectiveRights { get; }
        [DispId(277)]
        bool HasProperty(PropertyType Property);
        [DispId(278)]
        IFolder Folder { get; }
        [DispId(279)]
        IFolderItem ParentItem { get; }
        /// <summary>
        /// IFolderItem gives Name dispatch id 260, while here it is 280; one public property in an
        /// implementing class serves both.
        /// </summary>
        [DispId(280)]
        string Name { get; set; }
        [DispId(281)]
        IConnection Connection { get; }
        [DispId(288)]
        DateTime LastWriteTime { get; }
        [DispId(289)]
        void CopyTo(IFolder Destination, IProgressMeter Progress, string NewName);
        [DispId(290)]
        DateTime CreationTime { get; }
        [DispId(291)]
        string FullName { get; }
        [DispId(292)]
        IDocLinks ParentDocLinks { get; }
        [DispId(293)]
        bool HasChildDocLinks { get; }
    }
}

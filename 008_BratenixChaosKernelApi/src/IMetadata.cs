/*
 * Dual COM collection of the metadata items attached to one folder item, with links to its folder,
 * document, configuration and revision history. It has calls to add or find an item by metadata
 * type, refresh, save, and copy to another IMetadata using a progress meter.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [Guid("72B30527-D982-4B85-A071-E30567D926AB"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMetadata : ICollection<IMetadataItem>
    {
        /// <summary>
        /// The key is typed object, so a late-bound caller can pass any variant, and the
        /// implementing class decides which kinds of key it accepts.
        /// </summary>
        [DispId(0)]
        IMetadataItem this[object TagOrMetaTypeOrIndex] { get; }
        [DispId(0x101)]
        int Count { get; }
        [DispId(0x102)]
        IFolderItem ParentItem { get; }
        [DispId(0x103)]
        IDocManager DocManager { get; }
        [DispId(0x104)]
        IConnection Connection { get; }
        [DispId(0x105)]
        IFolder Folder { get; }
        [DispId(0x106)]
        IDocument Document { get; }
        [DispId(0x107)]
        bool IsModified { get; }
        [DispId(0x108)]
        IMetadataConfig Config { get; }
        [DispId(0x109)]
        IRevHistory History { get; }
        [DispId(0x110)]
        IMetadataItem Add(IMetaType MetaType);
        [DispId(0x111)]
        void Refresh();
        [DispId(0x112)]
        void Save();
        [DispId(0x113)]
        IMetadataItem FindType(IMetaType MetaType);
        [DispId(0x114)]
        void CopyTo(IMetadata Destination, IProgressMeter Progress);
    }
}

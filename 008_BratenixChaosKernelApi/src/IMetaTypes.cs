/*
 * Dual COM collection of metadata types in a configuration, with calls to add or find a type by
 * name, refresh, save, and copy all the types into another collection using a progress meter.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [Guid("D280391A-9E5F-40A1-B300-0B6CFED69C50"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface IMetaTypes : ICollection<IMetaType>
    {
        [DispId(0)]
        IMetaType this[int index] { get; }
        [DispId(0x101)]
        int Count { get; }
        [DispId(0x102)]
        IMetadataConfig Parent { get; }
        [DispId(0x103)]
        IDocManager DocManager { get; }
        [DispId(0x104)]
        IConnection Connection { get; }
        [DispId(0x105)]
        IMetadataConfig Config { get; }
        [DispId(0x106)]
        bool IsModified { get; }
        [DispId(0x107)]
        IMetaType Add(string MetaTypeName);
        [DispId(0x108)]
        IMetaType Find(string NameToFind);
        [DispId(0x109)]
        void Refresh();
        [DispId(0x110)]
        void Save();
        /// <summary>
        /// This copies into a whole IMetaTypes collection, while IMetaType has its own CopyTo for
        /// one type that takes no progress meter.
        /// </summary>
        [DispId(0x111)]
        void CopyTo(IMetaTypes Destination, IProgressMeter Progress);
    }
}

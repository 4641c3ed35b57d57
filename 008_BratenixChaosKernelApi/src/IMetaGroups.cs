/*
 * Dual COM collection of metadata groups belonging to a metadata configuration, with calls to add
 * or find a group by name, refresh, save, and copy the groups into another collection using a
 * progress meter.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    
    [Guid("5F3E9614-79B5-437E-9BED-9B5116B19631"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMetaGroups : ICollection<IMetaGroup>
    {
        [DispId(0)]
        IMetaGroup this[int index] { get; }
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
        IMetaGroup Add(string MetaGroupName);
        [DispId(0x108)]
        void Refresh();
        [DispId(0x109)]
        void Save();
        [DispId(0x110)]
        IMetaGroup Find(string NameToFind);
        /// <summary>
        /// The destination is a whole IMetaGroups collection rather than a single group, and the
        /// caller supplies the IProgressMeter.
        /// </summary>
        [DispId(0x111)]
        void CopyTo(IMetaGroups Destination, IProgressMeter Progress);
    }
}

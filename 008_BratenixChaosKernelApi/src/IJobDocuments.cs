/*
 * Dual COM collection of a job's documents, indexed by position, with calls to add or find an
 * entry by its destination document, refresh the list and read or set a free capacity.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [Guid("F60AB5CF-EC1C-47D6-B537-A6411D9F6DA8"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IJobDocuments : ICollection<IJobDocument>
    {
        [DispId(0)]
        IJobDocument this[int index] { get; }
        [DispId(0x101)]
        int Count { get; }
        [DispId(0x102)]
        IJob Parent { get; }
        [DispId(0x103)]
        IDocManager DocManager { get; }
        [DispId(0x104)]
        IConnection Connection { get; }
        [DispId(0x105)]
        IFolder Folder { get; }
        [DispId(0x106)]
        IEffectiveRights EffectiveRights { get; }
        [DispId(0x107)]
        IMetadataConfig Config { get; }
        [DispId(0x108)]
        void Refresh();
        [DispId(0x109)]
        IJobDocument Add(IDocument DestDocument);
        [DispId(0x110)]
        IJobDocument Find(IDocument Document);
        /// <summary>
        /// long is a 64-bit integer in C#, so COM sees FreeCapacity as an 8-byte value.
        /// </summary>
        [DispId(0x111)]
        long FreeCapacity { get; set; }
        /// <summary>
        /// Add2 takes the same document as Add plus a Notify flag and has its own name and DispId,
        /// because COM dispatch cannot overload Add.
        /// </summary>
        [DispId(0x112)]
        IJobDocument Add2(IDocument DestDocument, bool Notify);
        [DispId(0x113)]
        void Refresh2(bool fullRefresh);
    }
}

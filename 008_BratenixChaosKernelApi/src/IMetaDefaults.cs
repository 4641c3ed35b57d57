/*
 * Dual COM collection of default value strings for one metadata type, with changes shown by
 * IsModified. Entries can be added, inserted at a position, cleared or deleted, and the list can
 * be refreshed or saved.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [ComVisible(true), Guid("226525AB-1BC4-4021-AD4A-FA384CBC599F"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMetaDefaults : ICollection<IMetaDefault>
    {
        [DispId(0)]
        IMetaDefault this[int index] { get; }
        [DispId(0x101)]
        int Count { get; }
        [DispId(0x102)]
        IMetaType Parent { get; }
        [DispId(0x103)]
        IDocManager DocManager { get; }
        [DispId(0x104)]
        IConnection Connection { get; }
        [DispId(0x105)]
        bool IsModified { get; }
        [DispId(0x106)]
        IMetaDefault Add(string Str);
        [DispId(0x107)]
        void Clear();
        [DispId(0x108)]
        void Delete();
        /// <summary>
        /// Pos is a C# long, so COM sees a 64-bit position, while the indexer takes a 32-bit int.
        /// </summary>
        [DispId(0x109)]
        IMetaDefault Insert(string Str, long Pos);
        [DispId(0x110)]
        void Refresh();
        [DispId(0x111)]
        void Save();
    }
}

/*
 * Dual COM collection of log entries that also works as a cursor. Besides indexed access, it has
 * AtTop and AtBottom flags and calls to move to the first or last entry, forward, back, or by an
 * offset.
 */
namespace Bratenix.ChaosKernel.Api
{
    using Bratenix.ChaosKernel.Api;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [Guid("FA24C75D-D74B-4FCE-8E3B-10E5F1B0FEF3"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ILogItems : ICollection<ILogItem>
    {
        [DispId(0)]
        ILogItem this[int index] { get; }
        [DispId(0x101)]
        int Count { get; }
        [DispId(0x102)]
        ILog Parent { get; }
        [DispId(0x103)]
        IDocManager DocManager { get; }
        [DispId(0x104)]
        IConnection Connection { get; }
        [DispId(0x105)]
        IFolder Folder { get; }
        [DispId(0x106)]
        IDocument Document { get; }
        [DispId(0x107)]
        bool AtTop { get; }
        [DispId(0x108)]
        bool AtBottom { get; }
        [DispId(0x109)]
        void MoveFirst();
        [DispId(0x110)]
        void MovePrevious();
        [DispId(0x111)]
        void MoveNext();
        [DispId(0x112)]
        void MoveLast();
        /// <summary>
        /// Offset is a C# long, a 64-bit integer, while the indexer takes a 32-bit int.
        /// </summary>
        [DispId(0x113)]
        void Move(long Offset);
    }
}

/*
 * Dual COM collection of the groups a user belongs to, with the user as Parent, and calls to add,
 * remove and test a group and to refresh the list.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("5C6C8B3E-A097-42C8-9D6D-8BD6935D896A"), ComVisible(true)]
    public interface IMemberships : ICollection<IGroup>
    {
        [DispId(0)]
        IGroup this[int index] { get; }
        [DispId(0x101)]
        int Count { get; }
        [DispId(0x102)]
        IUser Parent { get; }
        [DispId(0x103)]
        IDocManager DocManager { get; }
        [DispId(0x104)]
        IConnection Connection { get; }
        [DispId(0x105)]
        void Add(IGroup Group);
        [DispId(0x106)]
        bool IsMemberOf(IGroup Group);
        [DispId(0x107)]
        void Refresh();
        /// <summary>
        /// This Remove returns void and hides the bool Remove inherited from
        /// ICollection&lt;IGroup&gt;, so at least one of them needs an explicit implementation.
        /// </summary>
        [DispId(0x108)]
        void Remove(IGroup Group);
    }
}

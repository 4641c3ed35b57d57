/*
 * Dual COM collection of the users in a group, with calls to add, remove and test a user and to
 * refresh the list.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [Guid("4370454F-BC34-436A-AF7C-FCDB03982003"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMembers : ICollection<IUser>
    {
        [DispId(0)]
        IUser this[int index] { get; }
        [DispId(0x101)]
        int Count { get; }
        [DispId(0x102)]
        IGroup Parent { get; }
        [DispId(0x103)]
        IDocManager DocManager { get; }
        [DispId(0x104)]
        IConnection Connection { get; }
        [DispId(0x105)]
        void Add(IUser User);
        [DispId(0x106)]
        bool HasMember(IUser User);
        [DispId(0x107)]
        void Refresh();
        /// <summary>
        /// This Remove returns void and hides the bool Remove inherited from
        /// ICollection&lt;IUser&gt;, so an implementing class must implement at least one of them
        /// explicitly.
        /// </summary>
        [DispId(0x108)]
        void Remove(IUser User);
    }
}

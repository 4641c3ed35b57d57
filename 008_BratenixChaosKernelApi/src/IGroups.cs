/*
 * Dual COM collection of groups under a connection, indexable by position, with calls to add a
 * group by name, find one by name and refresh the list.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    
    [Guid("17060170-942B-40E8-A5DB-04A72FEA76D1"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface IGroups : ICollection<IGroup>
    {
        /// <summary>
        /// DispId 0 makes the indexer the default member, so a late-bound caller can write
        /// groups(i) without naming the property.
        /// </summary>
        [DispId(0)]
        IGroup this[int index] { get; }
        [DispId(0x101)]
        int Count { get; }
        [DispId(0x102)]
        IConnection Parent { get; }
        [DispId(0x103)]
        IDocManager DocManager { get; }
        [DispId(0x104)]
        IConnection Connection { get; }
        [DispId(0x105)]
        IGroup Add(string GroupName);
        [DispId(0x106)]
        IGroup Find(string NameToFind);
        [DispId(0x107)]
        void Refresh();
    }
}

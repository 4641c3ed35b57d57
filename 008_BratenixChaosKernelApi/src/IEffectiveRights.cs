/*
 * Reports permissions on one IFolderItem. The indexer, GetPermission and HasPermission all take a
 * PermissionType and return a bool, while Category returns a ThreeStateType for a whole
 * PermissionCategory. Because the interface is an ICollection<bool>, enumerating it yields bare
 * flags with no permission attached to each.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [Guid("CCB3EA07-66AB-48AD-BAA4-C361F929B849"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IEffectiveRights : IEnumerable, ICollection<bool>, IEnumerable<bool>
    {
        [DispId(0)]
        bool this[PermissionType index] { get; }
        [DispId(257)]
        bool GetPermission(PermissionType index);
        [DispId(258)]
        IFolderItem Parent { get; }
        [DispId(259)]
        IDocManager DocManager { get; }
        [DispId(260)]
        IConnection Connection { get; }
        [DispId(261)]
        ThreeStateType Category(PermissionCategory Index);
        [DispId(262)]
        bool HasPermission(PermissionType Index);
        [DispId(263)]
        void Refresh();
        [DispId(264)]
        void RequestPermission(PermissionType Index);
    }
}

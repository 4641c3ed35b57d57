/*
 * Dual COM collection of jobs under a folder, with the enclosing job in ParentJob and calls to add
 * a job by name, find one by name with or without recursion, and refresh the list.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [Guid("517B6ED8-BF58-411A-AFD2-E86D1FC357CB"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IJobs : ICollection<IJob>
    {
        [DispId(0)]
        IJob this[int index] { get; }
        [DispId(0x101)]
        int Count { get; }
        [DispId(0x102)]
        IFolder Parent { get; }
        [DispId(0x103)]
        IDocManager DocManager { get; }
        [DispId(0x104)]
        IConnection Connection { get; }
        [DispId(0x105)]
        IMetadataConfig Config { get; }
        [DispId(0x106)]
        void Refresh();
        [DispId(0x107)]
        IJob Find(string Name);
        [DispId(0x108)]
        IJob Add(string Name);
        [DispId(0x109)]
        IJob ParentJob { get; }
        /// <summary>
        /// This overloads Find with a Recursive flag. COM dispatch has no overloading, so each form
        /// keeps its own DispId.
        /// </summary>
        [DispId(0x110)]
        IJob Find(string Name, bool Recursive);
        [DispId(0x111)]
        void Refresh2(bool fullRefresh);
    }
}

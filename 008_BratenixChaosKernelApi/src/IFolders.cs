/*
 * Collection of the sub-folders of one IFolder, with an indexer, Find by name, Add by name
 * returning the new IFolder, and Refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("B333BE3C-4F34-428A-9B18-6650A4127288"), ComVisible(true)]
    public interface IFolders : IEnumerable<IFolder>, IEnumerable, ICollection<IFolder>
    {
        [DispId(0)]
        IFolder this[int index] { get; }
        [DispId(257)]
        int Count { get; }
        [DispId(258)]
        IFolder Parent { get; }
        [DispId(259)]
        IDocManager DocManager { get; }
        [DispId(260)]
        IConnection Connection { get; }
        [DispId(261)]
        void Refresh();
        [DispId(262)]
        IFolder Find(string NameToFind);
        /// <summary>
        /// This Add overloads ICollection&lt;IFolder&gt;.Add, which takes an existing folder and
        /// returns nothing.
        /// </summary>
        [DispId(263)]
        IFolder Add(string NameOfNewFolder);
    }
}

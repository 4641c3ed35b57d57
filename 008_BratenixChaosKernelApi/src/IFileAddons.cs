/*
 * Collection of the addon types of one IDocumentType, indexed by position, searched by extension
 * with Find, and extended with Add, which takes an extension string and returns the new
 * IFileAddon.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [Guid("43150BCD-6B21-428B-9160-2FB08479AAA8"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface IFileAddons : IEnumerable, IEnumerable<IFileAddon>, ICollection<IFileAddon>
    {
        /// <summary>
        /// Dispatch id 0 makes the indexer the default member for late-bound callers.
        /// </summary>
        [DispId(0)]
        IFileAddon this[int index] { get; }
        [DispId(257)]
        int Count { get; }
        [DispId(258)]
        IDocumentType Parent { get; }
        [DispId(259)]
        IDocManager DocManager { get; }
        [DispId(260)]
        IConnection Connection { get; }
        [DispId(261)]
        IFileAddon Add(string Extension);
        [DispId(262)]
        IFileAddon Find(string ExtToFind);
        [DispId(263)]
        void Refresh();
    }
}

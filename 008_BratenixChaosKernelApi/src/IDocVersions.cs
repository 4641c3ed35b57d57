/*
 * Collection of the versions of one IDocument, indexed by position and enumerable as IDocVersion,
 * with Add and AddEmpty to create entries and Refresh to reload them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [Guid("585C11A3-F846-443F-83AE-17C14E440081"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface IDocVersions : IEnumerable, ICollection<IDocVersion>, IEnumerable<IDocVersion>
    {
        /// <summary>
        /// Dispatch id 0 makes the indexer the default member, so late-bound callers can write
        /// versions(i) without naming a property.
        /// </summary>
        [DispId(0)]
        IDocVersion this[int index] { get; }
        [DispId(257)]
        int Count { get; }
        [DispId(258)]
        IDocument Parent { get; }
        [DispId(259)]
        IDocManager DocManager { get; }
        [DispId(260)]
        IConnection Connection { get; }
        /// <summary>
        /// This Add takes the new version's timestamp, size and CRC and returns the new version; it
        /// sits beside ICollection&lt;IDocVersion&gt;.Add, which takes an existing item and returns
        /// nothing.
        /// </summary>
        [DispId(261)]
        IDocVersion Add(DateTime LastModified, long Size, long CRC);
        [DispId(262)]
        IDocVersion AddEmpty();
        [DispId(263)]
        void Refresh();
    }
}

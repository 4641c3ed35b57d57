/*
 * A plain list of IDocumentType values, returned by the matching queries on IDocumentTypes, with
 * an indexer, Count, Add, Clear, Find and Remove.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(true), Guid("0E98D69E-6D92-4D77-9A61-05DDD8A44073"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDocumentTypeList : IEnumerable, ICollection<IDocumentType>, IEnumerable<IDocumentType>
    {
        [DispId(0)]
        IDocumentType this[int index] { get; }
        [DispId(257)]
        int Count { get; }
        /// <summary>
        /// Add, Clear and Remove redeclare ICollection&lt;IDocumentType&gt; members with fixed
        /// dispatch ids, and Find returns a long rather than a bool.
        /// </summary>
        [DispId(258)]
        void Add(IDocumentType Item);
        [DispId(259)]
        void Clear();
        [DispId(260)]
        long Find(IDocumentType Item);
        [DispId(261)]
        bool Remove(IDocumentType Item);
    }
}

/*
 * Collection of lists, shaped like the list item collection.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bratenix.NamingConvention.Api
{
    [Guid("0FAC90A3-1696-440C-A726-BDF1E4533A7F")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INcLists : ICollection<INcList>
    {
        [DispId(256)]
        int Count { get;}

        /// <summary>
        /// As the default member under DispId 0, this indexer is what late-bound callers reach when
        /// they index the object directly.
        /// </summary>
        [DispId(0)]
        INcList this[int index] { get; set; }
    }
}

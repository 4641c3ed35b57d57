/*
 * Collection of list items for both COM and .NET callers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bratenix.NamingConvention.Api
{
    [Guid("9BCFD44B-98DB-4268-9991-0D51CC5F0A1C")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INcListItems : ICollection<INcListItem>
    {
        [DispId(256)]
        int Count { get;}

        /// <summary>
        /// DispId 0 marks the default member, so late-bound COM callers can index the collection
        /// without naming the indexer.
        /// </summary>
        [DispId(0)]
        INcListItem this[int index] { get; set; }
    }
}

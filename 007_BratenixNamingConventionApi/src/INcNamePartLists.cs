/*
 * Collection of a name part's attached lists, with DispId 0 as its default indexer and a search by
 * list.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bratenix.NamingConvention.Api
{
    [Guid("9C03DC9B-F25E-40A9-B384-24F29F0344D4")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INcNamePartLists: ICollection<INcNamePartList>
    {
        [DispId(0)]
        INcNamePartList this[int index] { get; set; }

        [DispId(256)]
        int Count { get; }

        /// <summary>
        /// FindListHasThisParent takes a list and returns an INcList, not an INcNamePartList entry.
        /// </summary>
        [DispId(257)]
        INcList FindListHasThisParent(INcList AList);
    }
}

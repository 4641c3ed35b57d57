/*
 * Declares the link between a name part and one list, which can be narrowed to a parent list and
 * one of its item values. List is read-only, while the parent fields can be changed.
 */
using System.Runtime.InteropServices;

namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// Interface which describes the namepartlist class
    /// </summary>
    [Guid("F9FD5D7A-C617-4DDA-A7AA-EF94E1B190D1")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INcNamePartList : INcEntityBase
    {
        [DispId(256)]
        INcList List { get; }

        [DispId(257)]
        INcList ParentList { get; set; }

        [DispId(258)]
        string ParentListItemValue { get; set; }

        [DispId(259)]
        bool Delete(ref string AMessage);

        [DispId(260)]
        NcChangeType ChangeType { get; }

        [DispId(261)]
        INcEntityBase Parent { get; }

        [DispId(262)]
        string ParentListItemValueDescription { get; }

    }
}

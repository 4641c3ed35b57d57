/*
 * Declares a COM-visible named list of value and description items, with item creation, deletion,
 * comparison with another list, lookup by value and copying from another list.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// Interface which describes the list class
    /// </summary>
    [Guid("6E49334B-253A-4646-88FF-9A164FABE6F5")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INcList : INcEntityBase
    {
        [DispId(256)]
        String Name { get; set; }

        [DispId(257)]
        INcListItems Items { get; }

        [DispId(258)]
        INcListItem Add(String AValue, String ADescription);

        [DispId(259)]
        INcListItem Add();

        [DispId(260)]
        bool Delete(ref string AMessage);

        /// <summary>
        /// ChangeType and Parent repeat members of INcEntityBase. These declarations hide the
        /// inherited ones for C# callers holding an INcList and carry the DispIds 261 and 262 on
        /// this interface.
        /// </summary>
        [DispId(261)]
        NcChangeType ChangeType { get; }

        [DispId(262)]
        INcEntityBase Parent { get; }

        [DispId(263)]
        bool IsSame(INcList AList);

        [DispId(264)]
        INcListItem FindByValue(string AValue);

        [DispId(265)]
        void Copy(INcList AList, NcChangeType AChangeTypeAtEnd);
    }
}

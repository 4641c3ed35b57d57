/*
 * Declares a COM-visible name part: its name, length, sequence bounds, type, predefined value and
 * the lists attached to it, where each attached list can be tied to a parent list and one of that
 * list's values. It also offers comparison, copying, deletion, an edit mask and a check of whether
 * a given list is attached.
 */
using System.Runtime.InteropServices;

namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// Interface which describes the nameparts class
    /// </summary>
    [Guid("D33F0AF1-CC18-40AA-AD15-5780A57AEE7E")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INcNamePart : INcEntityBase
    {
        [DispId(256)]
        string Name { get; set; }

        [DispId(257)]
        int Length { get; set; }

        [DispId(258)]
        string SequenceStart { get; set; }

        [DispId(259)]
        string SequenceStop { get; set; }

        [DispId(260)]
        NcNamePartType NamePartType { get; set; }

        [DispId(261)]
        string NamePartTypeDescription { get; }

        /// <summary>
        /// Add links AList to this part and can record AParentList with AParentListItemValue. These
        /// are the same three values that INcNamePartList exposes as List, ParentList and
        /// ParentListItemValue.
        /// </summary>
        [DispId(262)]
        INcNamePartList Add(INcList AList, INcList AParentList, string AParentListItemValue);

        [DispId(263)]
        INcNamePartLists Items { get; }

        [DispId(264)]
        string ListInformation { get; }

        [DispId(265)]
        bool IsFixedLength { get; }

        [DispId(272)]
        bool Delete(ref string AMessage);

        [DispId(273)]
        NcChangeType ChangeType { get; }

        [DispId(274)]
        INcEntityBase Parent { get; }

        [DispId(275)]
        string Predefined { get; set; }

        [DispId(276)]
        bool IsSame(INcNamePart ANamePart);

        [DispId(277)]
        void Copy(INcNamePart ANamePart, NcChangeType AChangeTypeAtEnd);

        [DispId(278)]
        string GetNamePartEditMask();

        [DispId(279)]
        bool HasList(INcList AList);

        [DispId(280)]
        string Id { get; }

        

    }
}

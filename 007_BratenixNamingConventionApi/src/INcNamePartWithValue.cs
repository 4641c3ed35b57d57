/*
 * Declares COM-visible interfaces and enums for a naming-convention API. A naming convention
 * exposes its name parts twice: through Items, as ordered name-part entries with a Position, and
 * through NamePartsWithValues, which pairs each entry with an active value, description and list.
 * The collection interfaces extend ICollection<T> and add an indexer and Count with explicit
 * DispIds for late-bound callers. The enums give fixed numeric codes for change state,
 * configuration kind, file lookup, name-part kind and refresh scope. Every interface is declared
 * dual, so COM clients can call through the vtable or through IDispatch.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// The fixed Guid is the interface identity that registered COM clients depend on, so changing
    /// it breaks clients built against this interface.
    /// </summary>
    [Guid("CA1B895F-6FD0-4955-8C5A-ABC025D28B2A")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface INcNamePartWithValue : INcEntityBase
    {
        [DispId(0x100)]
        INcNamingConventionNamePart NamePart { get; }
        [DispId(0x101)]
        string ActiveValue { get; set; }
        [DispId(0x102)]
        string ActiveDescription { get; set; }
        [DispId(0x103)]
        INcList ActiveList { get; set; }
        [DispId(0x104)]
        INcNamePartList FindNamePartList();
        /// <summary>
        /// The bool carries the result, and AMessage is passed by reference so the implementation
        /// can hand text back to the caller.
        /// </summary>
        [DispId(0x105)]
        bool IsCompliantValue(string AValue, ref string AMessage);
    }

    [Guid("4C20780F-D823-4FCC-929D-F9D63CC4600A")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface INcNameParts : ICollection<INcNamePart>
    {
        /// <summary>
        /// Declaring Count again gives it DispId 0x100. In C# this hides the inherited
        /// ICollection&lt;T&gt;.Count for callers that use this interface type.
        /// </summary>
        [DispId(0x100)]
        int Count { get; }
        /// <summary>
        /// DispId 0 marks the indexer as the default member, so late-bound clients can index the
        /// collection object directly.
        /// </summary>
        [DispId(0)]
        INcNamePart this[int index] { get; set; }
    }

    [Guid("15D2D903-E2B4-4223-AA8F-F9CE9912A676")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface INcNamePartsWithValues : ICollection<INcNamePartWithValue>
    {
        [DispId(0)]
        INcNamePartWithValue this[int index] { get; set; }
        [DispId(0x100)]
        int Count { get; }
        /// <summary>
        /// Only a file name goes in and only a bool comes back, so callers must check the return
        /// value to learn whether the values were set.
        /// </summary>
        [DispId(0x101)]
        bool SetNamePartsWithValues(string AFilename);
        [DispId(0x102)]
        void SetEmptyName();
        [DispId(0x103)]
        void SetExampleName();
        [DispId(0x104)]
        INcList FindListDeterminedFromParent(INcNamePart ADependentNamePart);
        [DispId(0x105)]
        void ClearNamePartsAndValues();
        /// <summary>
        /// The result is a bool, with extra text returned through the by-reference AMessage string.
        /// </summary>
        [DispId(0x106)]
        bool AreNamePartsWithValuesCompliant(bool AZeroNonComplaints, ref string AMessage);
        [DispId(0x107)]
        string GetActiveName();
        /// <summary>
        /// ADirectory and AExt are the only inputs besides the by-reference message, which the call
        /// may fill in.
        /// </summary>
        [DispId(0x108)]
        bool SetNextValueToLastSequence(string ADirectory, string AExt, ref string AMessage);
        [DispId(0x109)]
        void ClearFollowingNamePartValues(INcNamePartWithValue ANamePartWithValue);
        [DispId(0x110)]
        void ClearDependentNamePartValues(INcList AParentList);
        [DispId(0x111)]
        int GetLastSequenceIndex();
        [DispId(0x112)]
        INcList FindDefaultList(INcNamePart ANamePart);
        [DispId(0x113)]
        INcNamePartWithValue FindNamePartFromId(string AId);
        [DispId(0x114)]
        void GetNamePartValue(string AId, ref string AValue, ref string ADescription);
    }

    [Guid("70817B21-A4DA-4429-AEDC-58883AA8F7F1")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface INcNamingConvention : INcEntityBase
    {
        [DispId(0x100)]
        string Name { get; set; }
        [DispId(0x101)]
        INcNamingConventionNameParts Items { get; }
        [DispId(0x102)]
        INcNamingConventionNamePart Add(INcNamePart ANamePart, int APosition);
        [DispId(0x103)]
        bool Delete(ref string AMessage);
        [DispId(0x104)]
        NcChangeType ChangeType { get; }
        [DispId(0x105)]
        INcEntityBase Parent { get; }
        [DispId(0x106)]
        string DocumentTypeTag { get; set; }
        [DispId(0x107)]
        void SortOnPosition();
        [DispId(0x108)]
        bool HasNamePart(INcNamePart ANamePart);
        /// <summary>
        /// The second argument lets the caller choose the ChangeType that the copy should report
        /// once it finishes.
        /// </summary>
        [DispId(0x109)]
        void Copy(INcNamingConvention ANamingConvention, NcChangeType AChangeTypeAtEnd);
        [DispId(0x110)]
        INcNamePartsWithValues NamePartsWithValues { get; }
        [DispId(0x111)]
        NcFileLookupType FileLookupType { get; set; }
        [DispId(0x112)]
        bool Mandatory { get; set; }
    }

    [Guid("BBF23332-DBD4-46AA-8031-AE91595514EE")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface INcNamingConventionNamePart : INcEntityBase
    {
        [DispId(0x100)]
        INcNamePart NamePart { get; }
        [DispId(0x101)]
        int Position { get; set; }
        [DispId(0x102)]
        bool Delete(ref string AMessage);
        [DispId(0x103)]
        NcChangeType ChangeType { get; }
        [DispId(0x104)]
        INcEntityBase Parent { get; }
    }

    [Guid("B16341E7-C3A7-451A-B221-41CAE72E938F")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface INcNamingConventionNameParts : ICollection<INcNamingConventionNamePart>
    {
        [DispId(0x100)]
        int Count { get; }
        [DispId(0)]
        INcNamingConventionNamePart this[int index] { get; set; }
    }

    [Guid("CCF8366F-6B90-4258-BD5E-CE9025541E55")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface INcNamingConventions : ICollection<INcNamingConvention>
    {
        [DispId(0x100)]
        int Count { get; }
        [DispId(0)]
        INcNamingConvention this[int index] { get; set; }
    }

    /// <summary>
    /// Unlike the entity interfaces, this one does not extend INcEntityBase. Each method returns
    /// its result directly and passes text back through a by-reference message.
    /// </summary>
    [Guid("7628948A-FEE2-4C9F-A838-91C1F4FA7737")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface INcSnGenerator
    {
        [DispId(0x100)]
        bool SetValue(string AValue, ref string AMessage);
        [DispId(0x101)]
        string Incr(ref string AMessage);
    }

    [Guid("0083DFDC-32A0-4989-869C-81FAFC05A315")]
    [ComVisible(true)]
    public enum NcChangeType
    {
        ctNoChange = 0,
        ctAdded = 1,
        ctDeleted = 2,
        ctModified = 3
    }

    [Guid("E0D568EA-265D-45F1-AFD1-254BC5DB0CA4")]
    [ComVisible(true)]
    public enum NcConfigType
    {
        confUnknown = 0,
        confLists = 1,
        confNameParts = 2,
        confNamingConventions = 3
    }

    [Guid("5971A301-8326-4A97-998A-F486A8834F0A")]
    [ComVisible(true)]
    public enum NcFileLookupType
    {
        flFirstAvailable = 0,
        flLastAvailable = 1
    }

    [Guid("D5CB04FF-ED43-4841-ABDB-D8FDB0D2FF49")]
    [ComVisible(true)]
    public enum NcNamePartType
    {
        npList = 0,
        npSequence = 1,
        npFree = 2,
        npPredefined = 3,
        npUndefined = 4
    }

    [Guid("79065564-0BCF-417A-B49B-F75B5D4246D2")]
    [ComVisible(true)]
    public enum NcRefreshType
    {
        rtAll = 0,
        rtListsOnly = 1,
        rtNamePartsOnly = 2,
        rtNamingConventionsOnly = 3
    }
}

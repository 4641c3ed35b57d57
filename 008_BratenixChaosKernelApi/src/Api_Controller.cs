/*
 * Declares the COM-visible dual interfaces for a document-management object model: metadata
 * configuration and items, taxonomy terms, permissions, progress meters, project variables,
 * revision history, search criteria and results, server settings and users. Most objects point
 * back to their owner through Parent and to shared DocManager and Connection objects, so any node
 * can reach the root of the model. Many expose IsModified, Refresh and Save. The collection
 * interfaces also inherit the generic ICollection<T>, and each gives its indexer DispId 0. Each
 * Guid and each member order forms a binary contract with compiled COM clients, so changing either
 * breaks those clients.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    /// <summary>
    /// InterfaceIsDual exposes both a vtable and IDispatch. The vtable follows member declaration
    /// order, so new members go at the end and existing ones keep their place.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("2803ED50-240E-4FF5-B9B1-263BB115083C")]
    [ComVisible(true)]
    public interface IMetadataConfig
    {
        [DispId(257)]
        IFolder Parent { get; }

        [DispId(258)]
        IDocManager DocManager { get; }

        [DispId(259)]
        IConnection Connection { get; }

        [DispId(260)]
        IDocumentTypes DocumentTypes { get; }

        [DispId(261)]
        IMetaTypes MetaTypes { get; }

        [DispId(262)]
        IDocNameParts DocNameParts { get; }

        [DispId(263)]
        IMetaGroups MetaGroups { get; }

        [DispId(264)]
        bool IsModified { get; }

        [DispId(265)]
        IProjectVariables ProjectVariables { get; }

        /// <summary>
        /// The DispIds jump from 265 to 272 because, read in hexadecimal, they run 0x101 to 0x109
        /// and then continue at 0x110. The same jump recurs in later interfaces. Late-bound callers
        /// invoke members by these numbers, so existing values must not change.
        /// </summary>
        [DispId(272)]
        void Refresh();

        [DispId(273)]
        void Save();

        /// <summary>
        /// Destination has the same interface type as the source. Progress is an IProgressMeter,
        /// whose members include ShouldAbort and CanOverwriteDoc.
        /// </summary>
        [DispId(274)]
        void CopyTo(IMetadataConfig Destination, IProgressMeter Progress);

        /// <summary>
        /// BeginEdit returns an ICachedUpdates, but EndEdit takes no argument. Nothing in the
        /// signatures ties a returned object to its EndEdit, so the pairing depends only on calling
        /// both on the same config.
        /// </summary>
        [DispId(275)]
        ICachedUpdates BeginEdit();

        [DispId(276)]
        void EndEdit();

        /// <summary>
        /// Properties and methods draw DispIds from one shared series, so a new member needs a
        /// number that no other member of this interface uses.
        /// </summary>
        [DispId(277)]
        bool CheckForFileChanges { get; set; }

        [DispId(278)]
        void CancelChanges();
    }


    [Guid("ED71C87D-C424-46CC-A06A-AA1E590A7491")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IMetadataItem
    {
        /// <summary>
        /// Value can be read and assigned, while RawValue beside it is read-only. Changing the item
        /// therefore always goes through Value.
        /// </summary>
        [DispId(256)]
        string Value { get; set; }

        [DispId(257)]
        IMetadata Parent { get; }

        [DispId(258)]
        IDocManager DocManager { get; }

        [DispId(259)]
        IConnection Connection { get; }

        [DispId(260)]
        IMetaType MetaType { get; }

        [DispId(261)]
        string RawValue { get; }

        [DispId(262)]
        void Delete();

        [DispId(263)]
        void Refresh();
    }


    [ComVisible(true)]
    [Guid("1B299C98-A31B-435E-B886-43C386101B91")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMetadataSearchCriteria : ISearchCriteria
    {
        /// <summary>
        /// These three properties add to the Matches test inherited from ISearchCriteria: a meta
        /// type, a CompareType operator and a string value to compare against.
        /// </summary>
        [DispId(257)]
        IMetaType MetaType { get; set; }

        [DispId(258)]
        CompareType Operator { get; set; }

        [DispId(259)]
        string Value { get; set; }
    }


    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("06E556D7-92A7-4CE1-A0EE-B3CBD9F0CF5F")]
    [ComVisible(true)]
    public interface IMetadataTaxonomyTerm
    {
        [DispId(257)]
        string TermLabel { get; set; }

        [DispId(258)]
        string TermId { get; set; }

        [DispId(259)]
        string TypeId { get; set; }

        [DispId(260)]
        IMetadataTaxonomyTerms MetadataTaxonomyTerms { get; }

        [DispId(261)]
        void Delete();
    }


    /// <summary>
    /// Count is declared again here with DispId 257. It hides ICollection&lt;T&gt;.Count for
    /// late-bound callers, and a single public Count in an implementing class satisfies both
    /// declarations.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("6EB6D808-DD5A-46F2-9A07-3571905B5451")]
    public interface IMetadataTaxonomyTerms : IEnumerable, ICollection<IMetadataTaxonomyTerm>, IEnumerable<IMetadataTaxonomyTerm>
    {
        /// <summary>
        /// DispId 0 marks the default member, so automation clients can index the collection
        /// directly without naming the indexer.
        /// </summary>
        [DispId(0)]
        IMetadataTaxonomyTerm this[int index] { get; }

        [DispId(257)]
        int Count { get; }

        [DispId(258)]
        IMetadataTaxonomyTerm Add(string TermLabel, string TermId, string TypeId);

        /// <summary>
        /// ICollection&lt;T&gt; also declares Clear. This redeclaration only gives it DispId 259,
        /// and one public method satisfies both.
        /// </summary>
        [DispId(259)]
        void Clear();

        [DispId(260)]
        void Delete();

        /// <summary>
        /// Pos is a long, a 64-bit C# integer, while the indexer takes an int. A position above
        /// 2,147,483,647 fits Pos but can never be read back through the indexer.
        /// </summary>
        [DispId(261)]
        IMetadataTaxonomyTerm Insert(string TermLabel, string TermId, string TypeId, long Pos);

        [DispId(262)]
        void Refresh();

        [DispId(263)]
        void Save();
    }


    [Guid("27C8628D-B4D2-4527-878B-BABB98464667")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMetadataValues : ICollection<string>, IEnumerable<string>, IEnumerable
    {
        [DispId(0)]
        string this[int index] { get; }

        [DispId(257)]
        int Count { get; }

        [DispId(258)]
        bool IsEqualTo(IMetadataValues Other);
    }


    [Guid("B677FC4A-6EB2-4404-AF15-47B2185BB8B7")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INameSearchCriteria : ISearchCriteria
    {
        [DispId(257)]
        string SearchMask { get; set; }
    }


    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("07098F59-2218-4983-8E30-6EDC451B0C01")]
    public interface IPermission
    {
        /// <summary>
        /// This indexer is get-only. The settable per-permission and per-category indexers live on
        /// IPermissionPermission and IPermissionCategory, which are reached through the Permission
        /// and Category properties.
        /// </summary>
        [DispId(0)]
        bool this[PermissionType Index] { get; }

        [DispId(256)]
        IPermissionPermission Permission { get; }

        [DispId(257)]
        IPermissions Parent { get; }

        [DispId(258)]
        IDocManager DocManager { get; }

        [DispId(259)]
        IConnection Connection { get; }

        [DispId(260)]
        IFolderItem FolderItem { get; }

        [DispId(261)]
        IGroup Group { get; }

        [DispId(262)]
        bool IsModified { get; }

        [DispId(263)]
        IPermissionCategory Category { get; }

        [DispId(264)]
        void Delete();

        [DispId(265)]
        void Refresh();

        [DispId(272)]
        void Save();

        /// <summary>
        /// SetFull, SetNone, SetRead and SetModify take no arguments, so setting a single flag
        /// instead goes through the Permission indexer.
        /// </summary>
        [DispId(273)]
        void SetFull();

        [DispId(274)]
        void SetNone();

        [DispId(275)]
        void SetRead();

        [DispId(276)]
        void SetModify();
    }


    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("E5DB4BF9-40EE-48F7-A786-D29348D6827F")]
    public interface IPermissionCategory : IEnumerable, ICollection<ThreeStateType>, IEnumerable<ThreeStateType>
    {
        /// <summary>
        /// Each category holds a ThreeStateType rather than the plain bool held per permission in
        /// IPermissionPermission.
        /// </summary>
        [DispId(0)]
        ThreeStateType this[PermissionCategory index] { get; set; }
    }


    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("8422F863-B1BB-44AC-88F6-0EF9EB5FAD88")]
    [ComVisible(true)]
    public interface IPermissionClassification
    {
        /// <summary>
        /// PermissionCount and CategoryCount give the number of descriptions available. GetCategory
        /// maps a PermissionType to its PermissionCategory, which links the two kinds of indexer.
        /// </summary>
        [DispId(256)]
        int PermissionCount { get; }

        [DispId(257)]
        string PermissionDescr(PermissionType Index);

        [DispId(258)]
        PermissionCategory GetCategory(PermissionType Index);

        [DispId(259)]
        int CategoryCount { get; }

        [DispId(260)]
        string CategoryDescr(PermissionCategory Index);
    }


    [Guid("7D9527C0-D22A-470B-AFF4-9CC158156D37")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IPermissionPermission : IEnumerable, ICollection<bool>, IEnumerable<bool>
    {
        [DispId(0)]
        bool this[PermissionType index] { get; set; }
    }


    [ComVisible(true)]
    [Guid("A8879CB1-6F2F-4A4F-821F-C7F6456DDEA7")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IPermissions : IEnumerable, ICollection<IPermission>, IEnumerable<IPermission>
    {
        [DispId(0)]
        IPermission this[int index] { get; }

        [DispId(257)]
        int Count { get; }

        [DispId(258)]
        IFolderItem Parent { get; }

        [DispId(259)]
        IDocManager DocManager { get; }

        [DispId(260)]
        IConnection Connection { get; }

        [DispId(261)]
        FolderItemType ItemType { get; }

        [DispId(262)]
        bool IsModified { get; }

        /// <summary>
        /// Add takes the group the new entry applies to, and IPermission.Group returns it later.
        /// </summary>
        [DispId(263)]
        IPermission Add(IGroup Group);

        [DispId(264)]
        void Refresh();

        [DispId(265)]
        void Save();
    }


    [Guid("DECD0114-B444-44BA-A60F-B53A100AED44")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IProgressMeter
    {
        /// <summary>
        /// ShouldAbort is get-only, so the meter's owner decides when to abort and the other side
        /// can only poll.
        /// </summary>
        [DispId(257)]
        bool ShouldAbort { get; }

        /// <summary>
        /// Size is an int, which limits it to 2,147,483,647; larger files cannot be described
        /// exactly through this parameter.
        /// </summary>
        [DispId(258)]
        void BeginFile(string Description, int Size);

        [DispId(259)]
        void SetFilePos(int Value);

        [DispId(260)]
        void IncTotalPos();

        [DispId(261)]
        void SetTotalSize(int Value);

        /// <summary>
        /// The meter is given both the destination and the source document and returns a bool for
        /// the overwrite decision.
        /// </summary>
        [DispId(262)]
        bool CanOverwriteDoc(IDocument DestDoc, IDocument SourceDoc);
    }


    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("0DC9D7D5-C4D3-4A80-9B51-819BB4468291")]
    public interface IProjectVariable
    {
        [DispId(257)]
        string Value { get; set; }

        [DispId(258)]
        IProjectVariables Parent { get; }

        [DispId(259)]
        IDocManager DocManager { get; }

        [DispId(260)]
        IConnection Connection { get; }

        [DispId(261)]
        IMetadataConfig Config { get; }

        [DispId(262)]
        string Name { get; }

        [DispId(263)]
        void Delete();

        [DispId(264)]
        void Refresh();

        [DispId(265)]
        void Save();
    }


    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("68FAFADF-C9FD-4FCA-AC89-BB3C399EAC00")]
    public interface IProjectVariables : IEnumerable, ICollection<IProjectVariable>, IEnumerable<IProjectVariable>
    {
        /// <summary>
        /// The key is an object, which marshals as a VARIANT, so the type itself does not restrict
        /// what callers pass. Find offers a lookup that takes only a string.
        /// </summary>
        [DispId(0)]
        IProjectVariable this[object NameOrIndex] { get; }

        [DispId(257)]
        IMetadataConfig Parent { get; }

        [DispId(258)]
        IDocManager DocManager { get; }

        [DispId(259)]
        IConnection Connection { get; }

        [DispId(260)]
        IMetadataConfig Config { get; }

        [DispId(261)]
        bool IsModified { get; }

        [DispId(262)]
        IProjectVariable ValueAt { get; }

        [DispId(263)]
        IProjectVariable Add(string VariableName);

        [DispId(264)]
        IProjectVariable Find(string NameToFind);

        [DispId(265)]
        void Refresh();

        [DispId(272)]
        void Save();

        /// <summary>
        /// CopyTo has the same shape as IMetadataConfig.CopyTo: a destination of the same interface
        /// plus an IProgressMeter.
        /// </summary>
        [DispId(273)]
        void CopyTo(IProjectVariables Destination, IProgressMeter Progress);
    }


    /// <summary>
    /// The revision history forms a chain of interfaces: IRevHistory, then IRevHistoryRevisions,
    /// IRevHistoryRevision, IRevHistoryValues and IRevHistoryValue. Each level returns its parent
    /// and the owning IMetadata.
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    [Guid("7F1F825A-3A7D-4F93-B6CF-5217C644B910")]
    public interface IRevHistory
    {
        [DispId(257)]
        IMetadata Parent { get; }

        [DispId(258)]
        IDocManager DocManager { get; }

        [DispId(259)]
        IConnection Connection { get; }

        [DispId(260)]
        bool IsModified { get; }

        [DispId(261)]
        IRevHistoryRevisions Revisions { get; }

        [DispId(262)]
        IRevHistoryTypes Types { get; }

        [DispId(263)]
        IMetaType HistoryLink { get; }

        [DispId(264)]
        void Refresh();

        [DispId(265)]
        void Save();
    }


    [Guid("117E8698-ADCF-4072-8291-8DBDB0B3E5D5")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IRevHistoryRevision
    {
        [DispId(257)]
        IRevHistoryRevisions Parent { get; }

        [DispId(258)]
        IDocManager DocManager { get; }

        [DispId(259)]
        IConnection Connection { get; }

        [DispId(260)]
        bool IsModified { get; }

        [DispId(261)]
        IMetadata Metadata { get; }

        [DispId(262)]
        IRevHistoryValues Values { get; }

        [DispId(263)]
        void Delete();

        [DispId(264)]
        void Refresh();

        [DispId(265)]
        void Save();
    }


    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    [Guid("9B42653B-919A-446F-B709-D904B449CE32")]
    public interface IRevHistoryRevisions : IEnumerable, ICollection<IRevHistoryRevision>, IEnumerable<IRevHistoryRevision>
    {
        [DispId(0)]
        IRevHistoryRevision this[object index] { get; }

        [DispId(257)]
        int Count { get; }

        [DispId(258)]
        IRevHistory Parent { get; }

        [DispId(259)]
        IDocManager DocManager { get; }

        [DispId(260)]
        IConnection Connection { get; }

        [DispId(261)]
        bool IsModified { get; }

        [DispId(262)]
        IMetadata Metadata { get; }

        /// <summary>
        /// AddRevision, FindRevision and InsertRevBelowTop all key revisions by a RevTag string,
        /// while the indexer takes an object.
        /// </summary>
        [DispId(263)]
        IRevHistoryRevision AddRevision(string RevTag);

        [DispId(264)]
        IRevHistoryRevision FindRevision(string RevTag);

        [DispId(265)]
        void Refresh();

        [DispId(272)]
        void Save();

        [DispId(273)]
        IRevHistoryRevision InsertRevBelowTop(string RevTag);
    }


    [Guid("2B6D2AF1-0766-43D4-A6B9-D081A3FE6CF4")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IRevHistoryTypes : IEnumerable, ICollection<IMetaType>, IEnumerable<IMetaType>
    {
        [DispId(0)]
        IMetaType this[int index] { get; }

        [DispId(257)]
        int Count { get; }

        [DispId(258)]
        IRevHistory Parent { get; }

        [DispId(259)]
        IDocManager DocManager { get; }

        [DispId(260)]
        IConnection Connection { get; }

        [DispId(261)]
        IMetadata Metadata { get; }

        [DispId(262)]
        void Refresh();

        [DispId(263)]
        IMetaType Find(string Tag);

        /// <summary>
        /// HasType answers with a bool for an IMetaType already in hand, while Find looks a type up
        /// by its tag string.
        /// </summary>
        [DispId(264)]
        bool HasType(IMetaType MetaType);
    }


    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("31AB0345-463D-4FB8-BF7C-6DB86A3F4765")]
    public interface IRevHistoryValue
    {
        [DispId(257)]
        string Value { get; set; }

        [DispId(258)]
        IRevHistoryValues Parent { get; }

        [DispId(259)]
        IDocManager DocManager { get; }

        [DispId(260)]
        IConnection Connection { get; }

        [DispId(261)]
        bool IsModified { get; }

        [DispId(262)]
        IMetadata Metadata { get; }

        [DispId(263)]
        IMetaType MetaType { get; }

        /// <summary>
        /// As on IMetadataItem, Value is settable and RawValue is read-only.
        /// </summary>
        [DispId(264)]
        string RawValue { get; }

        [DispId(265)]
        void Refresh();

        [DispId(272)]
        void Save();
    }


    [Guid("27CBFD7B-7343-4A82-B62D-2D5CFB91017D")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IRevHistoryValues : IEnumerable, ICollection<IRevHistoryValue>, IEnumerable<IRevHistoryValue>
    {
        [DispId(0)]
        IRevHistoryValue this[object index] { get; }

        [DispId(257)]
        int Count { get; }

        [DispId(258)]
        IRevHistoryRevision Parent { get; }

        [DispId(259)]
        IDocManager DocManager { get; }

        [DispId(260)]
        IConnection Connection { get; }

        [DispId(261)]
        bool IsModified { get; }

        [DispId(262)]
        IMetadata Metadata { get; }

        [DispId(263)]
        void Refresh();

        [DispId(264)]
        void Save();
    }


    [Guid("78C93054-B0A5-4238-8C83-4C9E40EE8DFE")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface ISearchCriteria
    {
        /// <summary>
        /// Parent is settable, and ISearchCriterias derives from ISearchCriteria. A criteria list
        /// can therefore sit inside another list, with Parent pointing from a child to its
        /// container.
        /// </summary>
        [DispId(257)]
        ISearchCriteria Parent { get; set; }

        [DispId(258)]
        bool Matches(IFolderItem Items);
    }


    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("8E484F95-2BCF-428D-AC78-23062AB11124")]
    public interface ISearchCriterias : ISearchCriteria
    {
        [DispId(0)]
        ISearchCriteria this[int index] { get; }

        [DispId(257)]
        int Count { get; }

        /// <summary>
        /// Add accepts any ISearchCriteria, including another ISearchCriterias, which is how
        /// nesting is built.
        /// </summary>
        [DispId(258)]
        void Add(ISearchCriteria Criteria);
    }


    [ComVisible(true)]
    [Guid("ECF5E0D8-201C-4F55-AE00-2C07BF13D1C9")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ISearchProgressMeter
    {
        [DispId(257)]
        ISearchResult SearchResult { get; set; }

        /// <summary>
        /// Unlike ShouldAbort on IProgressMeter, Cancel has a setter, so either side of a search
        /// can request cancellation.
        /// </summary>
        [DispId(258)]
        bool Cancel { get; set; }

        /// <summary>
        /// Count is an int, so a single report covers at most 2,147,483,647 items.
        /// </summary>
        [DispId(259)]
        void OnItemsFound(int Count);
    }


    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    [Guid("43202D12-1022-4C3A-A47D-C58FA5E6670B")]
    public interface ISearchResult : IEnumerable, ICollection<IFolderItem>, IEnumerable<IFolderItem>
    {
        [DispId(0)]
        IFolderItem this[int index] { get; }

        [DispId(257)]
        int Count { get; }

        /// <summary>
        /// This Add matches the signature of ICollection&lt;IFolderItem&gt;.Add, so one public
        /// method serves both.
        /// </summary>
        [DispId(258)]
        void Add(IFolderItem Item);
    }


    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("3699F3CA-CE70-476D-B9B7-37D478F3DC7F")]
    [ComVisible(true)]
    public interface IServerConfig
    {
        [DispId(257)]
        string Value { get; set; }

        [DispId(258)]
        IDocManager DocManager { get; }

        [DispId(259)]
        IConnection Connection { get; }

        /// <summary>
        /// ValueAt takes a 64-bit long index, while Value works with a single string.
        /// </summary>
        [DispId(260)]
        string ValueAt(long Index);

        [DispId(261)]
        void Refresh();

        [DispId(262)]
        void RemoveValue(string Tag);
    }


    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("BA7688F0-CCD8-490D-91D9-37EDF57AD1BF")]
    public interface ISizeSearchCriteria : ISearchCriteria
    {
        /// <summary>
        /// The interface leaves the order of MinSize and MaxSize unchecked; setting MinSize above
        /// MaxSize is not prevented here.
        /// </summary>
        [DispId(257)]
        long MinSize { get; set; }

        [DispId(258)]
        long MaxSize { get; set; }
    }


    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    [Guid("C131C263-1D5B-4DF0-BFEF-F2BBA3B3B909")]
    public interface IUser
    {
        [DispId(257)]
        string Sign { get; }

        [DispId(258)]
        IUsers Parent { get; }

        [DispId(259)]
        IDocManager DocManager { get; }

        [DispId(260)]
        IConnection Connection { get; }

        [DispId(261)]
        string FirstName { get; set; }

        [DispId(262)]
        string LastName { get; set; }

        [DispId(263)]
        string Company { get; set; }

        [DispId(264)]
        string EMail { get; set; }

        [DispId(265)]
        IMemberships Memberships { get; }

        [DispId(272)]
        bool IsAdministrator { get; }

        [DispId(273)]
        bool HasAdminRights { get; }

        /// <summary>
        /// IsSecurityAdmin is the only role flag with a setter. IsAdministrator, HasAdminRights and
        /// IsBuiltIn are read-only.
        /// </summary>
        [DispId(274)]
        bool IsSecurityAdmin { get; set; }

        [DispId(275)]
        bool IsBuiltIn { get; }

        [DispId(276)]
        void Refresh();

        [DispId(277)]
        void Delete();

        /// <summary>
        /// SetPassword requires the old password along with the new one, while ResetPassword takes
        /// only the new one.
        /// </summary>
        [DispId(278)]
        void SetPassword(string OldPassword, string NewPassword);

        /// <summary>
        /// IsPwdValid returns a bool for a candidate password and changes nothing through its
        /// signature.
        /// </summary>
        [DispId(279)]
        bool IsPwdValid(string Password);

        [DispId(280)]
        bool IsMemberOf(IGroup Group);

        [DispId(281)]
        void ResetPassword(string NewPassword);
    }
}

/*
 * Dual COM interface for one metadata type definition: tag, description, default value, data and
 * edit types, length, masks, display and export flags and colour. It links to its group, its
 * default value list, its values and its name part. Changes are shown by IsModified and kept with
 * Save.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System.Runtime.InteropServices;

    [Guid("6793B44C-4EA0-49D3-9A2F-183C8D1C72ED"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface IMetaType
    {
        [DispId(0x101)]
        IMetaTypes Parent { get; }
        [DispId(0x102)]
        IDocManager DocManager { get; }
        [DispId(0x103)]
        IConnection Connection { get; }
        [DispId(0x104)]
        IMetadataConfig Config { get; }
        [DispId(0x105)]
        string Tag { get; set; }
        [DispId(0x106)]
        string Description { get; set; }
        [DispId(0x107)]
        string DefaultValue { get; set; }
        /// <summary>
        /// MdDataType here and MdEditType below are enums, so COM clients see their underlying
        /// integer values.
        /// </summary>
        [DispId(0x108)]
        MdDataType DataType { get; set; }
        [DispId(0x109)]
        MdEditType EditType { get; set; }
        /// <summary>
        /// Length is a C# long, a 64-bit integer in COM.
        /// </summary>
        [DispId(0x110)]
        long Length { get; set; }
        [DispId(0x111)]
        string EditMask { get; set; }
        [DispId(0x112)]
        string ViewMask { get; set; }
        [DispId(0x113)]
        IMetaDefaults List { get; }
        [DispId(0x114)]
        bool IsModified { get; }
        [DispId(0x115)]
        IMetaGroup MetaGroup { get; set; }
        [DispId(0x116)]
        bool Required { get; set; }
        [DispId(0x117)]
        bool Visible { get; set; }
        [DispId(0x118)]
        bool Export { get; set; }
        [DispId(0x119)]
        string XmlTag { get; set; }
        [DispId(0x120)]
        bool IsHistory { get; set; }
        [DispId(0x121)]
        bool IsAutoType { get; }
        /// <summary>
        /// 290 is 0x122 in hex, so the DispIds run on from 0x121 to 0x123 without a gap.
        /// </summary>
        [DispId(290)]
        bool Expired { get; set; }
        [DispId(0x123)]
        string ExtDocNamePart { get; set; }
        [DispId(0x124)]
        void Delete();
        [DispId(0x125)]
        void Refresh();
        [DispId(0x126)]
        ICachedUpdates BeginUpdate();
        [DispId(0x127)]
        void Save();
        [DispId(0x128)]
        void CopyTo(IMetaType Destination);
        [DispId(0x129)]
        IMetadataValues Values { get; }
        /// <summary>
        /// SearchValues takes an ISearchCriteria and returns an IMetadataValues collection, the
        /// same type as the Values property.
        /// </summary>
        [DispId(0x130)]
        IMetadataValues SearchValues(ISearchCriteria Criteria);
        [DispId(0x131)]
        IDocNamePart DocNamePart { get; set; }
        [DispId(0x132)]
        bool IsControlled { get; set; }
        [DispId(0x133)]
        IMetadataTaxonomyTerms MetadataTaxonomyTerms { get; }
        [DispId(0x134)]
        int Color { get; set; }

    }
}

/*
 * Declares a document type: its name, the extensions it claims, its metadata types, naming rule
 * and file addon types, and the folders tied to it. Its settable properties sit alongside
 * IsModified, Save, Refresh and Delete on the same object. IsMatchingName and IsMatchingSuffix
 * test a document name against the type.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    /// <summary>
    /// The attributes are split over two lines here, but COM sees the same IID and dual interface
    /// as in the other files.
    /// </summary>
    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("2A9229E2-647D-4EFE-AA90-62EE59707933")]
    public interface IDocumentType
    {
        [DispId(257)]
        IDocumentTypes Parent { get; }
        [DispId(258)]
        IDocManager DocManager { get; }
        [DispId(259)]
        IConnection Connection { get; }
        [DispId(260)]
        IMetadataConfig Config { get; }
        [DispId(261)]
        string Name { get; set; }
        [DispId(262)]
        IDocTypeMetaTypes MetaTypes { get; }
        [DispId(263)]
        DocClassType ClassType { get; }
        /// <summary>
        /// Extensions and ExtensionsStr are both settable forms of the extension list; how the
        /// single string maps to the list is decided by the implementation.
        /// </summary>
        [DispId(264)]
        IChStrings Extensions { get; set; }
        [DispId(265)]
        string ExtensionsStr { get; set; }
        [DispId(272)]
        IMetaType HistoryLink { get; set; }
        [DispId(273)]
        bool IsModified { get; }
        [DispId(274)]
        IDocNameRule NameRule { get; }
        [DispId(275)]
        IFileAddons FileAddons { get; }
        [DispId(276)]
        bool HasExtendedLinkInfo { get; set; }
        [DispId(277)]
        void Delete();
        [DispId(278)]
        void Refresh();
        [DispId(279)]
        void Save();
        [DispId(280)]
        bool IsMatchingName(string DocName);
        [DispId(281)]
        void CopyTo(IDocumentType Destination);
        [DispId(288)]
        bool IsMatchingSuffix(string DocName);
        [DispId(289)]
        IDocTypeFolders DocTypeFolders { get; }
    }
}

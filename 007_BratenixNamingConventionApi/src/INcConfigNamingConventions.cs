/*
 * Declares the COM-visible container of naming conventions. It offers creation, lookup by name or
 * by a document type tag, and checks for changes and whether saving is possible.
 * GetDocumentNameParts takes a file name and a document type name and returns name parts paired
 * with values.
 */
using System.Runtime.InteropServices;

namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// Interface which describes the configuration namingconventions class
    /// </summary>
    [Guid("3CD6A477-9DF3-4C4B-9456-D1DECDA4A70C")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]

    public interface INcConfigNamingConventions : INcEntityBase
    {
        [DispId(256)]
        INcNamingConventions Items { get; }

        [DispId(257)]
        INcNamingConvention Add(string AName);

        [DispId(258)]
        INcNamingConvention Add();

        [DispId(259)]
        INcNamingConvention FindByName(string AName);

        [DispId(260)]
        INcNamingConvention FindByDocumentType(string ADocumentTypeTag);

        [DispId(261)]
        bool HasChanges();

        [DispId(262)]
        bool CanSave(ref string AMessage);

        [DispId(263)]
        INcNamePartsWithValues GetDocumentNameParts(string AFilename, string ADocumentTypeName);
    }
}

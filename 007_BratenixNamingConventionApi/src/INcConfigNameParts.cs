/*
 * Declares the COM-visible container of name parts, shaped like the lists container, with an added
 * lookup by the string Id that INcNamePart exposes.
 */
using System.Runtime.InteropServices;

namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// Interface which describes the configuration nameparts class
    /// </summary>
    [Guid("8297C64D-8B5A-42C9-9F27-308E4D175C0C")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INcConfigNameParts : INcEntityBase
    {
        [DispId(256)]
        INcNameParts Items { get; }

        [DispId(257)]
        INcNamePart Add(string AName);

        [DispId(258)]
        INcNamePart Add();

        [DispId(259)]
        INcNamePart FindByName(string AName);

        [DispId(260)]
        bool HasChanges();

        [DispId(261)]
        bool CanSave(ref string AMessage);

        /// <summary>
        /// DispIds 256 to 262 are fixed for late-bound COM callers, so new members need new numbers
        /// rather than reused ones.
        /// </summary>
        [DispId(262)]
        INcNamePart FindById(string AId);




    }
}

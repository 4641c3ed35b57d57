/*
 * Declares the COM-visible container of the configuration's lists: the collection itself, creation
 * with or without a name, lookup by name, and checks for changes and whether saving is possible.
 */
using System.Runtime.InteropServices;

namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// Interface which describes the configuration list class
    /// </summary>
    [Guid("A7481C18-8453-4795-AD25-D121551F99B0")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INcConfigLists : INcEntityBase
    {
        [DispId(256)]
        INcLists Items { get; }

        [DispId(257)]
        INcList Add(string AName);

        [DispId(258)]
        INcList Add();

        [DispId(259)]
        INcList FindByName(string AName);

        [DispId(260)]
        bool HasChanges();

        /// <summary>
        /// AMessage is passed by reference, so the method can hand text back to the caller
        /// alongside the bool result.
        /// </summary>
        [DispId(261)]
        bool CanSave(ref string AMessage);
    }
}

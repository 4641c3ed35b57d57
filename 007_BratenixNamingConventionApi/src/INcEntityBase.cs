using System.Runtime.InteropServices;

namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// Interface which describes the base class for configuration entities
    /// </summary>
    [Guid("5ECDAFBF-7E4F-4F9A-830F-C24A46C50F5F")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface INcEntityBase
    {
        /// <summary>
        /// Parent lets any entity walk up to its owner, and GetConfig reaches the root
        /// configuration.
        /// </summary>
        [DispId(256)]
        INcEntityBase Parent { get; }

        [DispId(257)]
        NcChangeType ChangeType { get; }

        [DispId(258)]
        INcConfig GetConfig();


    }
}

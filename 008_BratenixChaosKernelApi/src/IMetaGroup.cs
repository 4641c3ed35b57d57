/*
 * Dual COM interface for one metadata group: a settable description, links to its parent
 * collection, configuration, document manager and connection, an IsModified flag, and calls to
 * delete, refresh and save it.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System.Runtime.InteropServices;

    [ComVisible(true), Guid("F414C839-FFBE-4B05-90AC-CB35BB97C412"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMetaGroup
    {
        [DispId(0x101)]
        string Description { get; set; }
        [DispId(0x102)]
        IMetaGroups Parent { get; }
        [DispId(0x103)]
        IDocManager DocManager { get; }
        [DispId(0x104)]
        IConnection Connection { get; }
        [DispId(0x105)]
        IMetadataConfig Config { get; }
        [DispId(0x106)]
        bool IsModified { get; }
        [DispId(0x107)]
        void Delete();
        [DispId(0x108)]
        void Refresh();
        [DispId(0x109)]
        void Save();
    }
}

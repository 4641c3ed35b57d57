/*
 * Dual COM interface for one entry in a metadata type's default value list: a settable string
 * value, its parent list, its manager and connection, and calls to delete it or move it up or
 * down.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System.Runtime.InteropServices;

    [ComVisible(true), Guid("3A6112C5-DA7F-4E95-8AF2-130A77A351CF"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IMetaDefault
    {
        [DispId(0x101)]
        string Value { get; set; }
        [DispId(0x102)]
        IMetaDefaults Parent { get; }
        [DispId(0x103)]
        IDocManager DocManager { get; }
        [DispId(0x104)]
        IConnection Connection { get; }
        [DispId(0x105)]
        void Delete();
        [DispId(0x106)]
        void MoveUp();
        [DispId(0x107)]
        void MoveDown();
    }
}

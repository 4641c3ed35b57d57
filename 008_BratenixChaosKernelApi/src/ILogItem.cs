/*
 * Dual COM interface for one log entry that cannot be changed through it: its timestamp,
 * description, user and sign string, the folder, root folder and document it refers to along with
 * their names, and a call to delete it.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System;
    using System.Runtime.InteropServices;

    [InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true), Guid("243E7765-4E1C-4FE4-AC02-F63133F6B9DB")]
    public interface ILogItem
    {
        [DispId(0x101)]
        ILogItems Parent { get; }
        [DispId(0x102)]
        IDocManager DocManager { get; }
        [DispId(0x103)]
        IConnection Connection { get; }
        [DispId(260)]
        IFolder Folder { get; }
        [DispId(0x105)]
        IFolder RootFolder { get; }
        [DispId(0x106)]
        IDocument Document { get; }
        /// <summary>
        /// COM interop passes a DateTime as an OLE Automation DATE.
        /// </summary>
        [DispId(0x107)]
        DateTime TimeStamp { get; }
        [DispId(0x108)]
        string Description { get; }
        [DispId(0x109)]
        string FolderName { get; }
        [DispId(0x110)]
        string DocumentName { get; }
        [DispId(0x111)]
        IUser User { get; }
        [DispId(0x112)]
        string Sign { get; }
        [DispId(0x113)]
        void Delete();
    }
}

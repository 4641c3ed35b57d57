/*
 * Dual COM interface for a job that extends IFolderItem: it holds a collection of job documents
 * and one of sub-jobs, and exposes metadata, rights, owner and position. It also has calls to
 * save, refresh, copy, move, delete and clear the job.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("B62B293A-25F9-4D4A-A37F-774E99679C06"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IJob : IFolderItem
    {
        [DispId(0x100)]
        IJobs Parent { get; }
        [DispId(0x101)]
        IJobDocuments Documents { get; }
        [DispId(0x102)]
        long Size { get; }
        [DispId(0x103)]
        bool IsModified { get; }
        /// <summary>
        /// 260 is decimal for 0x104, so it fills the gap between 0x103 and 0x105.
        /// </summary>
        [DispId(260)]
        void Refresh();
        [DispId(0x105)]
        void Save();
        [DispId(0x106)]
        IJobs SubJobs { get; }
        [DispId(0x107)]
        IJob OriginalJob { get; set; }
        /// <summary>
        /// COM has no overloading, so this CopyTo and the IFolder overload under 0x125 are told
        /// apart by their DispIds, and an exported type library gives one of them a decorated name.
        /// </summary>
        [DispId(0x108)]
        void CopyTo(IJob Destination, IProgressMeter Progress, string NewName);
        [DispId(0x109)]
        void MoveTo(IJob Destination, IProgressMeter Progress);
        /// <summary>
        /// The DispIds are hex, so the run jumps from 0x109 (265) to 0x110 (272). Late-bound
        /// callers use these exact numbers, so existing ids must stay as they are.
        /// </summary>
        [DispId(0x110)]
        string Name { get; set; }
        [DispId(0x111)]
        string FullName { get; }
        [DispId(0x112)]
        IFolder Folder { get; }
        [DispId(0x113)]
        DateTime LastWriteTime { get; }
        [DispId(0x114)]
        bool HasProperty(PropertyType Property);
        [DispId(0x115)]
        bool ReadOnly { get; set; }
        [DispId(0x116)]
        IDocManager DocManager { get; }
        [DispId(0x117)]
        IUser Owner { get; }
        [DispId(0x118)]
        IMetadata Metadata { get; }
        [DispId(0x119)]
        IFolderItem MirrorItem { get; set; }
        [DispId(0x120)]
        IFolder ProjectRoot { get; }
        [DispId(0x121)]
        DateTime CreationTime { get; }
        /// <summary>
        /// 290 is 0x122 in hex, so it follows 0x121.
        /// </summary>
        [DispId(290)]
        void Delete(bool Recursive);
        [DispId(0x123)]
        IMetadataConfig Config { get; }
        [DispId(0x124)]
        int Position { get; set; }
        [DispId(0x125)]
        void CopyTo(IFolder Destination, IProgressMeter Progress, string NewName);
        [DispId(0x126)]
        IEffectiveRights EffectiveRights { get; }
        [DispId(0x127)]
        void ClearItem();
        [DispId(0x128)]
        void ClearChildItems(bool ClearDocumentsOnly);
        [DispId(0x129)]
        int GetLoadTimePosition();
    }
}

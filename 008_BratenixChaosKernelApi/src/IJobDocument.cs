/*
 * Dual COM interface for one entry in a job's document list: it links the entry to its job, its
 * source folder and its destination folder, document and version, has a settable source path and
 * position, and can be refreshed or deleted.
 */
namespace Bratenix.ChaosKernel.Api
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("E2C7DDF0-BD1E-4AA0-BFFB-F50B91EC923D"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface IJobDocument
    {
        /// <summary>
        /// Parent is the IJobDocuments collection, whose own Parent is an IJob, the same type that
        /// Job returns.
        /// </summary>
        [DispId(0x101)]
        IJobDocuments Parent { get; }
        [DispId(0x102)]
        IDocManager DocManager { get; }
        [DispId(0x103)]
        IConnection Connection { get; }
        [DispId(0x104)]
        IJob Job { get; }
        [DispId(0x105)]
        IFolder Folder { get; }
        [DispId(0x106)]
        IFolder DestFolder { get; }
        [DispId(0x107)]
        IDocument DestDocument { get; }
        [DispId(0x108)]
        IDocVersion DestVersion { get; }
        [DispId(0x109)]
        string SourcePath { get; set; }
        [DispId(0x110)]
        IEffectiveRights EffectiveRights { get; }
        [DispId(0x111)]
        IMetadataConfig Config { get; }
        [DispId(0x112)]
        string Title { get; }
        [DispId(0x113)]
        void Refresh();
        [DispId(0x114)]
        void Delete();
        [DispId(0x115)]
        int Position { get; set; }
    }
}

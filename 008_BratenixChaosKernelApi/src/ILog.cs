/*
 * Dual COM collection of log item lists tied to a folder or a document, with calls that write a
 * log entry for a document, a folder or a plain message, each with a description text.
 */
namespace Bratenix.ChaosKernel.Api
{
    using Bratenix.ChaosKernel.Api;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [Guid("B2205C62-F08F-429D-938F-551F81CA1B97"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ILog : ICollection<ILogItems>
    {
        /// <summary>
        /// Indexing gives an ILogItems list rather than a single ILogItem, and that list is walked
        /// with its own move calls.
        /// </summary>
        [DispId(0)]
        ILogItems this[int index] { get; }
        [DispId(0x101)]
        int Count { get; }
        [DispId(0x102)]
        IDocManager DocManager { get; }
        [DispId(0x103)]
        IConnection Connection { get; }
        [DispId(260)]
        IFolder Folder { get; }
        [DispId(0x105)]
        IDocument Document { get; }
        [DispId(0x106)]
        void LogDocument(IDocument Document, string Description);
        [DispId(0x107)]
        void LogFolder(IFolder Folder, string Description);
        [DispId(0x108)]
        void LogMessage(string Description);
    }
}

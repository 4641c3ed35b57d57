/*
 * Collection of the addons belonging to one IDocVersion. Items are reached through the indexer or
 * through Find with an IFileAddon, and are created with Add from a type or AddExt from an
 * extension string. CopyTo copies into another such collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [Guid("DADD9BF4-0EA1-4903-9FD1-16C18DD3DF2B"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface IDocumentAddons : IEnumerable, IEnumerable<IDocumentAddon>, ICollection<IDocumentAddon>
    {
        /// <summary>
        /// The key is typed object, so COM passes it as a VARIANT and the implementation decides
        /// which kinds of key it accepts.
        /// </summary>
        [DispId(0)]
        IDocumentAddon this[object TypeOrExtOrIndex] { get; }
        [DispId(257)]
        int Count { get; }
        [DispId(258)]
        IDocVersion Parent { get; }
        [DispId(259)]
        IDocManager DocManager { get; }
        [DispId(260)]
        IConnection Connection { get; }
        [DispId(261)]
        IMetadataConfig Config { get; }
        [DispId(262)]
        IDocument Document { get; }
        [DispId(263)]
        IDocumentAddon Add(IFileAddon AddonType);
        [DispId(264)]
        IDocumentAddon AddExt(string Extension);
        [DispId(265)]
        IDocumentAddon Find(IFileAddon AddonType);
        [DispId(272)]
        void Refresh();
        [DispId(273)]
        void CopyTo(IDocumentAddons Destination);
    }
}

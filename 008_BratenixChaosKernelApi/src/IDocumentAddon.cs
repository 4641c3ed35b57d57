/*
 * Declares one addon attached to a document version: its contents as a string array, its extension
 * and description, the IFileAddon type it belongs to, and Delete and Refresh, with Parent leading
 * back to the IDocumentAddons collection.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [Guid("FF1F1456-4B29-431C-B795-1137922701BD"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDocumentAddon
    {
        [DispId(257)]
        string[] Contents { get; set; }
        [DispId(258)]
        IDocumentAddons Parent { get; }
        [DispId(259)]
        IDocManager DocManager { get; }
        [DispId(260)]
        IConnection Connection { get; }
        [DispId(261)]
        string Extension { get; }
        [DispId(262)]
        string Description { get; }
        [DispId(263)]
        IFileAddon AddonType { get; }
        [DispId(264)]
        void Delete();
        [DispId(265)]
        void Refresh();
    }
}

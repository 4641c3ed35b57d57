/*
 * Declares one addon type registered on a document type, with a settable extension and
 * description, Delete, Refresh and a Parent link to IFileAddons; IDocumentAddon.AddonType refers
 * to one of these.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [Guid("BBB91FAC-5AF4-4ECD-B57F-D9E81F7C6532"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IFileAddon
    {
        [DispId(256)]
        IFileAddons Parent { get; }
        [DispId(257)]
        IDocManager DocManager { get; }
        [DispId(258)]
        IConnection Connection { get; }
        [DispId(259)]
        string Extension { get; set; }
        [DispId(260)]
        string Description { get; set; }
        [DispId(261)]
        void Delete();
        [DispId(262)]
        void Refresh();
    }
}

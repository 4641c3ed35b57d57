/*
 * Collection of the documents in one IFolder, with an indexer, Find by name, Add by name plus type
 * or template, and Refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [Guid("0BE53EC9-D4B5-4132-8EFB-12C8B8A6009D"), InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface IDocuments : IEnumerable, ICollection<IDocument>, IEnumerable<IDocument>
    {
        [DispId(0)]
        IDocument this[int index] { get; }
        [DispId(257)]
        int Count { get; }
        [DispId(258)]
        IFolder Parent { get; }
        [DispId(259)]
        IDocManager DocManager { get; }
        [DispId(260)]
        IConnection Connection { get; }
        [DispId(261)]
        void Refresh();
        [DispId(262)]
        IDocument Find(string NameToFind);
        /// <summary>
        /// TypeOrTemplate is typed object, so COM callers pass a VARIANT; this Add overloads
        /// ICollection&lt;IDocument&gt;.Add, which takes a document and returns nothing.
        /// </summary>
        [DispId(263)]
        IDocument Add(string NameOfNewDocument, object TypeOrTemplate);
    }
}

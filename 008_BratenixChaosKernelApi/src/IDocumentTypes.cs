/*
 * Declares the set of document types under one IMetadataConfig. Types are looked up by index, by
 * name with Find, or by class with BuiltIn, and created with Add. Save and Refresh act on the
 * whole set. The GetMatching methods pick the types that fit a document name, returning either a
 * single type or an IDocumentTypeList.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(true), Guid("26BAF32E-3E64-4553-878B-4482E110458A"), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IDocumentTypes : IEnumerable, ICollection<IDocumentType>, IEnumerable<IDocumentType>
    {
        [DispId(0)]
        IDocumentType this[int index] { get; }
        [DispId(257)]
        int Count { get; }
        [DispId(258)]
        IMetadataConfig Parent { get; }
        [DispId(259)]
        IDocManager DocManager { get; }
        [DispId(260)]
        IConnection Connection { get; }
        [DispId(261)]
        IDocumentType BuiltIn(DocClassType DocType);
        [DispId(262)]
        bool IsModified { get; }
        [DispId(263)]
        IDocumentType Add(string DocTypeName, string Extensions);
        [DispId(264)]
        IDocumentType Find(string NameToFind);
        [DispId(265)]
        void Refresh();
        [DispId(272)]
        void Save();
        /// <summary>
        /// UserSelected is passed by ref, so it is both read and written; COM marshals it as an
        /// in/out pointer, and late-bound callers must pass a variable, not a constant.
        /// </summary>
        [DispId(273)]
        IDocumentType GetMatchingType(IFolder Folder, string DocName, string TypeName, ref bool UserSelected);
        [DispId(274)]
        IDocumentTypeList GetMatchingTypes(string DocName, bool AllowWildcards);
        [DispId(275)]
        IDocumentTypeList GetMatchingTypesAuto(string DocName);
    }
}

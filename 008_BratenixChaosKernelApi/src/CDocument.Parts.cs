/*
 * Supplies the file-system side of documents. CDocument loads its side metadata file lazily and
 * uses it for effective rights. A document has a single version, and its add-on files sit next to
 * it on disk. CDocumentAddons maps the file add-ons declared by the document's type to file names
 * through the document's GetAddonFileName. Open lists only the add-ons whose files exist, Add and
 * AddExt register add-ons in the list, and CopyTo copies the files of add-on types that the
 * destination's type also declares.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    public partial class CDocument
    {
        /// <summary>
        /// The side file of the document, loaded on first use.
        /// </summary>
        public CMdFile GetMdFile()
        {
            // The side file is created and loaded once; later calls return the cached instance
            // without reading it again.
            if (mMdFile == null)
            {
                mMdFile = new CMdFile(this);
                mMdFile.LoadMdFile();
            }
            return mMdFile;
        }

        public override CEffectiveRights CreateEffectiveRights()
        {
            // Goes through GetMdFile, so asking for rights loads the side file if it is not loaded
            // yet.
            return new CEffectiveRights(this, GetMdFile());
        }

        private CDocVersions CreateVersions()
        {
            return new CDocVersions(this);
        }
    }

    public partial class CDocVersions
    {
        /// <summary>
        /// A file system document has one version: the file itself.
        /// </summary>
        private void LoadVersions(bool onlyFirstVersion)
        {
            // The guard keeps repeated loads from adding a second version.
            if (Items.Count == 0)
                AddVersion(new CDocVersion(this), false);
        }
    }

    public partial class CDocVersion
    {
        private CDocLinks CreateDocLinks()
        {
            return new CDocLinks(this, true);
        }

        private CDocumentAddons CreateAddons()
        {
            return new CDocumentAddons(this);
        }
    }

    [ComVisible(false)]
    public class CDocumentMetadata : CMetadata
    {
        private readonly CDocVersion mVersion;
        /// <summary>
        /// The base class gets the document, while side files come from the version.
        /// </summary>
        public CDocumentMetadata(in CDocVersion version) : base(version.InternalGetDocument())
        {
            mVersion = version;
        }
        public override CMdFile GetMdFile() => mVersion.GetMdFile();
        public override CMdFile GetRawMdFile() => mVersion.GetRawMdFile();
    }

    /// <summary>
    /// The add-on files of a document version: files named after the document plus the extension of a file add-on of its type.
    /// </summary>
    [ComVisible(false)]
    public class CDocumentAddons : Collection<IDocumentAddon>, IDocumentAddons
    {
        private readonly CDocVersion mParent;
        public CDocumentAddons(in CDocVersion parent) { mParent = parent; }

        public IDocVersion Parent => mParent;
        public IDocManager DocManager => mParent.DocManager;
        public IConnection Connection => mParent.Connection;
        public IMetadataConfig Config => mParent.Config;
        public IDocument Document => mParent.InternalGetDocument();

        public string GetAddonFilename(IFileAddon addonType)
        {
            return mParent.InternalGetDocument().GetAddonFileName(addonType.Extension);
        }

        public IDocumentAddon this[object TypeOrExtOrIndex]
        {
            get
            {
                // An int is used as a position in the list, and an index out of range throws. An
                // add-on type is matched by its extension. Any other value is compared as a string
                // extension ignoring case, and a non-string compares as null.
                if (TypeOrExtOrIndex is int index)
                    return Items[index];
                if (TypeOrExtOrIndex is IFileAddon type)
                    return Find(type);
                foreach (IDocumentAddon addon in Items)
                {
                    if (string.Equals(addon.Extension, TypeOrExtOrIndex as string, StringComparison.OrdinalIgnoreCase))
                        return addon;
                }
                return null;
            }
        }

        public IDocumentAddon Find(IFileAddon AddonType)
        {
            foreach (IDocumentAddon addon in Items)
            {
                if (string.Equals(addon.Extension, AddonType.Extension, StringComparison.OrdinalIgnoreCase))
                    return addon;
            }
            return null;
        }

        public IDocumentAddon Add(IFileAddon AddonType)
        {
            // Reuses an add-on that has the same extension, so adding a type twice gives one
            // entry.
            IDocumentAddon addon = Find(AddonType) ?? new CDocumentAddon(this, AddonType);
            if (!Items.Contains(addon))
                Items.Add(addon);
            return addon;
        }

        public IDocumentAddon AddExt(string Extension)
        {
            // Throws a COMException when the document has no type or its type declares no add-on
            // with this extension.
            IDocumentType type = Document.DocumentType;
            IFileAddon fileAddon = type?.FileAddons.Find(Extension);
            if (fileAddon == null)
                throw new COMException(Messages.InvalidArgument);
            return Add(fileAddon);
        }

        /// <summary>
        /// Lists the add-ons of the document type whose files exist.
        /// </summary>
        public void Open()
        {
            // The list is emptied first, so a document without a type ends with no add-ons.
            Items.Clear();
            IDocumentType type = Document.DocumentType;
            if (type == null)
                return;
            foreach (IFileAddon fileAddon in type.FileAddons)
            {
                if (File.Exists(GetAddonFilename(fileAddon)))
                    Items.Add(new CDocumentAddon(this, fileAddon));
            }
        }

        public void Refresh() { Open(); }

        public void CopyTo(IDocumentAddons Destination)
        {
            foreach (IDocumentAddon addon in Items)
            {
                // Add-ons whose extension the destination's type does not declare are skipped.
                // Destination must be a CDocumentAddons, otherwise the cast throws. An existing
                // destination file is overwritten.
                IFileAddon type = Destination.Document.DocumentType?.FileAddons.Find(addon.Extension);
                if (type != null)
                    File.Copy(GetAddonFilename(type), ((CDocumentAddons)Destination).GetAddonFilename(type), true);
            }
        }
    }
}

/*
 * Keeps a disk folder's document list in step with the files in its directory and creates the
 * empty file behind a new document. IsDocumentFile leaves out the configuration file, side files
 * and extensions the manager skips. ReadFiles drops documents whose files have vanished, adds
 * wrappers for new files, and updates every kept or new document from its FileInfo.
 */
using System;
using System.IO;

namespace Bratenix.ChaosKernel.Api
{
    public partial class CDocuments
    {
        /// <summary>
        /// Names ending in any of these are side files that belong to documents and are not
        /// documents themselves.
        /// </summary>
        private static readonly string[] SideFileExtensions = { CMdFile.FileExt, ".mdfile", ".addoninfo" };

        /// <summary>
        /// Side files, the configuration file and skipped extensions are no documents.
        /// </summary>
        private bool IsDocumentFile(FileInfo file)
        {
            if (file.Name.Equals(CDiskFolder.CfgFileName, StringComparison.OrdinalIgnoreCase))
                return false;
            foreach (string ext in SideFileExtensions)
            {
                if (file.Name.EndsWith(ext, StringComparison.OrdinalIgnoreCase))
                    return false;
            }
            // The extension is looked up without its leading dot.
            return !DocManager.SkipExtensions.Contains(file.Extension.TrimStart('.'));
        }

        /// <summary>
        /// Reads the files of the folder again: new ones are added, vanished ones dropped.
        /// </summary>
        private void ReadFiles(bool notify, bool fullRefresh)
        {
            if (!(parentFolder is CDiskFolder))
                return;
            // Runs backwards so that RemoveAt does not shift entries still to be visited.
            for (int i = Items.Count - 1; i >= 0; i--)
            {
                if (!File.Exists(((CDocument)Items[i]).PhysicalStorage))
                    Items.RemoveAt(i);
            }
            foreach (FileInfo file in new DirectoryInfo(parentFolder.FullName).GetFiles())
            {
                if (!IsDocumentFile(file))
                    continue;
                CDocument document = null;
                // Probes index by index until FindAtIndex yields a document for this file name.
                for (int i = 0; i < Items.Count && document == null; i++)
                    document = FindAtIndex(file.Name, i) as CDocument;
                if (document == null)
                {
                    document = new CDocument(this, file.Name);
                    AppendDocument(document, notify);
                }
                document.Set(file, notify);
            }
        }

        /// <summary>
        /// Creates the empty file of a new document.
        /// </summary>
        private CDocument CreateDocumentFile(in string name, in IDocumentType docType)
        {
            // File.Create empties an existing file of that name. Dispose releases the handle right
            // away so the file is not held open.
            File.Create(parentFolder.PhysicalStorage + parentFolder.GetPathSeparatorW() + name).Dispose();
            CDocument document = docType == null ? new CDocument(this, name) : new CDocument(this, name, docType as CDocumentType);
            document.Set(new FileInfo(document.PhysicalStorage), false);
            return document;
        }
    }
}

/*
 * Presents one addon file of a document as an array of trimmed lines. The owning addons collection
 * supplies the file name for this addon's type. Contents reads the file once and caches the lines.
 * Setting Contents writes the file first and then replaces the cache. The file time recorded on
 * each read and write lets Refresh drop the cache when the file on disk has changed, so the next
 * Contents read goes back to the file.
 */
using System;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace Bratenix.ChaosKernel.Api
{
    /// <summary>
    /// Document addons.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CDocumentAddon : IDocumentAddon
    {
        /// <summary>
        /// Document addons which this addon belongs to.
        /// </summary>
        private CDocumentAddons mParent;

        /// <summary>
        /// <see cref="IFileAddon"/> instance.
        /// </summary>
        private IFileAddon mAddonType;

        /// <summary>
        /// Content read?
        /// </summary>
        private bool mContentsRead = false;

        /// <summary>
        /// Content.
        /// </summary>
        private string[] mContents;

        /// <summary>
        /// File time.
        /// </summary>
        private DateTime mFileTime = DateTime.MinValue;

        /// <summary>
        /// CDocumentAddon constructor.
        /// </summary>
        /// <param name="parent">Document addons</param>
        /// <param name="addonType">File addon</param>
        public CDocumentAddon(in CDocumentAddons parent, in IFileAddon addonType)
        {
            // Both references are stored as given. A null parent is only reported when a member
            // calls AssertParent, which the Contents setter, Delete and Refresh do not do.
            mParent = parent;
            mAddonType = addonType;
            mContentsRead = false;
        }

        /// <summary>
        /// Assert parent.
        /// </summary>
        private void AssertParent()
        {
            if (mParent == null)
            {
                throw new System.Runtime.InteropServices.COMException(Error.AssertParent());
            }
        }

        #region IDocumentAddon Members

        /// <summary>
        /// Returns parent object.
        /// </summary>
        public IDocumentAddons Parent
        {
            get
            {
                AssertParent();
                return mParent;
            }
        }

        /// <summary>
        /// Operated document manager.
        /// </summary>
        public IDocManager DocManager
        {
            get
            {
                AssertParent();
                return mParent.DocManager;
            }
        }

        /// <summary>
        /// Connection.
        /// </summary>
        public IConnection Connection
        {
            get
            {
                AssertParent();
                return mParent.Connection;
            }
        }

        /// <summary>
        /// Extension.
        /// </summary>
        public string Extension
        {
            get
            {
                AssertParent();
                return mAddonType.Extension;
            }
        }

        /// <summary>
        /// Description.
        /// </summary>
        public string Description
        {
            get
            {
                AssertParent();
                return mAddonType.Description;
            }
        }

        /// <summary>
        /// Document addon contents (lines).
        /// </summary>
        public string[] Contents
        {
            get
            {
                AssertParent();
                // The flag is set even when ReadContents finds no file and leaves mContents
                // untouched. In that case the getter keeps returning null without retrying until
                // RefreshContents clears the flag.
                if (mContentsRead == false)
                {
                    ReadContents();
                    mContentsRead = true;
                }
                return mContents;
            }
            set
            {
                // This compares references, not elements. Assigning the same array instance again,
                // even after editing its items, writes nothing to the file.
                if (mContents != value)
                {
                    WriteContents(value);
                    mContents = value;
                    mContentsRead = true;
                }
            }
        }

        /// <summary>
        /// Reads contents from file.
        /// </summary>
        private void ReadContents()
        {
            if (mAddonType != null)
            {
                string line;
                List<string> list;
                int i;
                StreamReader reader;
                DateTime thisFileTime;
                string filename;
                filename = mParent.GetAddonFilename(mAddonType);
                thisFileTime = CDocument.GetFileTime(filename);
                // GetFileTime returns MinValue both for a missing file and when FileInfo throws.
                // Either way the cached contents and file time stay as they were.
                if (thisFileTime == DateTime.MinValue)
                {
                    return;
                }
                line = string.Empty;

                list = new List<string>();

                // The true argument turns on byte-order-mark detection. A file that starts with a
                // mark is read in the encoding the mark names, and any other file is read with the
                // encoding named by CADKConst.ISO88591.
                using (reader = new StreamReader(filename, System.Text.Encoding.GetEncoding(CADKConst.ISO88591), true))
                {
                    while (!reader.EndOfStream)
                    {
                        line = reader.ReadLine();
                        // Leading and trailing whitespace is removed from every line, but blank
                        // lines are kept as empty strings. Writing these lines back through the
                        // setter therefore does not restore the original indentation.
                        line = line.Trim();
                        list.Add(line);
                    }
                }

                // An empty file stores MinValue as its time. RefreshContents drops empty contents
                // regardless of the stored time, so this time is never compared.
                if (list.Count() > 0)
                {
                    mFileTime = thisFileTime;
                }
                else
                {
                    mFileTime = DateTime.MinValue;
                }

                mContents = new string[list.Count()];
                i = 0;

                foreach (string item in list)
                {
                    mContents[i] = item;
                    i++;
                }
            }
        }

        /// <summary>
        /// Writes contents to file.
        /// </summary>
        /// <param name="value">Contents</param>
        private void WriteContents(in string[] value)
        {
            if (mAddonType != null)
            {
                string filename = mParent.GetAddonFilename(mAddonType);
                // A missing file is not created for null or empty contents. An existing file is
                // overwritten rather than appended to: an empty array leaves it with no lines, and
                // null leaves a single empty line.
                if (!File.Exists(filename))
                {
                    if (value == null)
                    {
                        return;
                    }
                    if (value.Count() == 0)
                    {
                        return;
                    }
                }
                using (StreamWriter writer = new StreamWriter(filename, false, System.Text.Encoding.GetEncoding(CADKConst.ISO88591)))
                {
                    if (value == null)
                    {
                        writer.WriteLine(String.Empty);
                    }
                    else
                    {
                        foreach (string item in value)
                        {
                            writer.WriteLine(item);
                        }
                    }
                }
                // The time is read after the writer has been disposed, so it matches the file just
                // written. The next RefreshContents then keeps the new cache instead of treating
                // it as stale.
                mFileTime = CDocument.GetFileTime(filename);
            }
        }

        /// <summary>
        /// File addon.
        /// </summary>
        public IFileAddon AddonType
        {
            get
            {
                this.AssertParent();
                return mAddonType;
            }
        }

        /// <summary>
        /// Deletes addon.
        /// </summary>
        public void Delete()
        {
            // The read flag is left as it is. If the contents had been read before, Contents
            // returns null after this call until Refresh clears the flag, and only then is the
            // file read again.
            DeleteFile();
            mContents = null;
        }

        /// <summary>
        /// Deletes addon relating physical file.
        /// </summary>
        private void DeleteFile()
        {
            if (mAddonType != null)
            {
                string fn = mParent.GetAddonFilename(mAddonType);
                if (File.Exists(fn))
                {
                    File.Delete(fn);
                }
            }
        }

        /// <summary>
        /// Refreshes addon.
        /// </summary>
        public void Refresh()
        {
            RefreshContents();
        }

        /// <summary>
        /// Refreshes addon if contents changed (on file, not in memory).
        /// </summary>
        private void RefreshContents()
        {           
            // Cached contents are dropped if the file time differs from the one last read or
            // written. Empty or missing contents are always dropped so they are re-read.
            if (mContentsRead == true)
            {
                if (mContents != null && mContents.Length > 0)
                {
                    string fn = mParent.GetAddonFilename(mAddonType);
                    DateTime fileTime = CDocument.GetFileTime(fn);
                    // Any difference triggers a reload, whether the disk time is newer or older.
                    // For example, lines read at time T are dropped once an outside write gives
                    // the file a time T2 different from T, or once the file is removed and its
                    // time becomes MinValue.
                    if (mFileTime != fileTime)
                    {
                        mContentsRead = false;
                        mContents = null;
                    }
                }
                else
                {
                    mContentsRead = false;
                    mContents = null;
                }
            }
        }

        #endregion
    }
}

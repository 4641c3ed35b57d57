/*
 * Captures a file-system entry's name, short name, creation and last-write times and read-only
 * state in public fields. An instance can be built from a DirectoryInfo, a FileInfo or another
 * instance. Compare returns a bit mask showing which captured properties differ, so callers can
 * detect changes between two captures.
 */
using System;
using System.IO;

namespace Bratenix.ChaosKernel.Api
{
    public class CProperties
    {
        public string mName;
        public string mShortName;
        public DateTime mCreationTime;
        public DateTime mLastWriteTime;
        public bool mReadOnly;

        public CProperties()
        {
        }

        public CProperties(in DirectoryInfo ffd)
        {
            this.mName = ffd.Name;
            // The short name is set to the same full name; no separate short name is read.
            this.mShortName = ffd.Name;
            this.mLastWriteTime = ffd.LastWriteTime;
            this.mCreationTime = ffd.CreationTime;
            // Tests only the ReadOnly bit, so an entry marked ReadOnly and Hidden still yields
            // true.
            this.mReadOnly = ((ffd.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly);
        }

        public CProperties(in FileInfo fi, FolderItemType itemType)
        {
            // Job items drop the extension; e.g. "a.txt" gives "a" for a job but stays "a.txt" for
            // any other item type.
            if (itemType == FolderItemType.fldritemJob)
            {
                this.mName = Path.GetFileNameWithoutExtension(fi.Name);
                this.mShortName = Path.GetFileNameWithoutExtension(fi.Name);
            }
            else
            {
                this.mName = fi.Name;
                this.mShortName = fi.Name;
            }
            this.mLastWriteTime = fi.LastWriteTime;
            this.mCreationTime = fi.CreationTime;
            this.mReadOnly = fi.IsReadOnly;
        }

        public CProperties(in CProperties ffd)
        {
            this.mName = ffd.mName;
            this.mShortName = ffd.mShortName;
            this.mCreationTime = ffd.mCreationTime;
            this.mLastWriteTime = ffd.mLastWriteTime;
            this.mReadOnly = ffd.mReadOnly;
        }

        /// <summary>
        /// Each differing property sets one bit: 1 name, 2 creation time, 4 last-write time, 8
        /// read-only; e.g. a renamed entry with a new write time gives 0x5, and 0 means no
        /// difference. The short name is not compared, and names compare case-sensitively.
        /// </summary>
        public uint Compare(in CProperties other)
        {
            uint flags = 0;
            if (this.mName != other.mName)
            {
                flags |= 0x00000001;
            }
            if (this.mCreationTime != other.mCreationTime)
            {
                flags |= 0x00000002;
            }
            if (this.mLastWriteTime != other.mLastWriteTime)
            {
                flags |= 0x00000004;
            }
            if (this.mReadOnly != other.mReadOnly)
            {
                flags |= 0x00000008;
            }
            return flags;
        }
    }
}

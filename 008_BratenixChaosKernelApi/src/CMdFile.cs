/*
 * Handles an item's metadata side file as an INI file. CMdFile gets the file name from its parent
 * item and reads the file in ISO-8859-1. It also records whether the file existed when loaded and
 * when it was last read. ReadFile builds sections and tag=value pairs from the lines, and CopyTo
 * merges one INI file's values into another.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections.ObjectModel;
using System.Text;

namespace Bratenix.ChaosKernel.Api
{
    /// <summary>
    /// The metadata side file of an item: an INI file named after the item plus ".md".
    /// </summary>
    [ComVisible(false)]
    public class CMdFile : CIniFile
    {
        public const string FileExt = ".md";
        public const string MdSectionName = "Metadata";
        private readonly CFolderItem mParent;
        /// <summary>
        /// Stays true until a load finds the file or a save writes it.
        /// </summary>
        private bool mIsNewFile = true;
        private DateTime mLastRead = DateTime.MinValue;

        public CMdFile(in CFolderItem parent)
        {
            mParent = parent;
        }

        public CFolderItem Parent => mParent;
        public bool IsLoaded { get; private set; }

        public virtual string GetMdFileName()
        {
            return mParent.GetAddonFileName(mParent.PhysicalStorage, FileExt);
        }

        public bool Exists => File.Exists(GetMdFileName());
        public bool CanRead() => true;
        /// <summary>
        /// A file that does not exist yet counts as writable.
        /// </summary>
        public bool CanWrite() => !Exists || (File.GetAttributes(GetMdFileName()) & FileAttributes.ReadOnly) == 0;
        public bool GetIsNewFile() => mIsNewFile;
        public void SetLastReadOld() { mLastRead = DateTime.MinValue; }

        public void LoadMdFile()
        {
            string name = GetMdFileName();
            LoadFile(name);
            // LoadFile runs first either way; when the file is absent, no lines are read.
            mIsNewFile = !File.Exists(name);
            if (!mIsNewFile)
                ReadFile(name, Encoding.GetEncoding(CADKConst.ISO88591));
            mLastRead = DateTime.Now;
            IsLoaded = true;
        }

        public void SaveMdFile(bool mustSave)
        {
            SaveFile(GetMdFileName(), mustSave);
            mIsNewFile = false;
        }

        public CIniSection FindMdSection() => FindSection(MdSectionName);
        public CIniSection AddMdSection() => AddSection(MdSectionName);
        /// <summary>
        /// Adds the section only when FindSection returns none, unlike AddSection, which never
        /// checks for an existing one.
        /// </summary>
        public CIniSection GetSection(in string name) => FindSection(name) ?? AddSection(name);
    }

    public partial class CIniFile
    {
        private static HiddenText mXL => HiddenText.Table;
        private static string lt(int n) => mXL[n];

        public CIniSection AddSection(in string name)
        {
            CIniSection section = new CIniSection(this, name);
            // The section collection is created on the first add.
            if (mSections == null)
                mSections = new Collection<CIniSection>();
            mSections.Add(section);
            mIsAdded = true;
            return section;
        }

        /// <summary>
        /// Reads "[section]" lines and "tag=value" lines; comment lines before the first section are the header.
        /// </summary>
        protected void ReadFile(in string filename, Encoding encoding)
        {
            CIniSection section = null;
            foreach (string raw in File.ReadAllLines(filename, encoding))
            {
                string line = raw.Trim();
                if (line.Length == 0)
                    continue;
                if (line.StartsWith(CommentDelimiter))
                {
                    // Comment lines that come after the first section are dropped.
                    if (section == null)
                        Headers.Add(raw);
                }
                else if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    // A repeated header such as "[Metadata]" reuses the section already found
                    // instead of making a second one.
                    section = FindSection(line.Substring(1, line.Length - 2)) ?? new CIniSection(this, line.Substring(1, line.Length - 2));
                    if (!mSections.Contains(section))
                        mSections.Add(section);
                }
                else if (section != null && line.IndexOf('=') > 0)
                {
                    int pos = line.IndexOf('=');
                    section.AddValue(new CIniValue(line.Substring(0, pos).Trim(), line.Substring(pos + 1).Trim()));
                }
            }
            mIsReadOnly = (File.GetAttributes(filename) & FileAttributes.ReadOnly) != 0;
        }

        public void CopyTo(CIniFile dest)
        {
            if (mSections == null)
                return;
            foreach (CIniSection section in mSections)
            {
                // Values with the same tag in the destination are overwritten; other destination
                // values remain.
                CIniSection destSection = dest.FindSection(section.Name) ?? dest.AddSection(section.Name);
                foreach (CIniValue value in section.Values)
                    destSection.GetValue(value.Tag).Value = value.Value;
            }
        }
    }
}

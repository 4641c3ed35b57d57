/*
 * In-memory model of an INI-style file: a list of header lines and a list of CIniSection objects,
 * each holding tag/value pairs. LoadFile resets the state and records the file name. SaveFile
 * writes the headers, a blank line and then each section with its values, overwriting the target
 * file. Section lookup ignores case and returns the first match.
 */
using System;
using System.Text;
using System.Collections.ObjectModel;
using System.IO;

namespace Bratenix.ChaosKernel.Api
{
    public partial class CIniFile
    {
        private Collection<CIniSection> mSections;
        private Collection<string> mHeader;

        public const string CommentDelimiter = ";";

        private bool mIsAdded = false;
        private bool mIsReadOnly = false;
        private string mFileName = String.Empty;

        public CIniFile()
        {
            mSections = null;
            mIsAdded = false;
            mIsReadOnly = false;
        }

        /// <summary>
        /// Created on first access, so callers can add header lines before any load or save.
        /// </summary>
        public Collection<string> Headers
        {
            get
            {
                if (mHeader == null)
                {
                    mHeader = new Collection<string>();
                }
                return mHeader;
            }
        }
        /// <summary>
        /// Returns null when there are no sections or none matches; with duplicate names the first
        /// one in the list wins.
        /// </summary>
        public CIniSection FindSection(in string name)
        {
            if ((this.mSections != null) && (this.mSections.Count > 0))
            {
                foreach (var obj in this.mSections)
                {
                    if ((String.Compare(name, obj.Name, StringComparison.OrdinalIgnoreCase) == 0))
                    {
                        return obj;
                    }
                }
            }
            return null;
        }

        private void clear()
        {
            if (mSections != null)
            {
                mSections.Clear();
            }
            if (mHeader != null)
            {
                mHeader.Clear();
            }
            mIsAdded = false;
            mIsReadOnly = false;
        }

        public void RemoveSection(CIniSection section)
        {
            // Throws NullReferenceException if called before LoadFile has created the list.
            mSections.Remove(section);
        }

        public bool GetIsModified()
        {
            return mIsAdded;
        }

        public void SaveFile(in string filename, bool mustSave)
        {
            String line = String.Empty;
            // Passing false for append truncates an existing file; the encoding name comes from
            // mXL.
            using (StreamWriter outsw = new StreamWriter(filename, false, Encoding.GetEncoding(mXL[795])))
            {
                // A default header of three lines (the file name, the current user name and the
                // current time, each after a fixed prefix) is added only when no header collection
                // exists yet; once created, it is written unchanged on later saves.
                if (mHeader == null)
                {
                    mHeader = Headers;
                    mHeader.Add(mXL[751] + filename);
                    mHeader.Add(lt(787) + Environment.UserName);
                    mHeader.Add(mXL[747] + DateTime.Now.ToString());
                }
                if (mHeader != null)
                {
                    foreach (var obj in mHeader)
                    {
                        line = obj;
                        outsw.WriteLine(line);
                    }
                    outsw.WriteLine(String.Empty);
                }
                if (mSections != null)
                {
                    foreach (var section in mSections)
                    {
                        // Each section line is the name between two mXL pieces, followed by one
                        // line per value with tag and value joined by mXL[764], and a blank line
                        // after the section.
                        line = mXL[746] + section.Name + mXL[738];
                        outsw.WriteLine(line);
                        foreach (var value in section.Values)
                        {
                            line = value.Tag + mXL[764] + value.Value;
                            outsw.WriteLine(line);
                        }
                        outsw.WriteLine(String.Empty);
                    }
                }
            }
        }

        public bool LoadFile(in string filename)
        {
            // Resets sections, headers and flags, remembers the file name and makes sure both
            // lists exist before returning true.
            this.clear();
            mFileName = filename;
            if (mSections == null)
            {
                mSections = new Collection<CIniSection>();
            }
            if (mHeader == null)
            {
                mHeader = new Collection<string>();
            }
            return true;
        }
        public bool GetIsReadOnly()
        {
            return mIsReadOnly;
        }
    }
}

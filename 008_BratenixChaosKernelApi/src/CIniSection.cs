/*
 * One named section of a CIniFile, holding an ordered list of CIniValue entries that is created on
 * first use. Lookups by tag ignore case and return the first match, and GetValue adds a missing
 * tag with an empty value.
 */
using System;
using System.Collections.ObjectModel;

namespace Bratenix.ChaosKernel.Api
{
    public class CIniSection
    {
        private Collection<CIniValue> mValues;
        private string mName = String.Empty;
        private bool mIsAdded = false;
        public CIniSection(in CIniFile file, in string name)
        {
            mName = name;
        }

        public void Clear()
        {
            if (mValues != null)
            {
                mValues.Clear();
            }
        }

        public Collection<CIniValue> Values
        {
            get
            {
                if (mValues == null)
                {
                    mValues = new Collection<CIniValue>();
                }
                return mValues;
            }
        }
        public CIniValue FindValue(in string tag)
        {
            if (mValues == null)
            {
                mValues = new Collection<CIniValue>();
            }

            foreach (var obj in mValues)
            {
                if (String.Compare(tag, obj.Tag, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return obj;
                }
            }
            return null;
        }
        /// <summary>
        /// Reading a missing tag appends a new empty entry, which SaveFile will later write; e.g.
        /// GetValue("Size") on an empty section leaves one value tagged "Size" with "".
        /// </summary>
        public CIniValue GetValue(in string tag)
        {
            var value = FindValue(tag);
            string s = String.Empty;
            if (value == null)
            {
                value = new CIniValue(tag, s);
                if (mValues == null)
                {
                    mValues = new Collection<CIniValue>();
                }
                mValues.Add(value);
            }
            return value;
        }

        public bool IsAdded
        {
            get
            {
                return mIsAdded;
            }
            set
            {
                mIsAdded = value;
            }
        }

        public string Name
        {
            get
            {
                return mName;
            }
            set
            {
                mName = value;
            }
        }

        /// <summary>
        /// Appends without checking for an existing tag, so duplicates are kept and FindValue
        /// returns the earlier one.
        /// </summary>
        public void AddValue(in CIniValue value)
        {
            if (mValues == null)
            {
                mValues = new Collection<CIniValue>();
            }
            mValues.Add(value);
        }

    }
}

/*
 * A single tag/value pair of an INI section; the tag is fixed at construction while the value can
 * be replaced.
 */
using System;

namespace Bratenix.ChaosKernel.Api
{
    public class CIniValue
    {
        private string mTag = String.Empty;
        private string mValue = String.Empty;

        public CIniValue(in string tag, in string val)
        {
            mTag = tag;
            mValue = val;
        }

        public string Tag
        {
            get
            {
                return mTag;
            }
        }

        public string Value
        {
            get
            {
                return mValue;
            }
            set
            {
                mValue = value;
            }
        }
    }
}

using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// A serial number value object
    /// </summary>
    [ComVisible(false)]
    public class SnValue
    {
        #region Fields
        /// <summary>
        /// FIndex is the position of the character in the value, counting from 1; it decides
        /// whether the character may wrap.
        /// </summary>
        EnumSnType FSnType;
        int FIndex;
        List<string> FValueList;
        string FCurrentChar;
        #endregion

        #region Constructors & Destructor
        /// <summary>
        /// Value  constructor
        /// </summary>
        /// <param name="AEnumSnType">SN value type</param>
        /// <param name="AIndex">Position</param>
        /// <returns>SN value object</returns>
        public SnValue(EnumSnType AEnumSnType, int AIndex)
        {
            FSnType = AEnumSnType;
            FValueList = new List<string>();
            FIndex = AIndex;
            // The "_" placeholder is not in any value list, so IndexOf returns -1 until a real
            // character is set.
            FCurrentChar = "_";
        }


        /// <summary>
        /// Value destructor
        /// </summary>
        ~SnValue()
        { }
        #endregion

        #region <SnValue> Members

        /// <summary>
        /// SN value type
        /// </summary>
        public EnumSnType SnType { get { return FSnType; } }

        /// <summary>
        /// List of values
        /// </summary>
        public List<string> ValueList { get { return FValueList; } }

        /// <summary>
        /// Current char in SN value
        /// </summary>
        public string CurrentChar { get { return FCurrentChar; } set { FCurrentChar = value; } }


        /// <summary>
        /// Decrement SN value
        /// </summary>
        /// <param name="ANewChar">Return value</param>
        /// <param name="ANewCharWasLast">Return value, is true if value was last</param>
        /// <returns>True if SN value can be decrement; otherwise true</returns>
        public bool GetPrev(ref string ANewChar, ref bool ANewCharWasLast)
        {
            int pos = FValueList.IndexOf(FCurrentChar);
            // A current character that cannot be found is placed after the last entry, so pos--
            // steps it to the last entry.
            if (pos < 0)
                pos = FValueList.Count;
            ANewCharWasLast = pos == 0;
            if (ANewCharWasLast)
                if (FIndex == 1)
                {
                    ANewCharWasLast = false;
                    return true;
                }
                else
                    pos = FValueList.Count - 1;
            else
                pos--;

            string valueEntry = FValueList[pos];
            // Only the last character of the entry is taken; every entry here is a single
            // character.
            ANewChar = valueEntry.Substring(valueEntry.Length - 1);
            FCurrentChar = ANewChar;
            return true;
        }


        /// <summary>
        /// Increment SN value
        /// </summary>
        /// <param name="ANewChar">Return value</param>
        /// <param name="ANewCharWasLast">Return value, is true if value was last</param>
        /// <returns>True if SN value can be decrement; otherwise true</returns>
        public bool GetNext(ref string ANewChar, ref bool ANewCharWasLast)
        {
            int pos = FValueList.IndexOf(FCurrentChar);
            // If the current character is not found, pos becomes 0 after the increment, so an
            // unknown character steps to the first entry.
            ANewCharWasLast = pos == FValueList.Count - 1;
            if (ANewCharWasLast)
                if (FIndex == 1)
                {
                    ANewCharWasLast = false;
                    return true;
                }
                else
                    pos = 0;
            else
                pos++;

            string valueEntry = FValueList[pos];
            ANewChar = valueEntry.Substring(valueEntry.Length - 1);
            FCurrentChar = ANewChar;
            return true;
        }


        /// <summary>
        /// Checks if SN value object has reached its limit
        /// </summary>
        /// <param name="ADirection">Increment or decrement</param>
        /// <returns>True if SN value object has reached its limit; otherwise false</returns>
        public bool HasSnReachedItsEnd(EnumDirection ADirection)
        {
            // An unknown current character is never at its end, in either direction.
            int pos = FValueList.IndexOf(FCurrentChar);
            bool IsAtEnd = false;

            if (ADirection == EnumDirection.eUp)
            {
                IsAtEnd = pos == (FValueList.Count - 1);
            }
            else
                if (ADirection == EnumDirection.eDown)
                {
                    IsAtEnd = pos == 0;
                }

            return IsAtEnd;
        }
        #endregion
    }
}

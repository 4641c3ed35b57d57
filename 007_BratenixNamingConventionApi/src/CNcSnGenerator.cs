using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// A serial number generator
    /// </summary>
    [ProgId("Bratenix.NamingConvention.Api.CNcSnGenerator")]
    [Guid("A444A841-AD53-4A4D-AC61-3A253DF05FF5")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(INcSnGenerator))]
    [ComVisible(true)]
    public sealed class CNcSnGenerator : INcSnGenerator
    {
        #region Fields
        long FValidTypeFlags;
        List<SnValue> FValueList;
        #endregion
        #region Constructors & Destructor
        /// <summary>
        /// Class constructor
        /// </summary>
        public CNcSnGenerator()
        {
            // Both digits and letters are allowed by default; the flags are combined by addition,
            // so each enum value must be a distinct bit.
            FValidTypeFlags = Convert.ToInt32(EnumValidTypeFlag.flNumeric) + Convert.ToInt32(EnumValidTypeFlag.flAlpha);
            FValueList = new List<SnValue>();
        }


        /// <summary>
        /// Class destructor
        /// </summary>
        ~CNcSnGenerator()
        { }
        #endregion
        #region INcSnGenerator Members


        /// <summary>
        /// Sets the value to be used for generating next value.
        /// </summary>
        /// <param name="AValue">The value. In this version letters and digits are allowed. Valid examples are: ss1234, a00001, abababa6-9, 9999ZZZZ but NOT 14-5</param>
        /// <param name="AMessage">The error message, if any.</param>
        /// <returns>True if successful. False otherwise.</returns>
        public bool SetValue(string AValue, ref string AMessage)
        {
            try
            {
                // Cleared before parsing, so a failed call leaves the generator empty and not
                // holding the old value.
                FValueList.Clear();
                return CreateValueList(AValue, ref AMessage);
            }
            catch (Exception e)
            {
                AMessage = string.Format(Properties.Resources.APIExceptionInMethodMessage, "CNcSnGenerator.SetValue", e.Message);
                return false;
            }
        }


        /// <summary>
        /// Returns the next value.
        /// </summary>
        /// <param name="AMessage">The error message, if any.</param>
        /// <returns>The value.</returns>
        public string Incr(ref string AMessage)
        {
            try
            {
                return NextValue(EnumDirection.eUp, ref AMessage);
            }
            catch (Exception e)
            {
                AMessage = string.Format(Properties.Resources.APIExceptionInMethodMessage, "CNcSnGenerator.Incr", e.Message);
                return "";
            }
        }


        /// <summary>
        /// Create a value list based on the parameter AValue
        /// </summary>
        /// <param name="AValue">The desired value</param>
        /// <param name="AMessage">Error message</param>
        /// <returns>True if successful; otherwise false</returns>
        private bool CreateValueList(string AValue, ref string AMessage)
        {
            // Lower case letters are accepted as input, but SnAlphaValue steps only through upper
            // case, so a lower case position is not found in its value list.
            const string NumericChars = "0123456789";
            const string AlphaChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";

            try
            {
                // Positions start at 1; position 1 is the leftmost character and never wraps when
                // it overflows.
                int snTextPos = 1;
                // Characters that are neither digits nor letters, such as "-", are dropped, so
                // "14-5" turns into three positions and the separator is lost.
                foreach (char SnChar in AValue)
                {
                    if ((FValidTypeFlags & Convert.ToInt32(EnumValidTypeFlag.flNumeric)) == Convert.ToInt32(EnumValidTypeFlag.flNumeric) && NumericChars.Contains(SnChar))
                        FValueList.Add(new SnNumericValue(snTextPos, SnChar.ToString()));

                    if ((FValidTypeFlags & Convert.ToInt32(EnumValidTypeFlag.flAlpha)) == Convert.ToInt32(EnumValidTypeFlag.flAlpha) && AlphaChars.Contains(SnChar))
                        FValueList.Add(new SnAlphaValue(snTextPos, SnChar.ToString()));

                    snTextPos++;
                }

                // A value with no usable characters, including an empty value, is rejected.
                if (FValueList.Count == 0)
                {
                    AMessage = Properties.Resources.FailedCreateGeneratorValueList;
                    return false;
                }
                else
                    return true;

            }
            catch (Exception e)
            {
                AMessage = string.Format(Properties.Resources.APIExceptionInMethodMessage, "CNcSnGenerator.CreateValueList", e.Message);
                return false;
            }
        }


        /// <summary>
        /// Generates next value which is not the same as any previous values
        /// </summary>
        /// <param name="ADirection">increment or decrement</param>
        /// <param name="AMessage">Error message</param>
        /// <returns>Next value</returns>
        private string NextValue(EnumDirection ADirection, ref string AMessage)
        {
            try
            {
                //check if all has reached end, then make new value based on length of ValueList, eg. 1 numeric = '2', 1 alpha = 'B'
                if (HasSnReachedItsEnd(ADirection))
                    return CreateNewValue(ADirection, ref AMessage);

                if (!Validate())
                {
                    AMessage = Properties.Resources.GeneratorValidateNextValueFailed;
                    return "";
                }

                string NewValue = "";
                bool ValueWasLast = true;
                // Step SnValue objects from the last one
                for (int SnPos = FValueList.Count - 1; SnPos >= 0 && ValueWasLast != false; SnPos--)
                    if (FValueList[SnPos] != null)
                    {
                        string NewChar = "";
                        if (ADirection == EnumDirection.eUp)
                            FValueList[SnPos].GetNext(ref NewChar, ref ValueWasLast);
                        else
                            if (ADirection == EnumDirection.eDown)
                            FValueList[SnPos].GetPrev(ref NewChar, ref ValueWasLast);
                    }

                // Build new value
                for (int SnPos = 0; SnPos < FValueList.Count; SnPos++)
                    NewValue += FValueList[SnPos].CurrentChar;


                // An empty result only replaces the message if no error has been set yet, so an
                // earlier message is kept.
                if (string.IsNullOrEmpty(NewValue) && string.IsNullOrEmpty(AMessage))
                    AMessage = string.Format(Properties.Resources.UnknownErrorInFunction, "CNcSnGenerator.NextValue");

                return NewValue;
            }
            catch (Exception e)
            {
                AMessage = string.Format(Properties.Resources.APIExceptionInMethodMessage, "CNcSnGenerator.NextValue", e.Message);
                return "";
            }
        }


        /// <summary>
        /// Check if value list only contains valid value types
        /// </summary>
        /// <returns>True if only valid value types</returns>
        private bool Validate()
        {
            int SnPos = 0;
            bool ValidType = true;

            // A position passes if it matches any enabled type; with both types enabled, a mixed
            // value such as "ss1234" is valid.
            while (SnPos < FValueList.Count && ValidType != false)
            {
                if ((FValidTypeFlags & Convert.ToInt32(EnumValidTypeFlag.flNumeric)) == Convert.ToInt32(EnumValidTypeFlag.flNumeric))
                {
                    ValidType = FValueList[SnPos].SnType == EnumSnType.eNumeric;
                    if (ValidType)
                    {
                        SnPos++;
                        continue;
                    }
                }

                if ((FValidTypeFlags & Convert.ToInt32(EnumValidTypeFlag.flAlpha)) == Convert.ToInt32(EnumValidTypeFlag.flAlpha))
                {
                    ValidType = FValueList[SnPos].SnType == EnumSnType.eAlpha;
                    if (ValidType)
                        SnPos++;
                }
            }
            return ValidType;
        }


        /// <summary>
        /// Create a new value if final value has been reached
        /// </summary>
        /// <param name="ADirection">increment or decrement</param>
        /// <param name="AMessage">Error message</param>
        /// <returns>New value</returns>
        /// <remarks>A value of digits only is converted to letters 'A' of the same length</remarks>
        private string CreateNewValue(EnumDirection ADirection, ref string AMessage)
        {
            EnumSnType SnType;
            string tempValue = "";

            try
            {
                //In alpha mode: convert a numeric value to 'A's
                if ((FValidTypeFlags & Convert.ToInt32(EnumValidTypeFlag.flAlpha)) == Convert.ToInt32(EnumValidTypeFlag.flAlpha))
                    if (IsOfOneType(out SnType) && SnType == EnumSnType.eNumeric)
                    {
                        // For example, "999" becomes "AAA", one letter per position, so the length
                        // stays the same.
                        for (int i = 0; i <= FValueList.Count - 1; i++)
                            tempValue += "A";

                        // This rebuilds FValueList, so the generator goes on stepping from "AAA".
                        SetValue(tempValue, ref AMessage);
                    }

                // When no conversion applies, for example with "ZZZ", the current value is
                // returned unchanged, so the same value can come back again.
                if (tempValue.Length == 0)
                    for (int SnPos = 0; SnPos <= FValueList.Count - 1; SnPos++)
                        tempValue += FValueList[SnPos].CurrentChar;

                if (string.IsNullOrEmpty(tempValue) && string.IsNullOrEmpty(AMessage))
                    AMessage = string.Format(Properties.Resources.UnknownErrorInFunction, "CNcSnGenerator.CreateNewValue");

                return tempValue;
            }
            catch (Exception e)
            {
                AMessage = string.Format(Properties.Resources.APIExceptionInMethodMessage, "CNcSnGenerator.CreateNewValue", e.Message);
                return "";
            }

        }

        /// <summary>
        /// Check if all SnValue objects have the same type, numeric, alpha etc.
        /// </summary>
        /// <param name="AEnumSnType">SnValue type</param>
        /// <returns>True if all SnValue objects have the same type; false otherwise</returns>
        private bool IsOfOneType(out EnumSnType AEnumSnType)
        {
            bool HasObjectsOfOneType = true;
            // Assumes at least one position; on an empty list this throws, which the caller
            // reports as an error message.
            AEnumSnType = FValueList[0].SnType;
            for (int i = 0; i <= FValueList.Count - 1; i++)
            {
                if (FValueList[i].SnType != AEnumSnType)
                {
                    HasObjectsOfOneType = false;
                    break;
                }
            }
            return HasObjectsOfOneType;
        }


        /// <summary>
        /// Checks if all SnValue objects has reached their end
        /// </summary>
        /// <param name="ADirection">Increment or decrement</param>
        /// <returns>True if all SnValue objects has reached their end; otherwise false</returns>
        private bool HasSnReachedItsEnd(EnumDirection ADirection)
        {
            // All positions must be at their end; for example "99" is at its end but "89" is not.
            bool HasReachedItsEnd = false;
            for (int i = 0; i <= FValueList.Count - 1; i++)
            {
                HasReachedItsEnd = FValueList[i].HasSnReachedItsEnd(ADirection);
                // false means at least 1 is not at end, don't iterate any more!
                if (!HasReachedItsEnd)
                    break;
            }
            return HasReachedItsEnd;
        }
        #endregion
    }
}

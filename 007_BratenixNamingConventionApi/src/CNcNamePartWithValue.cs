using System;

namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// A name part in a naming convention with a value stored with it.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class CNcNamePartWithValue : CNcEntityBase, INcNamePartWithValue
    {
        private INcNamingConventionNamePart FNamePart;
        private string FActiveValue;
        private string FActiveDescription;
        private INcList FActiveList;

        /// <summary>
        /// Creates an empty CNcNamePartWithValue.
        /// </summary>
        /// <param name="AParent">A reference to the object owning this object.</param>
        /// <param name="ANamePart">Reference to the NamingConventionNamePart related to this value.</param>
        public CNcNamePartWithValue(INcEntityBase AParent, INcNamingConventionNamePart ANamePart) : base(AParent)
        {
            FNamePart = ANamePart;
            FActiveValue = "";
            FActiveDescription = "";
            FActiveList = null;
        }

        /// <summary>
        /// Frees memory.
        /// </summary>
        ~CNcNamePartWithValue()
        {
        }

        /// <summary>
        /// The naming convention name part representing the format for the value..
        /// </summary>
        public INcNamingConventionNamePart NamePart
        {
            get
            {
                return FNamePart;
            }
        }
        
        /// <summary>
        /// A description stored with the value.
        /// </summary>
        public string ActiveDescription
        {
            get
            {
                return FActiveDescription;
            }

            set
            {
                FActiveDescription = value;
            }
        }

        /// <summary>
        /// The value stored with the CNcNamePartWithValue.
        /// </summary>
        public string ActiveValue
        {
            get
            {
                return FActiveValue;
            }

            set
            {
                FActiveValue = value;
            }
        }

        /// <summary>
        /// Can store a specific list used to store this value.
        /// </summary>
        public INcList ActiveList
        {
            get
            {
                return FActiveList;
            }

            set
            {
                FActiveList = value;
            }
        }

        /// <summary>
        /// Gets the NcNamePartList object related to the list stored in ActiveList.
        /// </summary>
        /// <returns></returns>
        public INcNamePartList FindNamePartList()
        {
            // Returns null unless a list is active and the name part behind it is a list type;
            // matching uses IsSame on the list, not the value.
            if (FActiveList != null)
            {
                if (NamePart.NamePart != null)
                {
                    if (NamePart.NamePart.NamePartType == NcNamePartType.npList)
                    {
                        foreach (INcNamePartList LNamePartList in NamePart.NamePart.Items)
                        {
                            // Null entries in the name part's lists are skipped, not treated as a
                            // miss.
                            if (LNamePartList != null)
                            {
                                if (LNamePartList.List.IsSame(FActiveList))
                                {
                                    return LNamePartList;
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Checks if the stored value is compliant with the name part and configuration.
        /// </summary>
        /// <param name="AValue">The value in question to check for compliance.</param>
        /// <param name="AMessage">Return value. If the value is not compliant with the name convention, 
        /// this parameter will be filled with a whay why the value is non-compliant.</param>
        /// <returns></returns>
        public bool IsCompliantValue(string AValue, ref string AMessage)
        {
            // Checks run in a fixed order and stop at the first failure, so AMessage only ever
            // holds one reason.
            INcNamePart LNamePart;

            LNamePart = NamePart.NamePart;
            // An unresolved name part id leaves NamePart.NamePart null, which fails every value.
            if (LNamePart == null)
            {
                AMessage = Properties.Resources.NamePartWithValueHasEmptyNamePart;
                return false;
            }

            // An empty value never passes, whatever the name part type, so a predefined part
            // cannot accept an empty value either.
            if ((AValue == null) || (AValue == ""))
            {
                AMessage = Properties.Resources.NoValueSpecifiedForNamePartWithValuePrompt + LNamePart.Name;
                return false;
            }

            if (LNamePart.NamePartType == NcNamePartType.npFree)
            {
                // Free parts with Length zero accept any non-empty text.
                if (LNamePart.IsFixedLength)
                {
                    if (AValue.Length != LNamePart.Length)
                    {
                        AMessage = Properties.Resources.LenghtOfValueNotOkWithNamePartPrompt + LNamePart.Name;
                        return false;
                    }
                }
            }
            else
                if (LNamePart.NamePartType == NcNamePartType.npList)
            {
                // Check if there is a list associated to this
                if (ActiveList == null)
                {
                    AMessage = Properties.Resources.NoActiveListForNamePartPrompt + LNamePart.Name;
                    return false;
                }

                if (LNamePart.IsFixedLength)
                {
                    if (AValue.Length != LNamePart.Length)
                    {
                        AMessage = Properties.Resources.LenghtOfValueNotOkWithNamePartPrompt + LNamePart.Name;
                        return false;
                    }
                }

                // Check if the value is valid in the list
                if (ActiveList.FindByValue(AValue) == null)
                {
                    AMessage = Properties.Resources.ValueDoesNotExistinListForNamePartPrompt + LNamePart.Name;
                    return false;
                }
            }
            else


                if (LNamePart.NamePartType == NcNamePartType.npPredefined)
            {
                // String.Compare with no options is case-sensitive and culture-aware, so "ab"
                // fails against a predefined "AB".
                if (String.Compare(LNamePart.Predefined, AValue) != 0)
                {
                    AMessage = Properties.Resources.PredefinedValueOnlyPrompt + LNamePart.Predefined;
                    return false;
                }
            }
            else

                if (LNamePart.NamePartType == NcNamePartType.npSequence)
            {
                if (LNamePart.IsFixedLength)
                {
                    if (AValue.Length != LNamePart.Length)
                    {
                        AMessage = Properties.Resources.LenghtOfValueNotOkWithNamePartPrompt + LNamePart.Name;
                        return false;
                    }
                }
                else
                {
                    if (AValue.Length < LNamePart.SequenceStart.Length)
                    {
                        AMessage = Properties.Resources.LenghtOfValueNotOkWithNamePartSequenceStartPrompt + LNamePart.Name;
                        return false;
                    }

                    if (AValue.Length > LNamePart.SequenceStop.Length)
                    {
                        AMessage = Properties.Resources.LenghtOfValueNotOkWithNamePartSequenceStopPrompt + LNamePart.Name;
                        return false;
                    }
                }
            }

            // An undefined type, or any type not handled above, passes once the value is
            // non-empty.
            return true;
        }
    }
}

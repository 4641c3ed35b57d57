using System;
using System.Collections.Generic;

namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// A name part is part of a naming convention. It can define a sequence, a list or a free value.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class CNcNamePart : CNcEntityBase, INcNamePart
    {
        private readonly INcNamePartLists FNamePartLists;
        private string FId="";
        private string FName;
        private int FLength;
        private string FSequenceStart;
        private string FSequenceStop;
        private string FPredefined;
        private NcNamePartType FNamePartType;

        /// <summary>
        /// Creates an empty NamePart object.
        /// </summary>
        /// <param name="AParent">A reference to the object owning this object.</param>
        /// <param name="AId">Unique Id of the NamePart.</param>
        /// <param name="AName">Not empty name of the part.</param>
        public CNcNamePart(INcEntityBase AParent, string AId, string AName) : base(AParent)
        {
            FId = AId;
            FName = AName;
            FLength = 0;
            FSequenceStart = "";
            FSequenceStop = "";
            FPredefined = "";
            FNamePartType = NcNamePartType.npFree;
            FNamePartLists = new CNcNamePartLists();
        }

        /// <summary>
        /// Frees memory.
        /// </summary>
        ~CNcNamePart()
        {
        }

        /// <summary>
        /// Unique ID of the NamePart.
        /// </summary>
        public string Id
        {
            get
            {
                return FId;
            }
        }

        /// <summary>
        /// Unique name of a NamePart.
        /// </summary>
        public string Name
        {
            get
            {
                return FName;
            }

            set
            {
                // Only a real change of name is checked and tracked; the lookup is
                // case-insensitive, so renaming to a different case of the same name is rejected
                // while the part itself is not deleted.
                if (value != FName)
                { 
                    CNcNamePart LNamePart = (CNcNamePart) ((CNcConfigNameParts)Parent).FindByName(value);
                    if (LNamePart != null)
                    {
                        // A deleted name part with the same name does not block reuse of its name.
                        if (LNamePart.ChangeType != NcChangeType.ctDeleted)
                        {
                            throw new ArgumentException(Properties.Resources.NamePartAlreadyExistsPrompt + value);
                        }
                    }

                    // Edits leave a ctAdded part as added; any other state becomes ctModified,
                    // including ctDeleted.
                    if (ChangeType != NcChangeType.ctAdded)
                    {
                        ChangeType = NcChangeType.ctModified;
                    }
                    FName = value;
                }
            }
        }

        /// <summary>
        /// If length has a value other than zero, the NamePart is fixed length.
        /// </summary>
        public int Length
        {
            get
            {
                return FLength;
            }

            set
            {
                if (value != FLength)
                {
                    if (ChangeType != NcChangeType.ctAdded)
                    {
                        ChangeType = NcChangeType.ctModified;
                    }
                    FLength = value;
                }
            }
        }

        /// <summary>
        /// For sequence types, the string to start a sequence order from [begin..].
        /// </summary>
        public string SequenceStart
        {
            get
            {
                return FSequenceStart;
            }

            set
            {
                if (value != FSequenceStart)
                {
                    if (ChangeType != NcChangeType.ctAdded)
                    {
                        ChangeType = NcChangeType.ctModified;
                    }
                    FSequenceStart = value;
                }
            }
        }

        /// <summary>
        ///  For sequence types, the string to stop a sequence order after [..end].
        /// </summary>
        public string SequenceStop
        {
            get
            {
                return FSequenceStop;
            }
            set
            {
                if (value != FSequenceStop)
                {
                    if (ChangeType != NcChangeType.ctAdded)
                    {
                        ChangeType = NcChangeType.ctModified;
                    }
                    FSequenceStop = value;
                }
            }
        }

        /// <summary>
        /// For predefined NamePartType, the default or only value of the name part.
        /// </summary>
        public string Predefined
        {
            get
            {
                return FPredefined;
            }
            set
            {
                if (value != FPredefined)
                {
                    if (ChangeType != NcChangeType.ctAdded)
                    {
                        ChangeType = NcChangeType.ctModified;
                    }
                    FPredefined = value;
                }
            }
        }

        /// <summary>
        /// Controls the behaviour of a NamePart, i.e. if it represents a CNcList or a free value
        /// or if it contains a sequence of numbers or characters such as A-Z.
        /// </summary>
        public NcNamePartType NamePartType
        {
            get
            {
                return FNamePartType;
            }
            set
            {
                if (value != FNamePartType)
                {
                    // A list type cannot be changed while lists are attached, even ones marked
                    // deleted, because Items.Count counts them all.
                    if (FNamePartType == NcNamePartType.npList)
                    {
                        if (Items.Count > 0)
                        {
                            throw new ArgumentException(Properties.Resources.NamePartHasLists);
                        }
                    }
                    
                    if (ChangeType != NcChangeType.ctAdded)
                    {
                        ChangeType = NcChangeType.ctModified;
                    }
                    FNamePartType = value;
                }
            }
        }

        /// <summary>
        /// Returns a mask for the NamePart Length.
        /// If the NamePart is fixed in length, there will be questionmarks (?) included in the string, one for each character.
        /// Else if the NamePart is variable in Length, a single percent (%) is returned.
        /// </summary>
        /// <returns></returns>
        public string GetNamePartEditMask()
        {
            // Length 3 gives "???"; Length zero or negative gives "%".
            if (IsFixedLength)
            {
                string LMask = "";
                for (int LCount = 0; LCount < FLength; LCount++)
                {
                    LMask = LMask + "?";
                }
                return LMask;
            }
            else
            {
                return "%";
            }
        }
        
        /// <summary>
        /// Two NcNameParts are the same if they have the same unique Id.
        /// </summary>
        /// <param name="ANamePart"></param>
        /// <returns>True if both NamePart have the same unique Id.</returns>
        public bool IsSame(INcNamePart ANamePart)
        {
            if (ANamePart == null)
            {
                throw new ArgumentException(Properties.Resources.ArgumentNamePartEmpty);
            }

            // The argument is cast to CNcNamePart, so another INcNamePart implementation throws
            // InvalidCastException.
            if (String.Equals(Id, ((CNcNamePart) ANamePart).Id, StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Does this NamePart object or any of its list contain changes not yet commited?
        /// </summary>
        /// <returns>True if this NamePart or any of its list has changes not commited yet.</returns>
        public bool HasChanges()
        {
            // Any state other than ctNoChange counts, including states beyond the three checked
            // for the lists.
            if (ChangeType != NcChangeType.ctNoChange)
            {
                return true;
            }
            foreach (CNcNamePartList LNamePartList in Items)
            {
                if ((LNamePartList.ChangeType == NcChangeType.ctAdded) ||
                    (LNamePartList.ChangeType == NcChangeType.ctDeleted) ||
                    (LNamePartList.ChangeType == NcChangeType.ctModified))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets and returns a string containing information if all changes in the object or dependant objects are Ok to commit.
        /// </summary>
        /// <param name="AMessage">A string containing a reason why the changes were not accepted.</param>
        /// <returns></returns>
        public bool CanSave(ref string AMessage)
        {
            // AMessage is reset first so a true result always comes with an empty message.
            AMessage = "";

            // Unchanged parts are accepted without validating their content.
            if (!HasChanges())
            {
                return true;
            }

            // Check if deleted is OK

            if (ChangeType == NcChangeType.ctDeleted)
            {
                CNcConfig LConfig = (CNcConfig) GetConfig();
                if (LConfig != null)
                {
                    if (LConfig.NamePartInUse(this))
                    {
                        AMessage = Properties.Resources.NamePartInUsePrompt + Name;
                        return false;
                    }
                }
                return true;
            }

            // Check if Name is given
            if (String.IsNullOrEmpty(FName))
            {
                AMessage =  Properties.Resources.NoNameGiven;
                return false;
            }

            // Check if the NamePart is used by a NamingConvention that is not Ok
            if (!IsFixedLength)
            {
                CNcConfig LConfig = (CNcConfig) GetConfig();
                if (LConfig != null)
                {
                    if (LConfig.NamePartInUse(this))
                    {
                        foreach (CNcNamingConvention LConvention in LConfig.ConfigNamingConventions.Items)
                        {
                            if (LConvention.ChangeType != NcChangeType.ctDeleted)
                            {
                                CNcNamingConventionNameParts LNameParts = (CNcNamingConventionNameParts)LConvention.Items;
                                if (LNameParts.FindById(Id) != null)
                                {
                                    if (!LConvention.IsOk(ref AMessage))
                                    {
                                        AMessage =  Properties.Resources.NamingConvention +  " " + LConvention.Name + Properties.Resources.NamingConventionNamePartMissingPredefined + Name;
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            if (FNamePartType == NcNamePartType.npSequence)
            {
                if (String.IsNullOrEmpty(FSequenceStart) || String.IsNullOrEmpty(FSequenceStop))
                {
                    AMessage = Properties.Resources.SequenceStartStopNotGiven;
                    return false;
                }
                // Items.Count includes lists marked deleted, so a deleted list still blocks
                // sequence, free and predefined types until it is removed.
                if (Items.Count > 0)
                {
                    AMessage = Properties.Resources.IsSequenceButHaveLists;
                    return false;
                }
                if (!String.IsNullOrEmpty(FPredefined))
                {
                    AMessage = Properties.Resources.IsSequenceButHavePredefined;
                    return false;
                }
                // With Length 4 both start and stop must be exactly 4 characters, for example
                // "0001" and "9999".
                if (IsFixedLength)
                {
                    if (FLength != FSequenceStart.Length)
                    {
                        AMessage = Properties.Resources.SequenceStartNotCorrectLength;
                        return false;
                    }
                    if (FLength != FSequenceStop.Length)
                    {
                        AMessage = Properties.Resources.SequenceStopNotCorrectLength;
                        return false;
                    }
                }
            }
            else
                if (FNamePartType == NcNamePartType.npFree)
            {
                if (Items.Count > 0)
                {
                    AMessage = Properties.Resources.IsFreeTypeButHaveLists;
                    return false;
                }
                if (!String.IsNullOrEmpty(FSequenceStart) || !String.IsNullOrEmpty(FSequenceStop))
                {
                    AMessage = Properties.Resources.IsFreeTypeButHaveSequenceStartStop;
                    return false;
                }
                if (!String.IsNullOrEmpty(FPredefined))
                {
                    AMessage = Properties.Resources.IsFreeTypeButHavePredefined;
                    return false;
                }
            }
            else
                if (FNamePartType == NcNamePartType.npPredefined)
            {
                if (String.IsNullOrEmpty(FPredefined))
                {
                    AMessage = Properties.Resources.PredefinedValueNotGiven;
                    return false;
                }
                if (Items.Count > 0)
                {
                    AMessage = Properties.Resources.IsPredefinedTypeButHaveLists;
                    return false;
                }
                if (!String.IsNullOrEmpty(FSequenceStart) || !String.IsNullOrEmpty(FSequenceStop))
                {
                    AMessage = Properties.Resources.IsPredefinedTypeButHaveSequenceStartStop;
                    return false;
                }
                // A predefined part must be fixed length and its Length must equal the predefined
                // text length, for example Length 3 for "ABC".
                if (!IsFixedLength) 
                {
                    AMessage = Properties.Resources.IsPredefinedTypeButLengthNotFixed;
                    return false;
                }
                if (FLength != FPredefined.Length)
                {
                    AMessage = Properties.Resources.IsPredefinedTypeButLengthIncorrect;
                    return false;
                }
                // The first forbidden character found in the predefined value is named in the
                // message.
                String[] LIllegalCharacters = {"\\", "/", ":", "*", "?", "\"", "<", ">", "|"};
                for (int LCounter = 0; LCounter < LIllegalCharacters.Length; LCounter++)
                {
                    string LString = LIllegalCharacters[LCounter];
                    if (FPredefined.Contains(LString))
                    {
                        AMessage = Properties.Resources.StringValueNotAllowed + LString;
                        return false;
                    }
                }
            }
            else
                if (FNamePartType == NcNamePartType.npList)
            {
                // Only lists not marked deleted count toward the rules below.
                int LCountAll = 0;
                foreach (CNcNamePartList LList in Items)
                {
                    if (LList.ChangeType != NcChangeType.ctDeleted)
                    {
                        LCountAll = LCountAll + 1;
                    }
                }
                if (LCountAll == 0)
                {
                    AMessage = Properties.Resources.NoListAdded;
                    return false;
                }

                if (!String.IsNullOrEmpty(FSequenceStart) || !String.IsNullOrEmpty(FSequenceStop))
                {
                    AMessage = Properties.Resources.IsListTypeButHaveSequenceStartStop;
                    return false;
                }
                if (!String.IsNullOrEmpty(FPredefined))
                {
                    AMessage = Properties.Resources.IsListTypeButHavePredefined;
                    return false;
                }

                int LCountWithParents = 0;
                int LCountWithoutParents = 0;
                foreach (CNcNamePartList LItem in Items)
                {
                    if (LItem != null)
                    {
                        if (LItem.ChangeType != NcChangeType.ctDeleted)
                        {
                            // Check if the length of items in the list match length if this NamePart is fixed length.
                            if (IsFixedLength)
                            {
                                INcList LList = LItem.List;
                                if (LList != null)
                                {
                                    // A length mismatch throws rather than returning false, unlike
                                    // the other checks.
                                    if (!this.ListElementsHaveLength(LList, FLength))
                                    {
                                        throw new ArgumentException(Properties.Resources.ListItemValuesDoesntComplyWithLengthForListPrompt + LList.Name);
                                    }
                                }
                            }

                            // Count lists with/without parent
                            if ((LItem.ParentList != null) && (String.IsNullOrEmpty(LItem.ParentListItemValue) == false))
                            {
                                LCountWithParents = LCountWithParents + 1;
                            }
                            else
                            {
                                if ((LItem.ParentList == null) && (String.IsNullOrEmpty(LItem.ParentListItemValue) == true))
                                {
                                    LCountWithoutParents = LCountWithoutParents + 1;
                                }
                                else
                                {
                                    AMessage = Properties.Resources.BothParentListAndParentListValueMustBeSet;
                                    return false;
                                }
                            }
                        }
                    }
                }

                // At most one list may lack a parent; it acts as the default.
                if (LCountWithoutParents > 1)
                {
                    AMessage = Properties.Resources.ThereCanOnlyBeOneDefaultList;
                    return false;
                }

                if (LCountAll > 1)
                {
                    if (LCountWithParents + LCountWithoutParents != LCountAll)
                    {
                        AMessage = Properties.Resources.AllListsExceptOneOptionalMustHaveParentSet;
                        return false;
                    }
                }

                // A single list cannot depend on a parent.
                if ((LCountAll == 1)&&(LCountWithParents > 0))
                {
                    AMessage = Properties.Resources.OneListOnlyCannotHaveParentSet;
                    return false;
                }
            }
            else
                if (FNamePartType == NcNamePartType.npUndefined)
            {
                AMessage = Properties.Resources.UndefinedNamePartType;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns a string describing the NamePart.
        /// </summary>
        public string NamePartTypeDescription
        {
            get
            {
                // Values outside the cases keep the unknown description.
                string LResult = Properties.Resources.NamePartTypeUnknown;

                switch (FNamePartType)
                {
                    case NcNamePartType.npUndefined:
                        LResult = Properties.Resources.NamePartTypeUndefined;
                        break;
                    case NcNamePartType.npList:
                        LResult = Properties.Resources.NamePartTypeList;
                        break;
                    case NcNamePartType.npSequence:
                        LResult = Properties.Resources.NamePartTypeSequence;
                        break;
                    case NcNamePartType.npFree:
                        LResult = Properties.Resources.NamePartTypeFree;
                        break;
                    case NcNamePartType.npPredefined:
                        LResult = Properties.Resources.NamePartTypePredefined;
                        break;
                }
                return LResult;
            }
        }

        private bool ListElementsHaveLength(INcList AList, int ALength)
        {
            foreach (INcListItem LListItem in AList.Items)
            {
                if (LListItem != null)
                {
                    // Null items are skipped; every other item value must be exactly ALength
                    // characters.
                    if (ALength !=  LListItem.Value.Length)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Checks if the NamePart has the list passed in.
        /// </summary>
        /// <param name="AList">A CNcList to check for existance in the NamePart.</param>
        /// <returns></returns>
        public bool HasList(INcList AList)
        {
            if (AList == null)
            {
                throw new ArgumentException(Properties.Resources.ArgumentListEmpty);
            }

            // Lists marked deleted still count as present.
            if (Items.Count > 0)
            {
                foreach (INcNamePartList LList in Items)
                {
                    if (AList.IsSame(LList.List))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Adds a CNcList and creates a CNcNamePartList relation for it.
        /// </summary>
        /// <param name="AList">The CNcList to add to the NamePart</param>
        /// <param name="AParentList">Parent of the CNcList, can be null.</param>
        /// <param name="AParentListItemValue">Item value if AParentList is set, otherwise an empty string.</param>
        /// <returns></returns>
        public INcNamePartList Add(INcList AList, INcList AParentList, string AParentListItemValue)
        {
            if (AList == null)
            {
                throw new ArgumentException(Properties.Resources.ArgumentListEmpty);
            }

            if (FNamePartType != NcNamePartType.npList)
            {
                throw new ArgumentException(Properties.Resources.NamePartTypeIsNotList);
            }

            // Fixed length is checked on the list items before the list is attached.
            if (IsFixedLength)
            {
                if (!this.ListElementsHaveLength(AList, FLength))
                {
                    throw new ArgumentException(Properties.Resources.ListItemValuesDoesntComplyWithLengthForListPrompt + AList.Name);
                }
            }

            // The list must already exist in the configuration's lists; both casts require the
            // concrete classes.
            if (((CNcConfigLists)((CNcConfig)GetConfig()).ConfigLists).FindById(((CNcList)AList).Id) == null)
            {
                throw new ArgumentException(Properties.Resources.ListDoesntExistInConfigurationPrompt + AList.Name);
            }

            CNcNamePartList LList;
            foreach (CNcNamePartList LNamePartList in FNamePartLists)
            {
                // A deleted entry for the same list does not block adding it again; a new entry is
                // appended beside the deleted one.
                if (String.Equals(LNamePartList.ListId, ((CNcList)AList).Id, StringComparison.CurrentCultureIgnoreCase) && LNamePartList.ChangeType != NcChangeType.ctDeleted)
                {
                    throw new ArgumentException(Properties.Resources.ListAlreadyExistsInNamePartPrompt + LNamePartList.List.Name);
                }
            }
            if (AParentList != null)
            {
                // AParentListItemValue is only stored when a parent list is given; otherwise both
                // parent fields are empty.
                LList = new CNcNamePartList(this, ((CNcList)AList).Id, ((CNcList)AParentList).Id, AParentListItemValue);
            }
            else
            {
                LList = new CNcNamePartList(this, ((CNcList)AList).Id, "", "");
            }
            LList.ChangeType = NcChangeType.ctAdded;
            FNamePartLists.Add((INcNamePartList)LList);
            return LList;
        }

        /// <summary>
        /// A collection of CNcNamePartList for a CNcNamePart.
        /// Can be zero or several objects depending on the NamePartType of the NamePart.
        /// </summary>
        public INcNamePartLists Items
        {
            get
            {
                return FNamePartLists;
            }
        }

        /// <summary>
        /// Gets a string of all lists in a NamePart.
        /// </summary>
        public string ListInformation
        {
            get
            {
                string LResult = "";
                if (FNamePartLists != null)
                {
                    foreach (INcNamePartList LItem in FNamePartLists)
                    {
                        if (String.IsNullOrEmpty(LResult))
                        {
                            LResult = LItem.List.Name;
                        }
                        else
                        {
                            LResult = LResult + ", " + LItem.List.Name;
                        }
                    }
                }
                return LResult;
            }
        }

        /// <summary>
        /// Checks if Length has a value and then the NamePart has fixed length.
        /// </summary>
        public bool IsFixedLength
        {
            get
            {
                return (FLength > 0);
            }
        }

        /// <summary>
        /// Copies the data of the foreign NamePart into this NamePart, using AChangeTypeAtEnd to set the ChangeType of this object.
        /// </summary>
        /// <param name="ANamePart">The INcNamePart to duplicate.</param>
        /// <param name="AChangeTypeAtEnd">The ChangeType of the new object. Determines commit information.</param>
        public void Copy(INcNamePart ANamePart, NcChangeType AChangeTypeAtEnd)
        {
            if (ANamePart == null)
            {
                throw new ArgumentException(Properties.Resources.CannotCopyEmptyObject);
            }

            // Fields are written directly, bypassing the setters, so no duplicate-name or
            // type-change checks and no change tracking run.
            FName = ANamePart.Name;
            FLength = ANamePart.Length;
            FSequenceStart = ANamePart.SequenceStart;
            FSequenceStop = ANamePart.SequenceStop;
            FNamePartType = ANamePart.NamePartType;
            FPredefined = ANamePart.Predefined;

            if (ANamePart.Items.Count > 0)
            {
                CNcConfigLists LConfigLists = (CNcConfigLists) ((CNcConfig)GetConfig()).ConfigLists;

                foreach (CNcNamePartList LList in ANamePart.Items)
                {
                    if (LList.List != null)
                    {
                        // Lists are matched by id in this configuration; missing ones are created
                        // under a new id and name and then copied.
                        CNcList LDestinationList = (CNcList) LConfigLists.FindById(((CNcList)LList.List).Id);
                        if (LDestinationList == null)
                        {
                            LDestinationList = (CNcList) LConfigLists.Add();
                            LDestinationList.Copy(LList.List, AChangeTypeAtEnd);
                        }

                        CNcList LDestinationParentList = null;
                        string LDestinationParentListItemValue = "";

                        if (LList.ParentList != null)
                        {
                            LDestinationParentList = (CNcList)LConfigLists.FindById(((CNcList)LList.ParentList).Id);
                            if (LDestinationParentList == null)
                            {
                                LDestinationParentList = (CNcList)LConfigLists.Add();
                                LDestinationParentList.Copy(LList.ParentList, AChangeTypeAtEnd);
                                LDestinationParentListItemValue = LList.ParentListItemValue;
                            }
                            else
                            {
                                LDestinationParentListItemValue = LList.ParentListItemValue;
                            }
                        }

                        // Add reruns its checks, so the copy throws if a copied list fails this
                        // part's length or is already attached.
                        INcNamePartList LNewList = Add(LDestinationList, LDestinationParentList, LDestinationParentListItemValue);
                        CNcNamePartList LNewConfigList = (CNcNamePartList)LNewList;
                        LNewConfigList.ChangeType = AChangeTypeAtEnd;
                    }
                }
            }
            // The ChangeType is set last, overriding any change marks left by Add.
            ChangeType = AChangeTypeAtEnd;
        }
    }
}

using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;

namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// Naming convention
    /// </summary>
    [ComVisible(false)]
    public sealed class CNcNamingConvention : CNcEntityBase, INcNamingConvention
    {
        #region Fields
        private readonly INcNamingConventionNameParts FNamingConventionNameParts;
        private string FName;
        private string FDocumentTypeTag;
        private NcFileLookupType FFileLookupType;
        /// <summary>
        /// Built lazily by NamePartsWithValues; null until that property is first read.
        /// </summary>
        INcNamePartsWithValues FNamePartsWithValues;
        private bool FMandatory;
        private string FId = "";
        #endregion
        #region Constructors & Destructor
        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="AParent">Parent object</param>
        /// <param name="AId">Id</param>
        /// <param name="AName">Name</param>
        public CNcNamingConvention(INcEntityBase AParent, string AId, string AName) : base(AParent)
        {
            FId = AId;
            FName = AName;

            FDocumentTypeTag = "";
            // New naming conventions default to the last available file lookup, a blank tag and
            // mandatory.
            FFileLookupType = NcFileLookupType.flLastAvailable;
            FNamingConventionNameParts = new CNcNamingConventionNameParts();
            FNamePartsWithValues = null;
            FMandatory = true;
        }


        /// <summary>
        /// Class destructor
        /// </summary>
        ~CNcNamingConvention()
        { }
        #endregion

        #region INcNamingConvention Members

        /// <summary>
        /// Naming convention Id
        /// </summary>
        public string Id { get { return FId; } }

        /// <summary>
        /// Naming convention name
        /// </summary>
        public string Name
        {
            get
            {
                return FName;
            }
            set
            {
                // As for lists, a name held only by a deleted naming convention may be reused.
                if (value != FName)
                    // Acceptable return types: null or naming convention with ChangeType ctDeleted
                    if (((CNcConfigNamingConventions)Parent).FindByName(value) is CNcNamingConvention namingConvention
                        && namingConvention.ChangeType != NcChangeType.ctDeleted)
                        throw new ArgumentException(Properties.Resources.NamingConventionAlreadyExistsPrompt +
                                                     value);
                    else
                    {
                        // Added conventions stay added, so the first save inserts them.
                        if (ChangeType != NcChangeType.ctAdded)
                            ChangeType = NcChangeType.ctModified;

                        FName = value;
                    }
            }
        }

        /// <summary>
        /// Document type tag
        /// </summary>
        public string DocumentTypeTag
        {
            get
            {
                return FDocumentTypeTag;
            }
            set
            {
                if (value != FDocumentTypeTag)
                {
                    if (ChangeType != NcChangeType.ctAdded)
                        ChangeType = NcChangeType.ctModified;
                    FDocumentTypeTag = value;
                }
            }
        }

        /// <summary>
        /// File lookup type
        /// </summary>
        public NcFileLookupType FileLookupType
        {
            get
            {
                return FFileLookupType;
            }
            set
            {
                if (value != FFileLookupType)
                {
                    if (ChangeType != NcChangeType.ctAdded)
                        ChangeType = NcChangeType.ctModified;
                    FFileLookupType = value;
                }
            }
        }


        /// <summary>
        /// Name parts
        /// </summary>
        public INcNamingConventionNameParts Items { get { return FNamingConventionNameParts; } }

        /// <summary>
        /// Checks if any list has the predefined value
        /// </summary>
        /// <param name="ANamePartLists">Name part lists to search in</param>
        /// <param name="APredefinedValue">Predefined value</param>
        /// <returns>True if any list has the predefined value; otherwise false</returns>
        private bool ListsContainsPredefinedValue(INcNamePartLists ANamePartLists, string APredefinedValue)
        {
            // A null set of lists counts as containing no predefined value.
            if (ANamePartLists != null)
            {
                //Loop thru the namepart lists
                foreach (INcNamePartList namePartList in ANamePartLists)
                {
                    if (namePartList.List != null)
                    {
                        //Loop thru the items
                        foreach (INcListItem listItem in namePartList.List.Items)
                        {
                            // Contains is case sensitive and also matches substrings, so "AB-1"
                            // matches the predefined value "-".
                            if (!string.IsNullOrEmpty(listItem.Value) && listItem.Value.Contains(APredefinedValue))
                                return true;
                        }
                    }
                }

            }
            return false;
        }

        /// <summary>
        /// Checks if any list has the empty predefined values
        /// </summary>
        /// <param name="ANamePartLists">Name part lists to search in</param>
        /// <returns>True if any list has the predefined value; otherwise false</returns>
        private bool ListsContainsPredefinedValues(INcNamePartLists ANamePartLists)
        {
            // The lists passed in are compared against the predefined parts of this convention,
            // not of the name part that owns the lists.
            if (ANamePartLists != null)
            {
                //Loop thru the items
                foreach (INcNamingConventionNamePart namingConventionNamePart in Items)
                {
                    //Npredefined found
                    if ((namingConventionNamePart.NamePart != null) &&
                        (namingConventionNamePart.NamePart.NamePartType == NcNamePartType.npPredefined))
                    {
                        // A predefined part with an empty Predefined string matches any list value
                        // that is not empty, because every string contains the empty string.
                        string PredefinedValue = namingConventionNamePart.NamePart.Predefined;
                        //Loop thru the namepart lists
                        foreach (INcNamePartList namePartList in ANamePartLists)
                        {
                            if (namePartList.List != null)
                            {
                                //Loop thru the items
                                foreach (INcListItem listItem in namePartList.List.Items)
                                {
                                    if (!string.IsNullOrEmpty(listItem.Value) && listItem.Value.Contains(PredefinedValue))
                                        return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Checks for predefined values in lists of name parts
        /// </summary>
        /// <param name="APredefinedValue">Predefined value</param>
        /// <returns>True if any list contains the parameter APredefinedValue; otherwise false</returns>
        private bool PredefinedValueInLists(string APredefinedValue)
        {
            // An empty predefined value is treated as not found rather than as matching
            // everything.
            if (!string.IsNullOrEmpty(APredefinedValue))
            {
                //Loop thru the items
                foreach (INcNamingConventionNamePart namingConventionNamePart in Items)
                {
                    //Nplist found
                    if ((namingConventionNamePart.NamePart != null) &&
                        (namingConventionNamePart.NamePart.NamePartType == NcNamePartType.npList))
                    {
                        //Loop thru the namepart lists
                        foreach (INcNamePartList namePartList in namingConventionNamePart.NamePart.Items)
                        {
                            if (namePartList.List != null)
                            {
                                //Loop thru the items
                                foreach (INcListItem listItem in namePartList.List.Items)
                                {
                                    if (!string.IsNullOrEmpty(listItem.Value) && listItem.Value.Contains(APredefinedValue))
                                        return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Add a new name part to the naming convention
        /// </summary>
        /// <param name="ANamePart">Name part</param>
        /// <param name="APosition">Position where name part is to be inserted</param>
        /// <returns>The name part which has been added</returns>
        /// <exceptions>ArgumentException</exceptions>
        public INcNamingConventionNamePart Add(INcNamePart ANamePart, int APosition)
        {
            // The checks run in order: list values against this convention's predefined parts,
            // then the new predefined value against existing lists, then presence in the config.
            if (ANamePart == null)
                throw new ArgumentException(Properties.Resources.ArgumentNamePartEmpty);

            // Check if Name part has predefined values in lists
            if (!ANamePart.IsFixedLength && ANamePart.NamePartType == NcNamePartType.npList)
                if (ListsContainsPredefinedValues(ANamePart.Items))
                    throw new ArgumentException(Properties.Resources.NamePartlistsContainPredefinedValues);

            // Check if Name part is 'npPredefined', then name part value may not be found in any naming convention list
            if (ANamePart.NamePartType == NcNamePartType.npPredefined)
                foreach (CNcNamingConventionNamePart namingConventionNamePart in Items)
                    if (!namingConventionNamePart.NamePart.IsFixedLength && namingConventionNamePart.NamePart.NamePartType == NcNamePartType.npList)
                        if (ListsContainsPredefinedValue(namingConventionNamePart.NamePart.Items, ANamePart.Predefined))
                            throw new ArgumentException(Properties.Resources.PredefinedValueFoundInLists);

            // The part must already be registered in the config by Id; ANamePart has to be a
            // CNcNamePart or the cast throws.
            if (((CNcConfigNameParts)((CNcConfig)GetConfig()).ConfigNameParts).FindById(((CNcNamePart)ANamePart).Id) == null)
                throw new ArgumentException(Properties.Resources.NamePartDoesntExistInConfigurationPrompt +
                                            ANamePart.Name);

            // Each placement gets its own new Id, so the same name part can be placed more than
            // once.
            string id = Guid.NewGuid().ToString();
            // Position is stored as given; no check is made for duplicate positions or for gaps.
            CNcNamingConventionNamePart newNamingConventionNamePart = new CNcNamingConventionNamePart(this, id, ((CNcNamePart)ANamePart).Id, APosition)
            {
                ChangeType = NcChangeType.ctAdded
            };
            FNamingConventionNameParts.Add(newNamingConventionNamePart);
            return newNamingConventionNamePart;
        }


        /// <summary>
        /// Sort the name parts of the naming convention on position
        /// </summary>
        public void SortOnPosition()
        {
            //Temp list
            CNcNamingConventionNameParts temp = new CNcNamingConventionNameParts();
            //Loop thru the items to add in temp list
            foreach (CNcNamingConventionNamePart namingConventionNamePart in (CNcNamingConventionNameParts)Items)
                temp.Add(namingConventionNamePart);

            // The items are moved to a copy and put back, because OrderBy is lazy and Items cannot
            // be cleared while it is still being enumerated.
            Items.Clear();
            //Load from temp to the items, sort list on Position
            if (temp.Count > 0)
                foreach (CNcNamingConventionNamePart namingConventionNamePart in temp.OrderBy(f => f.Position))
                    Items.Add(namingConventionNamePart);
        }


        /// <summary>
        /// Check if naming convention has the name part object
        /// </summary>
        /// <param name="ANamePart">Name part to check</param>
        /// <returns>True if naming convention has the name part object; otherwise false</returns>
        public bool HasNamePart(INcNamePart ANamePart)
        {
            if (ANamePart == null)
                throw (new ArgumentException(Properties.Resources.ArgumentNamePartEmpty));

            // Deleted placements still count here, since their change state is not checked.
            if (Items.Count > 0)
                foreach (INcNamingConventionNamePart namePart in Items)
                    if (ANamePart.IsSame(namePart.NamePart))
                        return true;

            return false;
        }


        /// <summary>
        /// Check if naming convention has changes
        /// </summary>
        /// <returns>True if naming convention has changes; otherwise false</returns>
        public bool HasChanges()
        {
            if (ChangeType != NcChangeType.ctNoChange)
                return true;

            foreach (CNcNamingConventionNamePart namingConventionNamePart in Items)
                if (namingConventionNamePart.ChangeType == NcChangeType.ctAdded ||
                    namingConventionNamePart.ChangeType == NcChangeType.ctDeleted ||
                    namingConventionNamePart.ChangeType == NcChangeType.ctModified)
                    return true;

            return false;
        }


        /// <summary>
        /// Check if value contains predefined naming convention name part
        /// </summary>
        /// <param name="AValue">Value</param>
        /// <returns>True if value contains predefined naming convention name part; false otherwise</returns>
        /// <remarks>If value is earlier saved, then ChangeType of new predefined are NOT checked</remarks>
        public bool ValueContainPredefined(string AValue)
        {
            // An empty value never contains a predefined part.
            if (!string.IsNullOrEmpty(AValue))
            {
                foreach (INcNamingConventionNamePart namePart in Items)
                {
                    //Predefined found
                    if ((namePart != null) &&
                        (namePart.NamePart != null) &&
                        (namePart.NamePart.NamePartType == NcNamePartType.npPredefined) &&
                        (AValue.Contains(namePart.NamePart.Predefined)))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Is the Naming Convention OK?
        /// </summary>
        /// <param name="AMessage">Returns the error message if any error.</param>
        /// <returns>true if OK, false otherwise.</returns>
        public bool IsOk(ref string AMessage)
        {
            AMessage = "";
            //Copy
            CNcNamingConvention sortedCopy = new CNcNamingConvention(Parent, "TempId", "TempName");
            foreach (CNcNamingConventionNamePart namingConventionNamePart in Items)
            {
                // Deleted parts are left out, so the checks below see only the layout that would
                // be saved.
                if ((namingConventionNamePart != null) &&
                    (namingConventionNamePart.ChangeType != NcChangeType.ctDeleted))
                    sortedCopy.FNamingConventionNameParts.Add(new CNcNamingConventionNamePart(sortedCopy, Guid.NewGuid().ToString(), ((CNcNamePart)namingConventionNamePart.NamePart).Id, namingConventionNamePart.Position));
            }

            // Sorting by position is needed because the following rules depend on which part comes
            // next.
            sortedCopy.SortOnPosition();

            for (int i = 0; i < sortedCopy.Items.Count; i++)
            {
                INcNamingConventionNamePart namingConventionNamePart = sortedCopy.Items[i];
                // Only parts of free length are checked; fixed-length parts may be followed by
                // anything.
                if ((namingConventionNamePart != null) &&
                    (namingConventionNamePart.NamePart != null) &&
                    (namingConventionNamePart.NamePart.IsFixedLength == false))
                {
                    // not as last
                    if (i != (sortedCopy.Items.Count - 1))
                    {
                        // For example, free text followed by a predefined "-" and then a list is
                        // accepted, but free text followed directly by a list is rejected, because
                        // the boundary between the two could not be found.
                        INcNamingConventionNamePart namingConventionNamePartNext = sortedCopy.Items[i + 1];
                        if ((namingConventionNamePartNext != null) &&
                            (namingConventionNamePartNext.NamePart != null) &&
                            (namingConventionNamePartNext.NamePart.NamePartType != NcNamePartType.npPredefined))
                        {
                            AMessage = Properties.Resources.FreeLengthNamePartHasNoFollowingPredefinedPrompt +
                                       namingConventionNamePart.NamePart.Name;
                            return false;
                        }
                    }

                    // List values must not contain any predefined separator of the convention, or
                    // splitting a name would be ambiguous.
                    if ((namingConventionNamePart.NamePart.NamePartType == NcNamePartType.npList) &&
                        ListsContainsPredefinedValues(namingConventionNamePart.NamePart.Items))
                    {
                        AMessage = Properties.Resources.ListNamePartHasListsContainingPredefinedValuesPrompt +
                                   namingConventionNamePart.NamePart.Name;
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Check if naming convention can be saved
        /// </summary>
        /// <returns>True if naming convention can be saved: otherwise false</returns>
        /// <param name="AMessage">Error message</param>
        public bool CanSave(ref string AMessage)
        {
            AMessage = "";
            if (!HasChanges())
                return true;

            // An unchanged convention is not checked again, so a convention that was invalid when
            // loaded still saves as long as it is not edited.
            return IsOk(ref AMessage);
        }

        /// <summary>
        /// Name parts with values
        /// </summary>
        public INcNamePartsWithValues NamePartsWithValues
        {
            get
            {
                // The collection is built once, from the parts that are not deleted at that time,
                // and is not rebuilt after later edits to the parts unless it has been emptied.
                if (FNamePartsWithValues == null)
                {
                    FNamePartsWithValues = new CNcNamePartsWithValues();

                    foreach (CNcNamingConventionNamePart namingConventionNamePart in FNamingConventionNameParts)
                    {
                        if (namingConventionNamePart.ChangeType != NcChangeType.ctDeleted)
                        {
                            //Create namepart with value
                            INcNamePartWithValue namePartWithValue = new CNcNamePartWithValue(this, namingConventionNamePart);
                            FNamePartsWithValues.Add(namePartWithValue);
                        }
                    }
                }
                else // Already created
                {
                    // An emptied collection is refilled from the current parts, which gives
                    // callers a way to force a rebuild.
                    if (FNamePartsWithValues.Count == 0)
                    {
                        //Create list of all NamePartsWithValues
                        foreach (CNcNamingConventionNamePart namingConventionNamePart in FNamingConventionNameParts)
                        {
                            if (namingConventionNamePart.ChangeType != NcChangeType.ctDeleted)
                            {
                                //Create namepart with value
                                INcNamePartWithValue namePartWithValue = new CNcNamePartWithValue(this, namingConventionNamePart);
                                FNamePartsWithValues.Add(namePartWithValue);
                            }
                        }
                    }

                }

                return FNamePartsWithValues;
            }
        }

        /// <summary>
        /// Is naming convention mandatory
        /// </summary>
        public bool Mandatory
        {
            get
            {
                return FMandatory;
            }
            set
            {
                if (value != FMandatory)
                {
                    if (ChangeType != NcChangeType.ctAdded)
                        ChangeType = NcChangeType.ctModified;

                    FMandatory = value;
                }
            }
        }


        /// <summary>
        /// Copy the values of a naming convention to this
        /// </summary>
        /// <param name="ANamingConvention">Naming convention</param>
        /// <param name="AChangeTypeAtEnd">Change type</param>
        public void Copy(INcNamingConvention ANamingConvention, NcChangeType AChangeTypeAtEnd)
        {
            if (ANamingConvention == null)
                throw new ArgumentException(Properties.Resources.CannotCopyEmptyObject);

            // Goes through the setters, so the name uniqueness check applies and can throw before
            // anything has been copied.
            Name = ANamingConvention.Name;
            FileLookupType = ANamingConvention.FileLookupType;
            DocumentTypeTag = ANamingConvention.DocumentTypeTag;
            Mandatory = ANamingConvention.Mandatory;

            if (ANamingConvention.Items.Count > 0)
            {
                // Because Position is incremented before each Add, copied parts are numbered from
                // 2 (2, 3, 4 and so on) and not 1; SortOnPosition only needs them in order.
                int Position = 1;
                // Find the CNcConfigNameParts
                CNcConfigNameParts listNamePart = (CNcConfigNameParts)((CNcConfig)GetConfig()).ConfigNameParts;
                foreach (CNcNamingConventionNamePart namingConventionNamePart in ANamingConvention.Items)
                    if (namingConventionNamePart.NamePart != null)
                    {
                        //Try to find it
                        CNcNamePart namePart = (CNcNamePart)listNamePart.FindById(((CNcNamePart)namingConventionNamePart.NamePart).Id);
                        // A part that is not in this config is added to it as a copy, so the
                        // copied convention points only to parts in its own config.
                        if (namePart == null)
                        {
                            // not found, create a new and copy
                            namePart = (CNcNamePart)listNamePart.Add();
                            namePart.Copy(namingConventionNamePart.NamePart, AChangeTypeAtEnd);
                        }
                        Position++;
                        ((CNcNamingConventionNamePart)Add(namePart, Position)).ChangeType = AChangeTypeAtEnd;
                    }
            }

            // Set last, overriding the modified state that the setters above applied.
            ChangeType = AChangeTypeAtEnd;
        }
        #endregion
    }
}

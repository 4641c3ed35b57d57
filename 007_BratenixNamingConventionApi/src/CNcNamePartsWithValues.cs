using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.IO;
using Bratenix.NamingConvention.Api.Properties;

namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// Object describing a collection of named parts with their values.
    /// </summary>
    [ComVisible(false)]
    public sealed class CNcNamePartsWithValues : System.Collections.ObjectModel.Collection<INcNamePartWithValue>, INcNamePartsWithValues
    {
        /// <summary>
        /// Sequence generator object.
        /// </summary>
        private CNcSnGenerator FSequenceGenerator;


        /// <summary>
        /// Constructor.
        /// </summary>
        public CNcNamePartsWithValues()
        {
            FSequenceGenerator = new CNcSnGenerator();
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~CNcNamePartsWithValues()
        {

        }

        /// <summary>
        /// Check whether a name part with sequence is in name parts collection.
        /// If more then one else last one will be returned.
        /// </summary>
        /// <returns>Name part index, and -1 if not exists.</returns>
        public int GetLastSequenceIndex()
        {
            // Returns the index of the last sequence part, so with sequences at 1 and 4 the result
            // is 4.
            if (this != null && this.Items != null)
            {
                int result = -1;

                INcNamePartWithValue npwv = null;
                for (int i = 0; i < this.Items.Count; i++)
                {
                    npwv = this.Items[i];
                    if (npwv != null)
                    {
                        // Each non-null item must have NamePart and its inner NamePart set,
                        // otherwise this throws.
                        if (npwv.NamePart.NamePart.NamePartType == NcNamePartType.npSequence)
                        {
                            result = i;
                        }
                            
                    }
                }
                return result;
            }
            return -1;
        }

        /// <summary>
        /// True if we have sequence and all other values set.
        /// </summary>
        /// <returns>Returns index of sequnce and -1 if not.</returns>
        public int HaveSequenceAndOtherValuesSet()
        {
            if (this != null && this.Items != null)
            {
                int seqindex = GetLastSequenceIndex();
                if (seqindex > -1)
                {
                    // We have one sequnce - lets see if we also have all other parts (excluding sequence) with values.
                    bool allValuesSetExceptSeq = true;

                    INcNamePartWithValue npwv = null;
                    for (int i = 0; i < this.Items.Count; i++)
                    {
                        npwv = this.Items[i];
                        if (npwv != null)
                        {
                            // Null items are skipped and do not make the result fail; only a
                            // non-null item with an empty value other than the sequence does.
                            if ((i != seqindex) && String.IsNullOrEmpty(npwv.ActiveValue))
                            {
                                allValuesSetExceptSeq = false;
                            }
                        }
                    }

                    if (allValuesSetExceptSeq)
                    {
                        // We have all other parts filled out beside sequence.
                        return seqindex;
                    }
                }
            }
            return -1;
        }


        /// <summary>
        /// Find the default list for a name part (independent list).
        /// </summary>
        /// <param name="ANamePart">Name part</param>
        /// <returns>The list if found, else NIL.</returns>
        public INcList FindDefaultList(INcNamePart ANamePart)
        {
            if (ANamePart == null)
            {
                throw new System.ArgumentNullException(Resources.ArgumentNamePartEmpty);
            }

            // The first list definition with no parent list is treated as the default; later
            // parentless definitions are ignored.
            foreach (INcNamePartList npl in ANamePart.Items)
            {
                if (npl != null)
                {
                    if (npl.ParentList == null)
                    {
                        return npl.List;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Find the dependent list for a name part.
        /// </summary>
        /// <param name="ADependentNamePart">The name part that is dependent of parent lists.</param>
        /// <returns>The list if found, else NIL.</returns>
        public INcList FindListDeterminedFromParent(INcNamePart ADependentNamePart)
        {
            if (ADependentNamePart == null)
            {
                throw new System.ArgumentNullException(Resources.ArgumentNamePartEmpty);
            }

            string wantedParentValue = "";
            INcList wantedParentList = null;
            INcList itemList = null;

            // Definitions are tried in their stored order and the first whose parent list is
            // active with the matching parent value wins.
            foreach (INcNamePartList npl in ADependentNamePart.Items)
            {
                if (npl != null)
                {
                    wantedParentValue = npl.ParentListItemValue;
                    wantedParentList = npl.ParentList;
                    itemList = npl.List;
                    if (wantedParentList != null)
                    {
                        // Every item is cast to CNcNamePartWithValue, so a collection holding
                        // another INcNamePartWithValue type throws here.
                        foreach (CNcNamePartWithValue npwv in this.Items)
                        {
                            if (npwv != null)
                            {
                                // Only items whose active list is the wanted parent list are
                                // compared, so the parent part must have been resolved earlier in
                                // the collection order.
                                if ((npwv.ActiveList != null) && (npwv.ActiveList.IsSame(wantedParentList)))
                                {
                                    // The parentlist the name part need is available.
                                    if (wantedParentList.FindByValue(wantedParentValue) != null)
                                    {
                                        // The value is the one the name part is depending of.
                                        if (String.Compare(wantedParentValue, npwv.ActiveValue) == 0)
                                        {
                                            // Yes, we have found the correct list from the value of the parent
                                            return itemList;
                                        }
                                    }                                                                  
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Find the name part with its corresponding value from an ID.
        /// </summary>
        /// <param name="AId">Of the name part.</param>
        /// <returns>The name part object if found, else NIL.</returns>
        public INcNamePartWithValue FindNamePartFromId(string AId)
        {
            // Ids compare ordinally and case-sensitively here, unlike the case-insensitive lookups
            // of conventions and list items.
            INcNamingConventionNamePart ncnnp = null;
            INcNamePart np = null;

            foreach (CNcNamePartWithValue npwv in this.Items)
            {
                if (npwv != null)
                {
                    ncnnp = npwv.NamePart;
                    if (ncnnp != null)
                    {
                        np = ncnnp.NamePart;
                        if (np != null)
                        {
                            if (String.Compare(np.Id, AId) == 0)
                            {
                                return npwv;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Set all name parts to default empty or predefined value.
        /// </summary>
        public void SetEmptyName()
        {
            INcNamingConventionNamePart ncnnp = null;
            INcNamePart np = null;

            foreach (CNcNamePartWithValue npwv in this.Items)
            {
                if (npwv != null)
                {
                    ncnnp = npwv.NamePart;
                    if (ncnnp != null)
                    {
                        np = ncnnp.NamePart;
                        if (np != null)
                        {
                            // Predefined parts keep their fixed text; list parts also lose their
                            // active list and description, so dependent lists must be resolved
                            // again.
                            if (np.NamePartType == NcNamePartType.npSequence)
                            {
                                npwv.ActiveValue = "";
                            }
                            else if (np.NamePartType == NcNamePartType.npPredefined)
                            {
                                npwv.ActiveValue = np.Predefined;
                            }
                            else if (np.NamePartType == NcNamePartType.npFree)
                            {
                                npwv.ActiveValue = "";
                            }
                            else if (np.NamePartType == NcNamePartType.npList)
                            {
                                npwv.ActiveValue = "";
                                npwv.ActiveDescription = "";
                                npwv.ActiveList = null;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Are all name parts with values compliant to their naming definitions.
        /// </summary>
        /// <param name="AZeroNonComplaints">Set non compliant values to empty.</param>
        /// <param name="AMessage">Return message of check according to what we found.</param>
        /// <returns>True if all compliant, false if not.</returns>
        public bool AreNamePartsWithValuesCompliant(bool AZeroNonComplaints, ref string AMessage)
        {
            // An empty collection is reported as not compliant rather than trivially compliant.
            if(this.Items.Count == 0)
            {
                AMessage = "No name parts values in list";
                return false;
            }

            bool result = true;

            // Checks go on after the first failure so that, with AZeroNonComplaints, every failing
            // part is cleared; AMessage keeps only the last message set.
            foreach (CNcNamePartWithValue npwv in this.Items)
            {
                bool oneiscompliant = true;
                string value = npwv.ActiveValue;

                // Is it compliant according to valid name
                if(!npwv.IsCompliantValue(value, ref AMessage))
                {
                    oneiscompliant = false;
                }

                // Is it compliant according to its defined list
                INcNamePart namepart = npwv.NamePart.NamePart;
                if (namepart.NamePartType == NcNamePartType.npList)
                {
                    INcList activelist = npwv.ActiveList;
                    // One list definition means an independent list; more than one means the list
                    // is picked by the parent value, with the parentless one as fallback.
                    if (namepart.Items.Count == 1)
                    {
                        // Independent list
                        INcNamePartList npl = null;
                        npl = namepart.Items[0];
                        // A null definition and a non-null active list reach npl.List below and
                        // throw NullReferenceException.
                        if (npl == null)
                        {
                            AMessage = "Name part list is null";
                            oneiscompliant = false;
                        }
                        if (activelist == null)
                        {
                            AMessage = "Active list is null";
                            oneiscompliant = false;
                        }

                        if (activelist != null)
                        {
                            // Equals is used here while FindListDeterminedFromParent uses IsSame,
                            // so the two checks can disagree for separate objects describing one
                            // list.
                            if (!activelist.Equals(npl.List))
                            {
                                AMessage = "ActiveList: " + activelist.Name + " not same as theNamePartList: " + npl.List.Name;
                                oneiscompliant = false;
                            }

                            if (activelist.FindByValue(value) == null)
                            {
                                AMessage = "Value " + value + " not found in list " + activelist.Name;
                                oneiscompliant = false;
                            }
                        }
                    }
                    else if (namepart.Items.Count > 1)
                    {
                        // Dependent list
                        INcList specificlist = null;
                        
                        // Find the correct definiton from our parents that points to the found list for this name part.
                        specificlist = FindListDeterminedFromParent(namepart);

                        // If not, find default independent list (the one without parent that points to list).
                        if (specificlist == null)
                        {
                            specificlist = FindDefaultList(namepart);
                        }

                        if (specificlist == null)
                        {
                            AMessage = "Parent list is null";
                            oneiscompliant = false;
                        }
                        if (activelist == null)
                        {
                            AMessage = "Active list is null";
                            oneiscompliant = false;
                        }
                        if (activelist != null && specificlist != null)
                        {
                            if (!activelist.Equals(specificlist))
                            {
                                AMessage = "ActiveList: " + activelist.Name + " not same as parent list: " + specificlist.Name;
                                oneiscompliant = false;
                            }

                            if (activelist.FindByValue(value) == null)
                            {
                                AMessage = "Value: " + value + " not found in list: " + activelist.Name;
                                oneiscompliant = false;
                            }
                        }
                    }
                    else
                    {
                        AMessage = "No lists in name part (of list type): " + namepart.Name;
                        oneiscompliant = false;
                    }
                }

                // Check if one or more are not compliant.
                if (!oneiscompliant)
                {
                    result = false;
                    if (AZeroNonComplaints)
                    {
                        // Only value and description are cleared; the active list stays, so a
                        // later dependent lookup still sees which list was in use.
                        npwv.ActiveValue = "";
                        npwv.ActiveDescription = "";
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Get a name part value.
        /// </summary>
        /// <param name="AId">The name part Id.</param>
        /// <param name="AValue">Found name part value.</param>
        /// <param name="ADescription">Found name part description.</param>
        public void GetNamePartValue(string AId, ref string AValue, ref string ADescription)
        {
            // Both outputs are reset first, so an unknown id always yields empty strings rather
            // than earlier values.
            AValue = "";
            ADescription = "";
            INcNamePartWithValue npwv = FindNamePartFromId(AId);
            
            if (npwv != null)
            {
                AValue = npwv.ActiveValue;
                ADescription = npwv.ActiveDescription;
            }
        }


        /// <summary>
        /// Try to get the name parts from an existing document filename - only filename and extension - not any directories associated.
        /// </summary>
        /// <param name="AFilename">Filename with extension.</param>
        /// <returns>True if all name parts was matching the filename passed in.</returns>
        public bool SetNamePartsWithValues(string AFilename)
        {
            bool result = true;

            // Input validation
            if (String.IsNullOrEmpty(AFilename))
            {
                // Empty input or no parts resets all values to their empty or predefined defaults
                // and reports failure.
                this.SetEmptyName();
                return false;
            }

            if (this.Items.Count == 0)
            {
                this.SetEmptyName();
                return false;
            }

            // Any directory and the last extension are dropped, so "C:\\docs\\A_12.pdf" is parsed
            // as "A_12".
            string workin = Path.GetFileNameWithoutExtension(AFilename);
            INcNamingConventionNamePart ncnnp = null;
            INcNamePart np = null;
            INcNamePartWithValue npwv = null;
            INcNamePartList npl = null;

            // workin is consumed from the left; each part cuts its value off the front, e.g.
            // "AB_12" with parts list, "_" and sequence gives "AB", then "_", then "12".
            for (int index = 0; index < this.Items.Count; index++)
            {
                npwv = this.Items[index];
                if (npwv != null)
                {
                    ncnnp = npwv.NamePart;
                    if (ncnnp != null)
                    {
                        np = ncnnp.NamePart;
                        if (np != null)
                        {
                            string value = "";

                            if (np.NamePartType == NcNamePartType.npSequence)
                            {
                                // A part whose value cannot be read in full stops parsing by
                                // emptying workin, so every later part fails as well and result
                                // stays false.
                                npwv.ActiveList = null;
                                // Read either fixed or from next predefined value
                                if (workin.Length > 0)
                                {
                                    if (np.IsFixedLength)
                                    {
                                        // With fixed length 3 and workin "12", the sequence is
                                        // cleared and the rest of the name is dropped.
                                        if (workin.Length < np.Length)
                                        {
                                            npwv.ActiveValue = "";
                                            workin = "";
                                            result = false;
                                            continue;
                                        }
                                        value = workin.Substring(0, np.Length);
                                    }
                                    else
                                    {
                                        // Find out from the next predefined value
                                        if (index != (this.Items.Count - 1))
                                        {
                                            // The first occurrence is used, so a value that itself
                                            // contains the separator text is cut short.
                                            int nextPredefinedIndex = GetNextPredefinedNamePartIndex(this, workin, index);
                                            if (nextPredefinedIndex == -1)
                                            {
                                                workin = "";
                                                result = false;
                                                continue;
                                            }

                                            if (workin.Length < nextPredefinedIndex)
                                            {
                                                workin = "";
                                                result = false;
                                                continue;
                                            }
                                            value = workin.Substring(0, nextPredefinedIndex);
                                        }
                                        else
                                        {
                                            // A sequence is last and no more predefined, so then it must be the rest of the string
                                            value = workin.Substring(0);
                                        }
                                    }
                                    
                                    // Last index sequence - must be complete remainder of the string
                                    if (index == (this.Items.Count - 1))
                                    {
                                        if (String.Compare(value, workin) == 0)
                                        {
                                            npwv.ActiveValue = value;
                                        }
                                        else
                                        {
                                            result = false;
                                        }
                                    }
                                    else
                                    {
                                        npwv.ActiveValue = value;
                                    }

                                    // Start positioned for next
                                    try
                                    {
                                        // Substring with a length equal to workin.Length returns
                                        // an empty string, so only a length beyond it falls into
                                        // the catch.
                                        workin = workin.Substring(value.Length);
                                    }
                                    catch
                                    {
                                        workin = "";
                                        result = false;
                                    }
                                }
                                else
                                {
                                    npwv.ActiveValue = "";
                                    result = false;
                                }
                            }
                            else if (np.NamePartType == NcNamePartType.npPredefined)
                            {
                                npwv.ActiveList = null;
                                // The predefined text is set even when the name does not match it,
                                // so the collection still holds the expected separator after a
                                // failure.
                                npwv.ActiveValue = np.Predefined;
                                if (workin.Length > 0)
                                {
                                    if (workin.Length < np.Length)
                                    {
                                        workin = "";
                                        result = false;
                                    }
                                    else
                                    {
                                        value = workin.Substring(0, np.Length);
                                        // Ordinal, case-sensitive comparison: "_" must appear
                                        // exactly as defined.
                                        if (String.Compare(value, np.Predefined) != 0)
                                        {
                                            workin = "";
                                            result = false;
                                        }
                                        else
                                        {
                                            // Position for next part
                                            try
                                            {
                                                workin = workin.Substring(np.Length);
                                            }
                                            catch
                                            {
                                                workin = "";
                                                result = false;
                                            }
                                        }
                                    }
                                }
                            }
                            else if (np.NamePartType == NcNamePartType.npFree)
                            {
                                npwv.ActiveList = null;
                                npwv.ActiveValue = "";
                                if (workin.Length > 0)
                                {
                                    if (np.IsFixedLength)
                                    {
                                        if (workin.Length < np.Length)
                                        {
                                            workin = "";
                                            result = false;
                                            continue;
                                        }
                                        value = workin.Substring(0, np.Length);
                                    }
                                    else
                                    {
                                        // Read value from next predefined value
                                        if (index != (this.Items.Count - 1))
                                        {
                                            int nextPredefinedIndex = GetNextPredefinedNamePartIndex(this, workin, index);
                                            if (nextPredefinedIndex == -1)
                                            {
                                                workin = "";
                                                result = false;
                                                continue;
                                            }

                                            if (workin.Length < nextPredefinedIndex)
                                            {
                                                workin = "";
                                                result = false;
                                                continue;
                                            }
                                            value = workin.Substring(0, nextPredefinedIndex);
                                        }
                                        else
                                        {
                                            // Last part and no more predefined, so then it must be the rest of the string
                                            value = workin.Substring(0);
                                        }
                                    }

                                    npwv.ActiveValue = value;

                                    // Start positioned for next
                                    try
                                    {
                                        workin = workin.Substring(value.Length);
                                    }
                                    catch
                                    {
                                        workin = "";
                                        result = false;
                                    }
                                }
                                else
                                {
                                    npwv.ActiveValue = "";
                                    result = false;
                                }
                            }
                            else if (np.NamePartType == NcNamePartType.npList)
                            {
                                npwv.ActiveList = null;
                                if (workin.Length > 0)
                                {
                                    INcListItem li;
                                    // This repeats the outer check and is always true here.
                                    if (workin.Length > 0)
                                    {
                                        if (np.IsFixedLength)
                                        {
                                            if (workin.Length < np.Length)
                                            {
                                                workin = "";
                                                result = false;
                                                continue;
                                            }
                                            value = workin.Substring(0, np.Length);
                                        }
                                        else
                                        {
                                            if (index != (this.Items.Count - 1))
                                            {
                                                // Read value from next predefined value
                                                int nextPredefinedIndex = GetNextPredefinedNamePartIndex(this, workin, index);
                                                if (nextPredefinedIndex == -1)
                                                {
                                                    workin = "";
                                                    result = false;
                                                    continue;
                                                }

                                                if (workin.Length < nextPredefinedIndex)
                                                {
                                                    workin = "";
                                                    result = false;
                                                    continue;
                                                }
                                                value = workin.Substring(0, nextPredefinedIndex);
                                            }
                                            else
                                            {
                                                // Last part and no more predefined, so then it must be the rest of the string
                                                value = workin.Substring(0);
                                            }
                                        }
                                    }

                                    // The list is resolved before the value is looked up, so
                                    // parent parts earlier in the collection must already hold
                                    // their values for a dependent list to be found.
                                    if(np.Items.Count == 1)
                                    {
                                        // Find the list from the definition
                                        npl = np.Items[0];
                                        if (npl != null)
                                        {
                                            npwv.ActiveList = npl.List;
                                        }
                                    }
                                    else if (np.Items.Count > 1)
                                    {
                                        // Find the list from our parent lists
                                        npwv.ActiveList = FindListDeterminedFromParent(np);
                                        // If not found find independent default list
                                        if(npwv.ActiveList == null)
                                        {
                                            npwv.ActiveList = FindDefaultList(np);
                                        }
                                    }

                                    if (npwv.ActiveList == null)
                                    {
                                        workin = "";
                                        result = false;
                                    }
                                    else
                                    {
                                        // Find value in list
                                        li = npwv.ActiveList.FindByValue(value);
                                        // A value missing from the list still advances workin by
                                        // its length, so later parts keep parsing at the right
                                        // place.
                                        if (li == null)
                                        {
                                            npwv.ActiveValue = "";
                                            npwv.ActiveDescription = "";
                                            result = false;
                                        }
                                        else
                                        {
                                            npwv.ActiveValue = li.Value;
                                            npwv.ActiveDescription = li.Description;
                                        }


                                        // Start positioned for next
                                        try
                                        {
                                            workin = workin.Substring(value.Length);
                                        }
                                        catch
                                        {
                                            workin = "";
                                            result = false;
                                        }
                                    }
                                }
                                else
                                {
                                    npwv.ActiveValue = "";
                                    npwv.ActiveDescription = "";
                                    result = false;
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Get the next predefined name part in the "pipeline" unless it is last with no more predefined
        /// then its a normal exit.
        /// </summary>
        /// <param name="theNamePartsWithValues">All name parts wiuth their values.</param>
        /// <param name="AFileNamePartLeft">The fle name string left eq. "_12_240_FooBar.pdf".</param>
        /// <param name="ACurrentindex">The current index in name parts.</param>
        /// <returns>index of comeing predefined name part in the filename eq. where next underscore "_" comes in the eq.</returns>
        private int GetNextPredefinedNamePartIndex(INcNamePartsWithValues theNamePartsWithValues, string AFileNamePartLeft, int ACurrentindex)
        {
            // We are at the end - so return
            if (ACurrentindex + 1 >= this.Items.Count)
            {
                return -1;
            }

            INcNamePartWithValue npwv = this.Items[ACurrentindex + 1];
            if (npwv == null)
            {
                return -1;
            }
            if (npwv.NamePart.NamePart.NamePartType != NcNamePartType.npPredefined)
            {
                return -1;
            }

            string wantedstring = npwv.NamePart.NamePart.Predefined;
            // IndexOf with a string uses the current culture, not ordinal matching; -1 means the
            // separator is absent and the read fails.
            int index = AFileNamePartLeft.IndexOf(wantedstring);
            if (index == -1)
            {
                return -1;
            }
            return index;
        }


        /// <summary>
        /// Clear the collection.
        /// </summary>
        public void ClearNamePartsAndValues()
        {
            this.Items.Clear();
        }

        /// <summary>
        /// Check if a filename already exists.
        /// </summary>
        /// <param name="ADirectory">The directory to search for file.</param>
        /// <param name="AFilePattern">File pattern to search for.</param>
        /// <returns>True if file exists in directory.</returns>
        private bool MyFileExists(string ADirectory, string AFilePattern)
        {
            // The pattern is passed as a file search pattern, so "?" and "*" in part values act as
            // wildcards.
            string[] files = Directory.GetFiles(ADirectory, AFilePattern, SearchOption.TopDirectoryOnly);
            if (files.Count() > 0)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Clear name part values following ANamePartWithValue.
        /// </summary>
        /// <param name="ANamePartWithValue">The one that is set correctly that is parent
        /// to following name parts that have to be cleared, because they are depending
        /// on the name part being cleared.</param>
        /// <exception cref="ArgumentException">If ANamePartWithValue is null.</exception>
        public void ClearFollowingNamePartValues(INcNamePartWithValue ANamePartWithValue)
        {
            if(ANamePartWithValue == null)
            {
                throw new ArgumentException(Resources.ArgumentNamePartWithValueEmpty);
            }

            // Find position of the name part fed in.
            int fedinposition = ANamePartWithValue.NamePart.Position;
            
            // Clear any name part with a greater position
            // that is not fixed
            // and not predefined - fixed an predefined are never depending
            foreach(INcNamePartWithValue npwv in Items)
            {
                // Every later part except predefined text is cleared, including sequence and free
                // parts, and their active lists are left as they are.
                if((npwv.NamePart.Position > fedinposition) &&
                    (npwv.NamePart.NamePart.NamePartType != NcNamePartType.npPredefined))
                {
                    npwv.ActiveValue = "";
                    npwv.ActiveDescription = "";
                }
            }
        }


        /// <summary>
        /// Set next value to last sequence name part.
        /// 
        /// Find out last part that is sequence and all other parts need to have a value
        /// - or it will not work - the method 1. will find name parts from conventions, second find parts
        /// that can separate out parts.
        /// 
        /// The directory where the filename, that we will set next value for - needs to be supplied.
        /// work in this resident directory and a file must already exists to be found from pattern.
        /// 
        /// Extension will be used as part of the filepattern to search for.
        /// 
        /// Where the value lies in the filename needs to be supplied - where to start, where to end left of this value.
        /// All name parts will be used to build the filepattern to search for.
        /// 
        /// Set next "free slot" that haven't been used in the the directory for the
        /// last sequence containing naming parts.
        /// 
        /// After any letter is exhausted the next sequence to search for will begin with next order digit.
        /// 
        /// Work like: First find "hit" the allowed name parts preceding the sequpence, filename "FooBar_12_..." until 12.
        /// Then find the last allowed name parts remaining "CR100.20200404.pdf" the 20200404 part.
        /// Then remove from "hit" to "hit" --> 12_000000.pdf, 12_000001.pdf, 12_000002.pdf etc. in the sequencing part, until
        /// a free hit is found, then return the start of the sequence with a full generated name eq. first hit result = "FooBar_12_000000"
        /// 
        /// Method works like this: Find directory from active folder and write it down into the convention object. Find the correct filter.
        /// Loop trough the directory until a free one is found - going next in sequence if default convention and last if searching for
        /// the last hit in the same convention. Write back to convention object.
        /// </summary>
        /// <param name="ADirectory">Directory to be searched for next unused name.</param>
        /// <param name="AExt">The extension name eq. ".pdf".</param>
        /// <param name="AMessage">Returned message according to the result of the call.</param>
        /// <returns>True if found OK, else false.</returns>
        public bool SetNextValueToLastSequence(string ADirectory, string AExt, ref string AMessage)
        {
            try
            {
                // Find the sequence we have our namepart inside
                int LastSeqIndex = this.HaveSequenceAndOtherValuesSet();
                if(LastSeqIndex > -1)
                {
                    INcNamePartWithValue seqpart = this.Items[LastSeqIndex];
                    if (seqpart != null)
                    {
                        INcNamePart seq = seqpart.NamePart.NamePart;
                        if (seq != null)
                        {
                            // Find out if we are using the first free or last in order ub the sequence
                            NcFileLookupType filelookuptype = ((INcNamingConvention)seqpart.Parent).FileLookupType;

                            // Eq. start at "1" for first time.
                            // Start of sequence is first in sequence if not set already - set to first or last available.
                            string NextFreeNameValue = "";

                            string messagefromiscompliantvalue = "";


                            // A current value that is valid for the sequence becomes the starting
                            // point; an empty or invalid one restarts at SequenceStart.
                            if (String.IsNullOrEmpty(seqpart.ActiveValue))
                            {
                                NextFreeNameValue = seq.SequenceStart;
                            }
                            else   
                            {
                               // Is the current value compliant to the parameters setup in the sequence?
                                if (seqpart.IsCompliantValue(seqpart.ActiveValue, ref messagefromiscompliantvalue))
                                {
                                    NextFreeNameValue = seqpart.ActiveValue;
                                }
                                else
                                {
                                    NextFreeNameValue = seq.SequenceStart;
                                }    
                            }

                            // Find out what type of search is wanted
                            if (filelookuptype == NcFileLookupType.flFirstAvailable)
                            {
                                // Search from beginning until a free slot is found, take into consideration
                                // that either a default start or a last used start value above.

                                // First try the unchanged looked up value - is it free?
                                seqpart.ActiveValue = NextFreeNameValue;
                                string filepattern;
                                
                                // The name with any extension is probed, so "A_001.pdf" or
                                // "A_001.docx" both mark "001" as taken regardless of AExt.
                                filepattern = this.GetActiveName() + ".*";
                                // The loop also ends when the value grows longer than
                                // SequenceStop, leaving that longer value set without reporting an
                                // error.
                                while (MyFileExists(ADirectory, filepattern) && 
                                    (NextFreeNameValue.Length <= seq.SequenceStop.Length))
                                {
                                    // The generator is reloaded from the current value on every
                                    // step, so it holds no state between calls.
                                    if (!FSequenceGenerator.SetValue(NextFreeNameValue, ref AMessage))
                                    {
                                        AMessage = Resources.SetSeqGeneratorFailed;
                                        return false;
                                    }
                                    string takenValue = NextFreeNameValue;
                                    NextFreeNameValue = FSequenceGenerator.Incr(ref AMessage);
                                    // An exhausted value, e.g. "ZZZ", comes back unchanged.
                                    if (String.IsNullOrEmpty(NextFreeNameValue) || NextFreeNameValue == takenValue)
                                    {
                                        AMessage = Resources.IncrementSeqGeneratorFailed;
                                        return false;
                                    }
                                    seqpart.ActiveValue = NextFreeNameValue;
                                    filepattern = this.GetActiveName() + ".*";
                                }
                            }
                            else if (filelookuptype == NcFileLookupType.flLastAvailable)
                            {
                                // Search from the set value to find last used value in sequence
                                string[] files;
                                string filepattern = "";
                                string piece;
                                string pre = "";    // Searchstring preceeding eq. "25_250_"
                                string post = "";   // .. following eq "_1962"

                                // The highest value found in the sequence part so far
                                string highestvalue = NextFreeNameValue;

                                // Build filepattern relative to where the sequence begins
                                for(int i = 0; i < this.Items.Count; i++)
                                {
                                    INcNamePartWithValue namePart = this.Items[i];
                                    if(namePart != null)
                                    {
                                        if(i < LastSeqIndex)
                                        {
                                            pre += namePart.ActiveValue;
                                        }
                                        if(i > LastSeqIndex)
                                        {
                                            post += namePart.ActiveValue;
                                        }
                                        if(i == LastSeqIndex)
                                        {
                                            // Create place holder text for sequence eq. "25_250_?" from sequence
                                            // with one place holder for each char in sequence limit defined.
                                            piece = "";

                                            // In case length is zero then its endless length so use a wildcard
                                            if(seq.Length == 0)
                                            {
                                                piece = "*";
                                            }
                                            else
                                            {
                                                while(piece.Length < seq.Length)
                                                {
                                                    piece += "?";
                                                }
                                            }

                                            filepattern += piece;
                                        }
                                        else
                                        {
                                            filepattern += namePart.ActiveValue;
                                        }
                                    }
                                }

                                // Search directory for the last used value in sequence
                                files = Directory.GetFiles(ADirectory, filepattern + ".*", SearchOption.TopDirectoryOnly);
                                if (files.Count() > 0)
                                {
                                    string lastUsedValue;
                                    string messagefromiscompliantvalue2 = "";
                                    string foundext; 
                                    
                                    // Check all files in the filepattern
                                    foreach(string foundFile in files)
                                    {
                                        // eq. "FooBar_1962_250_000023.pdf", "250" is stop-range and "FooBar_1962_250_" in the example
                                        piece = foundFile.Replace(ADirectory, "");
                                        // Eliminate extension eq. ".pdf"
                                        if (Path.HasExtension(piece))
                                        {
                                            foundext = Path.GetExtension(piece);
                                            // Replace removes every occurrence of the extension
                                            // text, not only the trailing one.
                                            piece = piece.Replace(foundext, "");
                                            // Only search if extension is what we are looking for
                                            if(String.Compare(foundext, AExt) == 0)
                                            {
                                                // Eliminate pre to have only number eq. FooBar_1962_250_000023" --> "000023"
                                                if (pre.Length > 0)
                                                {
                                                    piece = piece.Replace(pre, "");
                                                }
                                                // Eliminate post if any eq. post = "" in the example
                                                if (post.Length > 0)
                                                {
                                                    piece = piece.Replace(post, "");
                                                }
                                                // If not picking last wanted sequence - we could have subdirs below currentdir
                                                piece = piece.Replace("\\", "");

                                                // Is the hit compliant in its sequence? All other parameters are irrelevant.
                                                if (seqpart.IsCompliantValue(piece, ref messagefromiscompliantvalue2))
                                                {
                                                    // IsBigger throws on an empty string, and the catch
                                                    // then turns that into a false result with the
                                                    // exception message.
                                                    if (IsBigger(in piece, in highestvalue))
                                                    {
                                                        highestvalue = piece;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Is the found highest value actually bigger then NextFreeNameValue
                                    if(IsBigger(in highestvalue, in NextFreeNameValue))
                                    {
                                        NextFreeNameValue = highestvalue;
                                    }

                                    // Increase sequence found the one not free in filepattern range with one so we use next one
                                    lastUsedValue = NextFreeNameValue;
                                    if (!FSequenceGenerator.SetValue(NextFreeNameValue, ref AMessage))
                                    {
                                        AMessage = Resources.SetSeqGeneratorFailed;
                                        return false;
                                    }
                                    NextFreeNameValue = FSequenceGenerator.Incr(ref AMessage);
                                    if (String.IsNullOrEmpty(NextFreeNameValue))
                                    {
                                        AMessage = Resources.IncrementSeqGeneratorFailed;
                                        return false;
                                    }

                                    // Special case: We need "padding" to values
                                    if ((lastUsedValue == NextFreeNameValue) && (lastUsedValue.Length < seqpart.NamePart.NamePart.SequenceStop.Length))
                                    {
                                        NextFreeNameValue = seqpart.NamePart.NamePart.SequenceStart;
                                        if (lastUsedValue.Length > seqpart.NamePart.NamePart.SequenceStart.Length)
                                        {
                                            // The padded result is discarded, so this call changes
                                            // nothing; the next line sets the value.
                                            NextFreeNameValue.PadLeft(lastUsedValue.Length - seqpart.NamePart.NamePart.SequenceStart.Length, '0');
                                        }
                                        // Add another zero to force length
                                        NextFreeNameValue = "0" + seqpart.NamePart.NamePart.SequenceStart;
                                    }
                                    else if (lastUsedValue == NextFreeNameValue)
                                    {
                                        // Exhausted at the longest allowed length: no free value left.
                                        AMessage = Resources.NewValueBiggerThenMaxAllowed;
                                        return false;
                                    }
                                }

                                // Don't use more then max
                                string VSeqStop = seqpart.NamePart.NamePart.SequenceStop;
                                // Length decides first in IsBigger, so a value longer than
                                // SequenceStop is always over the limit, e.g. "1000" above "999".
                                if (IsBigger(in NextFreeNameValue, in VSeqStop))
                                {
                                    AMessage = Resources.NewValueBiggerThenMaxAllowed;
                                    return false;
                                }
                                else
                                {
                                    seqpart.ActiveValue = NextFreeNameValue;
                                }
                            }
                            else
                            {
                                // Unknown lookup type.
                                AMessage = Resources.UnknownFileLookUpChoice;
                                return false;
                            }
                        }
                    }
                }
                // Returns true also when nothing was changed because no sequence qualified.
                return true;
            }
            catch(Exception E)
            {
                // Any exception, including directory access errors, is turned into a message and a
                // false result instead of propagating.
                AMessage = String.Format(Resources.APIExceptionInMethodMessage, "CNcNamePartsWithValues.SetNextValueToLastSequence",
                    E.Message);
                return false;
            }
        }


        /// <summary>
        /// Compare two strings.
        /// </summary>
        /// <param name="AString1">First string.</param>
        /// <param name="AString2">Second string.</param>
        /// <returns>True if the first string is bigger then second string - a longer string is bigger, same length strings are compared char by char.</returns>
        /// <exception cref="ArgumentNullException">If either string is empty.</exception>
        private bool IsBigger(in string AString1, in string AString2)
        {
            // An empty input throws rather than comparing as smallest, so callers must supply
            // non-empty values.
            if(String.IsNullOrEmpty(AString1) || String.IsNullOrEmpty(AString2))
            {
                throw new ArgumentNullException();
            }

            if(AString1.Length > AString2.Length)
            {
                return true;
            }
            else if(AString1.Length < AString2.Length)
            {
                return false;
            }

            // Same length
            for(int i = 0; i < AString1.Length; i++)
            {
                int cmp = AString1[i].CompareTo(AString2[i]);
                if(cmp > 0)
                {
                    // String2[i] is "lower" in text then string[i]
                    return true;
                }
                else if(cmp < 0)
                {
                    return false;
                }
            }

            // Equal strings are not bigger, so equal values leave the highest value unchanged.
            return false;
        }

        /// <summary>
        /// Get the active name consisting of all name part values without any directories.
        /// </summary>
        /// <returns>Active name consisting of all name part values in collection in its eq. "FooBar_25_250_000023".</returns>
        public string GetActiveName()
        {
            // Values are joined without separators; separators come only from predefined parts.
            string result = "";

            if (this.Items.Count > 0)
            {
                foreach (CNcNamePartWithValue npwv in this.Items)
                {
                    if (npwv != null)
                    {
                        result += npwv.ActiveValue;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Set an example name from the naming conventions definitions for the name parts.
        /// </summary>
        public void SetExampleName()
        {
            INcNamingConventionNamePart ncnnp = null;
            INcNamePart np = null;
            INcNamePartList npl = null;
            INcList activeList = null;

            // Find first parents (not with other parents)
            foreach (CNcNamePartWithValue npwv in this.Items)
            {
                // Loop across all name parts
                if (npwv != null)
                {
                    // Name part linking to its part
                    ncnnp = npwv.NamePart;
                    if (ncnnp != null)
                    {
                        // Name part actual
                        np = ncnnp.NamePart;
                        if (np != null)
                        {
                            // Always set example value
                            if (np.NamePartType == NcNamePartType.npSequence)
                            {
                                npwv.ActiveValue = np.SequenceStart;
                            }
                            else if (np.NamePartType == NcNamePartType.npPredefined)
                            {
                                npwv.ActiveValue = np.Predefined;
                            }
                            else if (np.NamePartType == NcNamePartType.npFree)
                            {
                                // A fixed length over 10 pads the example text with spaces.
                                string exampleText = "Any string";
                                if (np.IsFixedLength)
                                {
                                    npwv.ActiveValue = exampleText.PadRight(np.Length).Substring(0, np.Length);
                                }
                                else
                                {
                                    npwv.ActiveValue = exampleText;
                                }
                            }
                            else if (np.NamePartType == NcNamePartType.npList)
                            {
                                if (np.Items.Count == 1)
                                {
                                    // Independent list
                                    npl = np.Items[0];
                                    if (npl != null)
                                    {
                                        activeList = npl.List;
                                        if (activeList != null)
                                        {
                                            npwv.ActiveList = activeList;
                                            // The first list item is the example value; an empty
                                            // list gives an empty value but keeps the list active.
                                            if (activeList.Items.Count > 0)
                                            {
                                                npwv.ActiveValue = activeList.Items[0].Value;
                                                npwv.ActiveDescription = activeList.Items[0].Description;
                                            }
                                            else
                                            {
                                                npwv.ActiveValue = "";
                                                npwv.ActiveDescription = "";
                                            }
                                        }
                                    }
                                }
                                else if (np.Items.Count > 1)
                                {
                                    // Dependent list - find list from parent name part above in actions
                                    activeList = this.FindListDeterminedFromParent(np);
                                    if (activeList == null)
                                    {
                                        activeList = this.FindDefaultList(np);
                                    }

                                    if (activeList != null)
                                    {
                                        npwv.ActiveList = activeList;
                                        if (activeList.Items.Count > 0)
                                        {
                                            npwv.ActiveValue = activeList.Items[0].Value;
                                            npwv.ActiveDescription = activeList.Items[0].Description;
                                        }
                                        else
                                        {
                                            npwv.ActiveValue = "";
                                            npwv.ActiveDescription = "";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Find and clear dependent parent list in name part "list of name parts of list type" wit values.
        /// </summary>
        /// <param name="AParentList">The list that is depend of a parent in another list type name part with value.</param>
        /// <returns>The list of the dependent name part that have been clear because of parent name part being changed, NIL if not.</returns>
        private INcList FindAndClearDependentNameParts(INcList AParentList)
        {
            if (AParentList == null)
            {
                throw new ArgumentNullException(Resources.ArgumentListEmpty);
            }

            INcNamePart np = null;

            foreach(CNcNamePartWithValue npwv in this.Items)
            {
                if (npwv.NamePart != null)
                {
                    np = npwv.NamePart.NamePart;
                    if(np != null)
                    {
                        // Only the first dependent part found is cleared, and its active list
                        // becomes the parent for the next recursion level.
                        if((np.Items.FindListHasThisParent(AParentList)) != null)
                        {
                            npwv.ActiveValue = "";
                            npwv.ActiveDescription = "";
                            return npwv.ActiveList;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Recursive method to clear dependent name parts in a name part list of list type with value.
        /// </summary>
        /// <param name="AParentList">The parent list - of all other name parts in collection that have this list as their parent.</param>
        /// <param name="ARecursiveCount">Number of recursive calls made so far.</param>
        private void ClearDependentNamePartValuesRecursive(INcList AParentList, ref int ARecursiveCount)
        {
            ARecursiveCount = ARecursiveCount + 1;
            // Flick in endless loop
            if(ARecursiveCount > (this.Items.Count * this.Items.Count))
            {
                throw new ApplicationException(Resources.RecursiveCountSeemsToBigPrompt + ARecursiveCount.ToString());
            }

            if (AParentList == null)
            {
                throw new ArgumentNullException(Resources.ArgumentListEmpty);
            }

            INcList dependentlist = FindAndClearDependentNameParts(AParentList);
            if (dependentlist != null)
            {
                // The list for this name part is not any more "valid" as it has been cleared. Then we have to clear the subsequent list as well.
                ClearDependentNamePartValuesRecursive(dependentlist, ref ARecursiveCount);
            }
        }

        /// <summary>
        /// Clear all name part values - of name type list - that have AParentList as parent. Recursive method.
        /// </summary>
        /// <param name="AParentList">The list that others are depending of.</param>
        public void ClearDependentNamePartValues(INcList AParentList)
        {
            int recursivecount = 0;

            if (AParentList == null)
            {
                throw new ArgumentException(Resources.ArgumentListEmpty);
            }

            foreach (INcNamePartWithValue npwv in Items)
            {
                // Make sure an active list is existing - because value might be "" while
                // a list is defined (eq. on create new name).
                if ((npwv.ActiveList != null) && (npwv.NamePart != null) &&
                    (!AParentList.IsSame(npwv.ActiveList)))
                {
                    // It is not the parent itself - then find out if this name part is using this parent in its definition.
                    INcNamePartList npl = npwv.FindNamePartList();
                    if (npl != null)
                    {
                        if (npl.ParentList != null)
                        {
                            if (AParentList.IsSame(npl.ParentList))
                            {
                                npwv.ActiveValue = "";
                                npwv.ActiveDescription = "";

                                // Simply clear recursively - could be more then one subsequent list definiton
                                // and the definition could be in any subsequence - so we need to check definition
                                // on all.
                                ClearDependentNamePartValuesRecursive(npl.List, ref recursivecount);
                            }
                        }
                    }
                }
            }
        }
    }
}

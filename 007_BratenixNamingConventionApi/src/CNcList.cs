using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// A list
    /// </summary>
    [ComVisible(false)]
    public sealed class CNcList : CNcEntityBase, INcList
    {
        #region Fields
        private string FName;
        private readonly INcListItems FListItems;
        private string FId = "";
        #endregion

        #region Constructors & Destructor
        /// <summary>
        /// List constructor
        /// </summary>
        /// <param name="AParent">Parent object</param>
        /// <param name="AId">Id</param>
        /// <param name="AName">Name</param>
        public CNcList(INcEntityBase AParent, string AId, string AName) : base(AParent)
        {
            FId = AId;
            FName = AName;
            FListItems = new CNcListItems();
        }

        /// <summary>
        /// List destructor
        /// </summary>
        ~CNcList()
        { }
        #endregion

        #region INcList Members
        /// <summary>
        /// List Id
        /// </summary>
        public string Id { get { return FId; } }


        /// <summary>
        /// List name
        /// </summary>
        public string Name
        {
            get
            {
                return FName;
            }
            set
            {
                // Renaming to a name held only by a list marked deleted is allowed, so a deleted
                // list's name can be reused before saving.
                if (value != FName)
                    // Acceptable return types: null or list with ChangeType ctDeleted
                    if (((CNcConfigLists)Parent).FindByName(value) is CNcList list
                        && list.ChangeType != NcChangeType.ctDeleted)
                        throw new ArgumentException(Properties.Resources.ListAlreadyExistsPrompt + value);
                    else
                    {
                        // A list still marked added stays added, so a later save inserts it rather
                        // than updating a row that does not exist yet.
                        if (ChangeType != NcChangeType.ctAdded)
                            ChangeType = NcChangeType.ctModified;
                        FName = value;
                    }
            }
        }


        /// <summary>
        /// List items
        /// </summary>
        public INcListItems Items { get { return FListItems; } }


        /// <summary>
        /// Add a Value/Description pair to the list
        /// </summary>
        /// <param name="AValue">Value</param>
        /// <param name="ADescription">Description</param>
        /// <returns>The added item</returns>
        /// <exceptions>ArgumentException</exceptions>
        /// <remarks>Value pair already exists in list.</remarks>
        public INcListItem Add(string AValue, string ADescription)
        {
            // An item whose value matches a deleted item is still added as a new entry; the
            // deleted one stays in the collection beside it.
            CNcListItem newListItem;

            // Only an item that is not deleted blocks the value
            if (Items.Any(listItem => listItem.ChangeType != NcChangeType.ctDeleted
                && String.Equals(listItem.Value, AValue, StringComparison.CurrentCultureIgnoreCase)))
                throw new ArgumentException(Properties.Resources.ListItemAlreadyExistsPrompt + AValue);
            else
            {
                // New items always start as added, whatever their parent list's state is.
                newListItem = new CNcListItem(this, AValue, ADescription)
                {
                    ChangeType = NcChangeType.ctAdded
                };
                FListItems.Add(newListItem);
                return newListItem;
            }
        }

        /// <summary>
        /// Find the list item with the specified description
        /// </summary>
        /// <param name="ADescription">Description to search for</param>
        /// <returns>The list item with the specified description; or null if it does not exist</returns>
        public INcListItem FindByDescription(string ADescription)
        {
            // Matching ignores case under the current culture, so "Draft" and "draft" count as the
            // same description.
            foreach (CNcListItem listItem in Items)
                if (string.Equals(listItem.Description, ADescription, StringComparison.CurrentCultureIgnoreCase))
                    return listItem;

            return null;
        }

        /// <summary>
        /// Find the list item with the specified value
        /// </summary>
        /// <param name="AValue">Value to search for</param>
        /// <returns>The list item with the specified value; or null if it does not exist</returns>
        public INcListItem FindByValue(string AValue)
        {
            // Matching ignores case under the current culture; deleted items are still found here,
            // and Add accepts that case.
            foreach (CNcListItem listItem in Items)
                if (string.Equals(listItem.Value, AValue, StringComparison.CurrentCultureIgnoreCase))
                    return listItem;

            return null;
        }


        /// <summary>
        /// Get a new unique description for the list
        /// </summary>
        /// <returns>The new unique description</returns>
        private string GetNewDescription()
        {
            string Base = Properties.Resources.NewListItemDescription;
            string NewDescription = Base;
            // The first candidate has no suffix, and the counter jumps straight to 2, giving
            // "base", "base 2", "base 3" and so on.
            int i = 1;
            while (FindByDescription(NewDescription) != null)
            {
                i++;
                NewDescription = Base + " " + i.ToString();
            }
            return NewDescription;
        }

        /// <summary>
        /// Get a new unique value for the name part
        /// </summary>
        /// <returns>The new unique value</returns>
        private string GetNewValue()
        {
            string Base = Properties.Resources.NewListItemValue;
            string NewValue = Base;
            int i = 1;
            while (FindByValue(NewValue) != null)
            {
                i++;
                NewValue = Base + " " + i.ToString();
            }
            return NewValue;
        }

        /// <summary>
        /// Add a new list item to the list
        /// </summary>
        /// <returns>The added list item</returns>
        public INcListItem Add()
        {
            // Description and value are numbered separately, so the two suffixes can differ, for
            // example "base 3" with "base 2".
            string newDescription = GetNewDescription();
            string newValue = GetNewValue();
            return Add(newValue, newDescription);
        }

        /// <summary>
        /// Copy the values of a list to this
        /// </summary>
        /// <param name="AList">List</param>
        /// <param name="AChangeTypeAtEnd">Change type</param>
        public void Copy(INcList AList, NcChangeType AChangeTypeAtEnd)
        {
            if (AList == null)
                throw new ArgumentException(Properties.Resources.CannotCopyEmptyObject);

            // The name is set straight into the field, skipping the duplicate name check and
            // change tracking in the Name setter.
            FName = AList.Name;

            // Items are appended after any items already present; a source value that matches an
            // item here that is not deleted makes Add throw part way through the copy.
            if (AList.Items.Count > 0)
                foreach (CNcListItem listItem in AList.Items)
                    ((CNcListItem)Add(listItem.Value, listItem.Description)).ChangeType = AChangeTypeAtEnd;

            // Set last so that the list ends in the requested state, whatever earlier steps did to
            // it.
            ChangeType = AChangeTypeAtEnd;
        }


        /// <summary>
        /// Check if Id is same
        /// </summary>
        /// <param name="AList"></param>
        /// <returns></returns>
        public bool IsSame(INcList AList)
        {
            if (AList == null)
                throw new ArgumentException(Properties.Resources.ArgumentListEmpty);

            // Only the Ids are compared, case insensitive; names and items are ignored. The
            // argument must be a CNcList or the cast throws.
            if (string.Equals(Id, ((CNcList)AList).Id, StringComparison.CurrentCultureIgnoreCase))
                return true;

            return false;
        }

        /// <summary>
        /// Check if list has changes
        /// </summary>
        /// <returns>True if there are changes; otherwise false</returns>
        public bool HasChanges()
        {
            // Any state other than no change counts, including a deleted list.
            if (ChangeType != NcChangeType.ctNoChange)
                return true;

            foreach (CNcListItem listItem in Items)
                if (listItem.ChangeType == NcChangeType.ctAdded ||
                    listItem.ChangeType == NcChangeType.ctDeleted ||
                    listItem.ChangeType == NcChangeType.ctModified)
                    return true;

            return false;
        }

        /// <summary>
        /// Check if list can be saved
        /// </summary>
        /// <returns>True if list can be saved; false otherwise</returns>
        /// <remarks>List which is deleted and is 'in use' cannot be saved</remarks>
        /// <param name="AMessage">Error message</param>
        public bool CanSave(ref string AMessage)
        {
            // The message is cleared first, so a true result always comes with an empty message.
            AMessage = "";
            if (!HasChanges())
                return true;

            // Only a deleted list is checked against use; added or modified lists can always be
            // saved from here.
            if (ChangeType == NcChangeType.ctDeleted)
            {
                // With no config available, the in-use check is skipped and saving is allowed.
                CNcConfig config = (CNcConfig)GetConfig();
                if (config != null && config.ListInUse(this))
                {
                    AMessage = "List " + Name + " is in use";
                    return false;
                }
            }
            return true;
        }
        #endregion
    }
}

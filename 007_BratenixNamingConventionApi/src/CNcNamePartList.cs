using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// Object describing a naming convention name part list (pointer to a list).
    /// </summary>
    [ComVisible(false)]
    public sealed class CNcNamePartList : CNcEntityBase, INcNamePartList
    {
        /// <summary>
        /// Internal set list property.
        /// </summary>
        private INcList FList;

        /// <summary>
        /// Internal set parent list property.
        /// </summary>
        private INcList FParentList;

        /// <summary>
        /// The list.
        /// </summary>
        private readonly string FListId;

        /// <summary>
        /// The parent list.
        /// </summary>
        private string FParentListId;

        /// <summary>
        /// Parent list item selected.
        /// </summary>
        private string FParentListItemValue;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="AParent">Parent convention object.</param>
        /// <param name="AListId">List id for this name part list.</param>
        /// <param name="AParentListId">Optional parent list for this name part list. Empty if non exists.</param>
        /// <param name="AParentListItemValue">Optional parent list selected item (value) for this name part list. Empty if no parent list.</param>
        public CNcNamePartList(INcEntityBase AParent, string AListId, string AParentListId, string AParentListItemValue) :
            base(AParent)
        {
            // The list objects are resolved lazily from their ids on first access, since the
            // config lists may not be loaded yet when this object is built.
            FList = null;
            FParentList = null;
            FListId = AListId;
            FParentListId = AParentListId;
            FParentListItemValue = AParentListItemValue;
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~CNcNamePartList()
        {

        }

        /// <summary>
        /// Returns the list for this name part.
        /// </summary>
        public INcList List
        {
            get
            {
                if(FList == null)
                {
                    // A failed lookup leaves FList null, so the lookup is retried on each access
                    // until the list exists.
                    CNcList tmp = (CNcList)((CNcConfigLists)((CNcConfig)GetConfig()).ConfigLists).FindById(FListId);
                    if (tmp != null)
                    {
                        FList = tmp;
                    }
                }
                return FList;
            }
        }

        /// <summary>
        /// Returns the list id for this name par.
        /// </summary>
        public string ListId
        {
            get
            {
                return FListId;
            }
        }


        /// <summary>
        /// Returns the parent list (dependent list).
        /// </summary>
        public INcList ParentList
        {
            get
            {
                if (FParentList == null)
                {
                    CNcList tmp = (CNcList)((CNcConfigLists)((CNcConfig)GetConfig()).ConfigLists).FindById(FParentListId);
                    if (tmp != null)
                    {
                        FParentList = tmp;
                    }
                }
                return FParentList;
            }
            set
            {
                // Assigning the same list object does not mark the item modified; an item still
                // marked added stays added.
                if (value != FParentList)
                {
                    if (this.ChangeType != NcChangeType.ctAdded)
                    {
                        this.ChangeType = NcChangeType.ctModified;
                    }
                    FParentList = value;

                    // No definition just reset
                    if(FParentList == null)
                    {
                        FParentListId = "";
                        FParentListItemValue = "";
                    }
                }

                // Parent list might have an ID not stored in its object - but more safe to stor id always
                if(FParentList != null)
                {
                    // The id is copied from the list object on every set, even when the object is
                    // unchanged, so FParentListId always matches a non-null FParentList.
                    FParentListId = ((CNcList)FParentList).Id;
                }
            }
        }

        /// <summary>
        /// Returns the matching description value for ParentListItemValue.
        /// </summary>
        public string ParentListItemValueDescription
        {
            get
            {
                if (!String.IsNullOrEmpty(this.ParentListItemValue))
                {
                    // ParentList must resolve whenever a parent value is set; a parent value
                    // without a resolvable list throws NullReferenceException here.
                    INcListItem i = this.ParentList.FindByValue(this.ParentListItemValue);
                    if (i != null)
                    {
                        return i.Description;
                    }
                }
                return "";
            }
        }

        /// <summary>
        /// Returns the selected parent list value.
        /// </summary>
        public string ParentListItemValue 
        { 
            get 
            {
                return FParentListItemValue;
            }
            set
            {
                // Comparison is ordinal and case-sensitive, so changing only the case of the value
                // marks the item modified.
                if (value != FParentListItemValue)
                {
                    if (this.ChangeType != NcChangeType.ctAdded)
                    {
                        this.ChangeType = NcChangeType.ctModified;
                    }
                    FParentListItemValue = value;
                }
            }
        }
    }
}

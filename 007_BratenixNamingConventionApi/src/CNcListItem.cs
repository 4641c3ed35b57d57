using System.Runtime.InteropServices;

namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// A list item
    /// </summary>
    [ComVisible(false)]
    public sealed class CNcListItem : CNcEntityBase, INcListItem
    {
        #region Fields
        /// <summary>
        /// FValue holds the saved value and FModifiedValue the pending edit; they differ only while
        /// an edit has not been saved.
        /// </summary>
        private string FValue;
        private string FModifiedValue;
        private string FDescription;
        private int FPosition = -1;
        #endregion

        #region Constructors & Destructor
        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="AParent">Parent object</param>
        /// <param name="AValue">Value</param>
        /// <param name="ADescription">Description</param>
        public CNcListItem(INcEntityBase AParent, string AValue, string ADescription)
                    : base(AParent)
        {
            FValue = AValue;
            FModifiedValue = AValue;
            FDescription = ADescription;
        }


        /// <summary>
        /// Class destructor
        /// </summary>
        ~CNcListItem()
        { }
        #endregion

        #region INcListItem Members

        /// <summary>
        /// Item value
        /// </summary>
        public string Value
        {
            get
            {
                // The pending edit is shown only for modified or added items; in any other state
                // the saved value is returned.
                if (string.Compare(FValue, FModifiedValue) != 0)
                {
                    if (ChangeType == NcChangeType.ctModified || ChangeType == NcChangeType.ctAdded)
                        return FModifiedValue;
                }
                return FValue;
            }
            set

            {
                // The comparison is ordinal and case sensitive, unlike the lookups in the list,
                // which ignore case.
                if (string.Compare(value, FValue) != 0)
                {
                    if (ChangeType != NcChangeType.ctAdded)
                        ChangeType = NcChangeType.ctModified;

                    FModifiedValue = value;
                }
                else
                {
                    // Setting the value back to the saved one drops the pending value; the change
                    // state stays, as the item may be added or have another unsaved edit.
                    FModifiedValue = FValue;
                }
            }
        }
        /// <summary>
        /// Makes the pending value the saved one; the change state is left as it is.
        /// </summary>
        public void SetToModifiedValue()
        {
            FValue = FModifiedValue;
        }
        /// <summary>
        /// Iitem initial value
        /// </summary>
        public string InitialValue { get { return FValue; } }


        /// <summary>
        /// Item description
        /// </summary>
        public string Description
        {
            get
            {
                return FDescription;
            }
            set
            {
                if (value != FDescription)
                {
                    if (ChangeType != NcChangeType.ctAdded)
                        ChangeType = NcChangeType.ctModified;
                    FDescription = value;
                }
            }
        }

        /// <summary>
        /// Item position
        /// </summary>
        public int Position
        {
            get
            {
                return FPosition;
            }
            set
            {
                // Any change of position marks the item modified, so reordering counts as a change
                // in HasChanges.
                if (value != FPosition)
                {
                    if (ChangeType != NcChangeType.ctAdded)
                        ChangeType = NcChangeType.ctModified;
                    FPosition = value;
                }
            }
        }
        #endregion
    }
}

using System;

namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// A Top class representing the complete list of existing NcList objects
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class CNcConfigLists : CNcEntityBase, INcConfigLists
    {
        private readonly INcLists FLists;

        /// <summary>
        /// Creates an empty CNcConfigLists object.
        /// </summary>
        /// <param name="AParent">A reference to the object owning this object.</param>
        public CNcConfigLists(INcEntityBase AParent) : base(AParent)
        {
            FLists = new CNcLists();
        }

        /// <summary>
        /// Frees memory.
        /// </summary>
        ~CNcConfigLists()
        {
        }

        // Find a new unique default list
        private string GetNewName()
        {
            // The first free name is the bare text, then suffixes start at 2, skipping names of
            // deleted lists too.
            string LNewName = Properties.Resources.NewList;
            string LResult = LNewName;
            int LCount = 1;
            while (FindByName(LResult) != null)
            {
                LCount = LCount + 1;
                LResult = LNewName + " " + LCount.ToString();
            }
            return LResult;
        }

        /// <summary>
        /// A collection of NcList classes.
        /// </summary>
        public INcLists Items
        {
            get
            {
                return FLists;
            }
        }

        /// <summary>
        /// Adds a new list with the given name.
        /// </summary>
        /// <param name="AName">The name of the new list.</param>
        /// <returns></returns>
        public INcList Add(string AName)
        {
            foreach (CNcList LList in FLists)
            if (String.Equals(LList.Name, AName, StringComparison.CurrentCultureIgnoreCase))
            {
                // A name held only by a deleted list may be reused under a new id.
                if (LList.ChangeType != NcChangeType.ctDeleted)
                {
                    throw new ArgumentException(Properties.Resources.ListAlreadyExistsPrompt + AName);
                }
            }

            string LListId = Guid.NewGuid().ToString();
            CNcList LResult = new CNcList(this, LListId, AName);
            LResult.ChangeType = NcChangeType.ctAdded;
            FLists.Add(LResult);
            return LResult;
        }

        /// <summary>
        /// Adds a new list with en auto generated unique name.
        /// </summary>
        /// <returns></returns>
        public INcList Add()
        {
            string AName = GetNewName();
            return Add(AName);
        }

        /// <summary>
        /// Locates the object with the given ID.
        /// </summary>
        /// <param name="AId">Unique Id to an NcList.</param>
        /// <returns></returns>
        public INcList FindById(string AId)
        {
            foreach (CNcList LList in FLists)
            {
                if (String.Equals(LList.Id, AId, StringComparison.CurrentCultureIgnoreCase))
                {
                    return LList;
                }
            }
            return null;
        }

        /// <summary>
        /// Locates the object with the given name.
        /// </summary>
        /// <param name="AName">The name of a NcList.</param>
        /// <returns></returns>
        public INcList FindByName(string AName)
        {
            foreach (CNcList LList in FLists)
            {
                if (String.Equals(LList.Name, AName, StringComparison.CurrentCultureIgnoreCase))
                {
                    return LList;
                }
            }
            return null;
        }

        /// <summary>
        /// Do any of the objects contain changes not yet stored?
        /// </summary>
        /// <returns></returns>
        public bool HasChanges()
        {
            foreach (CNcList LList in FLists)
            {
                if (LList.ChangeType == NcChangeType.ctAdded || LList.ChangeType == NcChangeType.ctDeleted || LList.ChangeType == NcChangeType.ctModified)
                {
                    return true;
                }
                // Changes to list items also count as unsaved changes of the collection.
                foreach (CNcListItem LItem in LList.Items)
                {
                    if (LItem.ChangeType == NcChangeType.ctAdded || LItem.ChangeType == NcChangeType.ctDeleted || LItem.ChangeType == NcChangeType.ctModified)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a boolean value if the objects are Ok to commit or not.
        /// </summary>
        /// <param name="AMessage">A string with a reason for a false return, if state is not Ok.</param>
        /// <returns></returns>
        public bool CanSave(ref string AMessage)
        {
            // Stops at the first list that fails, leaving its reason in AMessage.
            foreach (CNcList LList in FLists)
            {
                if (LList.CanSave(ref AMessage) == false)
                {
                    return false;
                }
            }

            return true; 
        }
    }
}

using System;

namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// A Top class representing the complete list of existing NamePart objects.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class CNcConfigNameParts : CNcEntityBase, INcConfigNameParts
    {
        private readonly INcNameParts FNameParts;

        /// <summary>
        /// Creates an empty CNcNameParts object.
        /// </summary>
        /// <param name="AParent">A reference to the object owning this object.</param>
        public CNcConfigNameParts(INcEntityBase AParent) : base(AParent)
        {
            FNameParts = new CNcNameParts();
        }

        /// <summary>
        /// Framees memory.
        /// </summary>
        ~CNcConfigNameParts()
        {
        }

        // Find a new unique default name for a NamePart.
        private string GetNewName()
        {
            // The first free name is the bare text, then suffixes start at 2: "name", "name 2",
            // "name 3".
            string LNewName = Properties.Resources.NewNamePart;
            string LResult = LNewName;
            int LCount = 1;
            // FindByName also finds deleted parts, so their names are skipped too.
            while (FindByName(LResult) != null)
            {
                LCount = LCount + 1;
                LResult = LNewName + " " + LCount.ToString();
            }
            return LResult;
        }

        /// <summary>
        /// A collection of NamePart objects.
        /// </summary>
        public INcNameParts Items
        {
            get
            {
                return FNameParts;
            }
        }

        /// <summary>
        /// Adds a new NamePart with the name given.
        /// </summary>
        /// <param name="AName">Name of the NamePart.</param>
        /// <returns></returns>
        public INcNamePart Add(string AName)
        {
            foreach (CNcNamePart LNamePart in FNameParts)
            {
                // A name held only by a deleted part may be reused; the new part gets a new id.
                if (String.Equals(LNamePart.Name, AName, StringComparison.CurrentCultureIgnoreCase) && LNamePart.ChangeType != NcChangeType.ctDeleted)
                {
                    throw new ArgumentException(Properties.Resources.NamePartAlreadyExistsPrompt + AName);
                }
            }

            // New ids are GUID strings, so FindById never collides with existing entries.
            string LNamePartId = Guid.NewGuid().ToString();
            CNcNamePart LResult = new CNcNamePart(this, LNamePartId, AName);
            LResult.ChangeType = NcChangeType.ctAdded;
            FNameParts.Add(LResult);
            return LResult;
        }

        /// <summary>
        /// Adds a NamePart with an automatic unique name.
        /// </summary>
        /// <returns></returns>
        public INcNamePart Add()
        {
            string AName = GetNewName();
            return Add(AName);
        }

        /// <summary>
        /// Returns a NamePart object if it exists in this collection.
        /// </summary>
        /// <param name="AId">Unique Id of the requested CNcNamePart object.</param>
        /// <returns></returns>
        public INcNamePart FindById(string AId)
        {
            foreach (CNcNamePart LNamePart in FNameParts)
            {
                if (String.Equals(LNamePart.Id, AId, StringComparison.CurrentCultureIgnoreCase))
                {
                    return LNamePart;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns a NamePart object with the passed in name if it exists in this collection.
        /// </summary>
        /// <param name="AName">The name of the requested CNcNamePart object.</param>
        /// <returns></returns>
        public INcNamePart FindByName(string AName)
        {
            foreach (CNcNamePart LNamePart in FNameParts)
            {
                if (String.Equals(LNamePart.Name, AName, StringComparison.CurrentCultureIgnoreCase))
                {
                    return LNamePart;
                }
            }
            return null;
        }

        /// <summary>
        /// Do any NamePart or its CNcNamePartList elements have changes not yet stored?
        /// </summary>
        /// <returns></returns>
        public bool HasChanges()
        {
            // A part or any of its lists in an added, deleted or modified state counts as an
            // unsaved change.
            foreach (CNcNamePart LNamePart in FNameParts)
            {
                if (LNamePart.ChangeType == NcChangeType.ctAdded || LNamePart.ChangeType == NcChangeType.ctDeleted || LNamePart.ChangeType == NcChangeType.ctModified)
                {
                    return true;
                }
                foreach (CNcNamePartList LNamePartList in LNamePart.Items)
                {
                    if (LNamePartList.ChangeType == NcChangeType.ctAdded || LNamePartList.ChangeType == NcChangeType.ctDeleted || LNamePartList.ChangeType == NcChangeType.ctModified)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Check all NamePart items in this collection if New/Changed/Deleted items are Ok or not.
        /// </summary>
        /// <param name="AMessage">Containing a reason to the false answer that changes are not Ok.</param>
        /// <returns></returns>
        public bool CanSave(ref string AMessage)
        {
            // Stops at the first part that fails, leaving that part's reason in AMessage; with no
            // parts it returns true and leaves AMessage as passed in.
            foreach (CNcNamePart LNamePart in FNameParts)
            {
                if (LNamePart.CanSave(ref AMessage) == false)
                {
                    return false;
                }
            }

            return true;
        }
    }
}

using System;
using System.Collections.ObjectModel;

namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// Represents a collection of NcList objects handled as embedded items in a NcNamePart object.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class CNcNamePartLists : Collection<INcNamePartList>, INcNamePartLists
    {
        /// <summary>
        /// Creates an empty CNcNamePartLists list.
        /// </summary>
        public CNcNamePartLists()
        {
        }

        /// <summary>
        /// Frees memory.
        /// </summary>
        ~CNcNamePartLists()
        {
        }

        /// <summary>
        /// Returns NcList object with the specified id.
        /// </summary>
        /// <param name="AId">Unique identifier for a list.</param>
        /// <returns></returns>
        public INcNamePartList FindById(string AId)
        {
            foreach (CNcNamePartList LNamePartList in Items)
            {
                // Ids match case-insensitively under the current culture, and the first match
                // wins, including one marked deleted.
                if (String.Equals(LNamePartList.ListId, AId , StringComparison.CurrentCultureIgnoreCase) == true)
                {
                    return LNamePartList;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns a NcList owning the passed in cild list.
        /// </summary>
        /// <param name="AList">An existing NcList object.</param>
        /// <returns></returns>
        public INcList FindListHasThisParent(INcList AList)
        {
            // A null list throws instead of returning null.
            if (AList == null)
            {
                throw new ArgumentException(Properties.Resources.ArgumentListEmpty);
            }

            foreach (CNcNamePartList LNamePartList in Items)
            {
                if (LNamePartList.ParentList != null)
                {
                    // Only the parent list is compared; the first name part list whose parent
                    // matches returns its own list.
                    if (AList.IsSame(LNamePartList.ParentList))
                    {
                        return LNamePartList.List;
                    }
                }
            }

            return null;
        }
    }
}

/*
 * Search criterion that matches folder items by name. A search mask with wildcards is matched
 * through CHelperFunctions.Match; any other mask must appear as a case-insensitive substring.
 * Items with a blank name never match, and an empty mask matches every named item because IndexOf
 * finds an empty string at position 0.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(true), Guid("48ACB19A-4A8E-456D-AEB2-00E45450C243")]
    [ProgId("Bratenix.ChaosKernel.Api.CNameSearchCriteria"), ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(INameSearchCriteria))]
    public class CNameSearchCriteria : CSearchCriteria, INameSearchCriteria
    {
        private string mSearchMask = string.Empty;
        private bool mSearchMaskHasWildCards = false;

        public CNameSearchCriteria()
        {
            mSearchMask = string.Empty;
            mSearchMaskHasWildCards = false;
        }

        public string SearchMask
        {
            get
            {
                return mSearchMask;
            }
            set
            {
                mSearchMask = value;
                // The wildcard test is done once per assignment, so Matches does not rescan the
                // mask for each item.
                mSearchMaskHasWildCards = CHelperFunctions.HasWildCards(mSearchMask);
            }
        }

        public override bool Matches(IFolderItem item)
        {
            if (item != null && !string.IsNullOrWhiteSpace(item.Name))
            {
                if(mSearchMaskHasWildCards)
                {
                    string itemName = item.Name;
                    return CHelperFunctions.Match(itemName, mSearchMask);
                }
                else
                    return item.Name.IndexOf(mSearchMask, StringComparison.OrdinalIgnoreCase) != -1;
            }

            return false;
        }
    }
}

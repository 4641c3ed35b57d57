/*
 * Combines criteria with OR: an item matches when any contained criterion matches it.
 */
using System;
using System.Runtime.InteropServices;

namespace Bratenix.ChaosKernel.Api
{
    [ComVisible(true), Guid("a735258c-16cc-453b-a11e-af336ea2ce29")]
    [ProgId("Bratenix.ChaosKernel.Api.COrSearchCriterias"), ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IOrSearchCriterias))]
    public class COrSearchCriterias : CSearchCriterias, IOrSearchCriterias
    {
        public COrSearchCriterias()
        {
        }

        public override bool Matches(IFolderItem item)
        {
            // Stops at the first match, so later criteria are not evaluated; with no criteria,
            // nothing matches.
            foreach (ISearchCriteria crit in mItems)
            {
                if(crit.Matches(item))
                    return true;
            }

            return false; 
        }
    }
}

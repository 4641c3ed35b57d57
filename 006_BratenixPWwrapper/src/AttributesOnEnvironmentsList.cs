/*
 * Keeps a list of per-environment attribute sets and finds one by environment ID with a LINQ scan
 * over that list.
 */
using System.Linq;

namespace Bratenix.PWwrapper
{
    public class AttributesOnEnvironmentsList
    {
        private System.Collections.Generic.List<AttributesOnEnvironment> _attributesOnEnvironmentList = new System.Collections.Generic.List<AttributesOnEnvironment>();

        #region Constructor
        public AttributesOnEnvironmentsList()
        {
        }
        #endregion

        #region Properties

        public System.Collections.Generic.List<AttributesOnEnvironment> AttributesOnEnvironmentList
        {
            get
            {
                return this._attributesOnEnvironmentList;
            }
            set
            {
                this._attributesOnEnvironmentList = value;
            }
        }

        public AttributesOnEnvironment FindByID(int environmentID)
        {
            // Returns the first entry whose EnvironmentID matches, or null when none does; with
            // duplicate IDs the later entries are never reached, and the scan throws if the list
            // property was set to null.
            return this.AttributesOnEnvironmentList.Where(x => x.EnvironmentID == environmentID).FirstOrDefault();
        }

        #endregion
    }
}

/*
 * Holds one environment ID together with the attributes linked to it, both exposed as plain
 * read-write properties with no checks.
 */
namespace Bratenix.PWwrapper
{
    public class AttributesOnEnvironment
    {
        private int _environmentID;
        /// <summary>
        /// Starts as an empty list so Attributes is non-null on a new instance, until the setter
        /// assigns something else.
        /// </summary>
        private System.Collections.Generic.List<Bratenix.PWwrapper.BratenixAttribute> _attributes = new System.Collections.Generic.List<BratenixAttribute>();

        #region Constructor
        public AttributesOnEnvironment()
        {
        }
        #endregion

        #region Properties
        public int EnvironmentID
        {
            get
            {
                return this._environmentID;
            }
            set
            {
                this._environmentID = value;
            }
        }

        public System.Collections.Generic.List<BratenixAttribute> Attributes
        {
            get
            {
                return this._attributes;
            }
            set
            {
                this._attributes = value;
            }
        }
        #endregion
    }
}

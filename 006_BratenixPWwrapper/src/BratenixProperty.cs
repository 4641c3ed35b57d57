/*
 * Holds an environment attribute's name, description and value, with ToString giving the
 * description for display and falling back to the name.
 */
using PWEnvironmentNet;
using PWDMSNet;
using PWMessageNet;
using PWTableNet;
using PWUserNet;

namespace Bratenix.PWwrapper
{
    /// <summary>
    /// Implementation for PW environment attributes
    /// </summary>
    public class BratenixProperty
    {
        #region constructors
        public BratenixProperty(string sName, string sDescription, string sValue)
        {
            this.Name = sName;
            this.Description = sDescription;
            this.Value = sValue;

        }
        #endregion

        #region Properties
        public string Description { get; set; }
        public string Value { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// ProjectWiseName always returns Name and cannot be set separately.
        /// </summary>
        public string ProjectWiseName => Name;
        #endregion

        public override string ToString()
        {
            // Only an exactly empty Description falls back to Name; a null Description is returned
            // as null.
            if (this.Description != string.Empty)
            {
                return this.Description;
            }
            else
            {
                return this.Name;
            }
        }
    }

}

using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// A list of NcBaseNamingConventionNameParts
    /// </summary>
    [ComVisible(false)]
    public sealed class CNcNamingConventionNameParts : Collection<INcNamingConventionNamePart>, INcNamingConventionNameParts
    {
        #region Constructors & Destructor
        /// <summary>
        /// List constructor
        /// </summary>
        public CNcNamingConventionNameParts() : base() { }


        /// <summary>
        /// List destructor
        /// </summary>
        ~CNcNamingConventionNameParts() { }
        #endregion

        #region INcNamingConventionNameParts Members
        /// <summary>
        /// Find name part in list by Id
        /// </summary>
        /// <param name="AId">Id to look for</param>
        /// <returns>Found naming convention name part object if found; otherwise null</returns>
        public INcNamingConventionNamePart FindById(string AId)
        {
            // Searches by NamePartId, the Id of the referenced name part, not by the Id of the
            // placement; matching ignores case.
            foreach (CNcNamingConventionNamePart namingConventionNamePart in Items)
                if (string.Equals(namingConventionNamePart.NamePartId, AId, StringComparison.CurrentCultureIgnoreCase))
                    return namingConventionNamePart;

            return null;
        }
        #endregion
    }
}

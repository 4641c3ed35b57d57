using System.Collections.ObjectModel;

namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// Represents a collection of CNamePart objects
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class CNcNameParts : Collection<INcNamePart>, INcNameParts
    {
        /// <summary>
        /// Creates an empty CNcNameParts list.
        /// </summary>
        public CNcNameParts()
        {
        }

        /// <summary>
        /// Frees memory.
        /// </summary>
        ~CNcNameParts()
        {
        }
    }
}

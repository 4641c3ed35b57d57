using System.Collections.ObjectModel;

namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// A list of NcList objects.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class CNcLists : Collection<INcList>, INcLists
    {
        /// <summary>
        /// Creates an empty CNcLists list.
        /// </summary>
        public CNcLists()
        {
        }

        /// <summary>
        /// Frees memory.
        /// </summary>
        ~CNcLists()
        {
        }
    }
}

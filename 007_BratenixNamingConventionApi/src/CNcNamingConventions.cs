using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;


namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// Object to handle a collection of naming conventions.
    /// </summary>
    [ComVisible(false)]
    public sealed class CNcNamingConventions : Collection<INcNamingConvention>, INcNamingConventions
    {
        /// <summary>
        /// Empty constructor.
        /// </summary>
        public CNcNamingConventions()
        {
            
        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~CNcNamingConventions()
        {

        }
    }
}

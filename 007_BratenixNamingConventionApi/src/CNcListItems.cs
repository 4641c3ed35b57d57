using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// Object describing a collection of list items, which can be belong to a list of value type.
    /// 
    /// </summary>
    [ComVisible(false)]
    public sealed class CNcListItems : System.Collections.ObjectModel.Collection<INcListItem>, INcListItems
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public CNcListItems()
        {

        }

        /// <summary>
        /// Destructor.
        /// </summary>
        ~CNcListItems()
        {

        }

        /// <summary>
        /// Find list item object by its value
        /// </summary>
        /// <param name="AValue">List item value.</param>
        /// <returns>The object if found, else NIL.</returns>
        public INcListItem FindByValue(string AValue)
        {
            foreach (CNcListItem li in this.Items)
            {
                // Values compare case-insensitively under the current culture, so "a1" finds an
                // item stored as "A1"; the first match wins.
                if (String.Equals(li.Value, AValue, StringComparison.CurrentCultureIgnoreCase))
                {
                    return li;
                }
            }

            return null;
        }
    }
}

/*
 * Reports whether text contains value, ignoring case under the current culture unless another
 * comparison is given.
 */
using System;

namespace PWwrapper.FunctionCalls
{
    public static class Extensions
    {
        public static bool CaseInsensitive(this string text, string value, StringComparison stringComparison = StringComparison.CurrentCultureIgnoreCase)
        {
            return text.IndexOf(value, stringComparison) >= 0;
        }
    }
}

/*
 * Small static helpers: CHECK turns a false condition into an ArgumentException, HasWildCards
 * looks for '*' or '?', and Match tests a string against a wildcard pattern by turning the pattern
 * into a case-insensitive regular expression.
 */
using System;
using System.Text.RegularExpressions;

namespace Bratenix.ChaosKernel.Api
{
    public static partial class CHelperFunctions
    {
        public static void CHECK(Boolean resultOk, string message)
        {
            if (!resultOk)
            {
                throw new ArgumentException(message);
            }
        }

        public static bool Match(in string toTest, in string testAgainst)
        {
            // Null, empty or whitespace-only input on either side never matches.
            if (String.IsNullOrWhiteSpace(toTest) || String.IsNullOrWhiteSpace(testAgainst))
            {
                return false;
            }
            // For example testAgainst "a*.txt" becomes "a.*\.txt" between the two mXL pieces, so
            // the dot stays literal and the star spans any run of characters.
            string x = GetAnOrMatchString(testAgainst);

            bool y = Regex.IsMatch(toTest, x, RegexOptions.IgnoreCase);

            return y;
        }

        private static string GetAnOrMatchString(string filter)
        {
            if (!String.IsNullOrWhiteSpace(filter))
            {
                // Escaping first makes every character literal; then "*" becomes ".*" and "?"
                // becomes ".", one character.
                return mXL[748] + Regex.Escape(filter).Replace(@"\*", ".*").Replace(@"\?", ".") + mXL[762];
            }
            return string.Empty;
        }

        public static Boolean HasWildCards(in string str)
        {
            if (!String.IsNullOrWhiteSpace(str))
            {
                // Only '*' and '?' count as wildcards, matching the two characters
                // GetAnOrMatchString translates.
                if (str.IndexOf('*') > -1 || str.IndexOf('?') > -1)
                {
                    return true;
                }
            }
            return false;
        }
    }
}

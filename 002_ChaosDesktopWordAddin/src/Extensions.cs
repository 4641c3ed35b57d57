using System.Linq;

namespace ChaosDesktopWordAddin
{
    /// <summary>
    /// String helpers.
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// Formats (masks) a string according to the mask that is given as parameter.
        /// Masking characters can be defined using the substituteChar parameter.
        /// </summary>
        /// <see cref="http://security.stackexchange.com/questions/24420/how-are-credit-card-numbers-masked-when-being-displayed"/>
        /// <param name="value"><see cref="string"/> to mask</param>
        /// <param name="mask">String used for mask</param>
        public static string Mask(this string value, string mask, char substituteChar = '#')
        {
            int j = 0;
            try
            {
                return new string(mask.Select(i => i == substituteChar ? value[j++] : i)
                                          .ToArray());
            }
            catch (System.IndexOutOfRangeException e)
            {
                throw new System.Exception(LanguageStrings.Masked_string_length_must_match_mask, e);
            }
        }
    }
}

using System.Runtime.InteropServices;

namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// An alpha serial number value object
    /// </summary>
    [ComVisible(false)]
    public class SnAlphaValue : SnValue
    {
        /// <summary>
        /// <SnValue> constructor
        /// </summary>
        /// <param name="AIndex">Position</param>
        /// <param name="ACurrentChar">Current character</param>
        public SnAlphaValue(int AIndex, string ACurrentChar) : base(EnumSnType.eAlpha, AIndex)
        {
            CurrentChar = ACurrentChar;

            char UcFirstChar = 'A';

            // Loop thru Upper case letters
            for (int i = 0; i <= 25; i++)
            {
                char Letter = (char)(UcFirstChar + i);
                ValueList.Add(Letter.ToString());
            }
        }


        /// <summary>
        /// <SnValue> destructor
        /// </summary>
        ~SnAlphaValue()
        { }
    }
}

using System.Runtime.InteropServices;

namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// A numeric serial number value object
    /// </summary>
    [ComVisible(false)]
    public class SnNumericValue : SnValue
    {
        /// <summary>
        /// <SnValue> constructor
        /// </summary>
        /// <param name="AIndex">Position</param>
        /// <param name="ACurrentChar">Current character</param>
        public SnNumericValue(int AIndex, string ACurrentChar) : base(EnumSnType.eNumeric, AIndex)
        {
            CurrentChar = ACurrentChar;

            // The digits 0 to 9 in order; the last entry, 9, is the limit when counting up.
            for (int i = 0; i <= 9; i++)
                ValueList.Add(i.ToString());
        }


        /// <summary>
        /// <SnValue> destructor
        /// </summary>
        ~SnNumericValue()
        { }
    }
}

namespace Bratenix.NamingConvention.Api
{
    /// <summary>
    /// Enum which describes a direction.
    /// </summary>
    public enum EnumDirection
    {
        /// <summary>
        /// Integer values are fixed so COM clients that pass raw numbers keep working.
        /// </summary>
        eUp = 0,
        eDown = 1
    }

    /// <summary>
    /// Enum which describes the kind of characters in a sequence.
    /// </summary>
    public enum EnumSnType
    {
        /// <summary>
        /// Starts at 1, so zero is not a valid sequence type.
        /// </summary>
        eNumeric = 1,
        eAlpha = 2
    }

    /// <summary>
    /// Flags of the kinds of characters a serial number may hold.
    /// </summary>
    [System.Flags]
    public enum EnumValidTypeFlag
    {
        flNumeric = 1,
        flAlpha = 2
    }
}

namespace ChaosDesktopWordAddin
{
    /// <summary>
    /// The text that Extensions.Mask throws with.
    /// </summary>
    internal static class LanguageStrings
    {
        internal const string Masked_string_length_must_match_mask = "The masked string's length must match the mask.";
    }
}

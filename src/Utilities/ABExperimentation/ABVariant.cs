namespace DeepL.Utilities.ABExperimentation
{
    /// <summary>
    /// The variant an experiment runs.
    /// </summary>
    public enum ABVariant
    {
        /// <summary>
        /// The A variant.
        /// </summary>
        A,
        /// <summary>
        /// The B variant.
        /// </summary>
        B,
    }
}

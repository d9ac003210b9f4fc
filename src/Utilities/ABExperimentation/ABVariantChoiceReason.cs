namespace DeepL.Utilities.ABExperimentation
{
    /// <summary>
    /// Why a variant was chosen.
    /// </summary>
    public enum ABVariantChoiceReason
    {
        /// <summary>
        /// The variant comes from the experiment data.
        /// </summary>
        Original,
        /// <summary>
        /// No variant was found, so A is used.
        /// </summary>
        Fallback,
        /// <summary>
        /// The variant is already in use, by a chooser or through web delegation.
        /// </summary>
        InUse,
        /// <summary>
        /// The variant was overridden manually.
        /// </summary>
        Override,
    }
}

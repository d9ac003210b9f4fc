namespace DeepL.Utilities.ABExperimentation
{
    /// <summary>
    /// A chosen variant with the reason for the choice.
    /// </summary>
    public interface IABReasonedVariantChoice
    {
        /// <summary>
        /// The chosen variant.
        /// </summary>
        ABVariant Variant { get; }

        /// <summary>
        /// Why the variant was chosen.
        /// </summary>
        ABVariantChoiceReason Reason { get; }
    }
}

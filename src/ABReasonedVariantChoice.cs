namespace DeepL.Models.ABExperimentation
{
    using Utilities.ABExperimentation;

    /// <inheritdoc cref="IABReasonedVariantChoice"/>
    internal class ABReasonedVariantChoice : IABReasonedVariantChoice
    {
        /// <summary>
        /// Creates an <see cref="ABReasonedVariantChoice"/>.
        /// </summary>
        /// <param name="variant">The chosen variant.</param>
        /// <param name="reason">Why the variant was chosen.</param>
        public ABReasonedVariantChoice(ABVariant variant, ABVariantChoiceReason reason)
        {
            Variant = variant;
            Reason = reason;
        }

        #region IABReasonedVariantChoice
        /// <inheritdoc />
        public ABVariant Variant { get; }
        /// <inheritdoc />
        public ABVariantChoiceReason Reason { get; }
        #endregion IABReasonedVariantChoice
    }
}

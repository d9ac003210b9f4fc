namespace DeepL.Utilities.ABExperimentation
{
    /// <summary>
    /// Chooses the variant of an experiment.
    /// </summary>
    public interface IABFlagSystem
    {
        /// <summary>
        /// Chooses the variant for an experiment.
        /// </summary>
        /// <param name="name">Name of the experiment.</param>
        /// <returns>The chosen variant.</returns>
        ABVariant ChooseVariantFor(string name);

        /// <summary>
        /// Chooses the variant for an experiment, with the reason for the choice.
        /// </summary>
        /// <param name="name">Name of the experiment.</param>
        /// <returns>The chosen variant and its reason.</returns>
        IABReasonedVariantChoice ChooseReasonablyAVariantFor(string name);
    }
}

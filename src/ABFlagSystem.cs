/*
 * Makes the base A/B variant choice by looking up the original variant recorded for an experiment
 * name and falling back to A when none exists. It either returns the bare variant or wraps it,
 * through the injected factory, with the reason it was picked.
 */
namespace DeepL.Models.ABExperimentation
{
    using System;
    using Utilities.ABExperimentation;

    /// <inheritdoc cref="IABFlagSystem"/>
    internal class ABFlagSystem : IABFlagSystem
    {
        private readonly IABManageExperiments manageExperiments;
        private readonly Func<ABVariant, ABVariantChoiceReason, IABReasonedVariantChoice> reasonedVariantChoiceFactory;

        /// <summary>
        /// Creates an <see cref="ABFlagSystem"/>.
        /// </summary>
        /// <param name="manageExperiments">The object capable of managing our experiments.</param>
        /// <param name="reasonedVariantChoiceFactory">The object capable of creating an <see cref="IABReasonedVariantChoice" />.</param>
        public ABFlagSystem(
            IABManageExperiments manageExperiments,
            Func<ABVariant, ABVariantChoiceReason, IABReasonedVariantChoice> reasonedVariantChoiceFactory)
        {
            this.manageExperiments = manageExperiments;
            this.reasonedVariantChoiceFactory = reasonedVariantChoiceFactory;
        }

        /// <inheritdoc />
        public ABVariant ChooseVariantFor(string name)
        {
            // A name with no recorded variant, such as an unknown one, yields A.
            return manageExperiments.TryGetOriginalVariant(name) ?? ABVariant.A;
        }

        /// <inheritdoc />
        public IABReasonedVariantChoice ChooseReasonablyAVariantFor(string name)
        {
            // Uses the same lookup as ChooseVariantFor, so both methods agree: a found variant is
            // tagged Original, and a missing one becomes A tagged Fallback.
            if (manageExperiments.TryGetOriginalVariant(name) is { } variant)
            {
                return reasonedVariantChoiceFactory(variant, ABVariantChoiceReason.Original);
            }

            return reasonedVariantChoiceFactory(ABVariant.A, ABVariantChoiceReason.Fallback);
        }
    }
}

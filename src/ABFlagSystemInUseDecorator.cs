using System;

namespace DeepL.Models.ABExperimentation
{
    using Utilities.ABExperimentation;

    /// <inheritdoc cref="IABFlagSystem" />
    internal class ABFlagSystemInUseDecorator : IABFlagSystem
    {
        private readonly Func<ABVariant, ABVariantChoiceReason, IABReasonedVariantChoice> reasonedVariantChoiceFactory;

        private readonly IABFlagSystem flagSystem;
        private readonly IABManageChoosers manageChoosers;
        private readonly IABWebDelegation webDelegation;

        /// <summary>
        /// Creates an <see cref="ABFlagSystemInUseDecorator"/>.
        /// </summary>
        /// <param name="flagSystem">The original <see cref="IABFlagSystem"/> to decorate.</param>
        /// <param name="manageChoosers">The <see cref="IABManageChoosers"/> used to deduce which variant is already in use.</param>
        /// <param name="webDelegation">The <see cref="IABWebDelegation"/> used to deduce which variant is already in use.</param>
        /// <param name="reasonedVariantChoiceFactory">The object capable of creating an <see cref="IABReasonedVariantChoice" />.</param>
        public ABFlagSystemInUseDecorator(
            IABFlagSystem flagSystem,
            IABManageChoosers manageChoosers,
            IABWebDelegation webDelegation,
            Func<ABVariant, ABVariantChoiceReason, IABReasonedVariantChoice> reasonedVariantChoiceFactory)
        {
            this.flagSystem = flagSystem;
            this.manageChoosers = manageChoosers;
            this.webDelegation = webDelegation;
            this.reasonedVariantChoiceFactory = reasonedVariantChoiceFactory;
        }

        /// <inheritdoc />
        public ABVariant ChooseVariantFor(string name)
        {
            // A variant already chosen by a live chooser wins, which keeps choices stable once an
            // implementation exists. Without this, a later lookup could return a different variant
            // than the one running.
            if (manageChoosers.CurrentChoices.TryGetValue(name, out var variant))
            {
                return variant;
            }

            // Variants already sent through web delegation also count as in use and are checked
            // second, after live choosers.
            if (webDelegation.SendVariants.TryGetValue(name, out var webDelegationVariant))
            {
                return webDelegationVariant;
            }

            return flagSystem.ChooseVariantFor(name);
        }

        /// <inheritdoc />
        public IABReasonedVariantChoice ChooseReasonablyAVariantFor(string name)
        {
            // Both in-use sources report the reason InUse, so a reader of the reason cannot tell a
            // chooser variant from a web-delegated one.
            if (manageChoosers.CurrentChoices.TryGetValue(name, out var variant))
            {
                return reasonedVariantChoiceFactory(variant, ABVariantChoiceReason.InUse);
            }

            if (webDelegation.SendVariants.TryGetValue(name, out var webDelegationVariant))
            {
                return reasonedVariantChoiceFactory(webDelegationVariant, ABVariantChoiceReason.InUse);
            }

            return flagSystem.ChooseReasonablyAVariantFor(name);
        }
    }
}

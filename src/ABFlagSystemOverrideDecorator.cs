/*
 * Layers manual overrides over another IABFlagSystem: a variant stored in the override container
 * for a name wins, and only names without an override are passed on to the wrapped system.
 */
using System;

namespace DeepL.Models.ABExperimentation
{
    using Utilities.ABExperimentation;

    /// <inheritdoc cref="IABFlagSystem" />
    internal class ABFlagSystemOverrideDecorator : IABFlagSystem
    {
        /// <summary>
        /// Consulted only for names without an override; its variants and reasons pass through
        /// untouched.
        /// </summary>
        private readonly IABFlagSystem flagSystem;
        private readonly IABFlagSystemOverrideContainer flagSystemOverrideContainer;
        private readonly Func<ABVariant, ABVariantChoiceReason, IABReasonedVariantChoice> reasonedVariantChoiceFactory;

        /// <summary>
        /// Creates an <see cref="ABFlagSystemOverrideDecorator"/>.
        /// </summary>
        /// <param name="flagSystem">The original <see cref="IABFlagSystem"/> to decorate.</param>
        /// <param name="flagSystemOverrideContainer">The <see cref="IABFlagSystemOverrideContainer"/> prepared with overrides.</param>
        /// <param name="reasonedVariantChoiceFactory">The object capable of creating an <see cref="IABReasonedVariantChoice" />.</param>
        public ABFlagSystemOverrideDecorator(
            IABFlagSystem flagSystem,
            IABFlagSystemOverrideContainer flagSystemOverrideContainer,
            Func<ABVariant, ABVariantChoiceReason, IABReasonedVariantChoice> reasonedVariantChoiceFactory)
        {
            this.flagSystem = flagSystem;
            this.flagSystemOverrideContainer = flagSystemOverrideContainer;
            this.reasonedVariantChoiceFactory = reasonedVariantChoiceFactory;
        }

        /// <inheritdoc />
        public ABVariant ChooseVariantFor(string name)
        {
            // For example, with x overridden to B, x yields B whatever the wrapped system would
            // pick, while a name with no override gets the wrapped system's answer unchanged.
            if (flagSystemOverrideContainer.TryChooseVariantFor(name) is { } overrideVariant)
            {
                return overrideVariant;
            }

            return flagSystem.ChooseVariantFor(name);
        }

        /// <inheritdoc />
        public IABReasonedVariantChoice ChooseReasonablyAVariantFor(string name)
        {
            // Reads the container again instead of calling ChooseVariantFor, so the reason can be
            // attached where the match is found.
            if (flagSystemOverrideContainer.TryChooseVariantFor(name) is { } overrideVariant)
            {
                // Overridden variants carry the Override reason; otherwise the wrapped system
                // supplies both variant and reason.
                return reasonedVariantChoiceFactory(overrideVariant, ABVariantChoiceReason.Override);
            }

            return flagSystem.ChooseReasonablyAVariantFor(name);
        }
    }
}

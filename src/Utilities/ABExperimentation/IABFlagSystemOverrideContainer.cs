using System;
using System.Collections.Generic;
using System.Reactive;

namespace DeepL.Utilities.ABExperimentation
{
    /// <summary>
    /// Keeps the manual overrides of variants.
    /// </summary>
    public interface IABFlagSystemOverrideContainer
    {
        /// <summary>
        /// Fires on each change of the overrides.
        /// </summary>
        IObservable<Unit> ObserveChangeTrigger { get; }

        /// <summary>
        /// Names of the overridden experiments.
        /// </summary>
        IReadOnlyList<string> OverriddenNames { get; }

        /// <summary>
        /// Gets the overridden variant for an experiment.
        /// </summary>
        /// <param name="name">Name of the experiment.</param>
        /// <returns>The overridden variant, or null if there is no override.</returns>
        ABVariant? TryChooseVariantFor(string name);

        /// <summary>
        /// Overrides the variant for an experiment.
        /// </summary>
        /// <param name="name">Name of the experiment.</param>
        /// <param name="variant">The variant to use.</param>
        void Override(string name, ABVariant variant);

        /// <summary>
        /// Removes the override for an experiment.
        /// </summary>
        /// <param name="name">Name of the experiment.</param>
        void Reset(string name);
    }
}

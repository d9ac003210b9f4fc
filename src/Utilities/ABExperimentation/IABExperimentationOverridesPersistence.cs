using System.Collections.Immutable;

namespace DeepL.Utilities.ABExperimentation
{
    /// <summary>
    /// Keeps the manual overrides between runs.
    /// </summary>
    public interface IABExperimentationOverridesPersistence
    {
        /// <summary>
        /// Loads the saved overrides.
        /// </summary>
        /// <returns>The overridden variants, by name.</returns>
        IImmutableDictionary<string, ABVariant> Load();

        /// <summary>
        /// Saves the overrides.
        /// </summary>
        /// <param name="overrides">The overridden variants, by name.</param>
        void Save(IImmutableDictionary<string, ABVariant> overrides);
    }
}

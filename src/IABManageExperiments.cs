using System.Collections.Generic;

namespace DeepL.Models.ABExperimentation
{
    using Utilities.ABExperimentation;

    /// <summary>
    /// Manages the experiments as they were assigned.
    /// </summary>
    public interface IABManageExperiments
    {
        /// <summary>
        /// All experiments.
        /// </summary>
        IReadOnlyList<IABExperiment> AllExperiments { get; }

        /// <summary>
        /// Gets the variant an experiment was assigned.
        /// </summary>
        /// <param name="name">Name of the experiment.</param>
        /// <returns>The original variant, or null if the experiment is unknown.</returns>
        ABVariant? TryGetOriginalVariant(string name);
    }
}

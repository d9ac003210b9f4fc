using System.Collections.Generic;
using System.Linq;
using DeepL.Models.ABExperimentation;
using DeepL.Utilities.ABExperimentation;

namespace ABExperimentation.Example
{
    /// <summary>
    /// The experiments as the application received them.
    /// </summary>
    /// <param name="AllExperiments">The experiments.</param>
    internal record ExampleExperiments(IReadOnlyList<IABExperiment> AllExperiments) : IABManageExperiments
    {
        /// <inheritdoc />
        public ABVariant? TryGetOriginalVariant(string name) => AllExperiments.FirstOrDefault(e => e.Name == name)?.Variant;
    }
}

/*
 * Builds IABExperiment values by passing all five arguments unchanged to the ABExperiment
 * constructor, with no checks or defaults.
 */
namespace DeepL.Models.ABExperimentation
{
    using Utilities.ABExperimentation;

    /// <inheritdoc cref="IABExperimentFactory" />
    internal class ABExperimentFactory : IABExperimentFactory
    {
        /// <inheritdoc />
        public IABExperiment Create(int id, string name, ABVariant variant, int breakout, ABExperimentType type)
        {
            return new ABExperiment(id, name, variant, breakout, type);
        }
    }
}

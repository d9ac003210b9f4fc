namespace DeepL.Utilities.ABExperimentation
{
    /// <summary>
    /// Creates <see cref="IABExperiment"/>s.
    /// </summary>
    public interface IABExperimentFactory
    {
        /// <summary>
        /// Creates an <see cref="IABExperiment"/>.
        /// </summary>
        /// <param name="id">ID of the experiment.</param>
        /// <param name="name">Name of the experiment.</param>
        /// <param name="variant">The variant the experiment is in.</param>
        /// <param name="breakout">The breakout of the experiment.</param>
        /// <param name="type">The type of the experiment.</param>
        /// <returns>The experiment.</returns>
        IABExperiment Create(int id, string name, ABVariant variant, int breakout, ABExperimentType type);
    }
}

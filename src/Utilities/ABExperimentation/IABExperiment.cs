namespace DeepL.Utilities.ABExperimentation
{
    /// <summary>
    /// An experiment and the variant it is in.
    /// </summary>
    public interface IABExperiment
    {
        /// <summary>
        /// ID of the experiment.
        /// </summary>
        int Id { get; }

        /// <summary>
        /// Name of the experiment.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The variant the experiment is in.
        /// </summary>
        ABVariant Variant { get; }

        /// <summary>
        /// The breakout of the experiment.
        /// </summary>
        int Breakout { get; }

        /// <summary>
        /// The type of the experiment.
        /// </summary>
        ABExperimentType Type { get; }
    }
}

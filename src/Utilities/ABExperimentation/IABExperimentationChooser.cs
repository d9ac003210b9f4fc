namespace DeepL.Utilities.ABExperimentation
{
    /// <summary>
    /// Creates the A or the B implementation of an experiment.
    /// </summary>
    public interface IABExperimentationChooser
    {
        /// <summary>
        /// Name of the experiment.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The chosen variant, or null while nothing has been created.
        /// </summary>
        ABVariant? ChosenVariant { get; }

        /// <summary>
        /// Creates the implementation of the chosen variant.
        /// </summary>
        /// <returns>The created implementation.</returns>
        object Create();
    }
}

namespace DeepL.Utilities.ABExperimentation
{
    /// <summary>
    /// The type of an experiment.
    /// </summary>
    public enum ABExperimentType
    {
    }
}

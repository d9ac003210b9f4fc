using System.ComponentModel;

namespace DeepL.Models.ABExperimentation
{
    using Utilities.ABExperimentation;

    /// <inheritdoc cref="IABExperiment"/>
    internal class ABExperiment : IABExperiment
    {
        /// <summary>
        /// Creates an <see cref="ABExperiment"/>.
        /// </summary>
        /// <param name="id">ID of the experiment.</param>
        /// <param name="name">Name of the experiment.</param>
        /// <param name="variant">The variant the experiment is in.</param>
        /// <param name="breakout">The breakout of the experiment.</param>
        /// <param name="type">The type of the experiment.</param>
        public ABExperiment(int id, [Localizable(false)]string name, ABVariant variant, int breakout, ABExperimentType type)
        {
            // Values are stored as given with no validation, so a null name or out-of-range
            // variant passes through unchanged. The instance is immutable after construction,
            // which lets it be shared between the experiment list and tag reporting.
            Id = id;
            Name = name;
            Variant = variant;
            Breakout = breakout;
            Type = type;
        }

        #region IABExperiment
        /// <inheritdoc />
        public int Id { get; }
        /// <inheritdoc />
        [Localizable(false)]
        public string Name { get; }
        /// <inheritdoc />
        public ABVariant Variant { get; }
        /// <inheritdoc />
        public int Breakout { get; }
        /// <inheritdoc />
        public ABExperimentType Type { get; }
        #endregion IABExperiment
    }
}

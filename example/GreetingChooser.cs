using DeepL.Models.ABExperimentation;
using DeepL.Utilities.ABExperimentation;
using DeepL.Utilities.Logging;

namespace ABExperimentation.Example
{
    /// <summary>
    /// Chooses the greeting: a formal one for A, a casual one for B.
    /// </summary>
    internal class GreetingChooser : ABExperimentationChooserBase<string>
    {
        /// <summary>
        /// Creates a <see cref="GreetingChooser"/>.
        /// </summary>
        /// <param name="flagSystem">The flag system that chooses the variant.</param>
        /// <param name="logger">The logger.</param>
        public GreetingChooser(IABFlagSystem flagSystem, ILogger logger) : base(flagSystem, logger)
        {
        }

        /// <inheritdoc />
        public override string Name => "greeting";

        /// <inheritdoc />
        protected override string CreateA() => "Good day.";

        /// <inheritdoc />
        protected override string CreateB() => "Hi there!";
    }
}

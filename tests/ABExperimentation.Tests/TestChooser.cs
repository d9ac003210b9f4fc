using DeepL.Models.ABExperimentation;
using DeepL.Utilities.ABExperimentation;
using DeepL.Utilities.Logging;

namespace ABExperimentation.Tests
{
    /// <summary>
    /// A chooser whose A and B are the strings "A" and "B".
    /// </summary>
    internal class TestChooser : ABExperimentationChooserBase<string>
    {
        public TestChooser(string name, IABFlagSystem flagSystem, ILogger logger) : base(flagSystem, logger) => Name = name;

        public override string Name { get; }

        protected override string CreateA() => "A";

        protected override string CreateB() => "B";
    }
}

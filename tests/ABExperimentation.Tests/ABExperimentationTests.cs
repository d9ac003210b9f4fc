/*
 * Each test builds a container through TestApplication, adds experiments with the library's own
 * factory after the build, and then checks the library's behaviour. The tests cover the order in
 * which a variant is chosen, how overrides are saved and announced, what choosers create and keep,
 * what the chooser manager lists, and the error-report tags. Because the scheduler runs
 * immediately, every effect can be asserted right after the call that causes it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Autofac;
using DeepL.Models.ABExperimentation;
using DeepL.Utilities.ABExperimentation;
using DeepL.Utilities.Logging.Sentry;
using Xunit;

namespace ABExperimentation.Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets a fresh application.
    /// </summary>
    public class ABExperimentationTests
    {
        private readonly TestApplication application = new();

        /// <summary>
        /// Single throws if no chooser, or more than one, has the name.
        /// </summary>
        private static IABExperimentationChooser Chooser(IContainer container, string name) =>
            container.Resolve<IEnumerable<IABExperimentationChooser>>().Single(c => c.Name == name);

        /// <summary>
        /// The id is the current count, giving 0, 1, 2 and so on. Experiments are added after
        /// Build, which works because the container reads the same live list.
        /// </summary>
        private void AddExperiment(IContainer container, string name, ABVariant variant, int breakout = 1) =>
            application.Experiments.Add(container.Resolve<IABExperimentFactory>().Create(application.Experiments.Count, name, variant, breakout, default));

        [Fact]
        public void VariantInUseBeatsWebDelegationBeatsOverrideBeatsOriginalElseFallback()
        {
            // Only "chosen" gets a chooser, and it has no experiment.
            using var container = application.Build("chosen");
            var overrides = container.Resolve<IABFlagSystemOverrideContainer>();
            var flagSystem = container.Resolve<IABFlagSystem>();
            AddExperiment(container, "original", ABVariant.B);
            AddExperiment(container, "overridden", ABVariant.A);
            AddExperiment(container, "sent", ABVariant.A);
            // Creating first fixes "chosen" at its fallback A before it is sent as B or overridden
            // to B. The expected result is therefore A with the reason InUse.
            Chooser(container, "chosen").Create();
            // "sent" is sent as B but overridden to A below, and the test expects the sent B to
            // win.
            application.SendVariants = ImmutableDictionary<string, ABVariant>.Empty.Add("chosen", ABVariant.B).Add("sent", ABVariant.B);
            overrides.Override("chosen", ABVariant.B);
            overrides.Override("sent", ABVariant.A);
            // "overridden" holds A in its experiment, so the override to B must win with the
            // reason Override.
            overrides.Override("overridden", ABVariant.B);

            var expected = new Dictionary<string, (ABVariant, ABVariantChoiceReason)>
            {
                ["chosen"] = (ABVariant.A, ABVariantChoiceReason.InUse),
                ["sent"] = (ABVariant.B, ABVariantChoiceReason.InUse),
                ["overridden"] = (ABVariant.B, ABVariantChoiceReason.Override),
                ["original"] = (ABVariant.B, ABVariantChoiceReason.Original),
                ["unknown"] = (ABVariant.A, ABVariantChoiceReason.Fallback),
            };
            // Both methods are checked, so the plain choice has to match the reasoned one.
            foreach (var (name, (variant, reason)) in expected)
            {
                var choice = flagSystem.ChooseReasonablyAVariantFor(name);
                // The name sits in both tuples so that a failure message says which experiment
                // failed.
                Assert.Equal((name, variant, reason), (name, choice.Variant, choice.Reason));
                Assert.Equal((name, variant), (name, flagSystem.ChooseVariantFor(name)));
            }
        }

        [Fact]
        public void OverridesChangeTheChoiceAndAreSavedAndAnnouncedOnce()
        {
            // The loaded overrides are set before Build, because they are read when the override
            // container is created.
            application.Loaded = ImmutableDictionary<string, ABVariant>.Empty.Add("loaded", ABVariant.B);
            using var container = application.Build();
            var overrides = container.Resolve<IABFlagSystemOverrideContainer>();
            var flagSystem = container.Resolve<IABFlagSystem>();
            var announced = 0;
            using var subscription = overrides.ObserveChangeTrigger.Subscribe(_ => announced++);

            // The loaded override is already active and was saved once at start-up. No notice has
            // reached the subscription made after resolving.
            Assert.Equal(ABVariantChoiceReason.Override, flagSystem.ChooseReasonablyAVariantFor("loaded").Reason);
            Assert.Equal(new[] { application.Loaded }, application.Saved);
            Assert.Equal(0, announced);

            overrides.Override("x", ABVariant.B);
            Assert.Equal(ABVariant.B, flagSystem.ChooseVariantFor("x"));
            Assert.Equal(new[] { "loaded", "x" }, overrides.OverriddenNames.OrderBy(n => n));
            Assert.Equal(ABVariant.B, application.Saved.Last()["x"]);
            // One save for the start-up set plus one for x makes two; the override of x gives one
            // notice.
            Assert.Equal((2, 1), (application.Saved.Count, announced));

            overrides.Reset("x");
            // Nothing named x is among the experiments, so removing its override leaves only the
            // fallback.
            Assert.Equal(ABVariantChoiceReason.Fallback, flagSystem.ChooseReasonablyAVariantFor("x").Reason);
            Assert.Equal(new[] { "loaded" }, overrides.OverriddenNames);
            Assert.False(application.Saved.Last().ContainsKey("x"));
            Assert.Equal((3, 2), (application.Saved.Count, announced));
        }

        [Fact]
        public void ChooserCreatesItsVariantAndKeepsItsFirstChoice()
        {
            // Only "b" gets an experiment, which holds B. "a" and "odd" have none.
            using var container = application.Build("b", "a", "odd");
            AddExperiment(container, "b", ABVariant.B);
            var overrides = container.Resolve<IABFlagSystemOverrideContainer>();

            // Each chooser creates the string of its variant; "a" falls back to A.
            Assert.Equal("B", Chooser(container, "b").Create());
            Assert.Equal("A", Chooser(container, "a").Create());
            overrides.Override("b", ABVariant.A);
            // The later override leaves the created "B" unchanged, because the chooser keeps its
            // first choice.
            Assert.Equal("B", Chooser(container, "b").Create());
            Assert.Empty(application.Errors);

            // The value 2 is neither A nor B. The test expects "A" to be created and exactly one
            // error to be logged.
            overrides.Override("odd", (ABVariant)2);
            Assert.Equal("A", Chooser(container, "odd").Create());
            Assert.Single(application.Errors);
        }

        [Fact]
        public void ManagerListsChoosersAndTheChoicesOfThoseThatCreated()
        {
            using var container = application.Build("x", "y");
            AddExperiment(container, "x", ABVariant.B);
            var manager = container.Resolve<IABManageChoosers>();

            // Names are listed in the order the choosers were registered.
            Assert.Equal(new[] { "x", "y" }, manager.ImplementedNames);
            // Neither chooser has created yet, so there are no choices.
            Assert.Empty(manager.CurrentChoices);
            Chooser(container, "x").Create();
            Assert.Equal(ImmutableDictionary<string, ABVariant>.Empty.Add("x", ABVariant.B), manager.CurrentChoices);
        }

        [Fact]
        public void TagsNameEachExperimentsVariantAndBreakout()
        {
            using var container = application.Build();
            AddExperiment(container, "foo", ABVariant.B, 3);
            AddExperiment(container, "bar", ABVariant.A, 7);

            var tags = container.Resolve<ISentryEventTagProvider>().GetTagsForSentryEvent();

            // The dictionaries are compared by content, so the order of the tags does not matter.
            Assert.Equal(new Dictionary<string, string?> { ["xp-foo"] = "variant:B, breakout:3", ["xp-bar"] = "variant:A, breakout:7" }, tags);
        }
    }
}

/*
 * Plays the application's part for the tests: one object serves as its experiments, web
 * delegation, override store, logger and scheduler, and Build registers it with the module and
 * named test choosers. The lists and settable properties stay live after Build, so tests change
 * inputs and inspect saves and errors on the same object.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using Autofac;
using DeepL.Models.ABExperimentation;
using DeepL.Utilities.ABExperimentation;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Scheduling;

namespace ABExperimentation.Tests
{
    /// <summary>
    /// The application's part for the tests: its experiments, web delegation, saved overrides,
    /// logger and an immediate scheduler, and a container built with the module as it would build it.
    /// </summary>
    internal class TestApplication : IABManageExperiments, IABWebDelegation, IABExperimentationOverridesPersistence, ILogger, IHaveBackgroundScheduler
    {
        /// <summary>
        /// The list is shared with the container, so experiments added after Build become visible.
        /// </summary>
        public List<IABExperiment> Experiments { get; } = new();
        public IImmutableDictionary<string, ABVariant> SendVariants { get; set; } = ImmutableDictionary<string, ABVariant>.Empty;
        public IImmutableDictionary<string, ABVariant> Loaded { get; set; } = ImmutableDictionary<string, ABVariant>.Empty;
        /// <summary>
        /// Records every Save call in order, so tests can count saves and read the latest one.
        /// </summary>
        public List<IImmutableDictionary<string, ABVariant>> Saved { get; } = new();
        /// <summary>
        /// Only the template is kept, which is enough to count errors.
        /// </summary>
        public List<string> Errors { get; } = new();

        public IReadOnlyList<IABExperiment> AllExperiments => Experiments;
        /// <summary>
        /// Scheduled work runs at once on the calling thread. Saves and notices therefore finish
        /// before a call returns, with no waiting like the example's.
        /// </summary>
        public IScheduler BackgroundScheduler => ImmediateScheduler.Instance;

        public ABVariant? TryGetOriginalVariant(string name) => Experiments.FirstOrDefault(e => e.Name == name)?.Variant;
        public IImmutableDictionary<string, ABVariant> Load() => Loaded;
        public void Save(IImmutableDictionary<string, ABVariant> overrides) => Saved.Add(overrides);
        public void Error(string messageTemplate, params object?[] propertyValues) => Errors.Add(messageTemplate);

        public IContainer Build(params string[] chooserNames)
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule<ABExperimentationModule>();
            // The one instance is registered as all five services.
            builder.RegisterInstance(this).As<IABManageExperiments>().As<IABWebDelegation>()
                .As<IABExperimentationOverridesPersistence>().As<ILogger>().As<IHaveBackgroundScheduler>();
            // The module's services need a CompositeDisposable from the application.
            builder.RegisterInstance(new CompositeDisposable());
            foreach (var name in chooserNames)
            {
                // The name parameter fills the chooser's constructor argument. SingleInstance
                // makes repeated lookups return the same chooser, which is how tests check that
                // the first choice is kept.
                builder.RegisterType<TestChooser>().WithParameter("name", name).As<IABExperimentationChooser>().SingleInstance();
            }

            return builder.Build();
        }
    }
}

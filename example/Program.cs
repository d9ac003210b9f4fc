// The example plays the application's part: it hands the library its experiments, web delegation,
// saved overrides, logger, background scheduler and one chooser, then uses the library's public interfaces.
using System;
using System.Collections.Immutable;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using ABExperimentation.Example;
using Autofac;
using DeepL.Models.ABExperimentation;
using DeepL.Utilities.ABExperimentation;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Logging.Sentry;
using DeepL.Utilities.Scheduling;

// Collects the background scheduler and the change subscription. The using disposes of them when
// the program ends, after the container, because using declarations are disposed in reverse order.
using var disposables = new CompositeDisposable();
// One background thread runs each save before the change notice that follows it.
var background = new EventLoopScheduler().DisposeLaterBy(disposables);

var builder = new ContainerBuilder();
builder.RegisterModule<ABExperimentationModule>();
// The lambda resolves the library's factory when IABManageExperiments is first resolved, and
// SingleInstance builds the list only once. Greeting holds B with breakout 2, checkout holds A
// with 1, and sync holds A with 3.
builder.Register(c =>
{
    var factory = c.Resolve<IABExperimentFactory>();
    return new ExampleExperiments(new[]
    {
        factory.Create(1, "greeting", ABVariant.B, 2, default),
        factory.Create(2, "checkout", ABVariant.A, 1, default),
        factory.Create(3, "sync", ABVariant.A, 3, default),
    });
}).As<IABManageExperiments>().SingleInstance();
// Sync was sent as B while its experiment holds A, so the printout shows which of the two the flag
// system reports.
builder.RegisterInstance(new ExampleWebDelegation(ImmutableDictionary<string, ABVariant>.Empty.Add("sync", ABVariant.B))).As<IABWebDelegation>();
builder.RegisterType<InMemoryOverridesPersistence>().As<IABExperimentationOverridesPersistence>().SingleInstance();
// A new console logger is created for each resolve, since it keeps no state.
builder.RegisterType<ConsoleLogger>().As<ILogger>();
builder.RegisterInstance(new ExampleBackgroundScheduler(background)).As<IHaveBackgroundScheduler>();
// ExternallyOwned keeps the container from disposing of the collection; the program's own using
// disposes of it instead.
builder.RegisterInstance(disposables).ExternallyOwned();
// As a single instance, the chooser resolved below is the same object each time, so its first
// choice is kept.
builder.RegisterType<GreetingChooser>().As<IABExperimentationChooser>().SingleInstance();
using var container = builder.Build();

Console.WriteLine("Start:");
var flagSystem = container.Resolve<IABFlagSystem>();
var overrides = container.Resolve<IABFlagSystemOverrideContainer>();
// The semaphore starts at zero and each change notice releases it once, so each Wait blocks until
// the notice for the latest change arrives.
using var changed = new SemaphoreSlim(0);
// The subscription goes into the disposables so it ends with them.
overrides.ObserveChangeTrigger.Subscribe(_ => changed.Release()).DisposeLaterBy(disposables);

void PrintVariants()
{
    Console.WriteLine("Variants:");
    // No experiment is named "unknown", so it shows the fallback choice.
    foreach (var name in new[] { "greeting", "checkout", "sync", "unknown" })
    {
        var choice = flagSystem.ChooseReasonablyAVariantFor(name);
        Console.WriteLine($"  {name}: {choice.Variant} ({choice.Reason})");
    }
}

// The loaded overrides are saved once on the background thread; let that finish first.
Observable.Start(() => { }, background).Wait();
PrintVariants();

Console.WriteLine("Override checkout to B:");
// The change is saved and announced on the background thread. Waiting for the notice keeps the
// next printout from racing it.
overrides.Override("checkout", ABVariant.B);
changed.Wait();
PrintVariants();

Console.WriteLine("Reset checkout:");
// The reset also produces one notice, which must be consumed before moving on.
overrides.Reset("checkout");
changed.Wait();

// The chooser is created after the reset, so it sees no override for greeting, and greeting's
// experiment holds B.
var chooser = container.Resolve<IABExperimentationChooser>();
Console.WriteLine($"Chooser {chooser.Name} created: {chooser.Create()}");

Console.WriteLine("Current choices:");
// Only choosers that have created their implementation appear here, so greeting shows up because
// of the Create call above.
foreach (var (name, variant) in container.Resolve<IABManageChoosers>().CurrentChoices)
{
    Console.WriteLine($"  {name}: {variant}");
}

Console.WriteLine("Error-report tags:");
// Each experiment becomes a tag named "xp-" plus its name, with its variant and breakout as the
// value.
foreach (var (tag, value) in container.Resolve<ISentryEventTagProvider>().GetTagsForSentryEvent())
{
    Console.WriteLine($"  {tag}: {value}");
}

using System.Reactive.Concurrency;
using DeepL.Utilities.Scheduling;

namespace ABExperimentation.Example
{
    /// <summary>
    /// The application's background scheduler.
    /// </summary>
    /// <param name="BackgroundScheduler">The scheduler.</param>
    internal record ExampleBackgroundScheduler(IScheduler BackgroundScheduler) : IHaveBackgroundScheduler;
}

using System.Reactive.Concurrency;

namespace DeepL.Utilities.Scheduling
{
    /// <summary>
    /// Has a scheduler for work off the calling thread.
    /// </summary>
    public interface IHaveBackgroundScheduler
    {
        /// <summary>
        /// The scheduler for background work.
        /// </summary>
        IScheduler BackgroundScheduler { get; }
    }
}

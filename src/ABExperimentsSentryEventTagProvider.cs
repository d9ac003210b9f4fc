/*
 * Turns every known experiment into a Sentry event tag, reading the experiment list through a Lazy
 * so it is only resolved when an event first asks for tags.
 */
namespace DeepL.Models.ABExperimentation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Utilities.Logging.Sentry;

    /// <inheritdoc cref="ISentryEventTagProvider" />
    internal class ABExperimentsSentryEventTagProvider : ISentryEventTagProvider
    {
        private readonly Lazy<IABManageExperiments> manageExperiments;

        /// <summary>
        /// Creates an <see cref="ABExperimentsSentryEventTagProvider"/>.
        /// </summary>
        /// <param name="manageExperiments">A function that returns the <see cref="IABManageExperiments"/>.</param>
        public ABExperimentsSentryEventTagProvider(Lazy<IABManageExperiments> manageExperiments)
        {
            this.manageExperiments = manageExperiments;
        }

        /// <inheritdoc />
        public IDictionary<string, string?> GetTagsForSentryEvent()
        {
            // Experiment names must be unique, since ToDictionary throws on a repeated key; an
            // experiment named x in variant B with breakout 50 yields the tag xp-x = variant:B,
            // breakout:50.
            return manageExperiments.Value.AllExperiments.ToDictionary(
                experiment => $"xp-{experiment.Name}",
                experiment => (string?)$"variant:{experiment.Variant}, breakout:{experiment.Breakout}");
        }
    }
}

/*
 * Keeps the latest saved overrides in a field and returns them from Load, printing each save as a
 * key-sorted list.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using DeepL.Utilities.ABExperimentation;

namespace ABExperimentation.Example
{
    /// <summary>
    /// Keeps the overrides in memory and prints each save.
    /// </summary>
    internal class InMemoryOverridesPersistence : IABExperimentationOverridesPersistence
    {
        /// <summary>
        /// Starts empty, so a Load before any Save yields no overrides.
        /// </summary>
        private IImmutableDictionary<string, ABVariant> overrides = ImmutableDictionary<string, ABVariant>.Empty;

        /// <inheritdoc />
        public IImmutableDictionary<string, ABVariant> Load() => overrides;

        /// <inheritdoc />
        public void Save(IImmutableDictionary<string, ABVariant> overrides)
        {
            // The whole set is replaced on each save; it is not merged with the previous one.
            this.overrides = overrides;
            // Sorting by key keeps the printout independent of dictionary order: {sync=B,
            // checkout=B} prints as [checkout=B, sync=B].
            Console.WriteLine($"  saved overrides: [{string.Join(", ", overrides.OrderBy(o => o.Key).Select(o => $"{o.Key}={o.Value}"))}]");
        }
    }
}

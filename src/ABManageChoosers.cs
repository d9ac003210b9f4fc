/*
 * Reports which A/B choosers exist and which variants they have picked so far, resolving the
 * chooser list lazily on first access.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;

namespace DeepL.Models.ABExperimentation
{
    using Utilities.ABExperimentation;

    /// <inheritdoc cref="IABManageChoosers"/>
    internal class ABManageChoosers : IABManageChoosers
    {
        private readonly Lazy<IReadOnlyList<IABExperimentationChooser>> implementedChoosers;

        /// <summary>
        /// Filled on the first read of ImplementedNames and reused afterwards. CurrentChoices, by
        /// contrast, is rebuilt on every read, includes only choosers whose ChosenVariant is set,
        /// and throws in ToImmutableDictionary if two choosers share a name.
        /// </summary>
        private IReadOnlyList<string>? implementedNames;

        /// <inheritdoc />
        public IReadOnlyList<string> ImplementedNames => implementedNames ??= implementedChoosers.Value.Select(ic => ic.Name).ToList();

        /// <inheritdoc />
        public IImmutableDictionary<string, ABVariant> CurrentChoices => implementedChoosers.Value
            .Where(ic => ic.ChosenVariant != null)
            .ToImmutableDictionary(ic => ic.Name, ic => ic.ChosenVariant!.Value);

        /// <summary>
        /// Creates an <see cref="ABManageChoosers"/>.
        /// </summary>
        /// <param name="implementedChoosers">The dependency of the <see cref="ABManageChoosers"/>.</param>
        public ABManageChoosers(Lazy<IReadOnlyList<IABExperimentationChooser>> implementedChoosers)
        {
            this.implementedChoosers = implementedChoosers;
        }
    }
}

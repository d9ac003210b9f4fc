using System.Collections.Generic;
using System.Collections.Immutable;

namespace DeepL.Utilities.ABExperimentation
{
    /// <summary>
    /// Lists the choosers and their choices.
    /// </summary>
    public interface IABManageChoosers
    {
        /// <summary>
        /// Names of the experiments that have a chooser.
        /// </summary>
        IReadOnlyList<string> ImplementedNames { get; }

        /// <summary>
        /// The variants of the choosers that have created their implementation, by name.
        /// </summary>
        IImmutableDictionary<string, ABVariant> CurrentChoices { get; }
    }
}

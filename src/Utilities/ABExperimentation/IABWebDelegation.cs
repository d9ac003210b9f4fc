using System.Collections.Immutable;

namespace DeepL.Utilities.ABExperimentation
{
    /// <summary>
    /// Delegates experiments to the web.
    /// </summary>
    public interface IABWebDelegation
    {
        /// <summary>
        /// The variants already sent through web delegation, by name.
        /// </summary>
        IImmutableDictionary<string, ABVariant> SendVariants { get; }
    }
}

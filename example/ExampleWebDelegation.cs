using System.Collections.Immutable;
using DeepL.Utilities.ABExperimentation;

namespace ABExperimentation.Example
{
    /// <summary>
    /// The variants the application has sent through web delegation.
    /// </summary>
    /// <param name="SendVariants">The sent variants, by name.</param>
    internal record ExampleWebDelegation(IImmutableDictionary<string, ABVariant> SendVariants) : IABWebDelegation;
}

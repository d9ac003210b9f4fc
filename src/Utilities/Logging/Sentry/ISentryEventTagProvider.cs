using System.Collections.Generic;

namespace DeepL.Utilities.Logging.Sentry
{
    /// <summary>
    /// Provides tags for error-report events.
    /// </summary>
    public interface ISentryEventTagProvider
    {
        /// <summary>
        /// Gets the tags for an error-report event.
        /// </summary>
        /// <returns>The tag values, by tag name.</returns>
        IDictionary<string, string?> GetTagsForSentryEvent();
    }
}

namespace DeepL.Utilities.Logging
{
    /// <summary>
    /// Writes log events.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Writes an error.
        /// </summary>
        /// <param name="messageTemplate">The message, with a hole for each property value.</param>
        /// <param name="propertyValues">The values that fill the holes.</param>
        void Error(string messageTemplate, params object?[] propertyValues);
    }
}

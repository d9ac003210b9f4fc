using System;
using DeepL.Utilities.Logging;

namespace ABExperimentation.Example
{
    /// <summary>
    /// Writes errors to the console.
    /// </summary>
    internal class ConsoleLogger : ILogger
    {
        /// <inheritdoc />
        public void Error(string messageTemplate, params object?[] propertyValues) =>
            Console.WriteLine($"  error: {messageTemplate} ({string.Join(", ", propertyValues)})");
    }
}

using System;
using System.Reactive.Disposables;

namespace DeepL.Utilities.Extensions
{
    /// <summary>
    /// Extensions for <see cref="IDisposable"/>.
    /// </summary>
    public static class DisposableExtensions
    {
        /// <summary>
        /// Adds a disposable to a <see cref="CompositeDisposable"/> to dispose of it later.
        /// </summary>
        /// <typeparam name="T">The type of the disposable.</typeparam>
        /// <param name="disposable">The disposable.</param>
        /// <param name="compositeDisposable">The <see cref="CompositeDisposable"/> that disposes of it.</param>
        /// <returns>The same disposable.</returns>
        public static T DisposeLaterBy<T>(this T disposable, CompositeDisposable compositeDisposable) where T : IDisposable
        {
            compositeDisposable.Add(disposable);
            return disposable;
        }
    }
}

/*
 * Holds manually set A/B variant overrides keyed by experiment name, starting from what the
 * persistence layer loads. The current set lives in an immutable dictionary inside a
 * BehaviorSubject. Override and Reset each publish a new dictionary, which is saved on the
 * background scheduler and, except for the initial load, announced through ObserveChangeTrigger as
 * a bare Unit. TryChooseVariantFor reads the latest dictionary directly, and all subscriptions are
 * tied to the given CompositeDisposable.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace DeepL.Models.ABExperimentation
{
    using Utilities.ABExperimentation;
    using Utilities.Extensions;
    using Utilities.Scheduling;

    /// <inheritdoc cref="IABFlagSystemOverrideContainer"/>
    internal class ABFlagSystemOverrideContainer : IABFlagSystemOverrideContainer
    {
        private readonly BehaviorSubject<IImmutableDictionary<string, ABVariant>> currentOverridesSubject;

        /// <inheritdoc />
        public IObservable<Unit> ObserveChangeTrigger { get; }

        /// <inheritdoc />
        public IReadOnlyList<string> OverriddenNames => currentOverridesSubject.Value.Keys.ToList();

        /// <summary>
        /// Creates an <see cref="ABFlagSystemOverrideContainer"/>.
        /// </summary>
        /// <param name="persistence">The <see cref="IABExperimentationOverridesPersistence"/>.</param>
        /// <param name="haveBackgroundScheduler">Used for flow control.</param>
        /// <param name="compositeDisposable">Collects the subscriptions to dispose of later.</param>
        public ABFlagSystemOverrideContainer(
            IABExperimentationOverridesPersistence persistence,
            IHaveBackgroundScheduler haveBackgroundScheduler,
            CompositeDisposable compositeDisposable)
        {
            currentOverridesSubject = new BehaviorSubject<IImmutableDictionary<string, ABVariant>>(persistence.Load())
                .DisposeLaterBy(compositeDisposable);

            // Buffers the last two change signals, so a subscriber that attaches after a change
            // still receives up to two of them.
            var realTrigger = new ReplaySubject<Unit>(2);

            // The BehaviorSubject hands its current value to this subscriber at once, so the
            // loaded overrides are written back once at startup, and every later change is saved
            // too.
            currentOverridesSubject
                // make sure saving happens on background thread
                .ObserveOn(haveBackgroundScheduler.BackgroundScheduler)
                .Subscribe(persistence.Save)
                .DisposeLaterBy(compositeDisposable);

            // Skip(1) drops that same initial value, so the trigger fires only for changes made
            // through Override or Reset.
            currentOverridesSubject
                .ObserveOn(haveBackgroundScheduler.BackgroundScheduler)
                // initial should not fire
                .Skip(1)
                // just convert to unit
                .Select(_ => Unit.Default)
                // delegate further flow to this
                .Subscribe(realTrigger)
                .DisposeLaterBy(compositeDisposable);

            // make sure we do not expose subject itself, see https://github.com/dotnet/reactive/blob/5b03d98c757a049d210e07f3635446c29a0d40c5/Rx.NET/Source/src/System.Reactive/Subjects/ReplaySubject.cs#L104
            ObserveChangeTrigger = realTrigger.AsObservable();
        }

        /// <inheritdoc />
        public ABVariant? TryChooseVariantFor(string name)
        {
            if (currentOverridesSubject.Value.TryGetValue(name, out var variant))
            {
                return variant;
            }

            return null;
        }

        /// <inheritdoc />
        public void Override(string name, ABVariant variant)
        {
            currentOverridesSubject.OnNext(currentOverridesSubject.Value.SetItem(name, variant));
        }

        /// <inheritdoc />
        public void Reset(string name)
        {
            // Removing a name that has no override still publishes the dictionary, so a save and a
            // change signal still follow.
            currentOverridesSubject.OnNext(currentOverridesSubject.Value.Remove(name));
        }
    }
}

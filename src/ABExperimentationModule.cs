using Autofac;

namespace DeepL.Models.ABExperimentation
{
    using Utilities.ABExperimentation;
    using Utilities.Logging.Sentry;

    /// <summary>
    /// Registers the A/B experimentation. The application registers its experiments
    /// (<see cref="IABManageExperiments"/>), <see cref="IABWebDelegation"/>,
    /// <see cref="IABExperimentationOverridesPersistence"/>, logger, background scheduler,
    /// <see cref="System.Reactive.Disposables.CompositeDisposable"/> and its choosers.
    /// </summary>
    public class ABExperimentationModule : Module
    {
        /// <inheritdoc />
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ABExperimentFactory>().As<IABExperimentFactory>();
            builder.RegisterType<ABReasonedVariantChoice>().As<IABReasonedVariantChoice>();
            builder.RegisterType<ABManageChoosers>().As<IABManageChoosers>().SingleInstance();
            builder.RegisterType<ABFlagSystemOverrideContainer>().As<IABFlagSystemOverrideContainer>().SingleInstance();

            // The in-use decorator is registered last, so it is outermost: a variant in use beats an override.
            builder.RegisterType<ABFlagSystem>().As<IABFlagSystem>().SingleInstance();
            builder.RegisterDecorator<ABFlagSystemOverrideDecorator, IABFlagSystem>();
            builder.RegisterDecorator<ABFlagSystemInUseDecorator, IABFlagSystem>();

            builder.RegisterType<ABExperimentsSentryEventTagProvider>().As<ISentryEventTagProvider>();
        }
    }
}

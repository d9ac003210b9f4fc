namespace DeepL.Models.ABExperimentation
{
    using Utilities.ABExperimentation;
    using Utilities.Logging;

    /// <inheritdoc cref="IABExperimentationChooser"/>
    /// <typeparam name="TInterface">The type of A and B.</typeparam>
    public abstract class ABExperimentationChooserBase<TInterface> : IABExperimentationChooser where TInterface : class
    {
        private readonly IABFlagSystem flagSystem;
        private readonly ILogger logger;

        /// <inheritdoc />
        public abstract string Name { get; }

        /// <inheritdoc />
        public ABVariant? ChosenVariant { get; private set; }

        #region A and B
        /// <summary>
        /// Creates A.
        /// </summary>
        /// <returns>The A to-be-chosen instance.</returns>
        protected abstract TInterface CreateA();
        /// <summary>
        /// Creates B.
        /// </summary>
        /// <returns>The B to-be-chosen instance.</returns>
        protected abstract TInterface CreateB();
        #endregion A and B

        /// <summary>
        /// Creates an <see cref="ABExperimentationChooserBase{TInterface}"/>.
        /// </summary>
        /// <param name="flagSystem">The <see cref="IABFlagSystem"/> to use for choosing variants.</param>
        /// <param name="logger">The logger used to report unexpected variants.</param>
        protected ABExperimentationChooserBase(
            IABFlagSystem flagSystem,
            ILogger logger)
        {
            this.flagSystem = flagSystem;
            this.logger = logger;
        }

        /// <inheritdoc />
        public object Create()
        {
            // The variant is chosen only on the first call and then cached, so later calls keep
            // the same implementation even if overrides or server data change afterwards.
            ChosenVariant ??= flagSystem.ChooseVariantFor(Name);
            if (ChosenVariant != ABVariant.A && ChosenVariant != ABVariant.B)
            {
                // Any variant other than A or B is logged and then treated as A. The switch below
                // falls through to CreateA for it.
                logger.Error("[{Initiator}] chosen variant was neither A nor B. This is unexpected. Falling back to A.", nameof(ABExperimentationChooserBase<TInterface>));
            }

            // Only B selects CreateB. A, null and any unexpected value all produce A.
            return ChosenVariant switch
            {
                ABVariant.B => CreateB(),
                _ => CreateA(),
            };
        }
    }
}

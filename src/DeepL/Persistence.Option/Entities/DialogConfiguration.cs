namespace DeepL.Persistence.Option.Entities
{
    /// <summary>
    /// Persisted dialog and onboarding state. A new instance starts with every flag false and the
    /// counter at zero, so each prompt counts as not yet shown. Record equality compares every
    /// property, so any changed flag makes two instances unequal.
    /// </summary>
    public sealed record DialogConfiguration
    {
        /// <summary>
        /// Counter how much the notification image was shown
        /// </summary>
        public int NotificationOpenedCount { get; set; }

        /// <summary>
        /// Flag has user received feedback prompt
        /// </summary>
        public bool HasReceivedFeedbackPrompt { get; set; }
        
        /// <summary>
        /// Flag that first start is done manually at start menu, so no auto start.
        /// Only 1 time set to true.
        /// </summary>
        public bool IsManualFirstStart { get; set; }        
        
        /// <summary>
        /// Flag does the user viewed the document translation onboarding
        /// </summary>
        public bool HasDocumentTranslationOnboardingBeenShown { get; set; }
        
        /// <summary>
        /// Flag does the user viewed the Quicky onboarding
        /// </summary>
        public bool HasQuickyOnboardingBeenShown { get; set; }
        
        /// <summary>
        /// Flag does the user wants to show the Quicky onboarding again
        /// </summary>
        public bool WantsToShowQuickyOnboarding { get; set; }

        /// <summary>
        /// Flag does the user viewed the onboarding screen at first start
        /// </summary>
        public bool HasOnboardingScreenBeenShownAtStart { get; set; }
        
        /// <summary>
        /// Flag has the user viewed the saved translation tutorial
        /// </summary>
        public bool HasSavedTranslationsOnboardingBaloonBeenShown { get; set; }
    }
}

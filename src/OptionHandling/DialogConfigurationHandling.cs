/*
 * Exposes dialog and onboarding flags plus a notification-opened counter, each read directly from
 * the Dialog section of the persisted options entity. Every setter writes its one field and then
 * saves the whole repository at once, so each assignment costs a save even when the value is
 * unchanged. Nothing is cached here, so reads always reflect the repository's current entity,
 * including changes made through other handlers that share the same repository.
 */
using DeepL.Models.OptionsHandling;
using DeepL.Persistence.Option.Entities;

namespace DeepL.Persistence.Option.Handling
{
    internal class DialogConfigurationHandling : IDialogConfigurationHandling
    {
        private readonly IRepository<Entities.Options> repository;

        /// <summary>
        /// This class does no bounds check on the counter. Incrementing means a read, an add and an
        /// assign, which triggers one save: get 2, set 3, and 3 is persisted.
        /// </summary>
        public int NotificationOpenedCount
        {
            get => repository.Entity.Configuration.Dialog.NotificationOpenedCount;
            set
            {
                repository.Entity.Configuration.Dialog.NotificationOpenedCount = value;
                // Because the save happens inside the setter, a sequence of assignments produces
                // that many writes.
                repository.Save();
            }
        }

        public bool HasReceivedFeedbackPrompt
        {
            get => repository.Entity.Configuration.Dialog.HasReceivedFeedbackPrompt;
            set
            {
                repository.Entity.Configuration.Dialog.HasReceivedFeedbackPrompt = value;
                repository.Save();
            }
        }

        public bool IsManualFirstStart
        {
            get => repository.Entity.Configuration.Dialog.IsManualFirstStart;
            set
            {
                repository.Entity.Configuration.Dialog.IsManualFirstStart = value;
                repository.Save();
            }
        }

        public bool HasDocumentTranslationOnboardingBeenShown
        {
            get => repository.Entity.Configuration.Dialog.HasDocumentTranslationOnboardingBeenShown;
            set
            {
                repository.Entity.Configuration.Dialog.HasDocumentTranslationOnboardingBeenShown = value;
                repository.Save();
            }
        }

        public bool HasQuickyOnboardingBeenShown
        {
            get => repository.Entity.Configuration.Dialog.HasQuickyOnboardingBeenShown;
            set
            {
                repository.Entity.Configuration.Dialog.HasQuickyOnboardingBeenShown = value;
                repository.Save();
            }
        }

        /// <summary>
        /// This is stored and saved apart from HasQuickyOnboardingBeenShown. One records a
        /// preference and the other records that a display happened.
        /// </summary>
        public bool WantsToShowQuickyOnboarding
        {
            get => repository.Entity.Configuration.Dialog.WantsToShowQuickyOnboarding;
            set
            {
                repository.Entity.Configuration.Dialog.WantsToShowQuickyOnboarding = value;
                repository.Save();
            }
        }

        public bool HasOnboardingScreenBeenShownAtStart
        {
            get => repository.Entity.Configuration.Dialog.HasOnboardingScreenBeenShownAtStart;
            set
            {
                repository.Entity.Configuration.Dialog.HasOnboardingScreenBeenShownAtStart = value;
                repository.Save();
            }
        }

        public bool HasSavedTranslationsOnboardingBaloonBeenShown
        {
            get => repository.Entity.Configuration.Dialog.HasSavedTranslationsOnboardingBaloonBeenShown;
            set
            {
                repository.Entity.Configuration.Dialog.HasSavedTranslationsOnboardingBaloonBeenShown = value;
                repository.Save();
            }
        }

        /// <summary>
        /// The repository is the only dependency. Getters go through repository.Entity on each
        /// access, so they see a replaced entity without any refresh.
        /// </summary>
        public DialogConfigurationHandling(IRepository<Entities.Options> repository)
        {
            this.repository = repository;
        }
    }
}

/*
 * Keeps the global shortcut's enabled state, stored inverted as a disabled flag in user
 * preferences, and publishes each change. The subject is seeded from the stored value, so every
 * new subscriber gets the current status at once.
 */
using System;
using System.Reactive.Linq;
using DeepL.Models.OptionsHandling;
using DeepL.Utilities.Extensions;
using System.Reactive.Subjects;
using DeepL.Persistence.Option.Entities;

namespace DeepL.Persistence.Option
{
    internal sealed class ShortcutStatusChanger : IShortcutStatusChanger
    {
        private readonly IRepository<Entities.Options> optionsRepo;
        private readonly BehaviorSubject<ShortcutStatus> changes;

        public IObservable<ShortcutStatus> Changes { get; }
        public bool IsShortcutEnabled
        {
            get => optionsRepo.Entity.UserPreferences.IsShortcutDisabled.Not();
            set
            {
                // Assigning the current value does nothing: no save and no notification.
                if (value != IsShortcutEnabled)
                {
                    optionsRepo.Entity.UserPreferences.IsShortcutDisabled = value.Not();
                    // The save happens before the notification, so the new value is already
                    // written when subscribers run.
                    optionsRepo.Save();
                    changes.OnNext(new ShortcutStatus(value));
                }
            }
        }

        public ShortcutStatusChanger(IRepository<Entities.Options> optionsRepo)
        {
            this.optionsRepo = optionsRepo;
            // The getter does not use the subject, so it can run before the subject is created.
            ShortcutStatus initialValue = new ShortcutStatus(IsShortcutEnabled);
            changes = new BehaviorSubject<ShortcutStatus>(initialValue);

            // AsObservable hides the subject, so outside code can subscribe but cannot push
            // values.
            Changes = changes.AsObservable();
        }
    }
}

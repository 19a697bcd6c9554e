/*
 * Adds a snapshot of the user's settings to an outgoing statistic. Shortcut, proxy, Quicky and
 * screen-capture preferences come from the options repository, and the shortcut's on/off state
 * comes from the shortcut status changer.
 */
using System;
using DeepL.Models.OptionsHandling;
using DeepL.Models.Statistics;
using DeepL.Persistence.Option.Entities;
using DeepL.Utilities.Extensions;

namespace DeepL.Persistence.Option
{
    public sealed class SettingsEnricher : IStatisticEnricher, IDisposable
    {
        private readonly IRepository<Entities.Options> optionsRepository;
        private readonly IShortcutStatusChanger shortcutStatusChanger;

        /// <summary>
        /// This is looked up on every access, so each Enrich call sees the current entity even
        /// after a reset replaced it.
        /// </summary>
        private UserPreferences UserPreferences => optionsRepository.Entity.UserPreferences;

        public SettingsEnricher(
            IRepository<Entities.Options> optionsRepository,
            IShortcutStatusChanger shortcutStatusChanger)
        {
            this.optionsRepository = optionsRepository;
            this.shortcutStatusChanger = shortcutStatusChanger;
        }

        public void Enrich(Statistic statistic)
        {
            // Any settings block already on the statistic is replaced. Both shortcut fields are
            // inverted: with the shortcut enabled and no custom shortcut, UseDefaultShortcut is
            // true and ShortcutDeactivated is false.
            statistic.ClientInformation.SettingsInformation = new SettingsInformation
            {
                UseDefaultShortcut = UserPreferences.IsCustomShortcutEnabled.Not(),
                ShortcutDeactivated = shortcutStatusChanger.IsShortcutEnabled.Not(),
                UseProxy = UserPreferences.ProxyPreferences.UseProxy,
                UseQuicky = UserPreferences.IsQuickyEnabled,
                UseCaptureScreen = UserPreferences.IsScreenCaptureEnabled,
            };
        }

        /// <summary>
        /// The repository and the changer are not disposed here.
        /// </summary>
        public void Dispose()
        {
            // nothing to do
        }
    }
}

/*
 * Holds the options entity for the user settings file, whose stream provider is passed to the base
 * repository. The constructor starts with a fresh default entity, and Reset can restore that
 * default at any time. MigrationStep takes a loaded entity, rewrites shortcut settings stored
 * under schema 0 into the current form and stamps the current schema version. It reports a
 * migration event only when an invalid shortcut is reset.
 */
using System;
using DeepL.Models.App;
using DeepL.Models.OptionsHandling;
using DeepL.Persistence.Option.Entities;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Native;

namespace DeepL.Persistence.Option
{
    internal sealed class OptionsRepository : RepositoryBase<Entities.Options>, IResetEntity<Entities.Options>
    {
        private readonly IMigrationEventsReporting migrationEventsReporting;
        private readonly IAppInfo appInfo;

        public override Entities.Options Entity { get; set; }

        public OptionsRepository(
            IAppSpecificPaths appSpecificPaths,
            IMigrationEventsReporting migrationEventsReporting,
            Func<string, IStreamProvider> streamProviderFactory,
            ISerializer serializer,
            IAppInfo appInfo,
            ILogger logger)
            : base(
                streamProvider: streamProviderFactory.Invoke(appSpecificPaths.UserSettingsFile),
                serializer: serializer,
                logger: logger)
        {
            this.appInfo = appInfo;
            this.migrationEventsReporting = migrationEventsReporting;

            // appInfo is assigned above before this call, because Reset reads its version. Reset
            // also sets Entity itself, so Entity is never null after construction.
            Entity = Reset();
        }

        protected override Entities.Options MigrationStep(Entities.Options loadedEntity)
        {
            // An entity already at the current schema is returned untouched, with no restamping.
            if (loadedEntity.SchemaVersion == Entities.Options.CurrentSchemaVersion)
            {
                // No migration needed.
                return loadedEntity;
            }

            /////////////////////////////
            // --- Invalid Shortcut -- //
            /////////////////////////////

            bool hasInvalidShortcut =
                loadedEntity.SchemaVersion == 0 &&
                loadedEntity.UserPreferences.ShortcutModifierKey.HasValue &&
                loadedEntity.UserPreferences.ShortcutModifierKey != (int)ModifierKeys.Control;

            // Under schema 0, a stored modifier other than Control is reset. The shortcut goes
            // back to default, custom mode is turned off and the reset is reported. Example: a
            // stored Alt modifier ends up null with IsCustomShortcutEnabled false.
            if (hasInvalidShortcut)
            {
                // Custom shortcuts (except ctrl + c) were allowed before,
                // the new "Control + C" shortcut is confusing with a different modifier.
                // The simplest fix is to reset it to default.

                loadedEntity.UserPreferences.ShortcutModifierKey = default;
                loadedEntity.UserPreferences.IsCustomShortcutEnabled = false;
                migrationEventsReporting.ReportMigrationEvent(new OptionMigrationEvent(
                    optionMigrationReason: OptionMigrationReason.ResetInvalidShortcut));

                // Jumping to the label skips the remaining checks, so at most one rewrite applies
                // before the version is stamped.
                goto HandleLastMigrationAction;
            }

            /////////////////////////////
            // --- Custom Shortcut --- //
            /////////////////////////////

            bool hasValidCustomShortcut =
                loadedEntity.SchemaVersion == 0 &&
                loadedEntity.UserPreferences.ShortcutModifierKey == (int) ModifierKeys.Control &&
                loadedEntity.UserPreferences.ShortcutKey != (int) VirtualKey.VK_C;

            // Under schema 0, Control with a key other than C is kept as a real custom shortcut:
            // custom mode is turned on and the modifier cleared. A null modifier fails both this
            // check and the one above.
            if (hasValidCustomShortcut)
            {
                loadedEntity.UserPreferences.IsCustomShortcutEnabled = true;
                loadedEntity.UserPreferences.ShortcutModifierKey = null;
                goto HandleLastMigrationAction;
            }

            ////////////////////////////
            /// --- Control + C ------//
            ////////////////////////////

            bool hasControlC = loadedEntity.SchemaVersion == 0;
            // Any other schema-0 entity ends up here, including one with no modifier stored.
            // Default for the nullable modifier is null.
            if (hasControlC)
            {
                // Default shortcut "Control + C", simply reset the modifier
                loadedEntity.UserPreferences.ShortcutModifierKey = default;
            }

            // Every path except the early return ends here. An entity whose schema is neither 0
            // nor current skips all rewrites and is only restamped.
            HandleLastMigrationAction:
            loadedEntity.SchemaVersion = Entities.Options.CurrentSchemaVersion;
            return loadedEntity;
        }

        public Entities.Options Reset()
        {
            // The previous entity is dropped entirely. The new one carries only the schema and app
            // version, and the rest of its values are the entity's own defaults.
            Entity = new Entities.Options
            {
                SchemaVersion = Entities.Options.CurrentSchemaVersion, Version = appInfo.Version,
            };

            return Entity;
        }
    }
}

/*
 * Drives the real settings file end to end: the first start, a file that cannot be parsed,
 * schema-zero shortcut migration and resetting. Each test disposes its clients with using.
 */
using System.IO;
using DeepL.Models.OptionsHandling;
using DeepL.Utilities.Native;
using Xunit;
using Options = DeepL.Persistence.Option.Entities.Options;

namespace DeepL.Persistence.Option.Tests
{
    public class SettingsFileTests
    {
        [Fact]
        public void FirstStartGivesDefaultsAndChangesAreReadBackFromTheFile()
        {
            using var client = new Client();
            var options = client.Get<IRepository<Options>>().Entity;
            // Defaults on a first start are schema 1 and the running client's version.
            Assert.Equal(1, options.SchemaVersion);
            Assert.Equal(client.Version, options.Version);

            client.Get<IDialogConfigurationHandling>().NotificationOpenedCount = 3;

            using var restarted = client.Restart();
            Assert.Equal(3, restarted.Get<IDialogConfigurationHandling>().NotificationOpenedCount);
        }

        [Fact]
        public void UnreadableFileIsLoggedAndLeavesDefaults()
        {
            using var client = new Client();
            Directory.CreateDirectory(Path.GetDirectoryName(client.UserSettingsFile)!);
            // Truncated JSON makes loading fail; one error is logged and the defaults stay.
            File.WriteAllText(client.UserSettingsFile, "{ \"SchemaVersion\": ");

            var options = client.Get<IRepository<Options>>().Entity;

            Assert.Single(client.Errors);
            Assert.Equal(1, options.SchemaVersion);
            Assert.Equal(client.Version, options.Version);
        }

        /// <summary>
        /// Alt+D with the custom shortcut on is switched off and reported once; Control+D with it
        /// off ends up enabled, Control+C stays off, and neither is reported.
        /// </summary>
        [Theory]
        [InlineData(ModifierKeys.Alt, Key.D, true, false, true)]
        [InlineData(ModifierKeys.Control, Key.D, false, true, false)]
        [InlineData(ModifierKeys.Control, Key.C, false, false, false)]
        public void SchemaZeroShortcutIsMigratedOnLoad(ModifierKeys modifier, Key key, bool customBefore, bool customAfter, bool reported)
        {
            using var client = new Client();
            Directory.CreateDirectory(Path.GetDirectoryName(client.UserSettingsFile)!);
            // A schema-zero file has no SchemaVersion; the enums are written as their numbers and
            // the bool in lowercase, as JSON needs.
            File.WriteAllText(client.UserSettingsFile,
                $"{{ \"UserPreferences\": {{ \"ShortcutKey\": {(int)key}, \"ShortcutModifierKey\": {(int)modifier}, \"IsCustomShortcutEnabled\": {customBefore.ToString().ToLowerInvariant()} }} }}");

            var options = client.Get<IRepository<Options>>().Entity;

            Assert.Equal(1, options.SchemaVersion);
            // In all three cases the modifier is cleared after migration.
            Assert.Null(options.UserPreferences.ShortcutModifierKey);
            Assert.Equal(customAfter, options.UserPreferences.IsCustomShortcutEnabled);
            Assert.Equal(reported ? new[] { OptionMigrationReason.ResetInvalidShortcut } : new OptionMigrationReason[0], client.Migrations);
            using var restarted = client.Restart();
            Assert.Equal(customAfter, restarted.Get<IUserPreferencesHandling>().IsCustomShortcutKeyEnabled);
            // The migrated file was saved at schema 1, so the next start reports nothing again.
            Assert.Empty(restarted.Migrations);
        }

        [Fact]
        public void ResetGivesDefaultsAndDeletesTheFile()
        {
            using var client = new Client();
            var dialogs = client.Get<IDialogConfigurationHandling>();
            dialogs.NotificationOpenedCount = 3;

            client.Get<IHiddenMenuConfigurationHandling>().ResetUserSettings();

            // The handler resolved before the reset sees the defaults, so the reset changes the
            // shared entity in place.
            Assert.Equal(0, dialogs.NotificationOpenedCount);
            Assert.False(File.Exists(client.UserSettingsFile));
            Assert.Empty(client.Errors);
        }

        [Fact]
        public void ResetThatCannotDeleteTheFileIsLogged()
        {
            using var client = new Client();
            // A folder at the file's path makes deleting the file fail; one error is logged
            // instead of an exception escaping.
            Directory.CreateDirectory(client.UserSettingsFile);

            client.Get<IHiddenMenuConfigurationHandling>().ResetUserSettings();

            Assert.Single(client.Errors);
        }
    }
}

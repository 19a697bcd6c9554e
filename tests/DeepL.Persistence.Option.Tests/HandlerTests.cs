/*
 * Each test changes settings through one handler interface and then resolves the same interface
 * from client.Restart(), so the values it checks were read back from the file. SavesAfterDeletion
 * shows whether a setter wrote at all, and subscriptions to the handlers' observables count or
 * list what was published.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using DeepL.Models.Account;
using DeepL.Models.DocumentTranslation;
using DeepL.Models.DocumentTranslation.Formality;
using DeepL.Models.DocumentTranslation.Pdf;
using DeepL.Models.OptionsHandling;
using DeepL.Models.Statistics;
using DeepL.Utilities;
using DeepL.Utilities.Logging.Sentry;
using DeepL.Utilities.Native;
using Xunit;

namespace DeepL.Persistence.Option.Tests
{
    public class HandlerTests
    {
        /// <summary>
        /// xUnit makes a new instance of the class for each test, so each test gets its own client
        /// and settings file.
        /// </summary>
        private readonly Client client = new();

        /// <summary>
        /// Deletes the settings file, so that a change that is saved brings it back.
        /// </summary>
        private bool SavesAfterDeletion(Action change)
        {
            File.Delete(client.UserSettingsFile);
            change();
            // True only if the change wrote the file again, since nothing else runs between the
            // deletion and this check.
            return File.Exists(client.UserSettingsFile);
        }

        [Fact]
        public void WindowKeepsItsBoundsWhileMaximized()
        {
            var window = client.Get<IWindowConfigurationHandling>();
            window.SetPosition(MainWindowState.Normal, 10, 20, 300, 400);
            window.SetPosition(MainWindowState.Maximized, 0, 0, 1920, 1080);

            var read = client.Restart().Get<IWindowConfigurationHandling>();
            Assert.Equal(MainWindowState.Maximized, read.LastWindowState);
            Assert.Equal(new double?[] { 10, 20, 300, 400 }, new[] { read.WindowLeft, read.WindowTop, read.WindowWidth, read.WindowHeight });

            // The test expects false to be the current value here, so setting it writes nothing,
            // while true is a change and is saved.
            Assert.False(SavesAfterDeletion(() => window.SetDefaultWindowSize = false));
            Assert.True(SavesAfterDeletion(() => window.SetDefaultWindowSize = true));
        }

        [Fact]
        public void DialogFlagsAreSaved()
        {
            var dialogs = client.Get<IDialogConfigurationHandling>();
            dialogs.NotificationOpenedCount = 2;
            dialogs.HasReceivedFeedbackPrompt = true;
            dialogs.HasQuickyOnboardingBeenShown = true;

            var read = client.Restart().Get<IDialogConfigurationHandling>();
            Assert.Equal(2, read.NotificationOpenedCount);
            Assert.True(read.HasReceivedFeedbackPrompt);
            Assert.True(read.HasQuickyOnboardingBeenShown);
        }

        [Fact]
        public void UpdatedVersionsAreReturnedOnce()
        {
            client.Get<IAppConfigurationHandling>().SaveUpdatedVersion(new Version(1, 2), new Version(1, 3));
            // Saving an update logs exactly one info entry.
            Assert.Single(client.Infos);

            var app = client.Restart().Get<IAppConfigurationHandling>();
            // The versions survive a restart; the first read returns them and the second gets
            // (null, null).
            Assert.Equal((new Version(1, 2), new Version(1, 3)), app.GetAndClearUpdatedVersions());
            Assert.Equal((null, null), app.GetAndClearUpdatedVersions());
            // The clearing itself was saved, so a further restart also sees no versions.
            Assert.Equal((null, null), client.Restart().Get<IAppConfigurationHandling>().GetAndClearUpdatedVersions());
        }

        [Fact]
        public void OrdinaryUserIsReadBackAndSavedOnlyOnChange()
        {
            var user = new UserOrdinary("a@b.c", "Ann", TeamStatus.None, AccountProduct.NotSet, SubscriptionStatus.None, new LoginData("token"), true);
            var users = client.Get<IUserConfigurationHandling>();
            users.User = user;

            var read = client.Restart().Get<IUserConfigurationHandling>();
            Assert.Equal(user, read.User);
            // UserToken comes from the token of the user's LoginData.
            Assert.Equal("token", read.UserToken);
            // Assigning the user equal to the current one is expected not to touch the file.
            Assert.False(SavesAfterDeletion(() => users.User = user));
        }

        [Fact]
        public void SsoUserComesBackWithItsCookiesAndUserNoneClearsIt()
        {
            var cookies = new Dictionary<string, string> { ["session"] = "abc" };
            var users = client.Get<IUserConfigurationHandling>();
            users.User = new UserSso("a@b.c", "Ann", TeamStatus.None, AccountProduct.NotSet, SubscriptionStatus.None, new LoginDataSso("sso", cookies));

            // The restored user must be a UserSso again, not just any IUser, with its e-mail,
            // token and cookies.
            var sso = Assert.IsType<UserSso>(client.Restart().Get<IUserConfigurationHandling>().User);
            Assert.Equal(("a@b.c", "sso"), (sso.EMail, sso.Token));
            Assert.Equal(cookies, sso.SsoCookies);

            // Assigning UserNone replaces the SSO user; after a restart there is no token.
            users.User = new UserNone();
            var read = client.Restart().Get<IUserConfigurationHandling>();
            Assert.IsType<UserNone>(read.User);
            Assert.Null(read.UserToken);
        }

        /// <summary>
        /// Persist only reads SsoIdentityProvider from the input, so this record is all the test
        /// needs.
        /// </summary>
        private sealed record PersistedInput(string SsoIdentityProvider) : IPersistedInput;

        [Fact]
        public void SsoIdentityProviderIsSaved()
        {
            client.Get<IPersistedInputHandling>().Persist(new PersistedInput("idp.example"));

            Assert.Equal("idp.example", client.Restart().Get<IPersistedInputHandling>().SsoIdentityProvider);
        }

        [Fact]
        public void ProcessBlacklistIsSavedAndTheSameProcessIsNotAddedTwice()
        {
            ProcessInfo Editor() => new("editor", "editor.exe", @"C:\editor.exe", "Editor") { Icon = new byte[] { 1, 2 } };
            var blacklist = client.Get<IProcessBlacklistHandling>();
            Assert.True(blacklist.AddProcessToBlacklist(Editor()));
            Assert.False(blacklist.AddProcessToBlacklist(Editor()));
            Assert.True(blacklist.AddProcessToBlacklist(new ProcessInfo("shell", "shell.exe", @"C:\shell.exe", "Shell")));

            var read = client.Restart().Get<IProcessBlacklistHandling>();
            Assert.True(read.IsProcessBlacklisted(Editor()));
            // The list keeps insertion order: Editor first, then Shell.
            Assert.Equal(new[] { "Editor", "Shell" }, read.ProcessBlacklist.Select(process => process.DisplayName));
            Assert.Equal(new byte[] { 1, 2 }, read.ProcessBlacklist[0].Icon);

            // Removal and clearing are each checked on a fresh restart, so both are saved at once.
            Assert.True(read.RemoveProcessToBlacklist(Editor()));
            Assert.False(client.Restart().Get<IProcessBlacklistHandling>().IsProcessBlacklisted(Editor()));
            read.ClearBlacklist();
            Assert.Empty(client.Restart().Get<IProcessBlacklistHandling>().ProcessBlacklist);
        }

        [Fact]
        public void ProxyChangesAreSavedAndPublished()
        {
            var proxy = client.Get<IUserProxyHandling>();
            var changes = 0;
            using var subscription = proxy.ObserveChange.Subscribe(_ => changes++);
            proxy.UseProxy = true;
            proxy.ProtocolScheme = ProxyProtocolScheme.Https;
            proxy.Host = "proxy.local";
            proxy.Port = 8080;

            // Each of the four setters changed a value and so published exactly once.
            Assert.Equal(4, changes);
            var read = client.Restart().Get<IUserProxyHandling>();
            Assert.Equal((true, ProxyProtocolScheme.Https, "proxy.local", 8080), (read.UseProxy, read.ProtocolScheme, read.Host, read.Port));
        }

        [Theory]
        [InlineData(true, "proxy.local", 8080, "https://proxy.local:8080")]
        [InlineData(false, "proxy.local", 8080, null)]
        [InlineData(true, " ", 8080, null)]
        [InlineData(true, "proxy.local", 65536, null)]
        public void SentryProxyUrlIsBuiltOnlyFromApplicableSettings(bool useProxy, string host, int port, string? expected)
        {
            var proxy = client.Get<IUserProxyHandling>();
            proxy.ProtocolScheme = ProxyProtocolScheme.Https;
            proxy.UseProxy = useProxy;
            proxy.Host = host;
            proxy.Port = port;

            Assert.Equal(expected, client.Get<ISentryProxyUrlProvider>().SentryProxyUrl);
        }

        [Fact]
        public void PreferencesAreSavedAndPublished()
        {
            var preferences = client.Get<IUserPreferencesHandling>();
            var published = new List<string>();
            using var shortcut = preferences.ObserveCustomShortcutKeyChanges.Subscribe(_ => published.Add("shortcut"));
            using var quicky = preferences.ObserveQuickyChanges.Subscribe(_ => published.Add("quicky"));
            using var capture = preferences.ObserveScreenCaptureChanges.Subscribe(_ => published.Add("capture"));
            var glossary = Guid.NewGuid();

            preferences.CustomShortcutKey = Key.D;
            preferences.IsCustomShortcutKeyEnabled = true;
            preferences.QuickyKey = Key.Q;
            preferences.IsQuickyEnabled = true;
            preferences.SetQuickySize(300, 200);
            preferences.QuickyLastTargetLanguage = "de";
            preferences.ScreenCaptureKey = Key.C;
            preferences.IsScreenCaptureEnabled = true;
            preferences.ScreenCaptureLanguages = new[] { new CultureInfo("de-DE") };
            preferences.SetDocTransSettings(DocTransSaveFolderStrategy.Custom, "/docs");
            preferences.DocTransLastSelectedFolder = "/in";
            preferences.DocTransLastTargetLanguage = "fr";
            preferences.DocTransLastFormality = DocTransFormality.Formal;
            preferences.DocTransLastGlossary = glossary;
            preferences.PdfTranslateStrategy = PdfTranslateStrategy.ConvertToDocx;

            // Key and switch publish on their own stream (two shortcut, two Quicky), the screen
            // capture's key, switch and languages give three, and the Quicky size, target language
            // and document settings publish nothing.
            Assert.Equal(new[] { "shortcut", "shortcut", "quicky", "quicky", "capture", "capture", "capture" }, published);
            var read = client.Restart().Get<IUserPreferencesHandling>();
            Assert.Equal((Key.D, true, Key.Q, true, 300d, 200d, "de"), (read.CustomShortcutKey, read.IsCustomShortcutKeyEnabled,
                read.QuickyKey, read.IsQuickyEnabled, read.QuickyWidth, read.QuickyHeight, read.QuickyLastTargetLanguage));
            // The culture comes back with the same name, "de-DE".
            Assert.Equal((Key.C, true, "de-DE"), (read.ScreenCaptureKey, read.IsScreenCaptureEnabled, read.ScreenCaptureLanguages[0].Name));
            Assert.Equal((DocTransSaveFolderStrategy.Custom, "/docs", "/in", "fr", DocTransFormality.Formal, glossary, PdfTranslateStrategy.ConvertToDocx),
                (read.DocTransSaveFolderStrategy, read.DocTransSaveFolder, read.DocTransLastSelectedFolder, read.DocTransLastTargetLanguage,
                    read.DocTransLastFormality, read.DocTransLastGlossary, read.PdfTranslateStrategy));

            // A null glossary is a real change and is saved, not skipped as a missing value.
            preferences.DocTransLastGlossary = null;
            Assert.Null(client.Restart().Get<IUserPreferencesHandling>().DocTransLastGlossary);
        }

        [Fact]
        public void PreferenceSetToItsValueIsNeitherSavedNorPublished()
        {
            var preferences = client.Get<IUserPreferencesHandling>();
            // Setting Q first makes the next assignment a no-op; the subscription starts only
            // after it.
            preferences.QuickyKey = Key.Q;
            var published = 0;
            using var quicky = preferences.ObserveQuickyChanges.Subscribe(_ => published++);

            Assert.False(SavesAfterDeletion(() => preferences.QuickyKey = Key.Q));
            Assert.Equal(0, published);
        }

        [Fact]
        public void ShortcutStatusIsSavedAndPublishedFromTheCurrentOne()
        {
            var changer = client.Get<IShortcutStatusChanger>();
            var published = new List<bool>();
            // The first value arrives on subscribing and is the current status, true; the second
            // false equals the current one and is not published, giving [true, false].
            using var subscription = changer.Changes.Subscribe(status => published.Add(status.IsEnabled));
            changer.IsShortcutEnabled = false;
            changer.IsShortcutEnabled = false;

            Assert.Equal(new[] { true, false }, published);
            Assert.False(client.Restart().Get<IShortcutStatusChanger>().IsShortcutEnabled);
        }

        [Fact]
        public void StatisticIsEnrichedWithTheSettings()
        {
            client.Get<IUserProxyHandling>().UseProxy = true;
            client.Get<IUserPreferencesHandling>().IsQuickyEnabled = true;
            // The custom shortcut is left untouched; the test expects UseDefaultShortcut true
            // beside the three flags set here, with disabling the shortcut shown as
            // ShortcutDeactivated.
            client.Get<IShortcutStatusChanger>().IsShortcutEnabled = false;
            var statistic = new Statistic();

            client.Get<IStatisticEnricher>().Enrich(statistic);

            Assert.Equal(new SettingsInformation { UseDefaultShortcut = true, ShortcutDeactivated = true, UseProxy = true, UseQuicky = true },
                statistic.ClientInformation.SettingsInformation);
        }
    }
}

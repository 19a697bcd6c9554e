using Autofac;
using DeepL.Models.Account;
using DeepL.Persistence.Option.Handling;

namespace DeepL.Persistence.Option
{
    /// <summary>
    /// Registers the options repository, loaded from the settings file when first made, and every handler once.
    /// The caller registers IAppSpecificPaths, IAppInfo, IMigrationEventsReporting, ILogger and a CompositeDisposable.
    /// </summary>
    public sealed class OptionsModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Made through OptionsRepository's Func<string, IStreamProvider>, which hands in the settings file's name.
            builder.RegisterType<FileStreamProvider>().As<IStreamProvider>();
            // One serializer is shared. The stream provider is made anew for each request.
            builder.RegisterType<JsonStreamSerializer>().As<ISerializer>().SingleInstance();
            builder.RegisterType<UserNone>();

            // Being single, the repository loads the file once, on first resolve, and every
            // handler works on that same entity.
            builder.RegisterType<OptionsRepository>()
                .AsImplementedInterfaces()
                .SingleInstance()
                .OnActivated(activated => activated.Instance.Load());

            // Single instances give every consumer of an interface the same handler, and so the
            // same change subjects. A second instance would publish to nobody who subscribed to
            // the first.
            builder.RegisterTypes(
                    typeof(AppConfigurationHandling),
                    typeof(DialogConfigurationHandling),
                    typeof(HiddenMenuConfigurationHandling),
                    typeof(PersistedInputHandling),
                    typeof(ProcessBlacklistHandling),
                    typeof(UserConfigurationHandling),
                    typeof(UserPreferencesHandling),
                    typeof(UserProxyHandling),
                    typeof(WindowConfigurationHandling),
                    typeof(SentryProxyUrlProvider),
                    typeof(SettingsEnricher),
                    typeof(ShortcutStatusChanger))
                .AsImplementedInterfaces()
                .SingleInstance();
        }
    }
}

// The library's caller: registers the five things the client hands in, then changes and reads settings.
// Run it twice on the same file: the second run starts from the first run's values.
using System;
using System.Reactive.Disposables;
using Autofac;
using DeepL.Models.App;
using DeepL.Models.OptionsHandling;
using DeepL.Persistence.Option;
using DeepL.Utilities.Logging;
using DeepL.Utilities.Logging.Sentry;

// Takes the settings file from the first argument, or settings.json when none is given. It builds
// an Autofac container around OptionsModule and resolves the dialog, proxy and Sentry-proxy
// services. It prints what they hold, updates the notification count and proxy settings, then
// prints the count and the Sentry proxy URL again.
var settingsFile = args.Length > 0 ? args[0] : "settings.json";

var builder = new ContainerBuilder();
builder.RegisterModule<OptionsModule>();
builder.RegisterInstance(new ConsoleApp(settingsFile)).As<IAppSpecificPaths>().As<IAppInfo>();
builder.RegisterType<ConsoleLog>().As<ILogger>().As<IMigrationEventsReporting>();
builder.RegisterInstance(new CompositeDisposable());

using var container = builder.Build();
var dialogs = container.Resolve<IDialogConfigurationHandling>();
var proxy = container.Resolve<IUserProxyHandling>();
var sentry = container.Resolve<ISentryProxyUrlProvider>();

Console.WriteLine($"Read from {settingsFile}: notifications opened {dialogs.NotificationOpenedCount}, " +
                  $"proxy {proxy.Host}:{proxy.Port} in use {proxy.UseProxy}, Sentry proxy {sentry.SentryProxyUrl ?? "none"}");

dialogs.NotificationOpenedCount++;
proxy.Host = "localhost";
// The port follows the count raised just above: a count of 0 read at start becomes 1, giving port
// 3129, and each later run adds one more.
proxy.Port = 3128 + dialogs.NotificationOpenedCount;
proxy.UseProxy = true;
Console.WriteLine($"Saved: notifications opened {dialogs.NotificationOpenedCount}, Sentry proxy {sentry.SentryProxyUrl}");

sealed record ConsoleApp(string UserSettingsFile) : IAppSpecificPaths, IAppInfo
{
    public Version Version => new(1, 0);
}

sealed class ConsoleLog : ILogger, IMigrationEventsReporting
{
    /// <summary>
    /// The template is printed as written with the args joined by commas after it, so its named
    /// holes stay unfilled.
    /// </summary>
    public void Info(string messageTemplate, params object[] args) => Console.WriteLine($"info: {messageTemplate} {string.Join(", ", args)}");

    public void Error(string messageTemplate, params object[] args) => Console.Error.WriteLine($"error: {messageTemplate} {string.Join(", ", args)}");

    public void ReportMigrationEvent(OptionMigrationEvent migrationEvent) => Console.WriteLine($"migrated: {migrationEvent.OptionMigrationReason}");
}

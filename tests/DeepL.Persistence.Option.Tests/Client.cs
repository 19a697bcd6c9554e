/*
 * Builds an Autofac container from OptionsModule and registers the client itself as the paths, app
 * info, logger and migration reporter the module needs, so every handler it resolves works on one
 * settings file. Restart builds a second container on the same file, which is how tests check what
 * was really written. Log templates and migration reasons are collected in lists for assertions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reactive.Disposables;
using Autofac;
using DeepL.Models.App;
using DeepL.Models.OptionsHandling;
using DeepL.Utilities.Logging;

namespace DeepL.Persistence.Option.Tests
{
    /// <summary>
    /// The library's caller: registers what the client hands in beside the module, on one settings file.
    /// </summary>
    internal sealed class Client : IAppSpecificPaths, IAppInfo, ILogger, IMigrationEventsReporting, IDisposable
    {
        private readonly IContainer container;

        public string UserSettingsFile { get; }
        public Version Version { get; } = new(2, 5, 1);
        public List<string> Infos { get; } = new();
        public List<string> Errors { get; } = new();
        public List<OptionMigrationReason> Migrations { get; } = new();

        public Client(string userSettingsFile = null)
        {
            // A fresh GUID folder per client keeps each test on its own file; Restart passes the
            // path in to reuse it.
            UserSettingsFile = userSettingsFile ?? Path.Combine(Path.GetTempPath(), "options-tests", Guid.NewGuid().ToString(), "settings.json");
            var builder = new ContainerBuilder();
            builder.RegisterModule<OptionsModule>();
            // ExternallyOwned keeps the container from disposing this instance, whose Dispose in
            // turn disposes the container.
            builder.RegisterInstance(this).As<IAppSpecificPaths>().As<IAppInfo>().As<ILogger>().As<IMigrationEventsReporting>().ExternallyOwned();
            builder.RegisterInstance(new CompositeDisposable());
            container = builder.Build();
        }

        public T Get<T>() => container.Resolve<T>();

        /// <summary>
        /// A new container on the same file, as at the client's next start.
        /// </summary>
        public Client Restart() => new(UserSettingsFile);

        /// <summary>
        /// Only the template is kept and the args are dropped; tests count entries rather than read
        /// them.
        /// </summary>
        public void Info(string messageTemplate, params object[] args) => Infos.Add(messageTemplate);

        public void Error(string messageTemplate, params object[] args) => Errors.Add(messageTemplate);

        public void ReportMigrationEvent(OptionMigrationEvent migrationEvent) => Migrations.Add(migrationEvent.OptionMigrationReason);

        public void Dispose() => container.Dispose();
    }
}

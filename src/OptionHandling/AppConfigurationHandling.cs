/*
 * Records the versions an app update went from and to in the persisted options, and later hands
 * them back once. SaveUpdatedVersion writes both versions and saves. GetAndClearUpdatedVersions
 * reads and logs them, then wipes them when a target version was stored, so the next call returns
 * nulls until another save. Both methods work on the repository's shared in-memory options entity.
 */
using System;
using DeepL.Models.OptionsHandling;
using DeepL.Persistence.Option.Entities;
using DeepL.Utilities.Logging;

namespace DeepL.Persistence.Option.Handling
{
    internal class AppConfigurationHandling : IAppConfigurationHandling
    {
        private readonly IRepository<Entities.Options> repository;
        private readonly ILogger logger;

        public AppConfigurationHandling(IRepository<Entities.Options> repository, ILogger logger)
        {
            this.repository = repository;
            this.logger = logger;
        }

        public void SaveUpdatedVersion(Version from, Version to)
        {
            repository.Entity.Configuration.App.UpdatedFromVersion = from;
            repository.Entity.Configuration.App.UpdatedToVersion = to;
            // Saving after both fields are set persists the pair together.
            repository.Save();

            logger.Info("Saved updated to version {NewVersion}", args: to);
        }

        public (Version oldVersion, Version newVersion) GetAndClearUpdatedVersions()
        {
            Version appNewVersion = repository.Entity.Configuration.App.UpdatedToVersion;
            Version appOldVersion = repository.Entity.Configuration.App.UpdatedFromVersion;

            logger.Info(
                "Retrieved update from version {OldVersion} to version {NewVersion}",
                appOldVersion?.ToString() ?? "null",
                appNewVersion?.ToString() ?? "null");

            // Clearing depends only on the target version. If only UpdatedFromVersion were set, it
            // stays stored and is returned again on every call.
            if (appNewVersion is not null)
            {
                repository.Entity.Configuration.App.UpdatedToVersion = null;
                repository.Entity.Configuration.App.UpdatedFromVersion = null;
                repository.Save();
            }

            // The values were read before clearing, so the caller still receives them.
            return (oldVersion: appOldVersion, newVersion: appNewVersion);
        }
    }
}

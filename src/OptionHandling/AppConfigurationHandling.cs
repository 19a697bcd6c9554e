using System;
using DeepL.Models.OptionsHandling;
using DeepL.Persistence.Option.Entities;
using DeepL.Utilities.Logging;

namespace DeepL.Persistence.Option.Handling
{
    internal class AppConfigurationHandling : IAppConfigurationHandling
    {
        private readonly IRepository<Entities.Options> changeEntity;
        private readonly ILogger logger;

        public AppConfigurationHandling(IRepository<Entities.Options> changeEntity, ILogger logger)
        {
            this.changeEntity = changeEntity;
            this.logger = logger;
        }

        public void SaveUpdatedVersion(Version from, Version to)
        {
            changeEntity.Entity.Configuration.App.UpdatedFromVersion = from;
            changeEntity.Entity.Configuration.App.UpdatedToVersion = to;
            changeEntity.Save();

            logger.Info("Saved updated to version {NewVersion}", args: to);
        }

        public (Version oldVersion, Version newVersion) GetAndClearUpdatedVersions()
        {
            Version appNewVersion = changeEntity.Entity.Configuration.App.UpdatedToVersion;
            Version appOldVersion = changeEntity.Entity.Configuration.App.UpdatedFromVersion;

            logger.Info(
                "Retrieved update from version {OldVersion} to version {NewVersion}",
                appOldVersion?.ToString() ?? "null",
                appNewVersion?.ToString() ?? "null");

            if (appNewVersion is not null)
            {
                changeEntity.Entity.Configuration.App.UpdatedToVersion = null;
                changeEntity.Entity.Configuration.App.UpdatedFromVersion = null;
                changeEntity.Save();
            }

            return (oldVersion: appOldVersion, newVersion: appNewVersion);
        }
    }
}

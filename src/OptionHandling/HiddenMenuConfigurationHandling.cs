/*
 * Resets user settings by returning the options entity to its defaults and deleting the settings
 * file from disk. If either step throws, the error is logged instead of thrown.
 */
using System;
using System.IO;
using DeepL.Models.App;
using DeepL.Models.OptionsHandling;
using DeepL.Utilities.Logging;

namespace DeepL.Persistence.Option.Handling
{
    internal class HiddenMenuConfigurationHandling : IHiddenMenuConfigurationHandling
    {
        private readonly IResetEntity<Entities.Options> resetEntity;
        private readonly IAppSpecificPaths appSpecificPaths;
        private readonly ILogger logger;

        public HiddenMenuConfigurationHandling(
            IResetEntity<Entities.Options> resetEntity,
            IAppSpecificPaths appSpecificPaths,
            ILogger logger)
        {
            this.resetEntity = resetEntity;
            this.appSpecificPaths = appSpecificPaths;
            this.logger = logger;
        }

        public void ResetUserSettings()
        {
            try
            {
                // Reset runs first, so the in-memory entity is already back to defaults even if
                // the file deletion below throws.
                resetEntity.Reset();
                File.Delete(appSpecificPaths.UserSettingsFile);
            }
            catch (Exception ex)
            {
                // Every exception is caught here, so callers cannot tell whether the reset
                // succeeded.
                logger.Error("Exception during resetting user settings: {ex}", ex);
            }
        }
    }
}

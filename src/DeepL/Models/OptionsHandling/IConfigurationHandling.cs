using System;
using DeepL.Models.Account;

namespace DeepL.Models.OptionsHandling;

public interface IAppConfigurationHandling {
    void SaveUpdatedVersion( Version from, Version to );

    /// <summary>
    /// The versions of the last update, cleared once they have been read.
    /// </summary>
    (Version oldVersion, Version newVersion) GetAndClearUpdatedVersions();
}

public interface IDialogConfigurationHandling {
    int  NotificationOpenedCount                       { get; set; }
    bool HasReceivedFeedbackPrompt                     { get; set; }
    bool IsManualFirstStart                            { get; set; }
    bool HasDocumentTranslationOnboardingBeenShown     { get; set; }
    bool HasQuickyOnboardingBeenShown                  { get; set; }
    bool WantsToShowQuickyOnboarding                   { get; set; }
    bool HasOnboardingScreenBeenShownAtStart           { get; set; }
    bool HasSavedTranslationsOnboardingBaloonBeenShown { get; set; }
}

public interface IHiddenMenuConfigurationHandling {
    /// <summary>
    /// Resets all settings to their defaults and deletes the settings file.
    /// </summary>
    void ResetUserSettings();
}

public interface IUserConfigurationHandling {
    string? UserToken { get; }
    IUser   User      { get; set; }
}

public interface IWindowConfigurationHandling {
    MainWindowState LastWindowState      { get; }
    double?         WindowLeft           { get; }
    double?         WindowTop            { get; }
    double?         WindowHeight         { get; }
    double?         WindowWidth          { get; }
    bool            SetDefaultWindowSize { get; set; }

    /// <summary>
    /// Saves the window state, and the bounds unless the window is maximized.
    /// </summary>
    void SetPosition( MainWindowState windowState, double? left, double? top, double? width, double? height );
}

public interface IPersistedInput {
    string SsoIdentityProvider { get; }
}

public interface IPersistedInputHandling {
    string? SsoIdentityProvider { get; }
    void    Persist( IPersistedInput persistedInput );
}

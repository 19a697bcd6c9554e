using System;

namespace DeepL.Models.App;

/// <summary>
/// Paths of the application, handed in by the client.
/// </summary>
public interface IAppSpecificPaths {
    string UserSettingsFile { get; }
}

/// <summary>
/// Information about the running application, handed in by the client.
/// </summary>
public interface IAppInfo {
    Version Version { get; }
}

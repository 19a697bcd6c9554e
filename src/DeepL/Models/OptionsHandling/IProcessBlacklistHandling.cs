using System.Collections.Generic;
using DeepL.Utilities;

namespace DeepL.Models.OptionsHandling;

/// <summary>
/// The processes in which the shortcut is not handled.
/// </summary>
public interface IProcessBlacklistHandling {
    IReadOnlyList <ProcessInfo> ProcessBlacklist { get; }

    bool IsProcessBlacklisted( ProcessInfo processInfo );

    /// <returns>false if the process is blacklisted already</returns>
    bool AddProcessToBlacklist( ProcessInfo processInfo );

    bool RemoveProcessToBlacklist( ProcessInfo processInfo );
    void ClearBlacklist();
}

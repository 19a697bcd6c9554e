using System;

namespace DeepL.Models.OptionsHandling;

public sealed record ShortcutStatus( bool IsEnabled );

public interface IShortcutStatusChanger {
    /// <summary>
    /// The shortcut status, starting with the current one.
    /// </summary>
    IObservable <ShortcutStatus> Changes { get; }

    bool IsShortcutEnabled { get; set; }
}

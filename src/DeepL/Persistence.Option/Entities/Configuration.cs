/*
 * Defines the persisted configuration tree: Configuration owns one instance each of user, dialog,
 * main-window, saved-translations-window and app settings, created with the record and exposed
 * without setters, so callers change their properties in place rather than replacing them.
 */
using System;
using DeepL.Models.OptionsHandling;

namespace DeepL.Persistence.Option.Entities;

public sealed record WindowConfiguration {
    public MainWindowState LastWindowState { get; set; }
    /// <summary>
    /// Position and size are nullable doubles, so a value that was never stored stays null instead
    /// of reading as zero.
    /// </summary>
    public double?         WindowLeft       { get; set; }
    public double?         WindowTop        { get; set; }
    public double?         WindowHeight     { get; set; }
    public double?         WindowWidth      { get; set; }
    public bool            SetDefaultWindowSize { get; set; }
}

public sealed record AppConfiguration {
    public Version? UpdatedFromVersion { get; set; }
    public Version? UpdatedToVersion   { get; set; }
}

public sealed record Configuration {
    public           UserConfiguration   User                      { get; } = new();
    public           DialogConfiguration Dialog                    { get; } = new();
    public           WindowConfiguration Window                    { get; } = new();
    public           WindowConfiguration SavedTranslationsWindow   { get; } = new();
    public           AppConfiguration    App                       { get; } = new();
}

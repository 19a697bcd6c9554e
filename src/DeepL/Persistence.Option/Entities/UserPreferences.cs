/*
 * Holds the user's preferences in the shape they are serialized in. UserPreferences keeps the
 * shortcut, Quicky, screen-capture and document-translation settings as plain values, plus nested
 * proxy settings and a process blacklist. Keys are plain ints and the last glossary is a string
 * rather than Key and Guid values. The nested objects are get-only and created with the record, so
 * JsonStreamSerializer fills the existing instances rather than replacing them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DeepL.Models.DocumentTranslation;
using DeepL.Models.DocumentTranslation.Formality;
using DeepL.Models.DocumentTranslation.Pdf;
using DeepL.Models.OptionsHandling;

namespace DeepL.Persistence.Option.Entities;

public sealed record UserProxyPreferences {
    public bool                UseProxy       { get; set; }
    public ProxyProtocolScheme ProtocolScheme { get; set; }
    public string              IpAddress      { get; set; }
    public int                 Port           { get; set; }
}

public sealed record ProcessBlacklistDto {
    /// <summary>
    /// Starts as an empty list but is nullable, so a loaded file can still leave it null.
    /// </summary>
    public List <Process>? Value { get; set; } = new();
}

public sealed record UserPreferences {
    /// <summary>
    /// Key and modifier of the custom shortcut; the modifier is only set by files of schema 0.
    /// </summary>
    public int?                       ShortcutKey                { get; set; }
    public int?                       ShortcutModifierKey        { get; set; }
    public bool                       IsCustomShortcutEnabled    { get; set; }
    public bool                       IsShortcutDisabled         { get; set; }
    public bool                       ExitFromMenuWithoutPrompt  { get; set; }
    public int                        QuickyKey                  { get; set; }
    public bool                       IsQuickyEnabled            { get; set; }
    public double                     QuickyWidth                { get; set; }
    public double                     QuickyHeight               { get; set; }
    public string                     QuickyLastTargetLanguage   { get; set; }
    public int                        ScreenCaptureKey           { get; set; }
    public bool                       IsScreenCaptureEnabled     { get; set; }
    /// <summary>
    /// Starts as an empty array rather than null.
    /// </summary>
    public CultureInfo[]              ScreenCaptureLanguages     { get; set; } = Array.Empty <CultureInfo>();
    public DocTransSaveFolderStrategy DocTransSaveFolderStrategy { get; set; }
    public string                     DocTransSaveFolder         { get; set; }
    public string                     DocTransLastSelectedFolder { get; set; }
    public string                     DocTransLastTargetLanguage { get; set; }
    public DocTransFormality          DocTransLastFormality      { get; set; }
    /// <summary>
    /// A string here, unlike the Guid? that IUserPreferencesHandling exposes for the same setting.
    /// </summary>
    public string                     DocTransLastGlossary       { get; set; }
    public PdfTranslateStrategy       PdfTranslateStrategy       { get; set; }
    public ProcessBlacklistDto        ProcessBlacklist           { get; } = new();
    public UserProxyPreferences       ProxyPreferences           { get; } = new();
}

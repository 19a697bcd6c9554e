using System;
using System.Globalization;
using System.Reactive;
using DeepL.Models.DocumentTranslation;
using DeepL.Models.DocumentTranslation.Formality;
using DeepL.Models.DocumentTranslation.Pdf;
using DeepL.Utilities.Native;

namespace DeepL.Models.OptionsHandling;

/// <summary>
/// The user's preferences; each setter saves only a changed value.
/// </summary>
public interface IUserPreferencesHandling {
    void SetQuickySize( double width, double height );
    void SetDocTransSettings( DocTransSaveFolderStrategy strategy, string saveFolder );

    /// <summary>Fires when the custom shortcut or its switch changes.</summary>
    IObservable <Unit> ObserveCustomShortcutKeyChanges { get; }

    /// <summary>Fires when the Quicky key or its switch changes.</summary>
    IObservable <Unit> ObserveQuickyChanges { get; }

    /// <summary>Fires when the screen-capture key, its switch or its languages change.</summary>
    IObservable <Unit> ObserveScreenCaptureChanges { get; }

    /// <summary>The key of the custom shortcut.</summary>
    Key? CustomShortcutKey { get; set; }

    /// <summary>Whether the custom shortcut replaces the default one.</summary>
    bool IsCustomShortcutKeyEnabled { get; set; }

    /// <summary>Whether the menu's exit asks no question.</summary>
    bool ExitFromMenuWithoutPrompt { get; set; }

    /// <summary>The key that opens Quicky.</summary>
    Key QuickyKey { get; set; }

    /// <summary>Whether Quicky is on.</summary>
    bool IsQuickyEnabled { get; set; }

    Key ScreenCaptureKey { get; set; }

    /// <summary>Whether the screen capture is on.</summary>
    bool IsScreenCaptureEnabled { get; set; }

    /// <summary>The languages the screen capture recognizes.</summary>
    CultureInfo[] ScreenCaptureLanguages { get; set; }

    /// <summary>The width of the Quicky window.</summary>
    double QuickyWidth { get; }

    /// <summary>The height of the Quicky window.</summary>
    double QuickyHeight { get; }

    /// <summary>The last target language of Quicky.</summary>
    string QuickyLastTargetLanguage { get; set; }

    /// <summary>Where translated documents are saved.</summary>
    DocTransSaveFolderStrategy DocTransSaveFolderStrategy { get; set; }

    /// <summary>The folder for translated documents.</summary>
    string DocTransSaveFolder { get; set; }

    /// <summary>The folder last chosen for a document.</summary>
    string DocTransLastSelectedFolder { get; set; }

    /// <summary>The last target language of a document.</summary>
    string DocTransLastTargetLanguage { get; set; }

    /// <summary>The last formality of a document.</summary>
    DocTransFormality DocTransLastFormality { get; set; }

    /// <summary>The last glossary of a document, or null.</summary>
    Guid? DocTransLastGlossary { get; set; }

    /// <summary>How PDF documents are translated.</summary>
    PdfTranslateStrategy PdfTranslateStrategy { get; set; }
}

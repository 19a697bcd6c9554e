/*
 * Exposes the user preferences held inside the options repository entity as typed properties,
 * converting stored integers and strings to Key values and Guids on the way in and out. Each
 * setter writes straight into the repository's UserPreferences object and calls Save, most of them
 * only when the value actually differs. Three Unit subjects act as change signals: shortcut-key,
 * Quicky and screen-capture settings each push to their subject after saving, while the
 * document-translation, PDF and last-used values save silently. Quicky size is written only
 * through SetQuickySize, which updates both dimensions before a single save.
 */
using DeepL.Models.DocumentTranslation;
using DeepL.Models.DocumentTranslation.Formality;
using DeepL.Models.DocumentTranslation.Pdf;
using DeepL.Models.OptionsHandling;
using DeepL.Persistence.Option.Entities;
using DeepL.Utilities.Extensions;
using DeepL.Utilities.Native;
using JetBrains.Annotations;
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace DeepL.Persistence.Option.Handling
{
    public class UserPreferencesHandling : IUserPreferencesHandling
    {
        /// <summary>
        /// Source of the persisted Options entity; every read and write in this class goes through
        /// its Entity and its Save.
        /// </summary>
        private readonly IRepository<Entities.Options> repository;
        /// <summary>
        /// Signalled by CustomShortcutKey, IsCustomShortcutKeyEnabled and ExitFromMenuWithoutPrompt
        /// after each saved change; it carries no payload, so subscribers re-read the properties.
        /// </summary>
        private readonly Subject<Unit> observeCustomShortcutKeyChanges = new Subject<Unit>();
        /// <summary>
        /// Signalled by QuickyKey and IsQuickyEnabled after a saved change.
        /// </summary>
        private readonly Subject<Unit> observeQuickyChanges = new Subject<Unit>();
        /// <summary>
        /// Signalled by ScreenCaptureKey, IsScreenCaptureEnabled and ScreenCaptureLanguages after a
        /// saved change.
        /// </summary>
        private readonly Subject<Unit> observeScreenCaptureChanges = new Subject<Unit>();

        /// <summary>
        /// Re-read from the repository on every access instead of cached, so the handler always
        /// works on the entity the repository currently holds.
        /// </summary>
        [NotNull]
        private UserPreferences UserPreferences => repository.Entity.UserPreferences;

        public UserPreferencesHandling(IRepository<Entities.Options> repository, CompositeDisposable compositeDisposable)
        {
            this.repository = repository;
            // Passes the subjects to DisposeLaterBy together with the CompositeDisposable supplied
            // by the caller.
            observeCustomShortcutKeyChanges.DisposeLaterBy(compositeDisposable);
            observeQuickyChanges.DisposeLaterBy(compositeDisposable);
        }

        /// <summary>
        /// Writes both dimensions before one Save, with no equality check and no change signal; in
        /// this class it is the only way QuickyWidth and QuickyHeight change.
        /// </summary>
        public void SetQuickySize(double width, double height)
        {
            UserPreferences.QuickyWidth = width;
            UserPreferences.QuickyHeight = height;
            Save();
        }

        /// <summary>
        /// Sets strategy and folder together and saves once, always, even if both already match the
        /// stored values.
        /// </summary>
        public void SetDocTransSettings(DocTransSaveFolderStrategy strategy, [NotNull] string saveFolder)
        {
            UserPreferences.DocTransSaveFolderStrategy = strategy;
            UserPreferences.DocTransSaveFolder = saveFolder;
            Save();
        }

        /// <summary>
        /// Single funnel to repository.Save used by every setter in this class.
        /// </summary>
        private void Save()
        {
            repository.Save();
        }

        /// <inheritdoc />
        public IObservable<Unit> ObserveCustomShortcutKeyChanges => observeCustomShortcutKeyChanges.AsObservable();

        /// <inheritdoc />
        public IObservable<Unit> ObserveQuickyChanges => observeQuickyChanges.AsObservable();

        /// <inheritdoc />
        public IObservable<Unit> ObserveScreenCaptureChanges => observeScreenCaptureChanges.AsObservable();

        /// <inheritdoc />
        public Key? CustomShortcutKey
        {
            // The stored value is a nullable int; null means no custom key and survives the cast
            // as a null Key.
            get => (Key?)UserPreferences.ShortcutKey;
            set
            {
                // Comparing before writing avoids a save and a notification when the same key is
                // assigned again.
                if ((Key?)UserPreferences.ShortcutKey != value)
                {
                    UserPreferences.ShortcutKey = (int?)value;
                    // Saving before signalling means subscribers that read the preferences on
                    // notification already see the persisted value.
                    Save();
                    observeCustomShortcutKeyChanges.OnNextUnit();
                }
            }
        }

        /// <inheritdoc />
        public bool IsCustomShortcutKeyEnabled
        {
            get => UserPreferences.IsCustomShortcutEnabled;
            set
            {
                if (UserPreferences.IsCustomShortcutEnabled != value)
                {
                    UserPreferences.IsCustomShortcutEnabled = value;
                    Save();
                    observeCustomShortcutKeyChanges.OnNextUnit();
                }
            }
        }

        /// <inheritdoc />
        public bool ExitFromMenuWithoutPrompt
        {
            get => UserPreferences.ExitFromMenuWithoutPrompt;
            set
            {
                if (UserPreferences.ExitFromMenuWithoutPrompt != value)
                {
                    UserPreferences.ExitFromMenuWithoutPrompt = value;
                    Save();
                    // This setting reuses the shortcut-key subject, so toggling it also wakes
                    // shortcut-key subscribers.
                    observeCustomShortcutKeyChanges.OnNextUnit();
                }
            }
        }

        /// <inheritdoc />        
        public Key QuickyKey
        {
            // The key is stored as its numeric value in a non-nullable int and cast back to Key on
            // read.
            get => (Key)UserPreferences.QuickyKey;
            set
            {
                if (UserPreferences.QuickyKey != (int)value)
                {
                    UserPreferences.QuickyKey = (int)value;
                    Save();
                    observeQuickyChanges.OnNextUnit();
                }
            }
        }
        
        /// <inheritdoc />        
        public bool IsQuickyEnabled
        {
            get => UserPreferences.IsQuickyEnabled;
            set
            {
                if (UserPreferences.IsQuickyEnabled != value)
                {
                    UserPreferences.IsQuickyEnabled = value;
                    Save();                    
                    observeQuickyChanges.OnNextUnit();
                }
            }
        }

        public Key ScreenCaptureKey
        {
            get => (Key)UserPreferences.ScreenCaptureKey;
            set
            {
                if (UserPreferences.ScreenCaptureKey != (int)value)
                {
                    UserPreferences.ScreenCaptureKey = (int)value;
                    Save();
                    observeScreenCaptureChanges.OnNextUnit();
                }
            }
        }

        /// <inheritdoc />        
        public bool IsScreenCaptureEnabled
        {
            get => UserPreferences.IsScreenCaptureEnabled;
            set
            {
                if (UserPreferences.IsScreenCaptureEnabled != value)
                {
                    UserPreferences.IsScreenCaptureEnabled = value;
                    Save();
                    observeScreenCaptureChanges.OnNextUnit();
                }                
            }
        }

        /// <inheritdoc />        
        public System.Globalization.CultureInfo[] ScreenCaptureLanguages
        {
            get => UserPreferences.ScreenCaptureLanguages;
            set
            {
                // Arrays compare by reference here, so assigning a different array with identical
                // cultures still saves and notifies, while changing the stored array in place does
                // neither.
                if (UserPreferences.ScreenCaptureLanguages != value)
                {
                    UserPreferences.ScreenCaptureLanguages = value;
                    Save();
                    observeScreenCaptureChanges.OnNextUnit();
                }
            }
        }

        /// <inheritdoc />        
        public double QuickyWidth => UserPreferences.QuickyWidth;
        
        /// <inheritdoc />
        public double QuickyHeight => UserPreferences.QuickyHeight;
        
        /// <inheritdoc />        
        public string QuickyLastTargetLanguage
        {
            get => UserPreferences.QuickyLastTargetLanguage;
            set
            {
                // Saves on change but raises no signal, like all document-translation and
                // last-used settings below.
                if (UserPreferences.QuickyLastTargetLanguage != value)
                {
                    UserPreferences.QuickyLastTargetLanguage = value;
                    Save();
                }
            }
        }

        /// <inheritdoc />        
        public DocTransSaveFolderStrategy DocTransSaveFolderStrategy
        {
            get => UserPreferences.DocTransSaveFolderStrategy;
            set
            {
                if (UserPreferences.DocTransSaveFolderStrategy != value)
                {
                    UserPreferences.DocTransSaveFolderStrategy = value;
                    Save();
                }
            }
        }

        /// <inheritdoc />        
        public string DocTransSaveFolder
        {
            get => UserPreferences.DocTransSaveFolder;
            set
            {
                if (UserPreferences.DocTransSaveFolder != value)
                {
                    UserPreferences.DocTransSaveFolder = value;
                    Save();
                }
            }
        }

        /// <inheritdoc />        
        public string DocTransLastSelectedFolder
        {
            get => UserPreferences.DocTransLastSelectedFolder;
            set
            {
                if (UserPreferences.DocTransLastSelectedFolder != value)
                {
                    UserPreferences.DocTransLastSelectedFolder = value;
                    Save();
                }
            }
        }

        /// <inheritdoc />        
        public string DocTransLastTargetLanguage
        {
            get => UserPreferences.DocTransLastTargetLanguage;
            set
            {
                if (UserPreferences.DocTransLastTargetLanguage != value)
                {
                    UserPreferences.DocTransLastTargetLanguage = value;
                    Save();
                }
            }
        }

        /// <inheritdoc />        
        public DocTransFormality DocTransLastFormality
        {
            get => UserPreferences.DocTransLastFormality;
            set
            {
                if (UserPreferences.DocTransLastFormality != value)
                {
                    UserPreferences.DocTransLastFormality = value;
                    Save();
                }
            }
        }

        /// <inheritdoc />        
        public Guid? DocTransLastGlossary
        {
            // Stored as a string; anything TryParse rejects, including an empty or missing value,
            // reads back as null.
            get => Guid.TryParse(UserPreferences.DocTransLastGlossary, out Guid parsed)
                ? parsed
                : null;
            set
            {
                // A null Guid? turns into an empty string, so clearing the glossary stores an
                // empty string and the getter then yields null; a set Guid is written in the
                // standard hyphenated form, which TryParse reads back unchanged.
                var newValue = value.ToString();
                if (UserPreferences.DocTransLastGlossary != newValue)
                {
                    UserPreferences.DocTransLastGlossary = newValue;
                    Save();
                }
            }
        }

        /// <inheritdoc />        
        public PdfTranslateStrategy PdfTranslateStrategy
        {
            get => UserPreferences.PdfTranslateStrategy;
            set
            {
                // Saves only when the strategy differs; no subscriber is notified.
                if (UserPreferences.PdfTranslateStrategy != value)
                {
                    UserPreferences.PdfTranslateStrategy = value;
                    Save();
                }
            }
        }
    }
}

/*
 * Last state of the main window: either normal or maximized.
 */
namespace DeepL.Models.OptionsHandling;

public enum MainWindowState {
    Normal,
    Maximized,
}

/*
 * Chooses between the default save folder for translated documents and a custom one.
 */
namespace DeepL.Models.DocumentTranslation;

public enum DocTransSaveFolderStrategy {
    Default,
    Custom,
}

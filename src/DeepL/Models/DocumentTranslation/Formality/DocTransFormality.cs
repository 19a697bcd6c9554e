/*
 * Formality applied to a document translation: default, formal or informal.
 */
namespace DeepL.Models.DocumentTranslation.Formality;

public enum DocTransFormality {
    Default,
    Formal,
    Informal,
}

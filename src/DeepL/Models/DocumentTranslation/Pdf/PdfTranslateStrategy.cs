/*
 * How PDF documents are translated: the default way, or converted to DOCX.
 */
namespace DeepL.Models.DocumentTranslation.Pdf;

public enum PdfTranslateStrategy {
    Default,
    ConvertToDocx,
}

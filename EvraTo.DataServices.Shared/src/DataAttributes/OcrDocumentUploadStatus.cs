/*
 * OCR document upload status. Its only member, Passed, is ordinal 0.
 */
namespace EvraTo.DataServices.Shared.DataAttributes
{
    public enum OcrDocumentUploadStatus
    {
        Passed,
    }
}

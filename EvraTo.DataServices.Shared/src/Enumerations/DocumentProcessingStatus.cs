namespace EvraTo.DataServices.Shared.Enumerations
{
    /// <summary>
    /// The processing status of a received (OCR) document; a search sends the member's name as the
    /// status. The code names no member, so none is declared here.
    /// </summary>
    public enum DocumentProcessingStatus
    {
    }
}

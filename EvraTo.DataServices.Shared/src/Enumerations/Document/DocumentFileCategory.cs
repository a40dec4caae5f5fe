namespace EvraTo.DataServices.Shared.Enumerations.Document
{
    /// <summary>
    /// The kind of file a cloud document upload is limited to, passed to the upload view as its
    /// "FileType" parameter. The code names no member.
    /// </summary>
    public enum DocumentFileCategory
    {
    }
}

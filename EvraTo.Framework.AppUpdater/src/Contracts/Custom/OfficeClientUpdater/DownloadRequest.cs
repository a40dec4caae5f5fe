namespace EvraTo.Contracts.Custom.OfficeClientUpdater
{
    public class DownloadRequest
    {
        public string CurrentVersionNumber { get; set; }
        public string FileId { get; set; }
        public string VersionId { get; set; }
    }
}

namespace EvraTo.Contracts.Custom.OfficeClientUpdater
{    
    public class ErrorLogDetail
    {
        public string VersionId { get; set; }
        public string ErrorMessage { get; set; }
        public string User { get; set; }
        public string IpAddress { get; set; }
    }
}

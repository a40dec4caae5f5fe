namespace EvraTo.Contracts.Custom.OfficeClientUpdater
{
    public class UpdateFileDetail
    {
        public string FileId { get; set; }
        public string FileName { get; set; }
        public string CheckSumValue { get; set; }
        public bool IsFileExist { get; set; }
        public byte[] FileStream { get; set; }
        public int FileSize { get; set; }
        public bool IsSuccess { get; set; }
        public string ErrorMessage { get; set; }
    }
}

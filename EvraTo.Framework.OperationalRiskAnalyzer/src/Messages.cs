/*
 * Holds the fixed status strings reported when a document download succeeds or fails.
 */
namespace EvraTo.Framework.OperationalRiskAnalyzer
{
    public static class Messages
    {
        #region DownloadDocumentMessages
        public const string FileDownloadSuccessMessage = "File downloaded successfully.";
        public const string DocumentDownloadFailed = "Document download failed.";
        #endregion
    }
}

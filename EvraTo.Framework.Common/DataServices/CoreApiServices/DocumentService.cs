using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.ReportMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the DocumentAPI web API at the address in appSettings["DocumentService"].
    /// </summary>
    public class DocumentService : WebApiService, IDocumentService
    {
        public DocumentService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["DocumentService"], requiresToken: true, token, logger)
        {
        }

        public Task<List<CloudDocumentSearchResponse>> CloudDocumentSearch(object value, List<string> items, List<DocumentCategory> items2, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CloudDocumentSearchResponse>, object>(string.Format("api/v1/DocumentAPI/CloudDocumentSearch?value={0}", QueryString.Value(value)), new { items, items2 }, cancellationToken);
        }

        public Task<CloudDocumentDeleteResponse> DeleteCloudEntityDocument(CloudDocumentDeleteRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CloudDocumentDeleteResponse, CloudDocumentDeleteRequest>("api/v1/DocumentAPI/DeleteCloudEntityDocument", request, cancellationToken);
        }

        public Task<string> DownloadCloudDocument(string ettId, string datId, DocumentCategory category, ProgressIndicator progress, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, ProgressIndicator>(string.Format("api/v1/DocumentAPI/DownloadCloudDocument?ettId={0}&datId={1}&category={2}", QueryString.Value(ettId), QueryString.Value(datId), QueryString.Value(category)), progress, cancellationToken);
        }

        public Task<object> DownloadDocumentsFromCloud(DocumentDownloadParameters documentDownloadParameters)
        {
            return this.PostAsJSon<object, DocumentDownloadParameters>("api/v1/DocumentAPI/DownloadDocumentsFromCloud", documentDownloadParameters, CancellationToken.None);
        }

        public Task<string> DownloadMOCCloudDocument(string ettId, string datId, DocumentCategory documentCategory, ProgressIndicator progressIndicator, CancellationToken cancellationToken, CustomQueueRequest request)
        {
            return this.PostAsJSon<string, object>(string.Format("api/v1/DocumentAPI/DownloadMOCCloudDocument?ettId={0}&datId={1}&documentCategory={2}", QueryString.Value(ettId), QueryString.Value(datId), QueryString.Value(documentCategory)), new { progressIndicator, request }, cancellationToken);
        }

        public Task<CloudFile> GetCloudDocumentData(CloudDocumentDownloadRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CloudFile, CloudDocumentDownloadRequest>("api/v1/DocumentAPI/GetCloudDocumentData", request, cancellationToken);
        }

        public Task<string> GetCloudDocumentDownloadedPath(CloudDocumentDownloadRequest downloadRequest, ProgressIndicator progressIndicator, CustomQueueRequest customQueue, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/DocumentAPI/GetCloudDocumentDownloadedPath", new { downloadRequest, progressIndicator, customQueue }, cancellationToken);
        }

        public Task<string> GetCloudEntityDocument(CloudDocumentDownloadRequest request, ProgressIndicator progress, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/DocumentAPI/GetCloudEntityDocument", new { request, progress }, cancellationToken);
        }

        public Task<BitmapSource> GetCloudImageEntityDocument(CloudDocumentDownloadRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<BitmapSource, CloudDocumentDownloadRequest>("api/v1/DocumentAPI/GetCloudImageEntityDocument", request, cancellationToken);
        }

        public Task<string> GetCompanyDocument(string ettId, string value, ProgressIndicator progress, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, ProgressIndicator>(string.Format("api/v1/DocumentAPI/GetCompanyDocument?ettId={0}&value={1}", QueryString.Value(ettId), QueryString.Value(value)), progress, cancellationToken);
        }

        public Task<string> GetDefectWorkOrderDocument(string value, string dwdId, ProgressIndicator progress, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, ProgressIndicator>(string.Format("api/v1/DocumentAPI/GetDefectWorkOrderDocument?value={0}&dwdId={1}", QueryString.Value(value), QueryString.Value(dwdId)), progress, cancellationToken);
        }

        public Task<ImageSource> GetRenteviaEquipmentImage(string renteViaEquipmentDetailID, CancellationToken cancellationToken)
        {
            return this.Get<ImageSource>("api/v1/DocumentAPI/GetRenteviaEquipmentImage?renteViaEquipmentDetailID={0}", cancellationToken, QueryString.Value(renteViaEquipmentDetailID));
        }

        public Task<ImageSource> GetSparePartImage(object vivId, CancellationToken cancellationToken)
        {
            return this.Get<ImageSource>("api/v1/DocumentAPI/GetSparePartImage?vivId={0}", cancellationToken, QueryString.Value(vivId));
        }

        public Task<string> GetTechnicalDocument(object documentIdentifier, ProgressIndicator progress, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, ProgressIndicator>(string.Format("api/v1/DocumentAPI/GetTechnicalDocument?documentIdentifier={0}", QueryString.Value(documentIdentifier)), progress, cancellationToken);
        }

        public Task<string> ProcessDocumentDownload(ShipSureDocumentDownloadResponse response, ProgressIndicator progressIndicator, CustomQueueRequest request)
        {
            return this.PostAsJSon<string, object>("api/v1/DocumentAPI/ProcessDocumentDownload", new { response, progressIndicator, request }, CancellationToken.None);
        }

        public Task<bool> UploadCompanyMaintainerLogo(string companyId, string logoFilePath, object value, ProgressIndicator progressBar, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, ProgressIndicator>(string.Format("api/v1/DocumentAPI/UploadCompanyMaintainerLogo?companyId={0}&logoFilePath={1}&value={2}", QueryString.Value(companyId), QueryString.Value(logoFilePath), QueryString.Value(value)), progressBar, cancellationToken);
        }

        public Task<bool> UploadQrCodes(List<QrCodeUploadRequest> qrCodes, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, List<QrCodeUploadRequest>>("api/v1/DocumentAPI/UploadQrCodes", qrCodes, cancellationToken);
        }

        public Task<bool> UploadRenteviaEquipmentImage(object rENTEVIAEquipmentDetailID, object filePath, object value, ProgressIndicator progressBar, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, ProgressIndicator>(string.Format("api/v1/DocumentAPI/UploadRenteviaEquipmentImage?rENTEVIAEquipmentDetailID={0}&filePath={1}&value={2}", QueryString.Value(rENTEVIAEquipmentDetailID), QueryString.Value(filePath), QueryString.Value(value)), progressBar, cancellationToken);
        }

        public Task<ShipsureReportUploadResponse> UploadReportFile(string reportId, string filePath, ProgressIndicator progressIndicator, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<ShipsureReportUploadResponse, ProgressIndicator>(string.Format("api/v1/DocumentAPI/UploadReportFile?reportId={0}&filePath={1}", QueryString.Value(reportId), QueryString.Value(filePath)), progressIndicator, cancellationToken);
        }
    }
}

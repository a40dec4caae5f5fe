using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Model.ReportMaintainer;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the DocumentAPI web API.
    /// </summary>
    public interface IDocumentService
    {
        /// <summary>
        /// POST api/v1/DocumentAPI/CloudDocumentSearch
        /// </summary>
        Task<List<CloudDocumentSearchResponse>> CloudDocumentSearch(object value, List<string> items, List<DocumentCategory> items2, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentAPI/DeleteCloudEntityDocument
        /// </summary>
        Task<CloudDocumentDeleteResponse> DeleteCloudEntityDocument(CloudDocumentDeleteRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentAPI/DownloadCloudDocument
        /// </summary>
        Task<string> DownloadCloudDocument(string ettId, string datId, DocumentCategory category, ProgressIndicator progress, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentAPI/DownloadDocumentsFromCloud
        /// </summary>
        Task<object> DownloadDocumentsFromCloud(DocumentDownloadParameters documentDownloadParameters);

        /// <summary>
        /// POST api/v1/DocumentAPI/DownloadMOCCloudDocument
        /// </summary>
        Task<string> DownloadMOCCloudDocument(string ettId, string datId, DocumentCategory documentCategory, ProgressIndicator progressIndicator, CancellationToken cancellationToken, EvraTo.Framework.Common.Model.CustomQueueRequest request);

        /// <summary>
        /// POST api/v1/DocumentAPI/GetCloudDocumentData
        /// </summary>
        Task<CloudFile> GetCloudDocumentData(CloudDocumentDownloadRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentAPI/GetCloudDocumentDownloadedPath
        /// </summary>
        Task<string> GetCloudDocumentDownloadedPath(CloudDocumentDownloadRequest downloadRequest, ProgressIndicator progressIndicator, EvraTo.Framework.Common.Model.CustomQueueRequest customQueue, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentAPI/GetCloudEntityDocument
        /// </summary>
        Task<string> GetCloudEntityDocument(CloudDocumentDownloadRequest request, ProgressIndicator progress, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentAPI/GetCloudImageEntityDocument
        /// </summary>
        Task<BitmapSource> GetCloudImageEntityDocument(CloudDocumentDownloadRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentAPI/GetCompanyDocument
        /// </summary>
        Task<string> GetCompanyDocument(string ettId, string value, ProgressIndicator progress, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentAPI/GetDefectWorkOrderDocument
        /// </summary>
        Task<string> GetDefectWorkOrderDocument(string value, string dwdId, ProgressIndicator progress, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/DocumentAPI/GetRenteviaEquipmentImage
        /// </summary>
        Task<ImageSource> GetRenteviaEquipmentImage(string renteViaEquipmentDetailID, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/DocumentAPI/GetSparePartImage
        /// </summary>
        Task<ImageSource> GetSparePartImage(object vivId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentAPI/GetTechnicalDocument
        /// </summary>
        Task<string> GetTechnicalDocument(object documentIdentifier, ProgressIndicator progress, CancellationToken cancellationToken);

        /// <summary>
        /// Writes the downloaded document to a local file (the request's FilePath, else the downloads folder under the
        /// document's Identifier), opens it unless the request hides it, and returns its path.
        /// </summary>
        Task<string> ProcessDocumentDownload(ShipSureDocumentDownloadResponse response, ProgressIndicator progressIndicator, EvraTo.Framework.Common.Model.CustomQueueRequest request);

        /// <summary>
        /// POST api/v1/DocumentAPI/UploadCompanyMaintainerLogo
        /// </summary>
        Task<bool> UploadCompanyMaintainerLogo(string companyId, string logoFilePath, object value, ProgressIndicator progressBar, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentAPI/UploadQrCodes
        /// </summary>
        Task<bool> UploadQrCodes(List<QrCodeUploadRequest> qrCodes, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentAPI/UploadRenteviaEquipmentImage
        /// </summary>
        Task<bool> UploadRenteviaEquipmentImage(object rENTEVIAEquipmentDetailID, object filePath, object value, ProgressIndicator progressBar, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentAPI/UploadReportFile
        /// </summary>
        Task<ShipsureReportUploadResponse> UploadReportFile(string reportId, string filePath, ProgressIndicator progressIndicator, CancellationToken cancellationToken);
    }
}

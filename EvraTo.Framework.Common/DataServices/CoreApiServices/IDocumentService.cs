using System.Threading;
using System.Threading.Tasks;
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
        Task<object> CloudDocumentSearch(object @null, global::System.Collections.Generic.List<string> items, global::System.Collections.Generic.List<global::EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory> items2, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentAPI/DeleteCloudEntityDocument
        /// </summary>
        Task<object> DeleteCloudEntityDocument(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentAPI/DownloadCloudDocument
        /// </summary>
        Task<string> DownloadCloudDocument(string ettId, string @null, object category, global::EvraTo.Framework.Common.ViewModel.ProgressIndicator progress, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentAPI/DownloadDocumentsFromCloud
        /// </summary>
        Task<object> DownloadDocumentsFromCloud(object documentDownloadParameters);

        /// <summary>
        /// POST api/v1/DocumentAPI/DownloadMOCCloudDocument
        /// </summary>
        Task<string> DownloadMOCCloudDocument(object ettId, object datId, global::EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory documentCategory, global::EvraTo.Framework.Common.ViewModel.ProgressIndicator progressIndicator, CancellationToken cancellationToken, object request);

        /// <summary>
        /// POST api/v1/DocumentAPI/GetCloudDocumentData
        /// </summary>
        Task<object> GetCloudDocumentData(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentAPI/GetCloudDocumentDownloadedPath
        /// </summary>
        Task<string> GetCloudDocumentDownloadedPath(object downloadRequest, global::EvraTo.Framework.Common.ViewModel.ProgressIndicator progressIndicator, object customQueue, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentAPI/GetCloudEntityDocument
        /// </summary>
        Task<string> GetCloudEntityDocument(object request, global::EvraTo.Framework.Common.ViewModel.ProgressIndicator progress, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentAPI/GetCloudImageEntityDocument
        /// </summary>
        Task<global::System.Windows.Media.ImageSource> GetCloudImageEntityDocument(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/DocumentAPI/GetCompanyDocument
        /// </summary>
        Task<string> GetCompanyDocument(string ettId, object empty, object progress, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentAPI/GetDefectWorkOrderDocument
        /// </summary>
        Task<global::System.String> GetDefectWorkOrderDocument(object empty, object dwdId, global::EvraTo.Framework.Common.ViewModel.ProgressIndicator progress, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/DocumentAPI/GetRenteviaEquipmentImage
        /// </summary>
        Task<global::System.Windows.Media.ImageSource> GetRenteviaEquipmentImage(string renteViaEquipmentDetailID, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/DocumentAPI/GetSparePartImage
        /// </summary>
        Task<global::System.Windows.Media.ImageSource> GetSparePartImage(object vivId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentAPI/GetTechnicalDocument
        /// </summary>
        Task<string> GetTechnicalDocument(object documentIdentifier, global::EvraTo.Framework.Common.ViewModel.ProgressIndicator progress, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentAPI/ProcessDocumentDownload
        /// </summary>
        Task<string> ProcessDocumentDownload(object response, global::EvraTo.Framework.Common.ViewModel.ProgressIndicator progressIndicator, object request);

        /// <summary>
        /// GET api/v1/DocumentAPI/UploadCompanyMaintainerLogo
        /// </summary>
        Task<bool> UploadCompanyMaintainerLogo(string companyId, string logoFilePath, object getFileName, object progressBar, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentAPI/UploadQrCodes
        /// </summary>
        Task<bool> UploadQrCodes(object qrCodes, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentAPI/UploadRenteviaEquipmentImage
        /// </summary>
        Task<bool> UploadRenteviaEquipmentImage(object rENTEVIAEquipmentDetailID, object filePath, object getFileName, global::EvraTo.Framework.Common.ViewModel.ProgressIndicator progressBar, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentAPI/UploadReportFile
        /// </summary>
        Task<object> UploadReportFile(string reportId, string filePath, global::EvraTo.Framework.Common.ViewModel.ProgressIndicator progressIndicator, CancellationToken cancellationToken);
    }
}

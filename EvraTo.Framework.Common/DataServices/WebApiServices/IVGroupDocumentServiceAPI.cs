using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Reporting;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.ShipSure.DAL.TypedViewClasses;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the VGroupDocumentAPI web API.
    /// </summary>
    public interface IVGroupDocumentServiceAPI
    {
        /// <summary>
        /// POST api/v1/VGroupDocumentAPI/CloudDocumentSearch
        /// </summary>
        Task<List<CloudDocumentSearchResponse>> CloudDocumentSearch(CloudDocumentSearchRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VGroupDocumentAPI/CloudDocumentSearchFirst
        /// </summary>
        Task<CloudDocumentDetailsSearchResponse> CloudDocumentSearchFirst(CloudDocumentDetailsSearchRequest cloudRequest, CancellationToken cancellationToken = default);

        /// <summary>
        /// GET api/v1/VGroupDocumentAPI/DeleteDocument
        /// </summary>
        Task<bool> DeleteDocument(string cloudDocumentIdentifier, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VGroupDocumentAPI/DownloadCrewTemplate
        /// </summary>
        Task<string> DownloadCrewTemplate(object fileName, ProgressIndicator progressIndicator, EvraTo.Framework.Common.Model.CustomQueueRequest customQueue, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VGroupDocumentAPI/DownloadDocument
        /// </summary>
        Task<string> DownloadDocument(DownloadDocumentRequest request, EvraTo.Framework.Common.Model.CustomQueueRequest request2, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VGroupDocumentAPI/DownloadDocument
        /// </summary>
        Task<string> DownloadDocument(DownloadDocumentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VGroupDocumentAPI/DownloadDocumentAsPDF
        /// </summary>
        Task<string> DownloadDocumentAsPDF(DownloadDocumentRequest request, EvraTo.Framework.Common.Model.CustomQueueRequest queueRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VGroupDocumentAPI/DownloadDocumentByMatchedId
        /// </summary>
        Task<string> DownloadDocumentByMatchedId(DownloadDocumentRequest request, object value, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VGroupDocumentAPI/DownloadInvoiceDocument
        /// </summary>
        Task<string> DownloadInvoiceDocument(DownloadInvoiceDocumentRequest request, EvraTo.Framework.Common.Model.CustomQueueRequest customQueueRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VGroupDocumentAPI/DownloadInvoiceDocument
        /// </summary>
        Task<string> DownloadInvoiceDocument(DownloadInvoiceDocumentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VGroupDocumentAPI/DownloadThumbnail
        /// </summary>
        Task<ThumbnailDownloadResponse> DownloadThumbnail(ThumbnailDownloadRequestNew request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VGroupDocumentAPI/GenerateDocumentOnExternalLocation
        /// </summary>
        Task<ExternalDocumentImplementationResponse> GenerateDocumentOnExternalLocation(DownloadExternalDocumentImplementationRequest docRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VGroupDocumentAPI/GetAllDocuments
        /// </summary>
        Task<List<DocumentDetail>> GetAllDocuments(DirectQueryFilter filter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VGroupDocumentAPI/GetAllowedExtension
        /// </summary>
        Task<List<CloudEntityExtensionDetail>> GetAllowedExtension(string etxId, string @null, CancellationToken cancellationToken = default);

        /// <summary>
        /// POST api/v1/VGroupDocumentAPI/GetCloudDocumentCount
        /// </summary>
        Task<int> GetCloudDocumentCount(CloudDocumentDetailsSearchRequest documentRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VGroupDocumentAPI/GetCloudDocumentData
        /// </summary>
        Task<CloudDocumentData> GetCloudDocumentData(DownloadDocumentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VGroupDocumentAPI/GetCloudDocumentSearch
        /// </summary>
        Task<List<CloudDocumentCountResponse>> GetCloudDocumentSearch(List<CloudDocumentCountRequest> items, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VGroupDocumentAPI/GetCloudTableDetailByTableName
        /// </summary>
        Task<CloudEntityTableDetail> GetCloudTableDetailByTableName(string etxId, string value, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VGroupDocumentAPI/GetCompanyMaintainerLogo
        /// </summary>
        Task<ImageSource> GetCompanyMaintainerLogo(string companyId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VGroupDocumentAPI/GetCrewImage
        /// </summary>
        Task<ImageSource> GetCrewImage(object crewId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VGroupDocumentAPI/GetSalesInvoiceTemplateLogo
        /// </summary>
        Task<ImageSource> GetSalesInvoiceTemplateLogo(string imageId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VGroupDocumentAPI/GetVesselSalesInvoiceTemplateLogo
        /// </summary>
        Task<ShipSureDocumentDownloadDetailResponse> GetVesselSalesInvoiceTemplateLogo(object vtdId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VGroupDocumentAPI/UpdateCloudDocumentMetatdata
        /// </summary>
        Task<bool> UpdateCloudDocumentMetatdata(CloudFileRequestNew cloudFile, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VGroupDocumentAPI/UploadCloudDocument
        /// </summary>
        Task<ApiCloudDocumentUploadResponse> UploadCloudDocument(CloudFileRequestNew cloudFileRequestNew, string invoiceDocumentId, string fileName, string documentDescription, bool requiredToSync, CloudEntityExtensionDetail extDetail, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VGroupDocumentAPI/UploadCrewTemplate
        /// </summary>
        Task<bool> UploadCrewTemplate(object crewDocumentRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VGroupDocumentAPI/UploadVesselSalesInvoiceTemplateLogo
        /// </summary>
        Task<UploadDocumentResponse> UploadVesselSalesInvoiceTemplateLogo(object request, CancellationToken cancellationToken);
    }
}

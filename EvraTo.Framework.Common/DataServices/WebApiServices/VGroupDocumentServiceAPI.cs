/*
 * Searches, downloads, uploads and updates cloud documents, logos and templates through a document
 * web service. Simple key lookups are GETs with keys filling numbered query placeholders, while
 * searches post a request object. Several downloads combine two arguments into one anonymous
 * object as the POST body. A few calls put one value in the address through string.Format and the
 * rest in the body. The constructor sets the base address from configuration and the access token,
 * which WebApiService applies to each call.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Reporting;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.ShipSure.DAL.TypedViewClasses;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the VGroupDocumentAPI web API at the address in appSettings["SolmeLixDocumentServiceAPI"].
    /// </summary>
    public class VGroupDocumentServiceAPI : WebApiService, IVGroupDocumentServiceAPI
    {
        /// <summary>
        /// The settings key is SolmeLixDocumentServiceAPI, while every path in this class begins
        /// with api/v1/VGroupDocumentAPI. Both must point at the same service.
        /// </summary>
        public VGroupDocumentServiceAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SolmeLixDocumentServiceAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<List<CloudDocumentSearchResponse>> CloudDocumentSearch(CloudDocumentSearchRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<CloudDocumentSearchResponse>, CloudDocumentSearchRequest>("api/v1/VGroupDocumentAPI/CloudDocumentSearch", request, cancellationToken);
        }

        /// <summary>
        /// The cancellation token is optional. Omitting it yields CancellationToken.None, so the
        /// caller then has no way to cancel the call.
        /// </summary>
        public Task<CloudDocumentDetailsSearchResponse> CloudDocumentSearchFirst(CloudDocumentDetailsSearchRequest cloudRequest, CancellationToken cancellationToken = default)
        {
            return this.PostAsJSon<CloudDocumentDetailsSearchResponse, CloudDocumentDetailsSearchRequest>("api/v1/VGroupDocumentAPI/CloudDocumentSearchFirst", cloudRequest, cancellationToken);
        }

        public Task<bool> DeleteDocument(string cloudDocumentIdentifier, CancellationToken cancellationToken)
        {
            // Deletion goes out as a GET with the identifier in the query, and the reply is read
            // as a plain bool.
            return this.Get<bool>("api/v1/VGroupDocumentAPI/DeleteDocument?cloudDocumentIdentifier={0}", cancellationToken, QueryString.Value(cloudDocumentIdentifier));
        }

        public Task<string> DownloadCrewTemplate(object fileName, ProgressIndicator progressIndicator, CustomQueueRequest customQueue, CancellationToken cancellationToken)
        {
            // The file name reaches the address through string.Format. The progress indicator and
            // queue request travel in an anonymous object whose member names come from the
            // variable names, so renaming either parameter renames the posted member.
            return this.PostAsJSon<string, object>(string.Format("api/v1/VGroupDocumentAPI/DownloadCrewTemplate?fileName={0}", QueryString.Value(fileName)), new { progressIndicator, customQueue }, cancellationToken);
        }

        public Task<string> DownloadDocument(DownloadDocumentRequest request, CustomQueueRequest request2, CancellationToken cancellationToken)
        {
            // Both arguments are posted in one anonymous object with members named request and
            // request2.
            return this.PostAsJSon<string, object>("api/v1/VGroupDocumentAPI/DownloadDocument", new { request, request2 }, cancellationToken);
        }

        public Task<string> DownloadDocument(DownloadDocumentRequest request, CancellationToken cancellationToken)
        {
            // This overload forwards to the one above with the default CustomQueueRequest, so the
            // body's request2 member carries that default value.
            return this.DownloadDocument(request, default(CustomQueueRequest), cancellationToken);
        }

        public Task<string> DownloadDocumentAsPDF(DownloadDocumentRequest request, CustomQueueRequest queueRequest, CancellationToken cancellationToken)
        {
            // Same pairing as DownloadDocument, but the second member is named queueRequest and
            // the path asks for a PDF.
            return this.PostAsJSon<string, object>("api/v1/VGroupDocumentAPI/DownloadDocumentAsPDF", new { request, queueRequest }, cancellationToken);
        }

        public Task<string> DownloadDocumentByMatchedId(DownloadDocumentRequest request, object value, CancellationToken cancellationToken)
        {
            // The value is formatted into the query, while the request alone forms the body.
            return this.PostAsJSon<string, DownloadDocumentRequest>(string.Format("api/v1/VGroupDocumentAPI/DownloadDocumentByMatchedId?value={0}", QueryString.Value(value)), request, cancellationToken);
        }

        public Task<string> DownloadInvoiceDocument(DownloadInvoiceDocumentRequest request, CustomQueueRequest customQueueRequest, CancellationToken cancellationToken)
        {
            // Both arguments are posted together, with the members named request and
            // customQueueRequest.
            return this.PostAsJSon<string, object>("api/v1/VGroupDocumentAPI/DownloadInvoiceDocument", new { request, customQueueRequest }, cancellationToken);
        }

        public Task<string> DownloadInvoiceDocument(DownloadInvoiceDocumentRequest request, CancellationToken cancellationToken)
        {
            // This overload forwards with the default CustomQueueRequest in place of a queue
            // request.
            return this.DownloadInvoiceDocument(request, default(CustomQueueRequest), cancellationToken);
        }

        public Task<ThumbnailDownloadResponse> DownloadThumbnail(ThumbnailDownloadRequestNew request, CancellationToken cancellationToken)
        {
            // Posts the thumbnail request and reads a single ThumbnailDownloadResponse.
            return this.PostAsJSon<ThumbnailDownloadResponse, ThumbnailDownloadRequestNew>("api/v1/VGroupDocumentAPI/DownloadThumbnail", request, cancellationToken);
        }

        public Task<ExternalDocumentImplementationResponse> GenerateDocumentOnExternalLocation(DownloadExternalDocumentImplementationRequest docRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<ExternalDocumentImplementationResponse, DownloadExternalDocumentImplementationRequest>("api/v1/VGroupDocumentAPI/GenerateDocumentOnExternalLocation", docRequest, cancellationToken);
        }

        public Task<List<DocumentDetail>> GetAllDocuments(DirectQueryFilter filter, CancellationToken cancellationToken)
        {
            // The filter is posted as the body, and the matching documents come back as a plain
            // list.
            return this.PostAsJSon<List<DocumentDetail>, DirectQueryFilter>("api/v1/VGroupDocumentAPI/GetAllDocuments", filter, cancellationToken);
        }

        public Task<List<CloudEntityExtensionDetail>> GetAllowedExtension(string etxId, string @null, CancellationToken cancellationToken = default)
        {
            // The second argument is named @null and sent under the query name null. etxId fills
            // {0} and that value fills {1}. The token is optional here.
            return this.Get<List<CloudEntityExtensionDetail>>("api/v1/VGroupDocumentAPI/GetAllowedExtension?etxId={0}&null={1}", cancellationToken, QueryString.Value(etxId), QueryString.Value(@null));
        }

        public Task<int> GetCloudDocumentCount(CloudDocumentDetailsSearchRequest documentRequest, CancellationToken cancellationToken)
        {
            // Posts the same request type as CloudDocumentSearchFirst but reads the reply as an
            // int count.
            return this.PostAsJSon<int, CloudDocumentDetailsSearchRequest>("api/v1/VGroupDocumentAPI/GetCloudDocumentCount", documentRequest, cancellationToken);
        }

        public Task<CloudDocumentData> GetCloudDocumentData(DownloadDocumentRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<CloudDocumentData, DownloadDocumentRequest>("api/v1/VGroupDocumentAPI/GetCloudDocumentData", request, cancellationToken);
        }

        public Task<List<CloudDocumentCountResponse>> GetCloudDocumentSearch(List<CloudDocumentCountRequest> items, CancellationToken cancellationToken)
        {
            // The whole list of requests goes in one body, and one list of responses comes back.
            return this.PostAsJSon<List<CloudDocumentCountResponse>, List<CloudDocumentCountRequest>>("api/v1/VGroupDocumentAPI/GetCloudDocumentSearch", items, cancellationToken);
        }

        public Task<CloudEntityTableDetail> GetCloudTableDetailByTableName(string etxId, string value, CancellationToken cancellationToken)
        {
            // etxId fills {0} and value fills {1}. The reply is a single table detail.
            return this.Get<CloudEntityTableDetail>("api/v1/VGroupDocumentAPI/GetCloudTableDetailByTableName?etxId={0}&value={1}", cancellationToken, QueryString.Value(etxId), QueryString.Value(value));
        }

        public Task<ImageSource> GetCompanyMaintainerLogo(string companyId, CancellationToken cancellationToken)
        {
            // This call and the two image calls below read the reply directly as a WPF
            // ImageSource, which is why System.Windows.Media is imported.
            return this.Get<ImageSource>("api/v1/VGroupDocumentAPI/GetCompanyMaintainerLogo?companyId={0}", cancellationToken, QueryString.Value(companyId));
        }

        public Task<ImageSource> GetCrewImage(object crewId, CancellationToken cancellationToken)
        {
            // crewId is typed object and goes through QueryString.Value like the string keys.
            return this.Get<ImageSource>("api/v1/VGroupDocumentAPI/GetCrewImage?crewId={0}", cancellationToken, QueryString.Value(crewId));
        }

        public Task<ImageSource> GetSalesInvoiceTemplateLogo(string imageId, CancellationToken cancellationToken)
        {
            return this.Get<ImageSource>("api/v1/VGroupDocumentAPI/GetSalesInvoiceTemplateLogo?imageId={0}", cancellationToken, QueryString.Value(imageId));
        }

        public Task<ShipSureDocumentDownloadDetailResponse> GetVesselSalesInvoiceTemplateLogo(object vtdId, CancellationToken cancellationToken)
        {
            // Unlike the logo calls above, this one returns a
            // ShipSureDocumentDownloadDetailResponse rather than an ImageSource.
            return this.Get<ShipSureDocumentDownloadDetailResponse>("api/v1/VGroupDocumentAPI/GetVesselSalesInvoiceTemplateLogo?vtdId={0}", cancellationToken, QueryString.Value(vtdId));
        }

        public Task<bool> UpdateCloudDocumentMetatdata(CloudFileRequestNew cloudFile, CancellationToken cancellationToken)
        {
            // Posts the file request and reads the outcome as a bare bool.
            return this.PostAsJSon<bool, CloudFileRequestNew>("api/v1/VGroupDocumentAPI/UpdateCloudDocumentMetatdata", cloudFile, cancellationToken);
        }

        /// <summary>
        /// File.ReadAllBytes runs while the body is built, before any request is sent and outside
        /// the returned task. A missing or unreadable file therefore throws from this method
        /// itself, and the whole file is held in memory. Path.GetFileName drops the folders, so
        /// C:\Docs\inv.pdf is sent as inv.pdf. requiredToSync also goes through QueryString.Value
        /// into {3}.
        /// </summary>
        public Task<ApiCloudDocumentUploadResponse> UploadCloudDocument(CloudFileRequestNew cloudFileRequestNew, string invoiceDocumentId, string fileName, string documentDescription, bool requiredToSync, CloudEntityExtensionDetail extDetail, CancellationToken cancellationToken)
        {
            // fileName is the local file: its name goes in the address and its bytes in the body.
            return this.PostAsJSon<ApiCloudDocumentUploadResponse, object>(string.Format("api/v1/VGroupDocumentAPI/UploadCloudDocument?invoiceDocumentId={0}&fileName={1}&documentDescription={2}&requiredToSync={3}", QueryString.Value(invoiceDocumentId), QueryString.Value(System.IO.Path.GetFileName(fileName)), QueryString.Value(documentDescription), QueryString.Value(requiredToSync)), new { cloudFileRequestNew, extDetail, byteStream = System.IO.File.ReadAllBytes(fileName) }, cancellationToken);
        }

        public Task<bool> UploadCrewTemplate(object crewDocumentRequest, CancellationToken cancellationToken)
        {
            // The body is untyped, so its shape is whatever the caller supplies, and the reply is
            // a bare bool.
            return this.PostAsJSon<bool, object>("api/v1/VGroupDocumentAPI/UploadCrewTemplate", crewDocumentRequest, cancellationToken);
        }

        public Task<UploadDocumentResponse> UploadVesselSalesInvoiceTemplateLogo(object request, CancellationToken cancellationToken)
        {
            // Also posts an untyped object, and reads the reply as an UploadDocumentResponse.
            return this.PostAsJSon<UploadDocumentResponse, object>("api/v1/VGroupDocumentAPI/UploadVesselSalesInvoiceTemplateLogo", request, cancellationToken);
        }
    }
}

/*
 * Gives callers document-processing calls. Attachment lists for an invoice header, or for a header
 * and a detail, and an OCR import are fetched by GET, with their identifiers filled into route
 * placeholders. A received-documents search is posted instead. Each method returns the inherited
 * helper's task without awaiting it.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the DocumentProcessingClient web API at the address in appSettings["DocumentProcessingClient"].
    /// </summary>
    public class DocumentProcessingClient : WebApiService, IDocumentProcessingClient
    {
        public DocumentProcessingClient(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["DocumentProcessingClient"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// The values fill the placeholders in argument order, inhId into {0} and indId into {1}.
        /// </summary>
        public Task<List<EvraTo.Framework.Common.Model.Finance.OCRRecoveryFileStatusResponse>> GetAttachmentByHeaderAndDetailId(string inhId, string indId, CancellationToken cancellationToken)
        {
            return this.Get<List<EvraTo.Framework.Common.Model.Finance.OCRRecoveryFileStatusResponse>>("api/v1/DocumentProcessingClient/GetAttachmentByHeaderAndDetailId?inhId={0}&indId={1}", cancellationToken, QueryString.Value(inhId), QueryString.Value(indId));
        }

        /// <summary>
        /// inhId is typed object, so any value can be passed; it goes through QueryString.Value
        /// like the string identifiers.
        /// </summary>
        public Task<List<EvraTo.Framework.Common.Model.Finance.OCRRecoveryFileStatusResponse>> GetAttachmentByHeaderId(object inhId, CancellationToken cancellationToken)
        {
            return this.Get<List<EvraTo.Framework.Common.Model.Finance.OCRRecoveryFileStatusResponse>>("api/v1/DocumentProcessingClient/GetAttachmentByHeaderId?inhId={0}", cancellationToken, QueryString.Value(inhId));
        }

        public Task<EvraTo.Framework.Common.Model.Finance.PagedListDTO<EvraTo.Framework.Common.Model.Finance.SearchReceivedDocumentsResponse>> SearchReceivedDocuments(object searchRequest, PagedRequest request, CancellationToken cancellationToken)
        {
            // Both arguments go in one anonymous body whose members take the parameter names,
            // searchRequest and request, so the service has to read them under those names.
            return this.PostAsJSon<EvraTo.Framework.Common.Model.Finance.PagedListDTO<EvraTo.Framework.Common.Model.Finance.SearchReceivedDocumentsResponse>, object>("api/v1/DocumentProcessingClient/SearchReceivedDocuments", new { searchRequest, request }, cancellationToken);
        }

        public Task<EvraTo.Framework.Common.Model.Finance.OCRRecoveryFileImportResponse> UploadOcrFile(object oCRRecoveryFileImport, CancellationToken cancellationToken)
        {
            // The import object travels in the query string through QueryString.Value, not as a
            // body, and the answer is read as an import response.
            return this.Get<EvraTo.Framework.Common.Model.Finance.OCRRecoveryFileImportResponse>("api/v1/DocumentProcessingClient/UploadOcrFile?oCRRecoveryFileImport={0}", cancellationToken, QueryString.Value(oCRRecoveryFileImport));
        }
    }
}

/*
 * Gives typed asynchronous access to the document endpoints of one web API. The constructor sets
 * up WebApiService with the configured address, a token requirement and the logger. Each method
 * passes its fixed relative path, any body or query value and the cancellation token to the
 * inherited Get or PostAsJSon helper and returns that task as is. Only the single-document lookup
 * uses a GET; every other method posts its input as JSON.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Login;
using EvraTo.Framework.Common.Model.Marine.Document;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSMarineDocumentAPI web API at the address in appSettings["SSMarineDocumentAPI"].
    /// </summary>
    public class SSMarineDocumentAPI : WebApiService, ISSMarineDocumentAPI
    {
        /// <summary>
        /// The appSettings value is read at construction, and if the key is missing, null goes to
        /// the base unchanged.
        /// </summary>
        public SSMarineDocumentAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSMarineDocumentAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<DocumentDetail> GetDocumentByDatId(string documentId, CancellationToken cancellationToken)
        {
            // QueryString.Value(documentId) fills the {0} placeholder; documentId is passed
            // through without any check here.
            return this.Get<DocumentDetail>("api/v1/SSMarineDocumentAPI/GetDocumentByDatId?documentId={0}", cancellationToken, QueryString.Value(documentId));
        }

        public Task<List<DocumentDetail>> GetDocumentDetails(DocumentDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<DocumentDetail>, DocumentDetailRequest>("api/v1/SSMarineDocumentAPI/GetDocumentDetails", request, cancellationToken);
        }

        public Task<int?> GetMaxAttachmentSizeByVesselProfile(MaxAttachmentSizeRequest request, CancellationToken cancellationToken)
        {
            // The reply type is int?, so a call can complete with no size at all, and callers must
            // handle null.
            return this.PostAsJSon<int?, MaxAttachmentSizeRequest>("api/v1/SSMarineDocumentAPI/GetMaxAttachmentSizeByVesselProfile", request, cancellationToken);
        }

        public Task<List<OnboardDocumentDetails>> GetOnboardDocumentsDetails(OnboardDocumentDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OnboardDocumentDetails>, OnboardDocumentDetailRequest>("api/v1/SSMarineDocumentAPI/GetOnboardDocumentsDetails", request, cancellationToken);
        }

        public Task<List<SubModuleCategory>> GetSubModuleCategory(SubModuleCategoryRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<SubModuleCategory>, SubModuleCategoryRequest>("api/v1/SSMarineDocumentAPI/GetSubModuleCategory", request, cancellationToken);
        }

        public Task<UpdateResponse<List<DocumentDetail>>> SaveDocumentDetails(SaveDocumentRequest request, CancellationToken cancellationToken)
        {
            // Saving returns the affected documents inside an UpdateResponse, not as a bare list.
            return this.PostAsJSon<UpdateResponse<List<DocumentDetail>>, SaveDocumentRequest>("api/v1/SSMarineDocumentAPI/SaveDocumentDetails", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> UpdateCloudTransferToOfficeStatus(List<string> requestEttId, CancellationToken cancellationToken)
        {
            // The body is just the list of ids, posted as a JSON array, and an empty list is still
            // sent.
            return this.PostAsJSon<UpdateResponse<bool>, List<string>>("api/v1/SSMarineDocumentAPI/UpdateCloudTransferToOfficeStatus", requestEttId, cancellationToken);
        }
    }
}

/*
 * Gives callers document-manager lookups. Five methods post a request object to a route under
 * api/v1/DocumentManagerAPI, and one reads a web address by GET. Each returns the inherited
 * helper's task without awaiting it, and nothing is kept between calls. The base address comes
 * from the DocumentManagerCoreAPI app setting, read once in the constructor.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Document.SearchTasks;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Model.Marine.Filters.DocumentManager;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the DocumentManagerAPI web API at the address in appSettings["DocumentManagerCoreAPI"].
    /// </summary>
    public class DocumentManagerCoreAPI : WebApiService, IDocumentManagerCoreAPI
    {
        /// <summary>
        /// A missing app setting gives null here, which goes to the base class unchanged; the token
        /// and logger are passed on with requiresToken set.
        /// </summary>
        public DocumentManagerCoreAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["DocumentManagerCoreAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// Returns whatever list the service answers; nothing is filtered or sorted here.
        /// </summary>
        public Task<List<DocManLinkedModuleCountResponse>> GetDocManFilesLinkedModulesCount(DocManLinkedModuleCountRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<DocManLinkedModuleCountResponse>, DocManLinkedModuleCountRequest>("api/v1/DocumentManagerAPI/GetDocManFilesLinkedModulesCount", request, cancellationToken);
        }

        public Task<List<DocumentManagerSearchResponse>> GetEttIdsForDocumentSearch(DocumentManagerSearchRequest requestEttIds, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<DocumentManagerSearchResponse>, DocumentManagerSearchRequest>("api/v1/DocumentManagerAPI/GetEttIdsForDocumentSearch", requestEttIds, cancellationToken);
        }

        public Task<List<LinkedDocumentManagerResponse>> GetLinkedDocumentManagerDetails(LinkedModuleDetailRequest linkedModuleRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedDocumentManagerResponse>, LinkedModuleDetailRequest>("api/v1/DocumentManagerAPI/GetLinkedDocumentManagerDetails", linkedModuleRequest, cancellationToken);
        }

        /// <summary>
        /// The list comes back inside the shared PagedResponse wrapper rather than bare, unlike the
        /// other lists in this class.
        /// </summary>
        public Task<EvraTo.DataServices.Shared.PagedResponse<List<DocManFolderResponse>>> GetPublishedDocumentAndFolders(DocManFolderGetRequest fileRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<EvraTo.DataServices.Shared.PagedResponse<List<DocManFolderResponse>>, DocManFolderGetRequest>("api/v1/DocumentManagerAPI/GetPublishedDocumentAndFolders", fileRequest, cancellationToken);
        }

        /// <summary>
        /// The response type is named in full, taking the one from the
        /// Marine.NodeJs.DocumentManager namespace.
        /// </summary>
        public Task<List<EvraTo.Framework.Common.Model.Marine.NodeJs.DocumentManager.SearchedDocumentDetailResponse>> GetSearchedDocumentDetails(SearchedDocumentDetailRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EvraTo.Framework.Common.Model.Marine.NodeJs.DocumentManager.SearchedDocumentDetailResponse>, SearchedDocumentDetailRequest>("api/v1/DocumentManagerAPI/GetSearchedDocumentDetails", request, cancellationToken);
        }

        /// <summary>
        /// Only this method uses GET: datId goes through QueryString.Value and fills the route's
        /// {0} placeholder, and no body is sent.
        /// </summary>
        public Task<string> GetWebAddressByDatId(string datId, CancellationToken cancellationToken)
        {
            return this.Get<string>("api/v1/DocumentManagerAPI/GetWebAddressByDatId?datId={0}", cancellationToken, QueryString.Value(datId));
        }
    }
}

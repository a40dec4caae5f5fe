/*
 * Forwards document-manager operations to a remote HTTP service. Each public method pairs one
 * fixed route under api/v1/SSDocumentManagerAPI/ with one call to the inherited PostAsJSon or Get
 * helper, and returns that helper's task unchanged. Requests and responses are the typed models
 * from the imported Model and Contracts namespaces. The class declares no fields; its only state
 * is what the constructor hands to the base class: the configured address, the token, the logger
 * and requiresToken set to true. Only GetCurrentFileVersion and GetLastPublishedFileVersionDetails
 * use Get; every other method posts its request object as a JSON body.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.General;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.Shared;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSDocumentManagerAPI web API at the address in appSettings["DocumentManagerAPI"].
    /// </summary>
    public class SSDocumentManagerAPI : WebApiService, ISSDocumentManagerAPI
    {
        /// <summary>
        /// The base address is read from the DocumentManagerAPI appSettings key once, in this
        /// constructor, and this class never reads it again. ConfigurationManager.AppSettings
        /// yields null for a key that is absent, and that null is what the base constructor would
        /// then receive.
        /// </summary>
        public SSDocumentManagerAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["DocumentManagerAPI"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// None of these methods is marked async, so the helper's task is handed straight back. An
        /// exception the helper throws before it returns a task reaches the caller at the call
        /// itself, not when the task is awaited.
        /// </summary>
        public Task<UpdateResponse<bool>> DeleteDocumentManagerFolderHierarchy(DocumentManagerFolderFileActionRequest request, CancellationToken cancellationToken)
        {
            // The bool inside UpdateResponse is passed through exactly as deserialized; this
            // method does not inspect it.
            return this.PostAsJSon<UpdateResponse<bool>, DocumentManagerFolderFileActionRequest>("api/v1/SSDocumentManagerAPI/DeleteDocumentManagerFolderHierarchy", request, cancellationToken);
        }

        /// <summary>
        /// Subscribe and unsubscribe both take DocumentManagerSubscribeRequest and differ only in
        /// their route, so the same request object can be sent to either one.
        /// </summary>
        public Task<UpdateResponse<bool>> DocumentManagerSubscribeFolders(DocumentManagerSubscribeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, DocumentManagerSubscribeRequest>("api/v1/SSDocumentManagerAPI/DocumentManagerSubscribeFolders", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> DocumentManagerUnSubscribeFolders(DocumentManagerSubscribeRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, DocumentManagerSubscribeRequest>("api/v1/SSDocumentManagerAPI/DocumentManagerUnSubscribeFolders", request, cancellationToken);
        }

        /// <summary>
        /// The file id goes in the query string rather than a body. The single {0} placeholder in
        /// the route is matched by the one QueryString.Value(dmfId) argument. The result has the
        /// same type that SaveDocumentManagerVersionDetails posts, so the two line up.
        /// </summary>
        public Task<DocumentManagerFileCommentRequest> GetCurrentFileVersion(string dmfId, CancellationToken cancellationToken)
        {
            return this.Get<DocumentManagerFileCommentRequest>("api/v1/SSDocumentManagerAPI/GetCurrentFileVersion?dmfId={0}", cancellationToken, QueryString.Value(dmfId));
        }

        /// <summary>
        /// This method and GetFolderStructureForOfficeByFolderId share both the
        /// DocumentManagerSearchRequest input and the OfficeDocManDirectoryResponse list output.
        /// Only the route decides which hierarchy the service returns.
        /// </summary>
        public Task<List<OfficeDocManDirectoryResponse>> GetDocManFolderHierarchyForOffice(DocumentManagerSearchRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OfficeDocManDirectoryResponse>, DocumentManagerSearchRequest>("api/v1/SSDocumentManagerAPI/GetDocManFolderHierarchyForOffice", request, cancellationToken);
        }

        /// <summary>
        /// The cancellation token defaults to default(CancellationToken), which equals
        /// CancellationToken.None, so callers that omit it get a call they cannot cancel.
        /// </summary>
        public Task<List<DocumentManagerRoleMappingDetail>> GetDocManFolderMappedRoles(DocManFolderMappingRequest request, CancellationToken cancellationToken = default)
        {
            return this.PostAsJSon<List<DocumentManagerRoleMappingDetail>, DocManFolderMappingRequest>("api/v1/SSDocumentManagerAPI/GetDocManFolderMappedRoles", request, cancellationToken);
        }

        public Task<List<DocManFolderResponse>> GetDocumenLinkingFolders(DocManFolderGetRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<DocManFolderResponse>, DocManFolderGetRequest>("api/v1/SSDocumentManagerAPI/GetDocumenLinkingFolders", request, cancellationToken);
        }

        /// <summary>
        /// As with GetDocManFolderMappedRoles, the token is optional, and leaving it out means the
        /// call cannot be cancelled.
        /// </summary>
        public Task<List<DocumentManagerBreadCrumbResponse>> GetDocumentBreadCrumb(DocumentManagerBreadCrumbRequest request, CancellationToken cancellationToken = default)
        {
            return this.PostAsJSon<List<DocumentManagerBreadCrumbResponse>, DocumentManagerBreadCrumbRequest>("api/v1/SSDocumentManagerAPI/GetDocumentBreadCrumb", request, cancellationToken);
        }

        /// <summary>
        /// This takes the same DocumentManagerFolderFileActionRequest as
        /// DeleteDocumentManagerFolderHierarchy, so one request object can be used to read a
        /// hierarchy's detail before deleting it.
        /// </summary>
        public Task<DocumentManagerFolderHierarchyDetail> GetDocumentManagerFolderHierarchyDetail(DocumentManagerFolderFileActionRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<DocumentManagerFolderHierarchyDetail, DocumentManagerFolderFileActionRequest>("api/v1/SSDocumentManagerAPI/GetDocumentManagerFolderHierarchyDetail", request, cancellationToken);
        }

        /// <summary>
        /// This method and GetParentFolderVesselMappings both accept MarineVesselMappingRequest;
        /// this one returns file-level MarineVesselMappingResponse items.
        /// </summary>
        public Task<List<MarineVesselMappingResponse>> GetFileVesselMappings(MarineVesselMappingRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<MarineVesselMappingResponse>, MarineVesselMappingRequest>("api/v1/SSDocumentManagerAPI/GetFileVesselMappings", request, cancellationToken);
        }

        public Task<List<OfficeDocManDirectoryResponse>> GetFolderStructureForOfficeByFolderId(DocumentManagerSearchRequest searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<OfficeDocManDirectoryResponse>, DocumentManagerSearchRequest>("api/v1/SSDocumentManagerAPI/GetFolderStructureForOfficeByFolderId", searchRequest, cancellationToken);
        }

        /// <summary>
        /// This is the vessel counterpart of GetFolderStructureForOfficeByFolderId: the request
        /// type is the same, but the items are VesselDocManDirectoryResponse.
        /// </summary>
        public Task<List<VesselDocManDirectoryResponse>> GetFolderStructureForVesselByFolderId(DocumentManagerSearchRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<VesselDocManDirectoryResponse>, DocumentManagerSearchRequest>("api/v1/SSDocumentManagerAPI/GetFolderStructureForVesselByFolderId", request, cancellationToken);
        }

        /// <summary>
        /// This is a Get call like GetCurrentFileVersion, with the same dmfId placeholder and the
        /// same result type; only the route differs.
        /// </summary>
        public Task<DocumentManagerFileCommentRequest> GetLastPublishedFileVersionDetails(string dmfId, CancellationToken cancellationToken)
        {
            return this.Get<DocumentManagerFileCommentRequest>("api/v1/SSDocumentManagerAPI/GetLastPublishedFileVersionDetails?dmfId={0}", cancellationToken, QueryString.Value(dmfId));
        }

        public Task<string> GetLatestEttId(LatestEttIdRequest request, CancellationToken cancellationToken)
        {
            // TResponse is string, so the helper's deserialized response is returned as a plain
            // string with no wrapper.
            return this.PostAsJSon<string, LatestEttIdRequest>("api/v1/SSDocumentManagerAPI/GetLatestEttId", request, cancellationToken);
        }

        public Task<List<LinkedDocumentManagerResponse>> GetLinkedDocumentManagerDetails(LinkedDocumentManagerRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<LinkedDocumentManagerResponse>, LinkedDocumentManagerRequest>("api/v1/SSDocumentManagerAPI/GetLinkedDocumentManagerDetails", request, cancellationToken);
        }

        public Task<List<ParentFolderVesselMappingResponse>> GetParentFolderVesselMappings(MarineVesselMappingRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<ParentFolderVesselMappingResponse>, MarineVesselMappingRequest>("api/v1/SSDocumentManagerAPI/GetParentFolderVesselMappings", request, cancellationToken);
        }

        /// <summary>
        /// TResponse is object, so callers receive an untyped result and must cast or inspect it
        /// themselves.
        /// </summary>
        public Task<object> LogFileDownload(LogFileDownloadRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, LogFileDownloadRequest>("api/v1/SSDocumentManagerAPI/LogFileDownload", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> LogFileRequest(LogFileTransferRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, LogFileTransferRequest>("api/v1/SSDocumentManagerAPI/LogFileRequest", request, cancellationToken);
        }

        /// <summary>
        /// Save and UpdateDocumentManagerFileDetails post the same DocumentManagerFileDetailRequest
        /// type and both return it wrapped in UpdateResponse; the route alone separates create from
        /// update.
        /// </summary>
        public Task<UpdateResponse<DocumentManagerFileDetailRequest>> SaveDocumentManagerFileDetails(DocumentManagerFileDetailRequest entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<DocumentManagerFileDetailRequest>, DocumentManagerFileDetailRequest>("api/v1/SSDocumentManagerAPI/SaveDocumentManagerFileDetails", entity, cancellationToken);
        }

        /// <summary>
        /// The body type is a response model, DocumentManagerFolderDetailsResponse, and
        /// UpdateResponse wraps that same type on the way back.
        /// </summary>
        public Task<UpdateResponse<DocumentManagerFolderDetailsResponse>> SaveDocumentManagerFolderDetails(DocumentManagerFolderDetailsResponse entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<DocumentManagerFolderDetailsResponse>, DocumentManagerFolderDetailsResponse>("api/v1/SSDocumentManagerAPI/SaveDocumentManagerFolderDetails", entity, cancellationToken);
        }

        public Task<UpdateResponse<DocumentManagerFileCommentRequest>> SaveDocumentManagerVersionDetails(DocumentManagerFileCommentRequest entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<DocumentManagerFileCommentRequest>, DocumentManagerFileCommentRequest>("api/v1/SSDocumentManagerAPI/SaveDocumentManagerVersionDetails", entity, cancellationToken);
        }

        /// <summary>
        /// This method and SaveVesselMappingToInheritedChildren both post a
        /// ChildVesselMappingRequest and return UpdateResponse&lt;bool&gt;; the two differ only by
        /// route.
        /// </summary>
        public Task<UpdateResponse<bool>> SaveFolderVesselMappingsToFiles(ChildVesselMappingRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, ChildVesselMappingRequest>("api/v1/SSDocumentManagerAPI/SaveFolderVesselMappingsToFiles", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveVesselMappingToInheritedChildren(ChildVesselMappingRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, ChildVesselMappingRequest>("api/v1/SSDocumentManagerAPI/SaveVesselMappingToInheritedChildren", request, cancellationToken);
        }

        public Task<UpdateResponse<DocumentManagerFileDetailRequest>> UpdateDocumentManagerFileDetails(DocumentManagerFileDetailRequest entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<DocumentManagerFileDetailRequest>, DocumentManagerFileDetailRequest>("api/v1/SSDocumentManagerAPI/UpdateDocumentManagerFileDetails", entity, cancellationToken);
        }
    }
}

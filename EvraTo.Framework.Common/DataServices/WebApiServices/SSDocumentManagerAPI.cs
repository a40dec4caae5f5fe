using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSDocumentManagerAPI web API at the address in appSettings["DocumentManagerAPI"].
    /// </summary>
    public class SSDocumentManagerAPI : WebApiService, ISSDocumentManagerAPI
    {
        public SSDocumentManagerAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["DocumentManagerAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<bool> DeleteDocumentManagerFolderHierarchy(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<bool, object>("api/v1/SSDocumentManagerAPI/DeleteDocumentManagerFolderHierarchy", request, cancellationToken);
        }

        public Task<object> DocumentManagerSubscribeFolders(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSDocumentManagerAPI/DocumentManagerSubscribeFolders", request, cancellationToken);
        }

        public Task<object> DocumentManagerUnSubscribeFolders(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSDocumentManagerAPI/DocumentManagerUnSubscribeFolders", request, cancellationToken);
        }

        public Task<object> GetCurrentFileVersion(string dmfId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSDocumentManagerAPI/GetCurrentFileVersion?dmfId={0}", cancellationToken, QueryString.Value(dmfId));
        }

        public Task<object> GetDocManFolderHierarchyForOffice(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSDocumentManagerAPI/GetDocManFolderHierarchyForOffice", request, cancellationToken);
        }

        public Task<object> GetDocManFolderMappedRoles(object request, CancellationToken cancellationToken = default)
        {
            return this.PostAsJSon<object, object>("api/v1/SSDocumentManagerAPI/GetDocManFolderMappedRoles", request, cancellationToken);
        }

        public Task<object> GetDocumenLinkingFolders(object request, object cancel)
        {
            return this.PostAsJSon<object, object>("api/v1/SSDocumentManagerAPI/GetDocumenLinkingFolders", new { request, cancel });
        }

        public Task<object> GetDocumentBreadCrumb(object request, CancellationToken cancellationToken = default)
        {
            return this.PostAsJSon<object, object>("api/v1/SSDocumentManagerAPI/GetDocumentBreadCrumb", request, cancellationToken);
        }

        public Task<object> GetDocumentManagerFolderHierarchyDetail(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSDocumentManagerAPI/GetDocumentManagerFolderHierarchyDetail", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> GetFileVesselMappings(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/SSDocumentManagerAPI/GetFileVesselMappings", request, cancellationToken);
        }

        public Task<object> GetFolderStructureForOfficeByFolderId(object searchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSDocumentManagerAPI/GetFolderStructureForOfficeByFolderId", searchRequest, cancellationToken);
        }

        public Task<object> GetFolderStructureForVesselByFolderId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSDocumentManagerAPI/GetFolderStructureForVesselByFolderId", request, cancellationToken);
        }

        public Task<object> GetLastPublishedFileVersionDetails(string dmfId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSDocumentManagerAPI/GetLastPublishedFileVersionDetails?dmfId={0}", cancellationToken, QueryString.Value(dmfId));
        }

        public Task<string> GetLatestEttId(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<string, object>("api/v1/SSDocumentManagerAPI/GetLatestEttId", request, cancellationToken);
        }

        public Task<object> GetLinkedDocumentManagerDetails(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSDocumentManagerAPI/GetLinkedDocumentManagerDetails", request, cancellationToken);
        }

        public Task<object> GetParentFolderVesselMappings(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSDocumentManagerAPI/GetParentFolderVesselMappings", request, cancellationToken);
        }

        public Task<object> LogFileDownload(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSDocumentManagerAPI/LogFileDownload", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> LogFileRequest(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/SSDocumentManagerAPI/LogFileRequest", request, cancellationToken);
        }

        public Task<object> SaveDocumentManagerFileDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSDocumentManagerAPI/SaveDocumentManagerFileDetails", entity, cancellationToken);
        }

        public Task<object> SaveDocumentManagerFolderDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSDocumentManagerAPI/SaveDocumentManagerFolderDetails", entity, cancellationToken);
        }

        public Task<object> SaveDocumentManagerVersionDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSDocumentManagerAPI/SaveDocumentManagerVersionDetails", entity, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveFolderVesselMappingsToFiles(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/SSDocumentManagerAPI/SaveFolderVesselMappingsToFiles", request, cancellationToken);
        }

        public Task<UpdateResponse<bool>> SaveVesselMappingToInheritedChildren(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<UpdateResponse<bool>, object>("api/v1/SSDocumentManagerAPI/SaveVesselMappingToInheritedChildren", request, cancellationToken);
        }

        public Task<object> UpdateDocumentManagerFileDetails(object entity, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSDocumentManagerAPI/UpdateDocumentManagerFileDetails", entity, cancellationToken);
        }
    }
}

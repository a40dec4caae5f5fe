using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the SSDocumentManagerAPI web API.
    /// </summary>
    public interface ISSDocumentManagerAPI
    {
        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/DeleteDocumentManagerFolderHierarchy
        /// </summary>
        Task<bool> DeleteDocumentManagerFolderHierarchy(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/DocumentManagerSubscribeFolders
        /// </summary>
        Task<object> DocumentManagerSubscribeFolders(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/DocumentManagerUnSubscribeFolders
        /// </summary>
        Task<object> DocumentManagerUnSubscribeFolders(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSDocumentManagerAPI/GetCurrentFileVersion
        /// </summary>
        Task<DocumentManagerFileCommentRequest> GetCurrentFileVersion(string dmfId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/GetDocManFolderHierarchyForOffice
        /// </summary>
        Task<object> GetDocManFolderHierarchyForOffice(DocumentManagerSearchRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/GetDocManFolderMappedRoles
        /// </summary>
        Task<List<DocumentManagerRoleMappingDetail>> GetDocManFolderMappedRoles(object request, CancellationToken cancellationToken = default);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/GetDocumenLinkingFolders
        /// </summary>
        Task<List<DocManFolderResponse>> GetDocumenLinkingFolders(DocManFolderGetRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/GetDocumentBreadCrumb
        /// </summary>
        Task<List<DocumentManagerBreadCrumbResponse>> GetDocumentBreadCrumb(DocumentManagerBreadCrumbRequest request, CancellationToken cancellationToken = default);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/GetDocumentManagerFolderHierarchyDetail
        /// </summary>
        Task<List<DocumentManagerRoleMappingDetail>> GetDocumentManagerFolderHierarchyDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/GetFileVesselMappings
        /// </summary>
        Task<UpdateResponse<bool>> GetFileVesselMappings(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/GetFolderStructureForOfficeByFolderId
        /// </summary>
        Task<object> GetFolderStructureForOfficeByFolderId(DocumentManagerSearchRequest searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/GetFolderStructureForVesselByFolderId
        /// </summary>
        Task<List<VesselDocManDirectoryResponse>> GetFolderStructureForVesselByFolderId(DocumentManagerSearchRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSDocumentManagerAPI/GetLastPublishedFileVersionDetails
        /// </summary>
        Task<DocumentManagerFileCommentRequest> GetLastPublishedFileVersionDetails(string dmfId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/GetLatestEttId
        /// </summary>
        Task<string> GetLatestEttId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/GetLinkedDocumentManagerDetails
        /// </summary>
        Task<List<LinkedDocumentManagerResponse>> GetLinkedDocumentManagerDetails(LinkedDocumentManagerRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/GetParentFolderVesselMappings
        /// </summary>
        Task<object> GetParentFolderVesselMappings(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/LogFileDownload
        /// </summary>
        Task<object> LogFileDownload(LogFileDownloadRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/LogFileRequest
        /// </summary>
        Task<UpdateResponse<bool>> LogFileRequest(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/SaveDocumentManagerFileDetails
        /// </summary>
        Task<object> SaveDocumentManagerFileDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/SaveDocumentManagerFolderDetails
        /// </summary>
        Task<UpdateResponse<DocumentManagerFolderDetailsResponse>> SaveDocumentManagerFolderDetails(DocumentManagerFolderDetailsResponse entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/SaveDocumentManagerVersionDetails
        /// </summary>
        Task<UpdateResponse<DocumentManagerFileCommentRequest>> SaveDocumentManagerVersionDetails(DocumentManagerFileCommentRequest entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/SaveFolderVesselMappingsToFiles
        /// </summary>
        Task<UpdateResponse<bool>> SaveFolderVesselMappingsToFiles(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/SaveVesselMappingToInheritedChildren
        /// </summary>
        Task<UpdateResponse<bool>> SaveVesselMappingToInheritedChildren(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/UpdateDocumentManagerFileDetails
        /// </summary>
        Task<object> UpdateDocumentManagerFileDetails(object entity, CancellationToken cancellationToken);
    }
}

using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.General;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.Shared;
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
        Task<UpdateResponse<bool>> DeleteDocumentManagerFolderHierarchy(DocumentManagerFolderFileActionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/DocumentManagerSubscribeFolders
        /// </summary>
        Task<UpdateResponse<bool>> DocumentManagerSubscribeFolders(DocumentManagerSubscribeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/DocumentManagerUnSubscribeFolders
        /// </summary>
        Task<UpdateResponse<bool>> DocumentManagerUnSubscribeFolders(DocumentManagerSubscribeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSDocumentManagerAPI/GetCurrentFileVersion
        /// </summary>
        Task<DocumentManagerFileCommentRequest> GetCurrentFileVersion(string dmfId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/GetDocManFolderHierarchyForOffice
        /// </summary>
        Task<List<OfficeDocManDirectoryResponse>> GetDocManFolderHierarchyForOffice(DocumentManagerSearchRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/GetDocManFolderMappedRoles
        /// </summary>
        Task<List<DocumentManagerRoleMappingDetail>> GetDocManFolderMappedRoles(DocManFolderMappingRequest request, CancellationToken cancellationToken = default);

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
        Task<DocumentManagerFolderHierarchyDetail> GetDocumentManagerFolderHierarchyDetail(DocumentManagerFolderFileActionRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/GetFileVesselMappings
        /// </summary>
        Task<List<MarineVesselMappingResponse>> GetFileVesselMappings(MarineVesselMappingRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/GetFolderStructureForOfficeByFolderId
        /// </summary>
        Task<List<OfficeDocManDirectoryResponse>> GetFolderStructureForOfficeByFolderId(DocumentManagerSearchRequest searchRequest, CancellationToken cancellationToken);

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
        Task<string> GetLatestEttId(LatestEttIdRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/GetLinkedDocumentManagerDetails
        /// </summary>
        Task<List<LinkedDocumentManagerResponse>> GetLinkedDocumentManagerDetails(LinkedDocumentManagerRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/GetParentFolderVesselMappings
        /// </summary>
        Task<List<ParentFolderVesselMappingResponse>> GetParentFolderVesselMappings(MarineVesselMappingRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/LogFileDownload
        /// </summary>
        Task<object> LogFileDownload(LogFileDownloadRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/LogFileRequest
        /// </summary>
        Task<UpdateResponse<bool>> LogFileRequest(LogFileTransferRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/SaveDocumentManagerFileDetails
        /// </summary>
        Task<UpdateResponse<DocumentManagerFileDetailRequest>> SaveDocumentManagerFileDetails(DocumentManagerFileDetailRequest entity, CancellationToken cancellationToken);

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
        Task<UpdateResponse<bool>> SaveFolderVesselMappingsToFiles(ChildVesselMappingRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/SaveVesselMappingToInheritedChildren
        /// </summary>
        Task<UpdateResponse<bool>> SaveVesselMappingToInheritedChildren(ChildVesselMappingRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/UpdateDocumentManagerFileDetails
        /// </summary>
        Task<UpdateResponse<DocumentManagerFileDetailRequest>> UpdateDocumentManagerFileDetails(DocumentManagerFileDetailRequest entity, CancellationToken cancellationToken);
    }
}

using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;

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
        Task<object> GetCurrentFileVersion(string dmfId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/GetDocManFolderHierarchyForOffice
        /// </summary>
        Task<object> GetDocManFolderHierarchyForOffice(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/GetDocManFolderMappedRoles
        /// </summary>
        Task<object> GetDocManFolderMappedRoles(object request, CancellationToken cancellationToken = default);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/GetDocumenLinkingFolders
        /// </summary>
        Task<object> GetDocumenLinkingFolders(object request, object cancel);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/GetDocumentBreadCrumb
        /// </summary>
        Task<object> GetDocumentBreadCrumb(object request, CancellationToken cancellationToken = default);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/GetDocumentManagerFolderHierarchyDetail
        /// </summary>
        Task<object> GetDocumentManagerFolderHierarchyDetail(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/GetFileVesselMappings
        /// </summary>
        Task<UpdateResponse<bool>> GetFileVesselMappings(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/GetFolderStructureForOfficeByFolderId
        /// </summary>
        Task<object> GetFolderStructureForOfficeByFolderId(object searchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/GetFolderStructureForVesselByFolderId
        /// </summary>
        Task<object> GetFolderStructureForVesselByFolderId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSDocumentManagerAPI/GetLastPublishedFileVersionDetails
        /// </summary>
        Task<object> GetLastPublishedFileVersionDetails(string dmfId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/GetLatestEttId
        /// </summary>
        Task<string> GetLatestEttId(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/GetLinkedDocumentManagerDetails
        /// </summary>
        Task<object> GetLinkedDocumentManagerDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/GetParentFolderVesselMappings
        /// </summary>
        Task<object> GetParentFolderVesselMappings(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/LogFileDownload
        /// </summary>
        Task<object> LogFileDownload(object request, CancellationToken cancellationToken);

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
        Task<object> SaveDocumentManagerFolderDetails(object entity, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSDocumentManagerAPI/SaveDocumentManagerVersionDetails
        /// </summary>
        Task<object> SaveDocumentManagerVersionDetails(object entity, CancellationToken cancellationToken);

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

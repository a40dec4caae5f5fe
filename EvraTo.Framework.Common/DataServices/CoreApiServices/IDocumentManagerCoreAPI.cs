using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Model.Document.SearchTasks;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Model.Marine.Filters.DocumentManager;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the DocumentManagerAPI web API.
    /// </summary>
    public interface IDocumentManagerCoreAPI
    {
        /// <summary>
        /// POST api/v1/DocumentManagerAPI/GetDocManFilesLinkedModulesCount
        /// </summary>
        Task<List<DocManLinkedModuleCountResponse>> GetDocManFilesLinkedModulesCount(DocManLinkedModuleCountRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentManagerAPI/GetEttIdsForDocumentSearch
        /// </summary>
        Task<List<DocumentManagerSearchResponse>> GetEttIdsForDocumentSearch(DocumentManagerSearchRequest requestEttIds, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentManagerAPI/GetLinkedDocumentManagerDetails
        /// </summary>
        Task<List<LinkedDocumentManagerResponse>> GetLinkedDocumentManagerDetails(LinkedModuleDetailRequest linkedModuleRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentManagerAPI/GetPublishedDocumentAndFolders
        /// </summary>
        Task<EvraTo.DataServices.Shared.PagedResponse<List<DocManFolderResponse>>> GetPublishedDocumentAndFolders(DocManFolderGetRequest fileRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentManagerAPI/GetSearchedDocumentDetails
        /// </summary>
        Task<List<EvraTo.Framework.Common.Model.Marine.NodeJs.DocumentManager.SearchedDocumentDetailResponse>> GetSearchedDocumentDetails(SearchedDocumentDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/DocumentManagerAPI/GetWebAddressByDatId
        /// </summary>
        Task<string> GetWebAddressByDatId(string datId, CancellationToken cancellationToken);
    }
}

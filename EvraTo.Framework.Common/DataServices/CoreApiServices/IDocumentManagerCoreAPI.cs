using System.Threading;
using System.Threading.Tasks;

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
        Task<object> GetDocManFilesLinkedModulesCount(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/DocumentManagerAPI/GetEttIdsForDocumentSearch
        /// </summary>
        Task<object> GetEttIdsForDocumentSearch(object requestEttIds, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentManagerAPI/GetLinkedDocumentManagerDetails
        /// </summary>
        Task<object> GetLinkedDocumentManagerDetails(object linkedModuleRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentManagerAPI/GetPublishedDocumentAndFolders
        /// </summary>
        Task<object> GetPublishedDocumentAndFolders(object fileRequest, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentManagerAPI/GetSearchedDocumentDetails
        /// </summary>
        Task<object> GetSearchedDocumentDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/DocumentManagerAPI/GetWebAddressByDatId
        /// </summary>
        Task<string> GetWebAddressByDatId(object datId, CancellationToken cancellationToken);
    }
}

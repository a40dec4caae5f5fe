using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the VDocumentAPI web API.
    /// </summary>
    public interface IVDocumentAPI
    {
        /// <summary>
        /// POST api/v1/VDocumentAPI/GetDocumentMetaData
        /// </summary>
        Task<object> GetDocumentMetaData(object metaDataRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VDocumentAPI/GetLabelDetailsByParentId
        /// </summary>
        Task<object> GetLabelDetailsByParentId(string labelTypeID, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VDocumentAPI/OpenSearchDocument
        /// </summary>
        Task<object> OpenSearchDocument(object searchRequest, CancellationToken cancellationToken);
    }
}

using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Company.NodeJs;
using EvraTo.Framework.Common.Model.Marine.Filters.DocumentManager;
using EvraTo.Framework.Common.Model.Marine.NodeJs.DocumentManager;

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
        Task<List<VettingDocumentMetaDataResponse>> GetDocumentMetaData(VettingKeyValue metaDataRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/VDocumentAPI/GetLabelDetailsByParentId
        /// </summary>
        Task<List<SearchLabelResponseDto>> GetLabelDetailsByParentId(string labelTypeID, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/VDocumentAPI/OpenSearchDocument
        /// </summary>
        Task<List<OpenSearchAwsDocumentResponse>> OpenSearchDocument(OpenSearchAwsDocumentRequest searchRequest, CancellationToken cancellationToken);
    }
}

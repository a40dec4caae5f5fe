using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the DocumentProcessingClient web API.
    /// </summary>
    public interface IDocumentProcessingClient
    {
        /// <summary>
        /// GET api/v1/DocumentProcessingClient/GetAttachmentByHeaderAndDetailId
        /// </summary>
        Task<List<EvraTo.Framework.Common.Model.Finance.OCRRecoveryFileStatusResponse>> GetAttachmentByHeaderAndDetailId(string inhId, string indId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/DocumentProcessingClient/GetAttachmentByHeaderId
        /// </summary>
        Task<List<EvraTo.Framework.Common.Model.Finance.OCRRecoveryFileStatusResponse>> GetAttachmentByHeaderId(object inhId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/DocumentProcessingClient/SearchReceivedDocuments
        /// </summary>
        Task<EvraTo.Framework.Common.Model.Finance.PagedListDTO<EvraTo.Framework.Common.Model.Finance.SearchReceivedDocumentsResponse>> SearchReceivedDocuments(object searchRequest, PagedRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/DocumentProcessingClient/UploadOcrFile
        /// </summary>
        Task<EvraTo.Framework.Common.Model.Finance.OCRRecoveryFileImportResponse> UploadOcrFile(object oCRRecoveryFileImport, CancellationToken cancellationToken);
    }
}

using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the SSMarineDocumentAPI web API.
    /// </summary>
    public interface ISSMarineDocumentAPI
    {
        /// <summary>
        /// GET api/v1/SSMarineDocumentAPI/GetDocumentByDatId
        /// </summary>
        Task<object> GetDocumentByDatId(string documentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineDocumentAPI/GetDocumentDetails
        /// </summary>
        Task<object> GetDocumentDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineDocumentAPI/GetMaxAttachmentSizeByVesselProfile
        /// </summary>
        Task<int?> GetMaxAttachmentSizeByVesselProfile(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineDocumentAPI/GetOnboardDocumentsDetails
        /// </summary>
        Task<object> GetOnboardDocumentsDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineDocumentAPI/GetSubModuleCategory
        /// </summary>
        Task<object> GetSubModuleCategory(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineDocumentAPI/SaveDocumentDetails
        /// </summary>
        Task<object> SaveDocumentDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineDocumentAPI/UpdateCloudTransferToOfficeStatus
        /// </summary>
        Task<UpdateResponse<bool>> UpdateCloudTransferToOfficeStatus(List<string> requestEttId, CancellationToken cancellationToken);
    }
}

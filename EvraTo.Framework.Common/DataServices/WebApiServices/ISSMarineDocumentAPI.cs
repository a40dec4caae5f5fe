using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Login;
using EvraTo.Framework.Common.Model.Marine.Document;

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
        Task<DocumentDetail> GetDocumentByDatId(string documentId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineDocumentAPI/GetDocumentDetails
        /// </summary>
        Task<List<DocumentDetail>> GetDocumentDetails(DocumentDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineDocumentAPI/GetMaxAttachmentSizeByVesselProfile
        /// </summary>
        Task<int?> GetMaxAttachmentSizeByVesselProfile(MaxAttachmentSizeRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineDocumentAPI/GetOnboardDocumentsDetails
        /// </summary>
        Task<List<OnboardDocumentDetails>> GetOnboardDocumentsDetails(OnboardDocumentDetailRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineDocumentAPI/GetSubModuleCategory
        /// </summary>
        Task<List<SubModuleCategory>> GetSubModuleCategory(SubModuleCategoryRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineDocumentAPI/SaveDocumentDetails
        /// </summary>
        Task<UpdateResponse<List<DocumentDetail>>> SaveDocumentDetails(SaveDocumentRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSMarineDocumentAPI/UpdateCloudTransferToOfficeStatus
        /// </summary>
        Task<UpdateResponse<bool>> UpdateCloudTransferToOfficeStatus(List<string> requestEttId, CancellationToken cancellationToken);
    }
}

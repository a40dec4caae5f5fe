using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Model.NotificationContext;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.Setting;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Client of the SSVesselPurchasingAPI web API.
    /// </summary>
    public interface ISSVesselPurchasingAPI
    {
        /// <summary>
        /// POST api/v1/SSVesselPurchasingAPI/GetAttachedSupplierDetails
        /// </summary>
        Task<PagedResponse<List<CompanySearchResponse>>> GetAttachedSupplierDetails(AttachedSupplierSearchRequest attachCompanySearchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSVesselPurchasingAPI/GetCompanyDetailFromCoyId
        /// </summary>
        Task<CompanyDetailResponse> GetCompanyDetailFromCoyId(string coyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSVesselPurchasingAPI/GetCurrentPeriodsPO
        /// </summary>
        Task<PagedResponse<List<CurrentPeriodsPOResponse>>> GetCurrentPeriodsPO(CurrentPeriodsPORequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSVesselPurchasingAPI/GetOCRDocumentValidation
        /// </summary>
        Task<OCRDocumentResponse> GetOCRDocumentValidation(string docId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSVesselPurchasingAPI/GetVesProcurementSetupForRequisition
        /// </summary>
        Task<VesProcurementSetupForRequisitionResponse> GetVesProcurementSetupForRequisition(string coyId, string vesId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSVesselPurchasingAPI/UpdatePoComparatorInvoiceDetail
        /// </summary>
        Task<UpdateResponse<EvraTo.Framework.Common.Model.APILookup>> UpdatePoComparatorInvoiceDetail(EditPoInvDetail req, CancellationToken cancellationToken);
    }
}

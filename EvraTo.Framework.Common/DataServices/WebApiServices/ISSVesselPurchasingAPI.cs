using System.Threading;
using System.Threading.Tasks;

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
        Task<object> GetAttachedSupplierDetails(object attachCompanySearchRequest, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSVesselPurchasingAPI/GetCompanyDetailFromCoyId
        /// </summary>
        Task<object> GetCompanyDetailFromCoyId(string coyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSVesselPurchasingAPI/GetCurrentPeriodsPO
        /// </summary>
        Task<object> GetCurrentPeriodsPO(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSVesselPurchasingAPI/GetOCRDocumentValidation
        /// </summary>
        Task<object> GetOCRDocumentValidation(string docId, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/SSVesselPurchasingAPI/GetVesProcurementSetupForRequisition
        /// </summary>
        Task<object> GetVesProcurementSetupForRequisition(object coyId, object vesId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/SSVesselPurchasingAPI/UpdatePoComparatorInvoiceDetail
        /// </summary>
        Task<object> UpdatePoComparatorInvoiceDetail(object req, CancellationToken cancellationToken);
    }
}

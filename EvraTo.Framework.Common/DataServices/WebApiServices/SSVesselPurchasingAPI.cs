/*
 * Gives typed access to a vessel purchasing service. Lookups keyed by plain string ids go out as
 * GET requests, with each id passed through QueryString.Value into a numbered placeholder in the
 * path. Searches and the single update post a request object as the JSON body instead. The
 * constructor sets the base address from configuration and supplies the access token, and
 * WebApiService does all the sending.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Model.NotificationContext;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.Setting;

namespace EvraTo.Framework.Common.DataServices.WebApiServices
{
    /// <summary>
    /// Calls the SSVesselPurchasingAPI web API at the address in appSettings["SSVesselPurchasingAPI"].
    /// </summary>
    public class SSVesselPurchasingAPI : WebApiService, ISSVesselPurchasingAPI
    {
        public SSVesselPurchasingAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["SSVesselPurchasingAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<PagedResponse<List<CompanySearchResponse>>> GetAttachedSupplierDetails(AttachedSupplierSearchRequest attachCompanySearchRequest, CancellationToken cancellationToken)
        {
            // Posts the search object as the body and reads the reply as a PagedResponse wrapping
            // a list of company results.
            return this.PostAsJSon<PagedResponse<List<CompanySearchResponse>>, AttachedSupplierSearchRequest>("api/v1/SSVesselPurchasingAPI/GetAttachedSupplierDetails", attachCompanySearchRequest, cancellationToken);
        }

        public Task<CompanyDetailResponse> GetCompanyDetailFromCoyId(string coyId, CancellationToken cancellationToken)
        {
            // The single trailing argument fills {0}, so the path carries coyId under the query
            // name coyId.
            return this.Get<CompanyDetailResponse>("api/v1/SSVesselPurchasingAPI/GetCompanyDetailFromCoyId?coyId={0}", cancellationToken, QueryString.Value(coyId));
        }

        public Task<PagedResponse<List<CurrentPeriodsPOResponse>>> GetCurrentPeriodsPO(CurrentPeriodsPORequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PagedResponse<List<CurrentPeriodsPOResponse>>, CurrentPeriodsPORequest>("api/v1/SSVesselPurchasingAPI/GetCurrentPeriodsPO", request, cancellationToken);
        }

        public Task<OCRDocumentResponse> GetOCRDocumentValidation(string docId, CancellationToken cancellationToken)
        {
            // Same single-placeholder GET pattern as the company lookup, with docId filling {0}.
            return this.Get<OCRDocumentResponse>("api/v1/SSVesselPurchasingAPI/GetOCRDocumentValidation?docId={0}", cancellationToken, QueryString.Value(docId));
        }

        public Task<VesProcurementSetupForRequisitionResponse> GetVesProcurementSetupForRequisition(string coyId, string vesId, CancellationToken cancellationToken)
        {
            // The order of the trailing arguments matters: the first fills {0} (coyId) and the
            // second fills {1} (vesId). Swapping them would send each id under the other's query
            // name.
            return this.Get<VesProcurementSetupForRequisitionResponse>("api/v1/SSVesselPurchasingAPI/GetVesProcurementSetupForRequisition?coyId={0}&vesId={1}", cancellationToken, QueryString.Value(coyId), QueryString.Value(vesId));
        }

        public Task<UpdateResponse<APILookup>> UpdatePoComparatorInvoiceDetail(EditPoInvDetail req, CancellationToken cancellationToken)
        {
            // The reply wraps an APILookup in UpdateResponse rather than a bool, so the caller
            // reads the result from the wrapper.
            return this.PostAsJSon<UpdateResponse<APILookup>, EditPoInvDetail>("api/v1/SSVesselPurchasingAPI/UpdatePoComparatorInvoiceDetail", req, cancellationToken);
        }
    }
}

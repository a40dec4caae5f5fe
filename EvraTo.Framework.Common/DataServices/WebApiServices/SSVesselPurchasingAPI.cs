using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.Model;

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

        public Task<object> GetAttachedSupplierDetails(object attachCompanySearchRequest, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSVesselPurchasingAPI/GetAttachedSupplierDetails", attachCompanySearchRequest, cancellationToken);
        }

        public Task<object> GetCompanyDetailFromCoyId(string coyId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSVesselPurchasingAPI/GetCompanyDetailFromCoyId?coyId={0}", cancellationToken, QueryString.Value(coyId));
        }

        public Task<object> GetCurrentPeriodsPO(object request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSVesselPurchasingAPI/GetCurrentPeriodsPO", request, cancellationToken);
        }

        public Task<object> GetOCRDocumentValidation(string docId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSVesselPurchasingAPI/GetOCRDocumentValidation?docId={0}", cancellationToken, QueryString.Value(docId));
        }

        public Task<object> GetVesProcurementSetupForRequisition(object coyId, object vesId, CancellationToken cancellationToken)
        {
            return this.Get<object>("api/v1/SSVesselPurchasingAPI/GetVesProcurementSetupForRequisition?coyId={0}&vesId={1}", cancellationToken, QueryString.Value(coyId), QueryString.Value(vesId));
        }

        public Task<object> UpdatePoComparatorInvoiceDetail(object req, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<object, object>("api/v1/SSVesselPurchasingAPI/UpdatePoComparatorInvoiceDetail", req, cancellationToken);
        }
    }
}

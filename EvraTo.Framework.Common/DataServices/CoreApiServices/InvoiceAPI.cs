/*
 * Typed client for the invoice web API, built on WebApiService with the address from the
 * appSettings key InvoiceAPI and a required token. Two methods read by company and voucher through
 * GET query strings. The other two post bodies: one fetches a pending-approval count and the other
 * sends a list of strings to UpdateInactiveInvoices.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the InvoiceAPI web API at the address in appSettings["InvoiceAPI"].
    /// </summary>
    public class InvoiceAPI : WebApiService, IInvoiceAPI
    {
        public InvoiceAPI(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["InvoiceAPI"], requiresToken: true, token, logger)
        {
        }

        public Task<EvraTo.Framework.Common.Model.Finance.InvoiceHeaderDetailResponse> GetInvoiceHeaderDetails(string coyId, string voucherNo, CancellationToken cancellationToken)
        {
            // coyId fills {0} and voucherNo fills {1}. The QueryString.Value arguments follow the
            // placeholder order, so swapping them would swap the values sent.
            return this.Get<EvraTo.Framework.Common.Model.Finance.InvoiceHeaderDetailResponse>("api/v1/InvoiceAPI/GetInvoiceHeaderDetails?coyId={0}&voucherNo={1}", cancellationToken, QueryString.Value(coyId), QueryString.Value(voucherNo));
        }

        public Task<int?> GetSalesInvAwaitingApprovalCount(SalesInvAwaitingApprovalCountRequest request, CancellationToken cancellationToken)
        {
            // The count is typed int?, so callers must handle a null result as well as zero.
            return this.PostAsJSon<int?, SalesInvAwaitingApprovalCountRequest>("api/v1/InvoiceAPI/GetSalesInvAwaitingApprovalCount", request, cancellationToken);
        }

        public Task<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.SalesInvoicePaymentDetailResponse>> GetSalesInvoicePaymentDetails(string coyId, string voucherNo, CancellationToken cancellationToken)
        {
            // This uses the same coyId and voucherNo placeholder order as GetInvoiceHeaderDetails,
            // but expects a list of payment details rather than a single object.
            return this.Get<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.SalesInvoicePaymentDetailResponse>>("api/v1/InvoiceAPI/GetSalesInvoicePaymentDetails?coyId={0}&voucherNo={1}", cancellationToken, QueryString.Value(coyId), QueryString.Value(voucherNo));
        }

        public Task<bool> UpdateInactiveInvoices(List<string> request, CancellationToken cancellationToken)
        {
            // The list goes as the request body, and the reply is a plain bool rather than an
            // UpdateResponse.
            return this.PostAsJSon<bool, List<string>>("api/v1/InvoiceAPI/UpdateInactiveInvoices", request, cancellationToken);
        }
    }
}

using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the InvoiceAPI web API.
    /// </summary>
    public interface IInvoiceAPI
    {
        /// <summary>
        /// GET api/v1/InvoiceAPI/GetInvoiceHeaderDetails
        /// </summary>
        Task<EvraTo.Framework.Common.Model.Finance.InvoiceHeaderDetailResponse> GetInvoiceHeaderDetails(string coyId, string voucherNo, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/InvoiceAPI/GetSalesInvAwaitingApprovalCount
        /// </summary>
        Task<int?> GetSalesInvAwaitingApprovalCount(SalesInvAwaitingApprovalCountRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/InvoiceAPI/GetSalesInvoicePaymentDetails
        /// </summary>
        Task<System.Collections.Generic.List<EvraTo.Framework.Common.Model.Finance.SalesInvoicePaymentDetailResponse>> GetSalesInvoicePaymentDetails(string coyId, string voucherNo, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/InvoiceAPI/UpdateInactiveInvoices
        /// </summary>
        Task<bool> UpdateInactiveInvoices(List<string> request, CancellationToken cancellationToken);
    }
}

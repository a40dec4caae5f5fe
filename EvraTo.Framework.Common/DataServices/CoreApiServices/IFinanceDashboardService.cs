using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Client of the FinanceDashboardAPI web API.
    /// </summary>
    public interface IFinanceDashboardService
    {
        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetAwaitingApprovalSalesInvoiceCount
        /// </summary>
        Task<object> GetAwaitingApprovalSalesInvoiceCount(object request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetAwaitingApprovalSalesInvoiceDetails
        /// </summary>
        Task<object> GetAwaitingApprovalSalesInvoiceDetails(object request, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/FinanceDashboardAPI/GetEntityFixedAssetDetail
        /// </summary>
        Task<object> GetEntityFixedAssetDetail(object pendingActivitiesRequestParameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetEntityGeneralLedgerAwaitingApprovalVoucherList
        /// </summary>
        Task<object> GetEntityGeneralLedgerAwaitingApprovalVoucherList(object invoiceRequestParameters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetEntityInvoiceDetailsByStatus
        /// </summary>
        Task<object> GetEntityInvoiceDetailsByStatus(object invoiceDetailsRequestParameters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetEntityInvoiceOverviewCount
        /// </summary>
        Task<object> GetEntityInvoiceOverviewCount(object invoiceRequestParameters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetEntityO2CCountSummary
        /// </summary>
        Task<object> GetEntityO2CCountSummary(object invoiceRequestParameters, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/FinanceDashboardAPI/GetEntityPendingActivitiesOverviewCount
        /// </summary>
        Task<object> GetEntityPendingActivitiesOverviewCount(object pendingActivitiesRequestParameter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/FinanceDashboardAPI/GetEntityPendingActivitiesOverviewDetailsByType
        /// </summary>
        Task<object> GetEntityPendingActivitiesOverviewDetailsByType(object pendingActivitiesRequestParameter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/FinanceDashboardAPI/GetGeneralLedgerAwaitingApprovalVoucherDetails
        /// </summary>
        Task<object> GetGeneralLedgerAwaitingApprovalVoucherDetails(string coyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetO2CEntityDisputedInvoiceDetail
        /// </summary>
        Task<object> GetO2CEntityDisputedInvoiceDetail(object invoiceRequestParameters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetO2CEntitySalesInvoiceCreditNoteApprovedDetail
        /// </summary>
        Task<object> GetO2CEntitySalesInvoiceCreditNoteApprovedDetail(object invoiceRequestParameters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetO2CUnallocatedPaymentDetail
        /// </summary>
        Task<object> GetO2CUnallocatedPaymentDetail(object invoiceRequestParameters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetSrMgmtEntityCountSummary
        /// </summary>
        Task<object> GetSrMgmtEntityCountSummary(object invoiceRequestParameters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetSrMgmtEntityJournalDetail
        /// </summary>
        Task<object> GetSrMgmtEntityJournalDetail(object invoiceRequestParameters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetSrMgmtEntityNonPOInvoiceDetail
        /// </summary>
        Task<object> GetSrMgmtEntityNonPOInvoiceDetail(object invoiceRequestParameters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetSrMgmtEntityPurchaseOrderDetail
        /// </summary>
        Task<object> GetSrMgmtEntityPurchaseOrderDetail(object invoiceRequestParameters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetSrMgmtEntitySalesInvoiceDetail
        /// </summary>
        Task<object> GetSrMgmtEntitySalesInvoiceDetail(object invoiceRequestParameters, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/FinanceDashboardAPI/GetSystemAdminActivitiesCount
        /// </summary>
        Task<object> GetSystemAdminActivitiesCount(object pendingActivitiesRequestParameter, CancellationToken cancellationToken);
    }
}

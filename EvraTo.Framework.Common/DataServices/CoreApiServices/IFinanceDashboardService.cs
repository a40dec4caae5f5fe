using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Admin;
using EvraTo.Framework.Common.Model.Dashboards.EntitySeniorManagement;
using EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard;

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
        Task<AwaitingApprovalSalesInvoiceCountResponse> GetAwaitingApprovalSalesInvoiceCount(AwaitingApprovalSalesInvoicesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetAwaitingApprovalSalesInvoiceDetails
        /// </summary>
        Task<List<AwaitingApprovalSalesInvoicesResponse>> GetAwaitingApprovalSalesInvoiceDetails(AwaitingApprovalSalesInvoicesRequest request, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetEntityFixedAssetDetail
        /// </summary>
        Task<List<PendingActivitiesOverviewDetails>> GetEntityFixedAssetDetail(PendingActivitiesRequestParameter pendingActivitiesRequestParameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetEntityGeneralLedgerAwaitingApprovalVoucherList
        /// </summary>
        Task<List<GlAwaitingApprovalVoucherCountResponse>> GetEntityGeneralLedgerAwaitingApprovalVoucherList(InvoiceRequestParameters invoiceRequestParameters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetEntityInvoiceDetailsByStatus
        /// </summary>
        Task<List<InvoiceDetailsOverviewModel>> GetEntityInvoiceDetailsByStatus(InvoiceRequestParameters invoiceDetailsRequestParameters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetEntityInvoiceOverviewCount
        /// </summary>
        Task<List<InvoiceCountResponseOverview>> GetEntityInvoiceOverviewCount(InvoiceRequestParameters invoiceRequestParameters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetEntityO2CCountSummary
        /// </summary>
        Task<SeniorMgmtEntityInvoiceCountResponse> GetEntityO2CCountSummary(InvoiceRequestParameters invoiceRequestParameters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetEntityPendingActivitiesOverviewCount
        /// </summary>
        Task<PendingActivitiesOverviewCount> GetEntityPendingActivitiesOverviewCount(PendingActivitiesRequestParameter pendingActivitiesRequestParameter, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetEntityPendingActivitiesOverviewDetailsByType
        /// </summary>
        Task<List<PendingActivitiesOverviewDetails>> GetEntityPendingActivitiesOverviewDetailsByType(PendingActivitiesRequestParameter pendingActivitiesRequestParameter, CancellationToken cancellationToken);

        /// <summary>
        /// GET api/v1/FinanceDashboardAPI/GetGeneralLedgerAwaitingApprovalVoucherDetails
        /// </summary>
        Task<List<EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard.GlAwaitingApprovalVoucherDetailsResponse>> GetGeneralLedgerAwaitingApprovalVoucherDetails(string coyId, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetO2CEntityDisputedInvoiceDetail
        /// </summary>
        Task<List<EntityO2CDisputedInvoiceDetailViewModel>> GetO2CEntityDisputedInvoiceDetail(InvoiceRequestParameters invoiceRequestParameters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetO2CEntitySalesInvoiceCreditNoteApprovedDetail
        /// </summary>
        Task<List<EntityO2CSalesInvoiceApprovedDetailViewModel>> GetO2CEntitySalesInvoiceCreditNoteApprovedDetail(InvoiceRequestParameters invoiceRequestParameters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetO2CUnallocatedPaymentDetail
        /// </summary>
        Task<List<EntityO2CUnallocatedPaymentDetailViewModel>> GetO2CUnallocatedPaymentDetail(InvoiceRequestParameters invoiceRequestParameters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetSrMgmtEntityCountSummary
        /// </summary>
        Task<SeniorMgmtEntityInvoiceCountResponse> GetSrMgmtEntityCountSummary(InvoiceRequestParameters invoiceRequestParameters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetSrMgmtEntityJournalDetail
        /// </summary>
        Task<List<EntitySrMgmtJournalDetailViewModel>> GetSrMgmtEntityJournalDetail(InvoiceRequestParameters invoiceRequestParameters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetSrMgmtEntityNonPOInvoiceDetail
        /// </summary>
        Task<List<EntitySrMgmtNonPOInvoiceDetailViewModel>> GetSrMgmtEntityNonPOInvoiceDetail(InvoiceRequestParameters invoiceRequestParameters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetSrMgmtEntityPurchaseOrderDetail
        /// </summary>
        Task<List<EntitySrMgmtPurchaseOrderDetailViewModel>> GetSrMgmtEntityPurchaseOrderDetail(InvoiceRequestParameters invoiceRequestParameters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetSrMgmtEntitySalesInvoiceDetail
        /// </summary>
        Task<List<EntitySrMgmtSalesInvoiceDetailViewModel>> GetSrMgmtEntitySalesInvoiceDetail(InvoiceRequestParameters invoiceRequestParameters, CancellationToken cancellationToken);

        /// <summary>
        /// POST api/v1/FinanceDashboardAPI/GetSystemAdminActivitiesCount
        /// </summary>
        Task<PendingActivitiesOverviewCount> GetSystemAdminActivitiesCount(PendingActivitiesRequestParameter pendingActivitiesRequestParameter, CancellationToken cancellationToken);
    }
}

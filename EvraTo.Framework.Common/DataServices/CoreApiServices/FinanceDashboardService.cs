/*
 * Gives callers finance dashboard figures through many thin methods. All but one post a request
 * object to a route under api/v1/FinanceDashboardAPI; the remaining one reads by GET with a
 * company identifier in the query. Each returns the inherited helper's task without awaiting it
 * and keeps no local state, so a count and its detail list are separate round trips. Every method
 * needs a cancellation token, since none has a default. The base address is read from the
 * FinanceDashboardService app setting in the constructor.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.Common.DataServices.WebApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Admin;
using EvraTo.Framework.Common.Model.Dashboards.EntitySeniorManagement;
using EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard;

namespace EvraTo.Framework.Common.DataServices.CoreApiServices
{
    /// <summary>
    /// Calls the FinanceDashboardAPI web API at the address in appSettings["FinanceDashboardService"].
    /// </summary>
    public class FinanceDashboardService : WebApiService, IFinanceDashboardService
    {
        /// <summary>
        /// A missing setting gives null, which is passed on unchanged with the token, the logger
        /// and requiresToken.
        /// </summary>
        public FinanceDashboardService(LogMonitoring logger, AccessToken token)
            : base(ConfigurationManager.AppSettings["FinanceDashboardService"], requiresToken: true, token, logger)
        {
        }

        /// <summary>
        /// The count and detail routes for awaiting-approval sales invoices take the same request
        /// type, so one request object can feed both calls.
        /// </summary>
        public Task<AwaitingApprovalSalesInvoiceCountResponse> GetAwaitingApprovalSalesInvoiceCount(AwaitingApprovalSalesInvoicesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<AwaitingApprovalSalesInvoiceCountResponse, AwaitingApprovalSalesInvoicesRequest>("api/v1/FinanceDashboardAPI/GetAwaitingApprovalSalesInvoiceCount", request, cancellationToken);
        }

        /// <summary>
        /// Detail list for the same request type as the count above; the two results come from
        /// separate posts.
        /// </summary>
        public Task<List<AwaitingApprovalSalesInvoicesResponse>> GetAwaitingApprovalSalesInvoiceDetails(AwaitingApprovalSalesInvoicesRequest request, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<AwaitingApprovalSalesInvoicesResponse>, AwaitingApprovalSalesInvoicesRequest>("api/v1/FinanceDashboardAPI/GetAwaitingApprovalSalesInvoiceDetails", request, cancellationToken);
        }

        /// <summary>
        /// Answers the same detail type as GetEntityPendingActivitiesOverviewDetailsByType, but
        /// from the fixed-asset route.
        /// </summary>
        public Task<List<PendingActivitiesOverviewDetails>> GetEntityFixedAssetDetail(PendingActivitiesRequestParameter pendingActivitiesRequestParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PendingActivitiesOverviewDetails>, PendingActivitiesRequestParameter>("api/v1/FinanceDashboardAPI/GetEntityFixedAssetDetail", pendingActivitiesRequestParameter, cancellationToken);
        }

        /// <summary>
        /// Takes InvoiceRequestParameters, like most routes here, and answers a list of voucher
        /// counts rather than a single summary.
        /// </summary>
        public Task<List<GlAwaitingApprovalVoucherCountResponse>> GetEntityGeneralLedgerAwaitingApprovalVoucherList(InvoiceRequestParameters invoiceRequestParameters, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<GlAwaitingApprovalVoucherCountResponse>, InvoiceRequestParameters>("api/v1/FinanceDashboardAPI/GetEntityGeneralLedgerAwaitingApprovalVoucherList", invoiceRequestParameters, cancellationToken);
        }

        /// <summary>
        /// Same request type as the overview count route; this one answers the details list.
        /// </summary>
        public Task<List<InvoiceDetailsOverviewModel>> GetEntityInvoiceDetailsByStatus(InvoiceRequestParameters invoiceDetailsRequestParameters, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InvoiceDetailsOverviewModel>, InvoiceRequestParameters>("api/v1/FinanceDashboardAPI/GetEntityInvoiceDetailsByStatus", invoiceDetailsRequestParameters, cancellationToken);
        }

        /// <summary>
        /// Answers a list of counts, while the two summary routes answer one
        /// SeniorMgmtEntityInvoiceCountResponse.
        /// </summary>
        public Task<List<InvoiceCountResponseOverview>> GetEntityInvoiceOverviewCount(InvoiceRequestParameters invoiceRequestParameters, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<InvoiceCountResponseOverview>, InvoiceRequestParameters>("api/v1/FinanceDashboardAPI/GetEntityInvoiceOverviewCount", invoiceRequestParameters, cancellationToken);
        }

        /// <summary>
        /// Shares its request and response types with GetSrMgmtEntityCountSummary; only the route
        /// differs.
        /// </summary>
        public Task<SeniorMgmtEntityInvoiceCountResponse> GetEntityO2CCountSummary(InvoiceRequestParameters invoiceRequestParameters, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<SeniorMgmtEntityInvoiceCountResponse, InvoiceRequestParameters>("api/v1/FinanceDashboardAPI/GetEntityO2CCountSummary", invoiceRequestParameters, cancellationToken);
        }

        /// <summary>
        /// Shares the PendingActivitiesOverviewCount response and request type with
        /// GetSystemAdminActivitiesCount; the two differ only in route.
        /// </summary>
        public Task<PendingActivitiesOverviewCount> GetEntityPendingActivitiesOverviewCount(PendingActivitiesRequestParameter pendingActivitiesRequestParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PendingActivitiesOverviewCount, PendingActivitiesRequestParameter>("api/v1/FinanceDashboardAPI/GetEntityPendingActivitiesOverviewCount", pendingActivitiesRequestParameter, cancellationToken);
        }

        /// <summary>
        /// Same request type as the count route above; this one answers the detail list.
        /// </summary>
        public Task<List<PendingActivitiesOverviewDetails>> GetEntityPendingActivitiesOverviewDetailsByType(PendingActivitiesRequestParameter pendingActivitiesRequestParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<PendingActivitiesOverviewDetails>, PendingActivitiesRequestParameter>("api/v1/FinanceDashboardAPI/GetEntityPendingActivitiesOverviewDetailsByType", pendingActivitiesRequestParameter, cancellationToken);
        }

        /// <summary>
        /// The only GET here: coyId fills the {0} placeholder through QueryString.Value and no body
        /// is sent. The response type is named in full, taking the one in the FinanceDashboard
        /// namespace.
        /// </summary>
        public Task<List<EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard.GlAwaitingApprovalVoucherDetailsResponse>> GetGeneralLedgerAwaitingApprovalVoucherDetails(string coyId, CancellationToken cancellationToken)
        {
            return this.Get<List<EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard.GlAwaitingApprovalVoucherDetailsResponse>>("api/v1/FinanceDashboardAPI/GetGeneralLedgerAwaitingApprovalVoucherDetails?coyId={0}", cancellationToken, QueryString.Value(coyId));
        }

        /// <summary>
        /// This route and the next two O2C detail routes all take InvoiceRequestParameters, and
        /// each answers a list of its own view model.
        /// </summary>
        public Task<List<EntityO2CDisputedInvoiceDetailViewModel>> GetO2CEntityDisputedInvoiceDetail(InvoiceRequestParameters invoiceRequestParameters, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EntityO2CDisputedInvoiceDetailViewModel>, InvoiceRequestParameters>("api/v1/FinanceDashboardAPI/GetO2CEntityDisputedInvoiceDetail", invoiceRequestParameters, cancellationToken);
        }

        public Task<List<EntityO2CSalesInvoiceApprovedDetailViewModel>> GetO2CEntitySalesInvoiceCreditNoteApprovedDetail(InvoiceRequestParameters invoiceRequestParameters, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EntityO2CSalesInvoiceApprovedDetailViewModel>, InvoiceRequestParameters>("api/v1/FinanceDashboardAPI/GetO2CEntitySalesInvoiceCreditNoteApprovedDetail", invoiceRequestParameters, cancellationToken);
        }

        public Task<List<EntityO2CUnallocatedPaymentDetailViewModel>> GetO2CUnallocatedPaymentDetail(InvoiceRequestParameters invoiceRequestParameters, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EntityO2CUnallocatedPaymentDetailViewModel>, InvoiceRequestParameters>("api/v1/FinanceDashboardAPI/GetO2CUnallocatedPaymentDetail", invoiceRequestParameters, cancellationToken);
        }

        /// <summary>
        /// Same request and response types as GetEntityO2CCountSummary, sent to the
        /// senior-management summary route.
        /// </summary>
        public Task<SeniorMgmtEntityInvoiceCountResponse> GetSrMgmtEntityCountSummary(InvoiceRequestParameters invoiceRequestParameters, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<SeniorMgmtEntityInvoiceCountResponse, InvoiceRequestParameters>("api/v1/FinanceDashboardAPI/GetSrMgmtEntityCountSummary", invoiceRequestParameters, cancellationToken);
        }

        /// <summary>
        /// This route and the next three senior-management detail routes each take
        /// InvoiceRequestParameters and answer a list of their own view model, one post per list.
        /// </summary>
        public Task<List<EntitySrMgmtJournalDetailViewModel>> GetSrMgmtEntityJournalDetail(InvoiceRequestParameters invoiceRequestParameters, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EntitySrMgmtJournalDetailViewModel>, InvoiceRequestParameters>("api/v1/FinanceDashboardAPI/GetSrMgmtEntityJournalDetail", invoiceRequestParameters, cancellationToken);
        }

        public Task<List<EntitySrMgmtNonPOInvoiceDetailViewModel>> GetSrMgmtEntityNonPOInvoiceDetail(InvoiceRequestParameters invoiceRequestParameters, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EntitySrMgmtNonPOInvoiceDetailViewModel>, InvoiceRequestParameters>("api/v1/FinanceDashboardAPI/GetSrMgmtEntityNonPOInvoiceDetail", invoiceRequestParameters, cancellationToken);
        }

        public Task<List<EntitySrMgmtPurchaseOrderDetailViewModel>> GetSrMgmtEntityPurchaseOrderDetail(InvoiceRequestParameters invoiceRequestParameters, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EntitySrMgmtPurchaseOrderDetailViewModel>, InvoiceRequestParameters>("api/v1/FinanceDashboardAPI/GetSrMgmtEntityPurchaseOrderDetail", invoiceRequestParameters, cancellationToken);
        }

        public Task<List<EntitySrMgmtSalesInvoiceDetailViewModel>> GetSrMgmtEntitySalesInvoiceDetail(InvoiceRequestParameters invoiceRequestParameters, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<List<EntitySrMgmtSalesInvoiceDetailViewModel>, InvoiceRequestParameters>("api/v1/FinanceDashboardAPI/GetSrMgmtEntitySalesInvoiceDetail", invoiceRequestParameters, cancellationToken);
        }

        /// <summary>
        /// Same request and response types as GetEntityPendingActivitiesOverviewCount; only the
        /// route differs.
        /// </summary>
        public Task<PendingActivitiesOverviewCount> GetSystemAdminActivitiesCount(PendingActivitiesRequestParameter pendingActivitiesRequestParameter, CancellationToken cancellationToken)
        {
            return this.PostAsJSon<PendingActivitiesOverviewCount, PendingActivitiesRequestParameter>("api/v1/FinanceDashboardAPI/GetSystemAdminActivitiesCount", pendingActivitiesRequestParameter, cancellationToken);
        }
    }
}

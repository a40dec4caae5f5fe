/*
 * Loads, page by page, the non-PO invoices awaiting cost approval for one accounting company and
 * wraps each in a NonPOOverviewCostApprovalViewModel. The constructor builds one
 * InvoiceForApprovalRequest holding the filters: status, aged-only, all-departments, menu item and
 * invoice type. GetItems pairs that request with each paged request the scroll base asks for. An
 * attached property stores the grid it is set on in a static field, which every instance shares.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EvraTo.Contracts.Common.Queries;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Common.Model.Common;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Common.Module.ViewModel.Data.FinanceOverview
{
    public partial class CostApprovalOverviewNonPODetailViewModel : BaseScrollCollection<NonPOOverviewCostApprovalViewModel>
    {
        /// <summary>
        /// Registered under the name "DataGrid". Setting it on a grid runs OnDataGridChanged, which
        /// records that grid.
        /// </summary>
        public static readonly DependencyProperty VGridViewProperty =
                            DependencyProperty.RegisterAttached("DataGrid", typeof(VGridView),
                            typeof(CostApprovalOverviewNonPODetailViewModel),
                            new FrameworkPropertyMetadata(OnDataGridChanged));
        /// <summary>
        /// Static, so the last grid that set the property replaces any earlier one for every
        /// instance of this class.
        /// </summary>
        static VGridView _dataGrid = null;

        private decimal _totalAmountUSD;
        private string _accountingCompanyId;
        private VesselEntityType _coyType;
        private InvoiceForApprovalRequest _request;
        private string _vesselName;
        private string _vesselEntityName;
        private List<VesselManagementDetailEntity> _vesManagementDetailsList;

        /// <summary>
        /// Keeps the grid the attached property was set on.
        /// </summary>
        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // The as cast stores null if the property was set on something other than a VGridView.
            _dataGrid = obj as VGridView;
        }

        /// <summary>
        /// Reads the attached value back from the element. A value that is not a VGridView makes
        /// the cast throw.
        /// </summary>
        public static VGridView GetDataGrid(DependencyObject element)
        {
            return (VGridView)element.GetValue(VGridViewProperty);
        }

        /// <summary>
        /// The request is built here once and only read later, so the filters cannot be changed
        /// after construction. IsForEntityAccountingCompany on the request is fixed to false.
        /// </summary>
        public CostApprovalOverviewNonPODetailViewModel(string accountingCompanyId,
            string vesselEntityName,bool isForEntityAccountingCompany,
            UserMenuItem menuItem,
            INavigationContext context,
            List<int?> userLimitList,
            List<VesselManagementDetailEntity> vesManagementDetailsList,
            string defaultSelectedVoucher,
            VesselEntityType coyType,
            AwaitingApprovalInvoiceTypeEnum awaitingApprovalInvoiceType,
            List<InvoiceApprovalStatus> status = null,
            bool showAgedInvoices = false,
            bool showAllDepartments = true
            ) : base(context, false)
        {
            // Kept on the instance as well, but GetItems checks the copy on the request.
            _accountingCompanyId = accountingCompanyId;

            _coyType = coyType;
            _request = new InvoiceForApprovalRequest();
            _request.AccountingCompanyId = accountingCompanyId;
            _request.IsForEntityAccountingCompany = false;
            _request.IsShowAllDepartment = showAllDepartments;
            _request.MenuItem = menuItem;
            _request.Status = status;
            _request.IsShowAgedInvoices = showAgedInvoices;
            _request.AwaitingApprovalInvoiceType = awaitingApprovalInvoiceType;
            // Both name fields get the same vesselEntityName value.
            _vesselName = vesselEntityName;
            _vesselEntityName = vesselEntityName;

            // Kept by reference, not copied. Each row built in GetItems gets this same list, and
            // Cleanup clears it, which also empties the caller's list.
            _vesManagementDetailsList = vesManagementDetailsList;
        }

        /// <summary>
        /// For an accounting company's landing page row: no user limits, management details or
        /// default voucher; threeMonthsOlder asks for the aged invoices only.
        /// </summary>
        public CostApprovalOverviewNonPODetailViewModel(string accountingCompanyId,
            string vesselEntityName, bool isForEntityAccountingCompany,
            UserMenuItem menuItem,
            INavigationContext context,
            AwaitingApprovalInvoiceTypeEnum awaitingApprovalInvoiceType,
            List<InvoiceApprovalStatus> invoiceApprovalStatus = null,
            bool threeMonthsOlder = false,
            bool isShowAllDepartment = true)
            : this(accountingCompanyId, vesselEntityName, isForEntityAccountingCompany, menuItem, context, null, null, null,
                  default(VesselEntityType), awaitingApprovalInvoiceType, invoiceApprovalStatus, threeMonthsOlder, isShowAllDepartment)
        {
        }

        /// <summary>
        /// Sends the fixed request together with the page asked for, then maps each result row. Any
        /// response that is missing or empty, or a call that is cancelled, falls through to an
        /// empty result.
        /// </summary>
        protected async override Task<ScrollResult<List<NonPOOverviewCostApprovalViewModel>>> GetItems(PagedRequest pagedRequest, CancellationToken token)
        {
            // A null, empty or whitespace company id returns an empty result without calling the
            // service.
            if (_request != null &&
                (string.IsNullOrWhiteSpace(_request.AccountingCompanyId) == false))
            {
                try
                {
                    var data = await VMService.DataService.AccountsServiceCoreAPI.GetInvoicesForApprovalPaged(new CorePagedRequest<InvoiceForApprovalRequest>(pagedRequest, _request), token);
                    
                    // An empty Result list is treated like no response, so no paging totals from
                    // the server are passed on.
                    if (data != null
                        && data.Result != null
                        && data.Result.Any())
                    {
                        // Each row gets a null third argument and the shared management details
                        // list.
                        var vms = data.Result.Select(x => new NonPOOverviewCostApprovalViewModel(x, NavigationContext,null, _vesManagementDetailsList)).ToList();
                        return new ScrollResult<List<NonPOOverviewCostApprovalViewModel>>(vms, data.TotalPages,
                                                                                         data.TotalRecords,
                                                                                         data.PageSize,
                                                                                         data.PageNumber);
                    }
                }
                catch (OperationCanceledException)
                { }
            }

            return ScrollResult<List<NonPOOverviewCostApprovalViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Clears the management details list held by reference before base cleanup.
        /// </summary>
        public override void Cleanup()
        {
             
            if (_vesManagementDetailsList != null)
            {
                _vesManagementDetailsList.Clear();
                _vesManagementDetailsList = null;
            }
            base.Cleanup();
        }
    }

}

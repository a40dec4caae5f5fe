/*
 * Drives a dashboard screen that shows approval and dispute counts for sales invoices, credit
 * notes, PO and non-PO purchase invoices, purchase orders, journals and sales quotes. The counts
 * are for the current user and cover one of three scopes: all entities, one entity-company tree
 * node, or one accounting company. Refresh builds the side filter and loads the user id, then
 * calls LoadData, which runs six fetches together under one cancellation token and merges their
 * results into CountDetail. Clicking a count sends a List<object> to GetInvoiceDetailsCommand,
 * which toggles one detail panel, adjusts the shared request parameters and loads only that list.
 * The shared state is _menuItem, _userId, _invoiceRequestParameters and the single current
 * cancellation token, which each new fetch replaces.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Admin;
using EvraTo.Framework.Common.Model.Dashboards.EntitySeniorManagement;
using EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Dashboard;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.EntityNavigationTree;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Dashboard.EntitySeniorManager.Data;
using static EvraTo.Framework.Dashboard.EntitySeniorManager.Data.Enumerations;
using EvraTo.Framework.Ledger.Model;
using EvraTo.Framework.Ledger.ViewModel;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using DisplaySize = EvraTo.Framework.Common.ViewModel.Menu.DisplaySize;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;

namespace EvraTo.Framework.Dashboard.EntitySeniorManager.ViewModel
{
    /// <summary>
    /// NavigationContext, VMService, the busy counter (AddIsBusy, RemoveIsBusy) and the current
    /// cancellation token helpers are reached through BaseNavigationViewModel. Every public
    /// property stores its value through Set, which raises PropertyChanged for that property. A
    /// bound view therefore updates when a method assigns a property, but not when a method writes
    /// the backing field directly, as Cleanup does.
    /// </summary>
    public class EntitySeniorMgmtStartViewModel : BaseNavigationViewModel
    {
        #region Parameters
        /// <summary>
        /// The current scope of the dashboard. EntityCoyChanged sets it to an
        /// EntityAccountingCompany item whose Identifier is the accounting company id.
        /// EntityCompanys_ValueChanged sets it to the tree's selected value, and Refresh resets it
        /// to an entity-wide item with no Identifier. SetInputParameter, both sales count methods,
        /// GetAwaitingApprovalSalesInvoices and the sales quote request in GetInvoiceDetails read
        /// it.
        /// </summary>
        UserMenuItem _menuItem;
        /// <summary>
        /// Filled by GetUserData during Refresh and kept until the next Refresh. If GetCurrentUser
        /// returns null, the previous value stays, and on the first load that value is null.
        /// </summary>
        string _userId = null;
        /// <summary>
        /// Rebuilt by SetInputParameter at the start of each LoadData and each GetInvoiceDetails,
        /// so flags set for one detail panel never carry into the next click. The
        /// FinanceDashboardService detail methods receive this object as it stands, while the PO
        /// comparator methods copy only its CoyId into a request of their own.
        /// </summary>
        InvoiceRequestParameters _invoiceRequestParameters;
        List<InvoiceCountResponseOverview> _invoiceCountList;
        /// <summary>
        /// Backing field for IsShowAllLevel. It is copied into IsShowAllAwaitingApproval on the
        /// invoice requests and into IsShowAll on the sales quote requests each time one of them is
        /// built, so a change takes effect on the reload that the setter starts.
        /// </summary>
        bool _isShowAllLevel = false;
        /// <summary>
        /// Attribute definitions for the INVHeader table. GetAttributeList loads them and
        /// SetSalesInvoiceSearchDetail uses them to decide whether a row carries the Credit
        /// attribute. The field stays null until the first awaiting-approval sales invoice list
        /// that has rows is loaded.
        /// </summary>
        List<TableAttribute> _attributeList;
        /// <summary>
        /// Modules returned by VMService.ModuleService.GetModules during LoadData.
        /// CheckIfModuleIsAssigned searches this list by name. A cancelled fetch leaves the list
        /// from the previous load in place.
        /// </summary>
        List<EvraTo.DataServices.Shared.Contracts.Common.Module> _moduleList;
        #endregion
        #region Properties
        //ShipSure BI Link
        MenuItem _shipsureBI;
        /// <summary>
        /// Built by GetShipsureBI on first read and cached in _shipsureBI. The security key behind
        /// it is therefore checked once, and every later read returns the same item.
        /// </summary>
        public MenuItem ShipsureBI
        {
            get => _shipsureBI ?? (_shipsureBI = GetShipsureBI());
        }
        public bool IsShowAllLevel
        {
            get => _isShowAllLevel;
            set
            {
                // Only an actual change, as reported by Set, triggers a reload, so setting the
                // same value again does not refetch.
                if (Set(() => IsShowAllLevel, ref _isShowAllLevel, value))
                {
                    // ExecuteRefresh is async void, so the setter returns at once and the counts
                    // arrive later. The reload also clears every detail panel selection.
                    ExecuteRefresh();
                }
            }
        }
        /// <summary>
        /// Shared by three panels: sales invoices awaiting approval, sales invoices disputed and
        /// sales credit notes awaiting approval. Each of their loaders assigns a new collection
        /// before fetching. The panel empties at once, and a failed fetch leaves it empty rather
        /// than showing the previous list.
        /// </summary>
        SpecialisedObservableCollection<EntitySrMgmtSalesInvoiceDetailViewModel> _salesInvoices;
        public SpecialisedObservableCollection<EntitySrMgmtSalesInvoiceDetailViewModel> SalesInvoices
        {
            get => _salesInvoices;
            set => Set(() => SalesInvoices, ref _salesInvoices, value);
        }
        /// <summary>
        /// Shared by the PO awaiting approval, PO disputed and PO credit note panels. Each loader
        /// replaces the collection and fills it row by row from a comparator list.
        /// </summary>
        SpecialisedObservableCollection<EntitySrMgmtPOInvoiceDetailViewModel> _poInvoices;
        public SpecialisedObservableCollection<EntitySrMgmtPOInvoiceDetailViewModel> POInvoices
        {
            get => _poInvoices;
            set => Set(() => POInvoices, ref _poInvoices, value);
        }
        /// <summary>
        /// Shared by the non-PO awaiting approval, disputed and credit note panels. Their three
        /// loaders call the same service method and differ only in the flags that GetInvoiceDetails
        /// sets on _invoiceRequestParameters.
        /// </summary>
        SpecialisedObservableCollection<EntitySrMgmtNonPOInvoiceDetailViewModel> _nonPOInvoices;
        public SpecialisedObservableCollection<EntitySrMgmtNonPOInvoiceDetailViewModel> NonPOInvoices
        {
            get => _nonPOInvoices;
            set => Set(() => NonPOInvoices, ref _nonPOInvoices, value);
        }
        SpecialisedObservableCollection<EntitySrMgmtPurchaseOrderDetailViewModel> _purchaseOrderInvoices;
        /// <summary>
        /// Purchase InvoiceAgainst PO list comparator list with order status of awaiting approval
        /// </summary>
        public SpecialisedObservableCollection<EntitySrMgmtPurchaseOrderDetailViewModel> PurchaseOrderInvoices
        {
            get => _purchaseOrderInvoices;
            set => Set(() => PurchaseOrderInvoices, ref _purchaseOrderInvoices, value);
        }

        /// <summary>
        /// Filled by GetAwaitingApprovalSalesInvoices with the service's own response rows, after
        /// SetSalesInvoiceSearchDetail has made the amounts of credit rows negative.
        /// </summary>
        SpecialisedObservableCollection<AwaitingApprovalSalesInvoicesResponse> _awaitingApprovalSalesInvoices;
        public SpecialisedObservableCollection<AwaitingApprovalSalesInvoicesResponse> AwaitingApprovalSalesInvoices
        {
            get => _awaitingApprovalSalesInvoices;
            set => Set(() => AwaitingApprovalSalesInvoices, ref _awaitingApprovalSalesInvoices, value);
        }

        SpecialisedObservableCollection<EntitySrMgmtJournalDetailViewModel> _journals;
        public SpecialisedObservableCollection<EntitySrMgmtJournalDetailViewModel> Journals
        {
            get => _journals;
            set => Set(() => Journals, ref _journals, value);
        }

        /// <summary>
        /// Created once in the constructor rather than in Refresh, so its OnRefreshComplete
        /// subscription survives reloads. It loads itself when GetInvoiceDetails sets
        /// DashboardSalesQuoteRequest and calls Refresh on it.
        /// </summary>
        EntSeniorManagementSalesOrderDetailsCollectionViewModel _awaitingApprovalSalesOrderInvoices;
        public EntSeniorManagementSalesOrderDetailsCollectionViewModel AwaitingApprovalSalesOrderInvoices
        {
            get => _awaitingApprovalSalesOrderInvoices;
            set => Set(() => AwaitingApprovalSalesOrderInvoices, ref _awaitingApprovalSalesOrderInvoices, value);
        }

        /// <summary>
        /// Holds the summary counts. LoadData replaces it with an empty response and
        /// GetInvoiceCount fills it from the service. LoadData's finally block then overwrites
        /// single count and amount fields with values computed from the PO and sales fetches.
        /// </summary>
        SeniorMgmtEntityInvoiceCountResponse _countDetail;
        public SeniorMgmtEntityInvoiceCountResponse CountDetail
        {
            get => _countDetail;
            set => Set(() => CountDetail, ref _countDetail, value);
        }
        /// <summary>
        /// These thirteen flags choose which detail panel is visible. GetInvoiceDetails sets the
        /// clicked one to its opposite and the other twelve to false, and LoadData sets all
        /// thirteen to false. Through those two paths, at most one flag is true at a time.
        /// </summary>
        bool _isSalesInvoiceDisputedSelected;
        public bool IsSalesInvoiceDisputedSelected
        {
            get => _isSalesInvoiceDisputedSelected;
            set => Set(() => IsSalesInvoiceDisputedSelected, ref _isSalesInvoiceDisputedSelected, value);
        }
        bool _isPODisputedSelected;
        public bool IsPODisputedSelected
        {
            get => _isPODisputedSelected;
            set => Set(() => IsPODisputedSelected, ref _isPODisputedSelected, value);
        }
        bool _isNonPODisputedSelected;
        public bool IsNonPODisputedSelected
        {
            get => _isNonPODisputedSelected;
            set => Set(() => IsNonPODisputedSelected, ref _isNonPODisputedSelected, value);
        }
        bool _isSalesInvoiceAwaitingApprovalSelected;
        public bool IsSalesInvoiceAwaitingApprovalSelected
        {
            get => _isSalesInvoiceAwaitingApprovalSelected;
            set => Set(() => IsSalesInvoiceAwaitingApprovalSelected, ref _isSalesInvoiceAwaitingApprovalSelected, value);
        }
        bool _isSalesCreditNoteAwaitingApprovalSelected;
        public bool IsSalesCreditNoteAwaitingApprovalSelected
        {
            get => _isSalesCreditNoteAwaitingApprovalSelected;
            set => Set(() => IsSalesCreditNoteAwaitingApprovalSelected, ref _isSalesCreditNoteAwaitingApprovalSelected, value);
        }
        bool _isPOAwaitingApprovalSelected;
        public bool IsPOAwaitingApprovalSelected
        {
            get => _isPOAwaitingApprovalSelected;
            set => Set(() => IsPOAwaitingApprovalSelected, ref _isPOAwaitingApprovalSelected, value);
        }
        bool _isNonPOAwaitingApprovalSelected;
        public bool IsNonPOAwaitingApprovalSelected
        {
            get => _isNonPOAwaitingApprovalSelected;
            set => Set(() => IsNonPOAwaitingApprovalSelected, ref _isNonPOAwaitingApprovalSelected, value);
        }
        bool _isNonPOCreditNoteAwaitingApprovalSelected;
        public bool IsNonPOCreditNoteAwaitingApprovalSelected
        {
            get => _isNonPOCreditNoteAwaitingApprovalSelected;
            set => Set(() => IsNonPOCreditNoteAwaitingApprovalSelected, ref _isNonPOCreditNoteAwaitingApprovalSelected, value);
        }
        bool _isPOCreditNoteAwaitingApprovalSelected;
        public bool IsPOCreditNoteAwaitingApprovalSelected
        {
            get => _isPOCreditNoteAwaitingApprovalSelected;
            set => Set(() => IsPOCreditNoteAwaitingApprovalSelected, ref _isPOCreditNoteAwaitingApprovalSelected, value);
        }
        bool _isPurchaseOrderAwaitingApprovalSelected;
        public bool IsPurchaseOrderAwaitingApprovalSelected
        {
            get => _isPurchaseOrderAwaitingApprovalSelected;
            set => Set(() => IsPurchaseOrderAwaitingApprovalSelected, ref _isPurchaseOrderAwaitingApprovalSelected, value);
        }
        bool _isJournalAwaitingApprovalSelected;
        public bool IsJournalAwaitingApprovalSelected
        {
            get => _isJournalAwaitingApprovalSelected;
            set => Set(() => IsJournalAwaitingApprovalSelected, ref _isJournalAwaitingApprovalSelected, value);
        }
        bool _isAwaitingApprovalSalesInvoicesSelected;
        public bool IsAwaitingApprovalSalesInvoicesSelected
        {
            get => _isAwaitingApprovalSalesInvoicesSelected;
            set => Set(() => IsAwaitingApprovalSalesInvoicesSelected, ref _isAwaitingApprovalSalesInvoicesSelected, value);
        }
        bool _isAwaitingApprovalSalesOrderInvoicesSelected;
        public bool IsAwaitingApprovalSalesOrderInvoicesSelected
        {
            get => _isAwaitingApprovalSalesOrderInvoicesSelected;
            set => Set(() => IsAwaitingApprovalSalesOrderInvoicesSelected, ref _isAwaitingApprovalSalesOrderInvoicesSelected, value);
        }
        /// <summary>
        /// Replaced with a new instance on every Refresh. The accounting company lookup and the
        /// ValueChanged handler are attached to that new instance, and Cleanup calls Cleanup on the
        /// last one.
        /// </summary>
        EntitySideNavigationTreeViewModel _sideListFilter;
        public EntitySideNavigationTreeViewModel SideListFilter
        {
            get => _sideListFilter;
            set => Set(() => SideListFilter, ref _sideListFilter, value);
        }
        /// <summary>
        /// Text naming the current scope. It holds the entity-company node name, "name - id" for an
        /// accounting company, or the entity account type name set in Refresh.
        /// </summary>
        string _selectedItemDisplayText;
        public string SelectedItemDisplayText
        {
            get => _selectedItemDisplayText;
            set => Set(() => SelectedItemDisplayText, ref _selectedItemDisplayText, value);
        }
        int _listTotalCount;
        public int ListTotalCount
        {
            get => _listTotalCount;
            set => Set(() => ListTotalCount, ref _listTotalCount, value);
        }
        InvoiceCountResponseOverview _selectedVessel;
        public InvoiceCountResponseOverview SelectedVessel
        {
            get => _selectedVessel;
            set => Set(() => SelectedVessel, ref _selectedVessel, value);
        }
        /// <summary>
        /// Records the category of the last clicked count, read from the first element of the
        /// command parameter. LoadData does not reset it, so it keeps that category even after a
        /// reload closes the panel.
        /// </summary>
        OverviewLandingPageEnum? _selectedInvoiceStatusFlag;


        public OverviewLandingPageEnum? SelectedInvoiceStatusFlag
        {
            get => _selectedInvoiceStatusFlag;
            set => Set(() => SelectedInvoiceStatusFlag, ref _selectedInvoiceStatusFlag, value);
        }
        EntityInvoiceOverviewDetailViewModel _invoiceDetails;
        public EntityInvoiceOverviewDetailViewModel InvoiceDetails
        {
            get => _invoiceDetails;
            set => Set(() => InvoiceDetails, ref _invoiceDetails, value);
        }
        /// <summary>
        /// Title of the open detail panel, built as the label followed by the row count in
        /// parentheses. With 3 rows in POInvoices, the PO disputed case gives "PO - Disputed (3)".
        /// A null collection counts as 0.
        /// </summary>
        string _selectedItemHeader;
        public string SelectedItemHeader
        {
            get => _selectedItemHeader;
            set => Set(() => SelectedItemHeader, ref _selectedItemHeader, value);
        }
        /// <summary>
        /// Filled in Refresh from a module security key permission. Besides controlling visibility,
        /// ExecuteNavigateToCostApprovalModule requires it to be true before it navigates.
        /// </summary>
        bool _isNavigateVesselCostApprovalVisible;
        public bool IsNavigateVesselCostApprovalVisible
        {
            get => _isNavigateVesselCostApprovalVisible;
            set => Set(() => IsNavigateVesselCostApprovalVisible, ref _isNavigateVesselCostApprovalVisible, value);
        }
        /// <summary>
        /// Cleared by LoadData and whenever an invoice count is clicked, so an invoice count
        /// selection and a GL voucher selection are not both left set.
        /// </summary>
        OverviewLandingPageEnum? _selectedGlVoucherFlag;
        public OverviewLandingPageEnum? SelectedGLVoucherFlag
        {
            get => _selectedGlVoucherFlag;
            set => Set(() => SelectedGLVoucherFlag, ref _selectedGlVoucherFlag, value);
        }
        /// <summary>
        /// Built by GetAction on first read. Its one child runs ExecuteRefresh.
        /// </summary>
        MenuItem _actions;
        public MenuItem Actions
        {
            get => _actions ?? (_actions = GetAction());
        }
        PeriodEndProcessOverviewEnum? _selectedPendingActitvityDetailFlag;
        public PeriodEndProcessOverviewEnum? SelectedPendingActitvityDetailFlag
        {
            get => _selectedPendingActitvityDetailFlag;
            set => Set(() => SelectedPendingActitvityDetailFlag, ref _selectedPendingActitvityDetailFlag, value);
        }

        /// <summary>
        /// GetInvoiceDetails sets this to true on any non-empty click. Neither LoadData nor Cleanup
        /// resets it.
        /// </summary>
        bool _isInvoiceOrGLVoucherCountSelected;
        public bool IsInvoiceOrGLVoucherCountSelected
        {
            get => _isInvoiceOrGLVoucherCountSelected;
            set => Set(() => IsInvoiceOrGLVoucherCountSelected, ref _isInvoiceOrGLVoucherCountSelected, value);
        }
        /// <summary>
        /// Built once by GetSearchActions and holds the invoice search and PO search entries.
        /// </summary>
        MenuItem _searchActions;
        public MenuItem SearchActions
        {
            get => _searchActions ?? (_searchActions = GetSearchActions());
        }
        /// <summary>
        /// Built once by GetAccountsPayableAction. Its single entry opens the entity payable
        /// accounts view.
        /// </summary>
        MenuItem _accountsPayableAction;
        public MenuItem AccountsPayableAction
        {
            get => _accountsPayableAction ?? (_accountsPayableAction = GetAccountsPayableAction());
        }
        /// <summary>
        /// Built once by GetVesselCostApprovalAction. Unlike the row-level cost approval commands,
        /// its entry passes no company parameters.
        /// </summary>
        MenuItem _costApprovalAction;
        public MenuItem CostApprovalAction
        {
            get => _costApprovalAction ?? (_costApprovalAction = GetVesselCostApprovalAction());
        }
        /// <summary>
        /// Built once by GetLedgerAction. Its entry opens the entity account ledger with a null
        /// parameter.
        /// </summary>
        MenuItem _ledgerAction;
        public MenuItem LedgerAction
        {
            get => _ledgerAction ?? (_ledgerAction = GetLedgerAction());
        }
        /// <summary>
        /// Created once in the constructor, and this class does not change it afterwards.
        /// </summary>
        AvailableDashboardsMenuViewModel _dashboard;
        public AvailableDashboardsMenuViewModel Dashboard
        {
            get => _dashboard;
            set => Set(() => this.Dashboard, ref _dashboard, value);
        }
        /// <summary>
        /// Recomputed at the end of every LoadData from _moduleList. It is true only when a module
        /// named exactly SalesInvoicing is present.
        /// </summary>
        bool _isSalesInvoiceModuleAccess;
        public bool IsSalesInvoiceModuleAccess
        {
            get => _isSalesInvoiceModuleAccess;
            set => Set(() => IsSalesInvoiceModuleAccess, ref _isSalesInvoiceModuleAccess, value);
        }
        #endregion

        #region Commands
        /// <summary>
        /// The row commands are created on first read with no CanExecute predicate, so MvvmLight
        /// keeps them enabled for every row. Each handler checks its own argument and does nothing
        /// for rows with missing ids.
        /// </summary>
        RelayCommand<EntitySrMgmtPurchaseOrderDetailViewModel> _navigateOrderCommand;
        public RelayCommand<EntitySrMgmtPurchaseOrderDetailViewModel> NavigateOrderCommand
        {
            get => _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand<EntitySrMgmtPurchaseOrderDetailViewModel>(NavigateOrder));
        }

        RelayCommand<DashboardSalesQuoteDetailsResponseViewModel> _navigateSalesOrderCommand;
        public RelayCommand<DashboardSalesQuoteDetailsResponseViewModel> NavigateSalesOrderCommand
        {
            get => _navigateSalesOrderCommand ?? (_navigateSalesOrderCommand = new RelayCommand<DashboardSalesQuoteDetailsResponseViewModel>(NavigateSalesOrder));
        }

        RelayCommand<EntitySrMgmtPOInvoiceDetailViewModel> _navigatePOInvoiceCommand;
        public RelayCommand<EntitySrMgmtPOInvoiceDetailViewModel> NavigatePOInvoiceCommand
        {
            get => _navigatePOInvoiceCommand ?? (_navigatePOInvoiceCommand = new RelayCommand<EntitySrMgmtPOInvoiceDetailViewModel>(NavigatePOInvoice));
        }

        RelayCommand<EntitySrMgmtSalesInvoiceDetailViewModel> _navigateSalesInvoiceCommand;
        public RelayCommand<EntitySrMgmtSalesInvoiceDetailViewModel> NavigateSalesInvoiceCommand
        {
            get => _navigateSalesInvoiceCommand ?? (_navigateSalesInvoiceCommand = new RelayCommand<EntitySrMgmtSalesInvoiceDetailViewModel>(NavigateSalesInvoice));
        }

        RelayCommand<AwaitingApprovalSalesInvoicesResponse> _navigateAwaitingApprovalSalesInvoiceCommand;
        public RelayCommand<AwaitingApprovalSalesInvoicesResponse> NavigateAwaitingApprovalSalesInvoiceCommand
        {
            get => _navigateAwaitingApprovalSalesInvoiceCommand ?? (_navigateAwaitingApprovalSalesInvoiceCommand = new RelayCommand<AwaitingApprovalSalesInvoicesResponse>(NavigateAwaitingApprovalSalesInvoice));
        }

        RelayCommand<EntitySrMgmtJournalDetailViewModel> _navigateToLedgerByVoucherCommand;
        public RelayCommand<EntitySrMgmtJournalDetailViewModel> NavigateToLedgerByVoucherCommand
        {
            get => _navigateToLedgerByVoucherCommand ?? (_navigateToLedgerByVoucherCommand = new RelayCommand<EntitySrMgmtJournalDetailViewModel>(ExecuteNavigateToLedgerByVoucher));
        }

        /// <summary>
        /// Takes object because the view passes a List&lt;object&gt; whose first element is the
        /// clicked OverviewLandingPageEnum. GetInvoiceDetails does the cast.
        /// </summary>
        RelayCommand<object> _getInvoiceDetailsCommand;
        public RelayCommand<object> GetInvoiceDetailsCommand
        {
            get => _getInvoiceDetailsCommand ?? (_getInvoiceDetailsCommand = new RelayCommand<object>(GetInvoiceDetails));
        }

        /// <summary>
        /// Bound to a per-company count. The handler checks IsNavigateVesselCostApprovalVisible and
        /// the company id before it opens cost approval.
        /// </summary>
        RelayCommand<InvoiceCountResponseOverview> _navigateToCostApprovalModuleCommand;
        public RelayCommand<InvoiceCountResponseOverview> NavigateToCostApprovalModuleCommand
        {
            get => _navigateToCostApprovalModuleCommand ?? (_navigateToCostApprovalModuleCommand = new RelayCommand<InvoiceCountResponseOverview>(ExecuteNavigateToCostApprovalModule));
        }

        RelayCommand<EntitySrMgmtNonPOInvoiceDetailViewModel> _navigateCostApprovalByVoucherCommand;
        public RelayCommand<EntitySrMgmtNonPOInvoiceDetailViewModel> NavigateCostApprovalByVoucherCommand
        {
            get => _navigateCostApprovalByVoucherCommand ?? (_navigateCostApprovalByVoucherCommand = new RelayCommand<EntitySrMgmtNonPOInvoiceDetailViewModel>(ExecuteNavigateCostApprovalByVoucher));
        }
        #endregion


        #region Constructor
        /// <summary>
        /// The base constructor receives the dashboard title twice, plus the icon resource key.
        /// Counts, filters and the user id are loaded later by Refresh, not here.
        /// </summary>
        public EntitySeniorMgmtStartViewModel() : base("Entity Senior Management Dashboard", "Entity Senior Management Dashboard", new ResourceIcon("FinanceGeometry"))
        {
            Dashboard = new AvailableDashboardsMenuViewModel();
            AwaitingApprovalSalesOrderInvoices = new EntSeniorManagementSalesOrderDetailsCollectionViewModel(NavigationContext);
            AwaitingApprovalSalesOrderInvoices.OnRefreshComplete += AwaitingApprovalRefreshComplete;

        }
        #endregion
        #region Overrides

        /// <summary>
        /// The order matters. The side filter and the default entity-wide _menuItem must exist
        /// before LoadData builds its request, and GetUserData must set _userId first because every
        /// request carries it.
        /// </summary>
        protected async override void Refresh(object parameter)
        {

            // Because a new side filter is built each time, any selection in the old tree is lost
            // and the scope falls back to entity-wide below.
            SideListFilter = new EntitySideNavigationTreeViewModel(NavigationContext);
            // The lookup calls EntityCoyChanged with the chosen accounting company preview. This
            // is how an accounting company becomes the dashboard scope.
            SideListFilter.AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, EntityCoyChanged);
            SideListFilter.Refresh(null);
            SideListFilter.IsEntityCompanyOpen = false;
            SideListFilter.EntityCompany.ValueChanged += EntityCompanys_ValueChanged;
            // SetSelectedWithoutRaise avoids firing EntityCompanys_ValueChanged, which would start
            // a second refresh before the user data is loaded.
            SideListFilter.EntityCompany.SetSelectedWithoutRaise(new FilterItemTree<UserMenuItem>(NavigationContext, null, null, null, null, new UserMenuItem { UserMenuItemType = UserMenuItemType.ShipSureEntityWide }));
            SelectedItemDisplayText = EnumsHelper.GetEnumNameFromKeyValue(typeof(UserMenuItemType), UserMenuItemType.EntityAccount.GetKeyValue());
            // The default scope has no Identifier, so SetInputParameter sends both Identifier and
            // CoyId as null.
            _menuItem = new UserMenuItem { UserMenuItemType = UserMenuItemType.ShipSureEntityWide };
            // The key lookup is synchronous and repeats on every Refresh, so a change in
            // permission shows after the next Refresh.
            IsNavigateVesselCostApprovalVisible = VMService.ModuleService.GetSecurityKey("EntityFinanceDashboard", "20A9E7CC-D278-42C3-AA0A-E3058A1874D8").Permission;
            await GetUserData();
            await LoadData();
            // base.Refresh runs only after both awaits complete. Because this method is async
            // void, its caller regains control at the first await.
            base.Refresh(parameter);
        }

        /// <summary>
        /// Picking an accounting company narrows the dashboard to that one company and clears the
        /// entity-company tree selection, so only one filter is active at a time. An empty or
        /// missing id just clears the lookup and leaves the current filter in place.
        /// </summary>
        void EntityCoyChanged(AccountingCompanyPreviewViewModel obj)
        {
            if (obj != null && !string.IsNullOrWhiteSpace(obj.AccountingCompanyId))
            {
                // The text is the name, a spaced dash, then the id. For example, name North and id
                // C1 give "North - C1".
                SelectedItemDisplayText = $"{obj.AccountingCompanyName } - {obj.AccountingCompanyId}";
                // SetInputParameter copies this Identifier into both Identifier and CoyId, and the
                // sales count requests read it as CoyId.
                _menuItem = new UserMenuItem { UserMenuItemType = UserMenuItemType.EntityAccountingCompany, Identifier = obj.AccountingCompanyId };
                if (SideListFilter != null && SideListFilter.EntityCompany != null && SideListFilter.EntityCompany.SelectedItem != null)
                {
                    SideListFilter.EntityCompany.SelectedItem.IsSelected = false;
                }
                // Starts LoadData without waiting, so this handler returns before the new counts
                // arrive.
                ExecuteRefresh();
            }
            else
            {
                if ((SideListFilter != null) && (SideListFilter.AccountingCompanyLookup != null))
                {
                    SideListFilter.AccountingCompanyLookup.SelectedItem = null;
                }
            }
        }

        private void EntityCompanys_ValueChanged(object sender, EvraTo.Framework.Common.Events.EventArgs<IFilterItem> selectedEntity)
        {
            // Events with no data, or with an item that has no name, are ignored, and the scope
            // and counts stay as they were.
            if ((selectedEntity != null) && (selectedEntity.Data != null) && (selectedEntity.Data.Name != null))
            {
                SelectedItemDisplayText = selectedEntity.Data.Name;
                // _menuItem becomes null if the filter was disposed. SetInputParameter then sends
                // only the user id, but the sales count calls would throw on _menuItem.Identifier.
                _menuItem = SideListFilter == null || SideListFilter.EntityCompany == null ? null : SideListFilter.EntityCompany.SelectedValue;
                // Each tree change reloads everything through LoadData. This path does not clear
                // the accounting company lookup selection.
                ExecuteRefresh();
            }
        }
        void NavigateOrder(EntitySrMgmtPurchaseOrderDetailViewModel entitySrMgmtPurchaseOrderDetail)
        {
            // Both ids must contain non-space characters. Whitespace-only values count as missing,
            // and the click then does nothing.
            if (entitySrMgmtPurchaseOrderDetail != null && !string.IsNullOrWhiteSpace(entitySrMgmtPurchaseOrderDetail.CoyId) && !string.IsNullOrWhiteSpace(entitySrMgmtPurchaseOrderDetail.OrderId))
            {
                // This call takes the order id first and the company id second.
                VMService.ModuleNavigationService.Purchasing.NavigateEntityProcurementItemView(entitySrMgmtPurchaseOrderDetail.OrderId, entitySrMgmtPurchaseOrderDetail.CoyId);
            }
        }
        void NavigateSalesOrder(DashboardSalesQuoteDetailsResponseViewModel orderItem)
        {
            // Needs the wrapped Entity with both a company id and an order number before it opens
            // the sales order view.
            if (orderItem != null && orderItem.Entity != null && !string.IsNullOrWhiteSpace(orderItem.Entity.CoyId) && !string.IsNullOrWhiteSpace(orderItem.Entity.OrderNo))
            {
                var param = new Dictionary<string, object>();
                // The two values reach the sales order view under these string keys, so the keys
                // have to stay exactly as written.
                param.Add("AccountingCompanyId", orderItem.Entity.CoyId);
                param.Add("OrderNumber", orderItem.Entity.OrderNo);
                VMService.ModuleNavigationService.SalesInvoicing.EntitySalesOrderNavItemView(param);
            }
        }

        void NavigatePOInvoice(EntitySrMgmtPOInvoiceDetailViewModel selecteditem)
        {
            if (selecteditem != null && !string.IsNullOrWhiteSpace(selecteditem.EicId) && !string.IsNullOrWhiteSpace(selecteditem.CoyId))
            {
                // The preview opens cost approval for the row's company and EicId, with all
                // departments shown and the InProcessRequestor status.
                var entityAccountingCompanyPreview = new EntityAccountingCompanyPreviewViewModel();
                entityAccountingCompanyPreview.IsShowAllDepartment = true;
                entityAccountingCompanyPreview.Status = EntityInvoiceApprovalStatus.InProcessRequestor;
                entityAccountingCompanyPreview.AccountingCompanyId = selecteditem.CoyId;
                entityAccountingCompanyPreview.EntityCompanyName = selecteditem.CoyName;
                entityAccountingCompanyPreview.EicId = selecteditem.EicId;
                var param = new Dictionary<string, object>();
                param.Add("EntityAccountingCompanyPreview", entityAccountingCompanyPreview);
                // IsComparatorInvoice marks this as a PO comparator invoice. The non-PO voucher
                // command and the company-level command pass AwaitingApprovalInvoiceType instead.
                param.Add("IsComparatorInvoice", true);
                VMService.ModuleNavigationService.Invoicing.InvoicingNavigateEntityInvoiceManagement(param);
            }
        }

        private async void NavigateSalesInvoice(EntitySrMgmtSalesInvoiceDetailViewModel entitySrMgmtSalesInvoiceDetail)
        {
            // Only rows with both a company id and an invoice id navigate.
            if (entitySrMgmtSalesInvoiceDetail != null && !string.IsNullOrWhiteSpace(entitySrMgmtSalesInvoiceDetail.CoyId) && !string.IsNullOrWhiteSpace(entitySrMgmtSalesInvoiceDetail.InvoiceId))
            {
                // The search window starts on the first day of the invoice's month and covers
                // twelve months. Example: invoice date 2023-03-17 gives 2023-03-01 to 2024-02-29.
                // A null date becomes year 1, month 1.
                var fromDate = new DateTime(entitySrMgmtSalesInvoiceDetail.InvoiceDate.GetValueOrDefault().Year, entitySrMgmtSalesInvoiceDetail.InvoiceDate.GetValueOrDefault().Month, 1);
                var toDate = fromDate.AddYears(1).AddDays(-1);
                // Rows opened from either awaiting-approval list search for InProgress invoices,
                // while disputed rows search for Approved ones.
                var status = IsSalesInvoiceAwaitingApprovalSelected || IsSalesCreditNoteAwaitingApprovalSelected ? SalesInvoiceStatus.InProgress : SalesInvoiceStatus.Approved;
                // The same request object goes to the invoice operations view and is later sent in
                // both messages. The receivers therefore see the company, date window, status and
                // invoice id set here.
                SalesInvoiceRequestViewModel objNew = new SalesInvoiceRequestViewModel(NavigationContext, false)
                {
                    AccountingCompanyId = entitySrMgmtSalesInvoiceDetail.CoyId,
                    FromInvoiceDate = fromDate,
                    ToInvoiceDate = toDate,
                    Status = status,
                    InvoiceId = entitySrMgmtSalesInvoiceDetail.InvoiceId,
                };
                VMService.ModuleNavigationService.SalesInvoicing.NavigateToInvoiceOperationsView(objNew);
                // The fixed 4-second wait gives the opened view time to subscribe before the
                // refresh messages go out. If it is not listening yet, the messages are lost.
                await Task.Delay(4000);
                // MvvmLight's Messenger delivers only to recipients registered for this message
                // type with the same token. The two token strings must match the receivers'
                // registrations.
                Messenger.Default.Send<SalesInvoiceRequestViewModel>(objNew, "RefreshAsPerNavigation");
                Messenger.Default.Send<SalesInvoiceRequestViewModel>(objNew, "RefreshAsPerNavigationSideList");
            }
        }


        /// <summary>
        /// Follows the same flow as NavigateSalesInvoice for rows of the
        /// AwaitingApprovalSalesInvoices list, with the same twelve-month window from the first of
        /// the invoice month. The status, however, is always InProgress, whatever selection flags
        /// are set.
        /// </summary>
        private async void NavigateAwaitingApprovalSalesInvoice(AwaitingApprovalSalesInvoicesResponse response)
        {
            if (response != null && !string.IsNullOrWhiteSpace(response.CoyId) && !string.IsNullOrWhiteSpace(response.InvoiceId))
            {
                var fromDate = new DateTime(response.InvoiceDate.GetValueOrDefault().Year, response.InvoiceDate.GetValueOrDefault().Month, 1);
                var toDate = fromDate.AddYears(1).AddDays(-1);
                var status = SalesInvoiceStatus.InProgress;
                SalesInvoiceRequestViewModel objNew = new SalesInvoiceRequestViewModel(NavigationContext, false)
                {
                    AccountingCompanyId = response.CoyId,
                    FromInvoiceDate = fromDate,
                    ToInvoiceDate = toDate,
                    Status = status,
                    InvoiceId = response.InvoiceId,
                };
                VMService.ModuleNavigationService.SalesInvoicing.NavigateToInvoiceOperationsView(objNew);
                // The same fixed 4000 ms wait comes before the messages here.
                await Task.Delay(4000);
                Messenger.Default.Send<SalesInvoiceRequestViewModel>(objNew, "RefreshAsPerNavigation");
                Messenger.Default.Send<SalesInvoiceRequestViewModel>(objNew, "RefreshAsPerNavigationSideList");
            }
        }

        private void ExecuteNavigateCostApprovalByVoucher(EntitySrMgmtNonPOInvoiceDetailViewModel selecteditem)
        {
            // Needs a voucher number and a company id. The preview carries VoucherNumber in place
            // of an EicId.
            if (selecteditem != null && !string.IsNullOrWhiteSpace(selecteditem.VoucherNumber) && !string.IsNullOrWhiteSpace(selecteditem.CoyId))
            {
                var entityAccountingCompanyPreview = new EntityAccountingCompanyPreviewViewModel();
                entityAccountingCompanyPreview.IsShowAllDepartment = true;
                entityAccountingCompanyPreview.Status = EntityInvoiceApprovalStatus.InProcessRequestor;
                entityAccountingCompanyPreview.AccountingCompanyId = selecteditem.CoyId;
                entityAccountingCompanyPreview.EntityCompanyName = selecteditem.CoyName;
                entityAccountingCompanyPreview.VoucherNumber = selecteditem.VoucherNumber;
                var param = new Dictionary<string, object>();
                param.Add("EntityAccountingCompanyPreview", entityAccountingCompanyPreview);
                // ExecuteNavigateToCostApprovalModule passes the same VoucherPrepaymentInvoice
                // type.
                param.Add("AwaitingApprovalInvoiceType", AwaitingApprovalInvoiceTypeEnum.VoucherPrepaymentInvoice);
                VMService.ModuleNavigationService.Invoicing.InvoicingNavigateEntityInvoiceManagement(param);
            }
        }

        /// <summary>
        /// Looks up the journal row's accounting company, then opens one of three ledger screens
        /// chosen by the row's JournalType. Rows with no company details, or with a type not listed
        /// below, do nothing.
        /// </summary>
        private async void ExecuteNavigateToLedgerByVoucher(EntitySrMgmtJournalDetailViewModel entitySrMgmtJournalDetail)
        {
            if (entitySrMgmtJournalDetail != null)
            {
                var transactionCustomEntity = new LedgerCustomEntity();
                Contracts.Custom.Accounts.AccCompanyDetail accoutingCompanyDetails = null;
                // This cancels any dashboard fetch still running, because the same current token
                // is shared by all of them.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                try
                {
                    // A cancelled lookup leaves the details null, and navigation below is then
                    // skipped.
                    accoutingCompanyDetails = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(entitySrMgmtJournalDetail.CoyId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    // RemoveIsBusy is called with no AddIsBusy in this method.
                    RemoveIsBusy();
                }

                if (accoutingCompanyDetails != null)
                {
                    // Companies of any other type leave AccoutingCompanyDetails unset, so the
                    // navigation block below is skipped for them.
                    if (accoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity)
                    {
                        transactionCustomEntity.AccoutingCompanyDetails = accoutingCompanyDetails;
                        // The preview copies the id, name, base currency and chart header id from
                        // the company that was looked up.
                        transactionCustomEntity.AccCompPreview = new DataServices.Shared.Contracts.Accounts.AccountingCompanyPreview()
                        {
                            AccountingCompanyId = accoutingCompanyDetails.CoyId,
                            AccountingCompanyName = accoutingCompanyDetails.CoyCmpName,
                            BaseCurrency = accoutingCompanyDetails.CoyCurr,
                            ChartHeaderId = accoutingCompanyDetails.ChhId
                        };
                    }
                }
                transactionCustomEntity.VoucherNo = entitySrMgmtJournalDetail.VoucherNumber;
                // CallingView records this landing page as the caller, and it also forms the end
                // of the key passed to the ledger calls below.
                transactionCustomEntity.CallingView = MainGridMenu.SrMgmtLanding;
                // A ledger screen opens only when the company is found and its type is Entity, and
                // only for the three journal types below. Any other type does nothing.
                if (transactionCustomEntity.AccoutingCompanyDetails != null)
                {
                    // The row's JournalType holds the enum's key value, so it is compared with
                    // EnumsHelper.GetKeyValue rather than with the enum itself.
                    if (entitySrMgmtJournalDetail.JournalType == EnumsHelper.GetKeyValue<JournalType>(JournalType.VesselInvoiceJournal))
                    {
                        transactionCustomEntity.EntryType = JournalType.VesselInvoiceJournal;
                        // The second argument combines voucher, company id and calling view, for
                        // example "V1" + "C1" + "SrMgmtLanding".
                        VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(transactionCustomEntity, transactionCustomEntity.VoucherNo + transactionCustomEntity.AccoutingCompanyDetails.CoyId + transactionCustomEntity.CallingView.ToString());
                    }

                    else if (entitySrMgmtJournalDetail.JournalType == EnumsHelper.GetKeyValue<JournalType>(JournalType.GenralReversal))
                    {
                        transactionCustomEntity.EntryType = JournalType.GenralReversal;
                        // Reversal journals open the reversal ledger with the same voucher,
                        // company and calling view key.
                        VMService.ModuleNavigationService.Ledger.CreateReversalAccountLedger(transactionCustomEntity, transactionCustomEntity.VoucherNo + transactionCustomEntity.AccoutingCompanyDetails.CoyId + transactionCustomEntity.CallingView.ToString());
                    }

                    else if (entitySrMgmtJournalDetail.JournalType == EnumsHelper.GetKeyValue<JournalType>(JournalType.BankVoucher))
                    {
                        transactionCustomEntity.EntryType = JournalType.BankVoucher;
                        // Bank vouchers use the same key pattern to open the bank voucher screen.
                        VMService.ModuleNavigationService.Ledger.CreateBankVoucher(transactionCustomEntity, transactionCustomEntity.VoucherNo + transactionCustomEntity.AccoutingCompanyDetails.CoyId + transactionCustomEntity.CallingView.ToString());
                    }
                }
            }
        }
        void ShipsureBINavigation()
        {
            // Runs from the BI menu item, which GetShipsureBI adds only when its security key
            // grants permission.
            VMService.ModuleNavigationService.DundasBINavigation.NavigateDundasBI(NavigationContext);
        }

        void ExecuteNavigateToCostApprovalModule(InvoiceCountResponseOverview invoiceCountResponseOverview)
        {
            // The security key is checked again here, so the command does nothing even if the view
            // leaves it enabled.
            if (invoiceCountResponseOverview != null && !string.IsNullOrWhiteSpace(invoiceCountResponseOverview.CoyID) && IsNavigateVesselCostApprovalVisible)
            {
                // Builds a company-level preview from the count row's CoyID and CoyName. Unlike
                // the row commands, it sets no voucher number or EicId.
                var entityAccountingCompanyPreview = new EntityAccountingCompanyPreviewViewModel();
                entityAccountingCompanyPreview.IsShowAllDepartment = true;
                entityAccountingCompanyPreview.Status = EntityInvoiceApprovalStatus.InProcessRequestor;
                entityAccountingCompanyPreview.AccountingCompanyId = invoiceCountResponseOverview.CoyID;
                entityAccountingCompanyPreview.EntityCompanyName = invoiceCountResponseOverview.CoyName;
                var param = new Dictionary<string, object>();
                param.Add("EntityAccountingCompanyPreview", entityAccountingCompanyPreview);
                param.Add("AwaitingApprovalInvoiceType", AwaitingApprovalInvoiceTypeEnum.VoucherPrepaymentInvoice);
                VMService.ModuleNavigationService.Invoicing.InvoicingNavigateEntityInvoiceManagement(param);
            }
        }

        /// <summary>
        /// The root item carries no command. Each child wires its own RelayCommand, and the empty
        /// MenuItem arrays give the children no sub-items.
        /// </summary>
        MenuItem GetSearchActions()
        {
            MenuItem item = new MenuItem();
            List<MenuItem> items = new List<MenuItem>();
            items.Add(new MenuItem("Invoice Search", "Invoice Search", "SearchGeometry", new RelayCommand(SearchInvoice), new MenuItem[] { })
            {
                DisplaySize = DisplaySize.All,
            });

            items.Add(new MenuItem("PO Search", "PO Search", "SearchGeometry", new RelayCommand(OrderSearch), new MenuItem[] { })
            {
                DisplaySize = DisplaySize.All,
            });
            if (items.Any())
            {
                item.Items.AddRange(items);
            }
            return item;
        }

        void OrderSearch()
        {
            VMService.ModuleNavigationService.Common.NavigateToEntityOrderSearchDialogView(NavigationContext);
        }

        void SearchInvoice()
        {
            VMService.ModuleNavigationService.Invoicing.NavigateEntityInvoiceSearchView();
        }

        /// <summary>
        /// Same shape as GetSearchActions, with one child.
        /// </summary>
        MenuItem GetAccountsPayableAction()
        {
            MenuItem item = new MenuItem();
            List<MenuItem> items = new List<MenuItem>();
            items.Add(new MenuItem("Accounts Payable", "Accounts Payable", "AccountsPayableGeometry", new RelayCommand(NavigateToAccountsPayable), new MenuItem[] { })
            {
                DisplaySize = DisplaySize.All,
            });
            if (items.Any())
            {
                item.Items.AddRange(items);
            }
            return item;
        }

        void NavigateToAccountsPayable()
        {
            VMService.ModuleNavigationService.AccountsPayable.CreateEntityPayableAccounts(string.Empty);
        }

        MenuItem GetVesselCostApprovalAction()
        {
            MenuItem item = new MenuItem();
            List<MenuItem> items = new List<MenuItem>();
            items.Add(new MenuItem("Entity Cost Approval", "Entity Cost Approval", "InvoiceManagementGeometry", new RelayCommand(NavigateToCostApproval), new MenuItem[] { })
            {
                DisplaySize = DisplaySize.All,
            });
            if (items.Any())
            {
                item.Items.AddRange(items);
            }
            return item;
        }

        void NavigateToCostApproval()
        {
            // A null parameter opens cost approval with no preset company, unlike the row
            // commands, which pass a preview dictionary.
            VMService.ModuleNavigationService.Invoicing.InvoicingNavigateEntityInvoiceManagement(null);
        }

        MenuItem GetLedgerAction()
        {
            MenuItem item = new MenuItem();
            List<MenuItem> items = new List<MenuItem>();
            items.Add(new MenuItem("Entity General Ledger", "Entity General Ledger", "LedgerGeometry", new RelayCommand(NavigateToVesselLedger), new MenuItem[] { })
            {
                DisplaySize = DisplaySize.All,
            });
            if (items.Any())
            {
                item.Items.AddRange(items);
            }
            return item;
        }

        void NavigateToVesselLedger()
        {
            // Null opens the ledger with no preset voucher or company, unlike
            // ExecuteNavigateToLedgerByVoucher.
            VMService.ModuleNavigationService.Ledger.TransactionEntityAccountLedgerNavigation(null);
        }

        MenuItem GetShipsureBI()
        {
            // Navigate to ShipSure BI reports link
            MenuItem item = new MenuItem() { DisplaySize = DisplaySize.All };
            // Checked only when the menu is first built. Without permission, the returned root has
            // no children.
            bool ssbi = VMService.ModuleService.GetSecurityKey("EntityFinanceDashboard", "BA9189FC-844F-4A14-AF26-00D2EF441791").Permission;
            if (ssbi)
            {
                MenuItem itemSSBI = new MenuItem("ShipSure BI", "Navigate to ShipSure Business Intelligence reports", new ResourceIcon("ArrowRightGeometry"), new RelayCommand(ShipsureBINavigation), null) { DisplaySize = DisplaySize.All };
                item.Items.Add(itemSSBI);
            }
            return item;
        }
        MenuItem GetAction()
        {
            MenuItem item = new MenuItem();
            // The refresh entry calls ExecuteRefresh, which reloads counts through LoadData.
            // Unlike Refresh, it keeps the side filter, the user id and the scope.
            MenuItem refreshItem = new MenuItem("Refresh", "Refresh", "RefreshGeometry", new RelayCommand(ExecuteRefresh)) { DisplaySize = DisplaySize.All };
            item.Items.Add(refreshItem);
            return item;
        }

        /// <summary>
        /// Being async void, callers cannot await it or observe its exceptions. When two reloads
        /// overlap, the second LoadData releases the token that the first one is using.
        /// </summary>
        private async void ExecuteRefresh()
        {
            await LoadData();
        }

        private async Task GetUserData()
        {
            // Releases the current token so any fetch using it stops. No new token is created, and
            // GetCurrentUser is called without one.
            ReleaseCurrentCancelationToken();
            AddIsBusy();
            try
            {
                var user = await VMService.UserSessionData.GetCurrentUser();
                if (user != null)
                {
                    _userId = user.UserId;
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Make Properties available for Input parameter
        /// </summary>
        void SetInputParameter()
        {
            // A new object is built on every call. The switch in GetInvoiceDetails then changes
            // its disputed, credit-note and journal flags in place. CoyId reuses Identifier, which
            // is an accounting company id only for the EntityAccountingCompany menu type.
            var request = new InvoiceRequestParameters();
            request.UserIdentifier = _userId;
            if (_menuItem != null)
            {
                // The menu type is sent as the enum's description text from
                // EnumsHelper.GetDescription, not as its numeric value.
                request.MenuItemType = EnumsHelper.GetDescription(_menuItem.UserMenuItemType);
                request.Identifier = _menuItem.Identifier;
                request.CoyId = _menuItem.Identifier;
                // IsShowAllAwaitingApproval is set only inside this branch. With a null _menuItem
                // it keeps the default of a new object.
                request.IsShowAllAwaitingApproval = IsShowAllLevel;
            }
            _invoiceRequestParameters = request;
        }

        /// <summary>
        /// Reloads every count for the current scope. It resets the selections and CountDetail,
        /// starts six fetches under one new token, then in finally merges their results into
        /// CountDetail, updates module access and raises one change notification.
        /// </summary>
        private async Task LoadData()
        {
            // Every list selection is cleared first so that no detail panel stays open against
            // counts for a previous company or level filter.
            IsAwaitingApprovalSalesInvoicesSelected = IsAwaitingApprovalSalesOrderInvoicesSelected = IsJournalAwaitingApprovalSelected = IsPurchaseOrderAwaitingApprovalSelected = IsNonPOAwaitingApprovalSelected = IsNonPODisputedSelected = IsPOAwaitingApprovalSelected = IsPODisputedSelected = IsSalesInvoiceDisputedSelected = IsSalesCreditNoteAwaitingApprovalSelected = IsSalesInvoiceAwaitingApprovalSelected = IsNonPOCreditNoteAwaitingApprovalSelected = IsPOCreditNoteAwaitingApprovalSelected = false;
            SelectedPendingActitvityDetailFlag = null;
            SelectedGLVoucherFlag = null;
            // The request parameters must be rebuilt before the fetches start, because the
            // GetPO... methods read _invoiceRequestParameters.CoyId and GetInvoiceCount sends the
            // object as it stands.
            SetInputParameter();
            // A new empty response replaces the old counts at once, so figures from a previous
            // scope are not shown while the fetches run.
            CountDetail = new SeniorMgmtEntityInvoiceCountResponse();
            // The task variables start as null, so the finally block can tell which fetches were
            // started.
            Task<SeniorMgmtEntityInvoiceCountResponse> seniorMgmtEntityInvoiceCountResult = null; ;


            Task<List<EntityInvoiceComparatorDetail>> _invoiceListPO = null;
            Task<List<EntityInvoiceComparatorDetail>> _invoiceListPOCredit = null;

            Task<AwaitingApprovalSalesInvoiceCountResponse> salesInvoicesCount = null;
            Task<DashboardSalesQuoteCountResponse> salesOrderCount = null;

            // Cancels any fetch still running from an earlier refresh, so all fetches in this
            // batch share one new token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            AddIsBusy();
            try
            {
                // The six calls run concurrently. Each task variable is assigned inside the
                // argument list so the finally block can still read results that completed.
                await Task.WhenAll(seniorMgmtEntityInvoiceCountResult = GetInvoiceCount(token),

                                    _invoiceListPO = GetPOAwaitingApprovalCount(token),
                                   _invoiceListPOCredit = GetPOCreditNoteAwaitingApprovalCount(token),
                                   salesInvoicesCount = GetAwaitingApprovalSalesInvoicesCount(token),
                                   salesOrderCount = GetAwaitingApprovalSalesOrderCount(token),

                                   GetModulesListAsync()
                                   );
            }
            catch (Exception) { }
            finally
            {
                // The task reference is non-null as soon as Task.WhenAll is called, even if that
                // task faulted. In that case .Result rethrows, wrapped in AggregateException,
                // inside this finally block, and the remaining count updates and RemoveIsBusy are
                // skipped.
                if (seniorMgmtEntityInvoiceCountResult != null)
                {
                    CountDetail = seniorMgmtEntityInvoiceCountResult.Result;
                }

                // Count that are included under approval in progress for delegation of authority        
                // PO Approval - Awaiting Approval 
                // PO Approval - Disputed                                           
                // PO Credit Note Awaiting Approval   
                // Sales Invoice - Awaiting Approval  
                // Sales Invoice Disputed   
                //Sales Credit Note - Awaiting Approval                   
                // Non PO Awaiting Approval - third party invoice              
                // Non PO Dispture
                // Non PO Credit Note Invoice Awaiting Approval                            
                // Award Approval Sales Invoice 
                // Journal Awaiting Approval

                //PO Approval - Awaiting Approval
                if (_invoiceListPO != null && _invoiceListPO.Result.Any(x => x.ComparatorStatusEnum == EntityInvoiceComparatorStatus.Accepted) && CountDetail != null)
                {
                    CountDetail.PurchaseInvoiceAwaitingApprovalCnt = _invoiceListPO.Result.Count(x => x.ComparatorStatusEnum == EntityInvoiceComparatorStatus.Accepted);
                    CountDetail.PurchaseInvoiceAwaitingApprovalAmtUSD = _invoiceListPO.Result.Where(x => x.ComparatorStatusEnum == EntityInvoiceComparatorStatus.Accepted).Sum(x => x.InvoiceTotalAmountUSD);
                }

                //PO Diputed
                if (_invoiceListPO != null && _invoiceListPO.Result.Any(x => x.ComparatorStatusEnum == EntityInvoiceComparatorStatus.Disputed || x.ComparatorStatusEnum == EntityInvoiceComparatorStatus.Rejected || x.ComparatorStatusEnum == EntityInvoiceComparatorStatus.RejectVoid) && CountDetail != null)
                {
                    CountDetail.PurchaseInvoiceDisputedCnt = _invoiceListPO.Result.Count(x => x.ComparatorStatusEnum == EntityInvoiceComparatorStatus.Disputed || x.ComparatorStatusEnum == EntityInvoiceComparatorStatus.Rejected || x.ComparatorStatusEnum == EntityInvoiceComparatorStatus.RejectVoid);
                    CountDetail.PurchaseInvoiceDisputedAmtUSD = _invoiceListPO.Result.Where(x => x.ComparatorStatusEnum == EntityInvoiceComparatorStatus.Disputed || x.ComparatorStatusEnum == EntityInvoiceComparatorStatus.Rejected || x.ComparatorStatusEnum == EntityInvoiceComparatorStatus.RejectVoid).Sum(x => x.InvoiceTotalAmountUSD);
                }

                //PO Credit Note - Awaiting Approval
                if (_invoiceListPOCredit != null && _invoiceListPOCredit.Result.Any(x => x.ComparatorStatusEnum == EntityInvoiceComparatorStatus.Accepted) && CountDetail != null)
                {
                    CountDetail.PurchaseCreditNoteAwaitingApprovalCnt = _invoiceListPOCredit.Result.Count(x => x.ComparatorStatusEnum == EntityInvoiceComparatorStatus.Accepted);
                    CountDetail.PurchaseCreditNoteAwaitingApprovalAmtUSD = _invoiceListPOCredit.Result.Where(x => x.ComparatorStatusEnum == EntityInvoiceComparatorStatus.Accepted).Sum(x => x.InvoiceTotalAmountUSD);
                }
                // Like the PO blocks above, these assignments check CountDetail for null.
                // Missing values on the response become 0 through GetValueOrDefault.
                if (salesInvoicesCount != null && CountDetail != null)
                {
                    CountDetail.AwaitingApprovalSalesInvoicesCnt = salesInvoicesCount.Result.AwaitingApprovalSalesInvoicesCnt.GetValueOrDefault();
                    CountDetail.AwaitingApprovalSalesAllAmountUSD = salesInvoicesCount.Result.AwaitingApprovalSalesAllAmountUSD.GetValueOrDefault();
                }

                if (salesOrderCount != null && CountDetail != null)
                {
                    // The sales quote count and USD amount are copied as returned, including when
                    // the fetch failed and its method returned a new empty response.
                    CountDetail.AwaitingApprovalSalesOrderCount = salesOrderCount.Result.Count;
                    CountDetail.AwaitingApprovalSalesOrderTotalAmountUSD = salesOrderCount.Result.AmountUSD;
                }

                // This depends on _moduleList having been filled by GetModulesListAsync inside the
                // WhenAll above. If that call failed or was cancelled, the check reports no
                // access.
                IsSalesInvoiceModuleAccess = CheckIfModuleIsAssigned("SalesInvoicing");

                // Raised explicitly because the setters above change fields inside CountDetail,
                // not the CountDetail reference, so bindings would not otherwise refresh.
                RaisePropertyChanged(() => CountDetail);
                // Balances the AddIsBusy before the try. The child fetches in this batch also call
                // RemoveIsBusy without their own matching AddIsBusy, for example
                // GetPOCreditNoteAwaitingApprovalCount.
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Fetches Accepted rows and the three dispute statuses in one call, so LoadData can split
        /// a single list into the awaiting-approval and disputed figures. Any exception is
        /// swallowed and an empty list is returned, which leaves those figures at the server
        /// values.
        /// </summary>
        private async Task<List<EntityInvoiceComparatorDetail>> GetPOAwaitingApprovalCount(CancellationToken token)
        {
            var invoiceListRequest = new EntityComparatorInvoiceListRequestForDashboard()
            {
                AccountingCompanyId = _invoiceRequestParameters != null ? _invoiceRequestParameters.CoyId : string.Empty,

                SelectedComparatorStatus = new List<EntityInvoiceComparatorStatus>()
                {
                    EntityInvoiceComparatorStatus.Accepted,
                    EntityInvoiceComparatorStatus.Rejected,
                    EntityInvoiceComparatorStatus.RejectVoid,
                    EntityInvoiceComparatorStatus.Disputed,

                },
                SelectedColumns = new List<string>(),
                IsShowAllAwaitingApproval = IsShowAllLevel,
            };
            var _invoiceList = new List<EntityInvoiceComparatorDetail>();
            try
            {
                _invoiceList = await VMService.DataService.AccountsServiceCoreAPI.GetEntityInvoiceComparatorListForDashboard(invoiceListRequest, token); ;
            }
            catch (Exception) { }
            finally
            {
            }
            return _invoiceList;
        }
        /// <summary>
        /// A new, empty response is returned when the call throws. LoadData then reads null values
        /// and writes 0 for the sales invoice count and amount.
        /// </summary>
        private async Task<AwaitingApprovalSalesInvoiceCountResponse> GetAwaitingApprovalSalesInvoicesCount(CancellationToken token)
        {
            AwaitingApprovalSalesInvoiceCountResponse salesInvoicesCount = new AwaitingApprovalSalesInvoiceCountResponse();

            // _menuItem is dereferenced without a null check. EntityCompanys_ValueChanged can set
            // it to null when SideListFilter or its EntityCompany is null.
            var request = new AwaitingApprovalSalesInvoicesRequest() { UserIdentifier = _userId, CoyId = _menuItem.Identifier };

            try
            {
                salesInvoicesCount = await VMService.DataService.FinanceDashboardService.GetAwaitingApprovalSalesInvoiceCount(request, token);
            }
            catch (Exception) { }
            finally
            {
            }
            return salesInvoicesCount;
        }
        private async Task<DashboardSalesQuoteCountResponse> GetAwaitingApprovalSalesOrderCount(CancellationToken token)
        {
            DashboardSalesQuoteCountResponse salesOrderCount = new DashboardSalesQuoteCountResponse();

            // Unlike the sales invoice count request, this request also carries the show-all flag,
            // as IsShowAll.
            var request = new DashboardSalesQuoteDetailsRequest()
            {
                UserId = _userId,
                CoyId = _menuItem.Identifier,
                IsShowAll = IsShowAllLevel
            };

            try
            {
                salesOrderCount = await VMService.DataService.SalesOrderServiceCoreAPI.GetDashboardSalesQuoteCount(request, token);
            }
            catch (Exception) { }
            finally
            {
            }
            return salesOrderCount;
        }
        /// <summary>
        /// Uses the credit note comparator endpoint with the Accepted status only. Its result feeds
        /// the PO credit note figures in LoadData.
        /// </summary>
        private async Task<List<EntityInvoiceComparatorDetail>> GetPOCreditNoteAwaitingApprovalCount(CancellationToken token)
        {
            var invoiceListRequest = new EntityComparatorInvoiceListRequestForDashboard()
            {
                AccountingCompanyId = _invoiceRequestParameters != null ? _invoiceRequestParameters.CoyId : string.Empty,
                SelectedComparatorStatus = new List<EntityInvoiceComparatorStatus>()
                {
                    EntityInvoiceComparatorStatus.Accepted,
                },
                SelectedColumns = new List<string>(),
                IsShowAllAwaitingApproval = IsShowAllLevel,
            };
            var _invoiceList = new List<EntityInvoiceComparatorDetail>();
            try
            {
                _invoiceList = await VMService.DataService.AccountsServiceCoreAPI.GetEntityInvoiceCreditNoteComparatorListForDashboard(invoiceListRequest, token); ;
            }
            catch (Exception) { }
            finally
            {
                // RemoveIsBusy runs here with no AddIsBusy in this method. It runs inside
                // LoadData's busy scope, so the busy counter can drop once more than it was
                // raised.
                RemoveIsBusy();
            }
            return _invoiceList;
        }
        /// <summary>
        /// Sends the request built by the SetInputParameter call at the start of LoadData.
        /// </summary>
        private async Task<SeniorMgmtEntityInvoiceCountResponse> GetInvoiceCount(CancellationToken token)
        {
            try
            {
                // This assigns the property directly as well as returning it, so CountDetail
                // changes before LoadData's finally block runs.
                CountDetail = await VMService.DataService.FinanceDashboardService.GetSrMgmtEntityCountSummary(_invoiceRequestParameters, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
            }
            // Returns the CountDetail property, not a local result, so LoadData reads back
            // whatever was last assigned. Only OperationCanceledException is caught here; any
            // other failure faults this task, Task.WhenAll rethrows it, and LoadData's empty catch
            // swallows it.
            return CountDetail;
        }

        /// <summary>
        /// Handles a click on a count. It rebuilds the request, reads the clicked category and
        /// switches on it. Each case opens or closes its panel, sets the request flags its loader
        /// needs, awaits the loader only when the panel opens, and then writes the header. Because
        /// it is async void, the command returns before the list arrives.
        /// </summary>
        private async void GetInvoiceDetails(object selectedItem)
        {
            // Rebuilding the parameters resets the per-list flags before each case sets the ones
            // it needs.
            SetInputParameter();
            if (_invoiceDetails != null)
            {
                // Any previous detail view model is cleaned up and dropped before the new category
                // is handled.
                _invoiceDetails.Cleanup();
                _invoiceDetails = null;
            }
            if (selectedItem != null)
            {
                // The command parameter must be a List<object> whose first element is an
                // OverviewLandingPageEnum. Any other type throws an invalid cast exception.
                var items = (List<object>)selectedItem;
                // An empty list does nothing beyond the cleanup above.
                if (items != null && items.Any())
                {
                    SelectedInvoiceStatusFlag = (OverviewLandingPageEnum)items[0];
                    // Choosing an invoice count clears the GL voucher and pending activity
                    // selections.
                    SelectedGLVoucherFlag = null;
                    SelectedPendingActitvityDetailFlag = null;
                    IsInvoiceOrGLVoucherCountSelected = true;
                    if (SelectedInvoiceStatusFlag != null)
                    {
                        switch (SelectedInvoiceStatusFlag)
                        {
                            case OverviewLandingPageEnum.AwaitingApproval:
                                // Each case toggles its own panel, so a second click closes it,
                                // and it clears every other selection so only one list is shown.
                                // Data is fetched only when the panel opens.
                                IsSalesInvoiceAwaitingApprovalSelected = !IsSalesInvoiceAwaitingApprovalSelected;
                                IsJournalAwaitingApprovalSelected = false;
                                IsPurchaseOrderAwaitingApprovalSelected = false;
                                IsNonPOAwaitingApprovalSelected = false;
                                IsNonPODisputedSelected = false;
                                IsPOAwaitingApprovalSelected = false;
                                IsPODisputedSelected = false;
                                IsSalesCreditNoteAwaitingApprovalSelected = false;
                                IsSalesInvoiceDisputedSelected = false;
                                IsNonPOCreditNoteAwaitingApprovalSelected = false;
                                IsAwaitingApprovalSalesInvoicesSelected = false;
                                IsPOCreditNoteAwaitingApprovalSelected = false;
                                IsAwaitingApprovalSalesOrderInvoicesSelected = false;
                                // These two flags are the only difference between the requests of
                                // the sales awaiting-approval, disputed and credit note panels,
                                // which all call GetSrMgmtEntitySalesInvoiceDetail.
                                _invoiceRequestParameters.IsForDisputedInvoice = false;
                                _invoiceRequestParameters.IsCreditNote = false;
                                if (IsSalesInvoiceAwaitingApprovalSelected)
                                {
                                    await GetSalesInvoicesAwaitingApproval();
                                }
                                // The header count comes from the collection, so after a panel is
                                // closed it shows the earlier list's count.
                                SelectedItemHeader = $@"Sales Invoice - Awaiting Approval ({(SalesInvoices != null ? SalesInvoices.Count() : 0)})";
                                break;
                            case OverviewLandingPageEnum.DisputeInvoice:
                                IsSalesInvoiceDisputedSelected = !IsSalesInvoiceDisputedSelected;
                                IsJournalAwaitingApprovalSelected = false;
                                IsPurchaseOrderAwaitingApprovalSelected = false;
                                IsNonPOAwaitingApprovalSelected = false;
                                IsNonPODisputedSelected = false;
                                IsPOAwaitingApprovalSelected = false;
                                IsPODisputedSelected = false;
                                IsSalesCreditNoteAwaitingApprovalSelected = false;
                                IsNonPOCreditNoteAwaitingApprovalSelected = false;
                                IsAwaitingApprovalSalesInvoicesSelected = false;
                                IsPOCreditNoteAwaitingApprovalSelected = false;
                                IsAwaitingApprovalSalesOrderInvoicesSelected = false;
                                IsSalesInvoiceAwaitingApprovalSelected = false;
                                // IsCreditNote is not reset in this case or in the Non PO and PO
                                // cases. It keeps the value that SetInputParameter gave the fresh
                                // request.
                                _invoiceRequestParameters.IsForDisputedInvoice = true;
                                if (IsSalesInvoiceDisputedSelected)
                                {
                                    await GetSalesInvoicesDisputed();
                                }
                                SelectedItemHeader = $@"Sales Invoice - Disputed ({(SalesInvoices != null ? SalesInvoices.Count() : 0)})";
                                break;

                            case OverviewLandingPageEnum.NonPODisputed:
                                IsNonPODisputedSelected = !IsNonPODisputedSelected;
                                IsJournalAwaitingApprovalSelected = false;
                                IsPurchaseOrderAwaitingApprovalSelected = false;
                                IsNonPOAwaitingApprovalSelected = false;
                                IsPOAwaitingApprovalSelected = false;
                                IsPODisputedSelected = false;
                                IsSalesCreditNoteAwaitingApprovalSelected = false;
                                IsSalesInvoiceDisputedSelected = false;
                                IsNonPOCreditNoteAwaitingApprovalSelected = false;
                                IsAwaitingApprovalSalesInvoicesSelected = false;
                                IsPOCreditNoteAwaitingApprovalSelected = false;
                                IsAwaitingApprovalSalesOrderInvoicesSelected = false;
                                IsSalesInvoiceAwaitingApprovalSelected = false;
                                // The non-PO awaiting, disputed and credit note loaders all call
                                // GetSrMgmtEntityNonPOInvoiceDetail, so these flags are what
                                // distinguishes their requests.
                                _invoiceRequestParameters.IsForDisputedInvoice = true;
                                if (IsNonPODisputedSelected)
                                {
                                    await GetNonPOInvoicesDisputed();
                                }
                                SelectedItemHeader = SelectedItemHeader = $@"Non PO - Disputed ({(NonPOInvoices != null ? NonPOInvoices.Count() : 0)})";
                                break;

                            case OverviewLandingPageEnum.NonPOAwaitingApproval:
                                IsNonPOAwaitingApprovalSelected = !IsNonPOAwaitingApprovalSelected;
                                IsJournalAwaitingApprovalSelected = false;
                                IsPurchaseOrderAwaitingApprovalSelected = false;
                                IsNonPODisputedSelected = false;
                                IsPOAwaitingApprovalSelected = false;
                                IsPODisputedSelected = false;
                                IsSalesCreditNoteAwaitingApprovalSelected = false;
                                IsSalesInvoiceDisputedSelected = false;
                                IsNonPOCreditNoteAwaitingApprovalSelected = false;
                                IsAwaitingApprovalSalesInvoicesSelected = false;
                                IsPOCreditNoteAwaitingApprovalSelected = false;
                                IsAwaitingApprovalSalesOrderInvoicesSelected = false;
                                IsSalesInvoiceAwaitingApprovalSelected = false;
                                _invoiceRequestParameters.IsForDisputedInvoice = false;
                                if (IsNonPOAwaitingApprovalSelected)
                                {
                                    await GetNonPOInvoicesAwaitingApproval();
                                }
                                SelectedItemHeader = $@"Non PO - Awaiting Approval ({(NonPOInvoices != null ? NonPOInvoices.Count() : 0)})";
                                break;

                            case OverviewLandingPageEnum.PODisputed:
                                IsPODisputedSelected = !IsPODisputedSelected;
                                IsJournalAwaitingApprovalSelected = false;
                                IsPurchaseOrderAwaitingApprovalSelected = false;
                                IsNonPOAwaitingApprovalSelected = false;
                                IsNonPODisputedSelected = false;
                                IsPOAwaitingApprovalSelected = false;
                                IsSalesCreditNoteAwaitingApprovalSelected = false;
                                IsSalesInvoiceDisputedSelected = false;
                                IsNonPOCreditNoteAwaitingApprovalSelected = false;
                                IsAwaitingApprovalSalesInvoicesSelected = false;
                                IsPOCreditNoteAwaitingApprovalSelected = false;
                                IsAwaitingApprovalSalesOrderInvoicesSelected = false;
                                IsSalesInvoiceAwaitingApprovalSelected = false;
                                // GetPOInvoicesDisputed builds its own comparator request from
                                // CoyId and a status list, so this flag is not part of what it
                                // sends.
                                _invoiceRequestParameters.IsForDisputedInvoice = true;
                                if (IsPODisputedSelected)
                                {
                                    await GetPOInvoicesDisputed();
                                }
                                SelectedItemHeader = $@"PO - Disputed ({(POInvoices != null ? POInvoices.Count() : 0)})";
                                break;

                            case OverviewLandingPageEnum.POAwaitingApproval:
                                IsPOAwaitingApprovalSelected = !IsPOAwaitingApprovalSelected;
                                IsJournalAwaitingApprovalSelected = false;
                                IsPurchaseOrderAwaitingApprovalSelected = false;
                                IsNonPOAwaitingApprovalSelected = false;
                                IsNonPODisputedSelected = false;
                                IsPODisputedSelected = false;
                                IsSalesCreditNoteAwaitingApprovalSelected = false;
                                IsSalesInvoiceDisputedSelected = false;
                                IsNonPOCreditNoteAwaitingApprovalSelected = false;
                                IsAwaitingApprovalSalesInvoicesSelected = false;
                                IsPOCreditNoteAwaitingApprovalSelected = false;
                                IsAwaitingApprovalSalesOrderInvoicesSelected = false;
                                IsSalesInvoiceAwaitingApprovalSelected = false;
                                // The PO awaiting loader also builds its own request and takes
                                // only CoyId from these parameters.
                                _invoiceRequestParameters.IsForDisputedInvoice = false;
                                if (IsPOAwaitingApprovalSelected)
                                {
                                    await GetPOInvoicesAwaitingApproval();
                                }
                                SelectedItemHeader = $@"PO - Awaiting Approval ({(POInvoices != null ? POInvoices.Count() : 0)})";
                                break;

                            case OverviewLandingPageEnum.PurchaseOrderAwaitingApproval:
                                IsPurchaseOrderAwaitingApprovalSelected = !IsPurchaseOrderAwaitingApprovalSelected;
                                IsJournalAwaitingApprovalSelected = false;
                                IsNonPOAwaitingApprovalSelected = false;
                                IsNonPODisputedSelected = false;
                                IsPOAwaitingApprovalSelected = false;
                                IsPODisputedSelected = false;
                                IsSalesCreditNoteAwaitingApprovalSelected = false;
                                IsSalesInvoiceDisputedSelected = false;
                                IsNonPOCreditNoteAwaitingApprovalSelected = false;
                                IsAwaitingApprovalSalesInvoicesSelected = false;
                                IsPOCreditNoteAwaitingApprovalSelected = false;
                                IsAwaitingApprovalSalesOrderInvoicesSelected = false;
                                IsSalesInvoiceAwaitingApprovalSelected = false;
                                // The purchase order loader sends _invoiceRequestParameters as it
                                // stands, with this flag false.
                                _invoiceRequestParameters.IsForDisputedInvoice = false;
                                if (IsPurchaseOrderAwaitingApprovalSelected)
                                {
                                    await GetPurchaseOrderInvoicesAwaitingApproval();
                                }
                                SelectedItemHeader = $@"Purchase Order - Awaiting Authorization ({(PurchaseOrderInvoices != null ? PurchaseOrderInvoices.Count() : 0)})";
                                break;

                            case OverviewLandingPageEnum.JournalAwaitingApproval:
                                IsJournalAwaitingApprovalSelected = !IsJournalAwaitingApprovalSelected;
                                IsPurchaseOrderAwaitingApprovalSelected = false;
                                IsNonPOAwaitingApprovalSelected = false;
                                IsNonPODisputedSelected = false;
                                IsPOAwaitingApprovalSelected = false;
                                IsPODisputedSelected = false;
                                IsSalesCreditNoteAwaitingApprovalSelected = false;
                                IsSalesInvoiceDisputedSelected = false;
                                IsNonPOCreditNoteAwaitingApprovalSelected = false;
                                IsAwaitingApprovalSalesInvoicesSelected = false;
                                IsPOCreditNoteAwaitingApprovalSelected = false;
                                IsAwaitingApprovalSalesOrderInvoicesSelected = false;
                                IsSalesInvoiceAwaitingApprovalSelected = false;
                                _invoiceRequestParameters.IsForDisputedInvoice = false;
                                // JournalDetailType is sent as the integer form of the
                                // AwaitingApproval key value.
                                _invoiceRequestParameters.JournalDetailType = Convert.ToInt32(EnumsHelper.GetKeyValue(JournalDetailType.AwaitingApproval));
                                if (IsJournalAwaitingApprovalSelected)
                                {
                                    await GetJournalAwaitingApproval();
                                }
                                SelectedItemHeader = $@"Journal - Awaiting Approval ({(Journals != null ? Journals.Count() : 0)})";
                                break;

                            case OverviewLandingPageEnum.SalesCreditNoteAwaitingApproval:
                                IsSalesCreditNoteAwaitingApprovalSelected = !IsSalesCreditNoteAwaitingApprovalSelected;
                                IsJournalAwaitingApprovalSelected = false;
                                IsPurchaseOrderAwaitingApprovalSelected = false;
                                IsNonPOAwaitingApprovalSelected = false;
                                IsNonPODisputedSelected = false;
                                IsPOAwaitingApprovalSelected = false;
                                IsPODisputedSelected = false;
                                IsSalesInvoiceDisputedSelected = false;
                                IsNonPOCreditNoteAwaitingApprovalSelected = false;
                                IsAwaitingApprovalSalesInvoicesSelected = false;
                                IsPOCreditNoteAwaitingApprovalSelected = false;
                                IsAwaitingApprovalSalesOrderInvoicesSelected = false;
                                IsSalesInvoiceAwaitingApprovalSelected = false;
                                _invoiceRequestParameters.IsForDisputedInvoice = false;
                                // IsCreditNote set to true is what separates this request from the
                                // sales awaiting-approval request. The loader then marks every row
                                // as a credit note and negates its amount.
                                _invoiceRequestParameters.IsCreditNote = true;
                                if (IsSalesCreditNoteAwaitingApprovalSelected)
                                {
                                    await GetSalesCreditNoteAwaitingApproval();
                                }
                                SelectedItemHeader = $@"Sales Credit Note - Awaiting Approval ({(SalesInvoices != null ? SalesInvoices.Count() : 0)})";
                                break;

                            case OverviewLandingPageEnum.NonPOCreditNoteAwaitingApproval:
                                IsNonPOCreditNoteAwaitingApprovalSelected = !IsNonPOCreditNoteAwaitingApprovalSelected;
                                IsJournalAwaitingApprovalSelected = false;
                                IsPurchaseOrderAwaitingApprovalSelected = false;
                                IsNonPOAwaitingApprovalSelected = false;
                                IsNonPODisputedSelected = false;
                                IsPOAwaitingApprovalSelected = false;
                                IsPODisputedSelected = false;
                                IsSalesCreditNoteAwaitingApprovalSelected = false;
                                IsSalesInvoiceDisputedSelected = false;
                                IsAwaitingApprovalSalesInvoicesSelected = false;
                                IsPOCreditNoteAwaitingApprovalSelected = false;
                                IsAwaitingApprovalSalesOrderInvoicesSelected = false;
                                IsSalesInvoiceAwaitingApprovalSelected = false;
                                _invoiceRequestParameters.IsForDisputedInvoice = false;
                                // IsCreditNote set to true is what separates this request from the
                                // non-PO awaiting-approval request.
                                _invoiceRequestParameters.IsCreditNote = true;
                                
                                if (IsNonPOCreditNoteAwaitingApprovalSelected)
                                {
                                    await GetNonPOCreditNoteAwaitingApproval();
                                }
                                SelectedItemHeader = $@"Non PO Credit Note - Awaiting Approval ({(NonPOInvoices != null ? NonPOInvoices.Count() : 0)})";
                                break;
                            case OverviewLandingPageEnum.POCreditNoteAwaitingApproval:
                                IsPOCreditNoteAwaitingApprovalSelected = !IsPOCreditNoteAwaitingApprovalSelected;
                                IsJournalAwaitingApprovalSelected = false;
                                IsPurchaseOrderAwaitingApprovalSelected = false;
                                IsNonPOAwaitingApprovalSelected = false;
                                IsNonPODisputedSelected = false;
                                IsPOAwaitingApprovalSelected = false;
                                IsPODisputedSelected = false;
                                IsSalesCreditNoteAwaitingApprovalSelected = false;
                                IsSalesInvoiceDisputedSelected = false;
                                IsNonPOCreditNoteAwaitingApprovalSelected = false;
                                IsAwaitingApprovalSalesInvoicesSelected = false;
                                IsAwaitingApprovalSalesOrderInvoicesSelected = false;
                                IsSalesInvoiceAwaitingApprovalSelected = false;
                                // IsCreditNote is left as SetInputParameter set it, since the PO
                                // credit note loader builds its own request.
                                _invoiceRequestParameters.IsForDisputedInvoice = false;
                                if (IsPOCreditNoteAwaitingApprovalSelected)
                                {
                                    await GetPOCreditNoteAwaitingApproval();
                                }
                                SelectedItemHeader = $@"PO Credit Note - Awaiting Approval ({(POInvoices != null ? POInvoices.Count() : 0)})";
                                break;
                            case OverviewLandingPageEnum.AwaitingApprovalSalesInvoices:
                                IsAwaitingApprovalSalesInvoicesSelected = !IsAwaitingApprovalSalesInvoicesSelected;
                                IsJournalAwaitingApprovalSelected = false;
                                IsPurchaseOrderAwaitingApprovalSelected = false;
                                IsNonPOAwaitingApprovalSelected = false;
                                IsNonPODisputedSelected = false;
                                IsPOAwaitingApprovalSelected = false;
                                IsPODisputedSelected = false;
                                IsSalesCreditNoteAwaitingApprovalSelected = false;
                                IsSalesInvoiceDisputedSelected = false;
                                IsNonPOCreditNoteAwaitingApprovalSelected = false;
                                IsPOCreditNoteAwaitingApprovalSelected = false;
                                IsAwaitingApprovalSalesOrderInvoicesSelected = false;
                                IsSalesInvoiceAwaitingApprovalSelected = false;

                                // This panel uses its own request with the user id and company id,
                                // so no flag on _invoiceRequestParameters is set here.
                                if (IsAwaitingApprovalSalesInvoicesSelected)
                                {
                                    await GetAwaitingApprovalSalesInvoices();
                                }
                                SelectedItemHeader = $@"Sales Invoices - Awaiting Approval ({(AwaitingApprovalSalesInvoices != null ? AwaitingApprovalSalesInvoices.Count() : 0)})";
                                break;
                            case OverviewLandingPageEnum.AwaitingApprovalSalesOrderInvoices:
                                IsAwaitingApprovalSalesOrderInvoicesSelected = !IsAwaitingApprovalSalesOrderInvoicesSelected;
                                IsSalesInvoiceAwaitingApprovalSelected = false;
                                IsJournalAwaitingApprovalSelected = false;
                                IsPurchaseOrderAwaitingApprovalSelected = false;
                                IsNonPOAwaitingApprovalSelected = false;
                                IsNonPODisputedSelected = false;
                                IsPOAwaitingApprovalSelected = false;
                                IsPODisputedSelected = false;
                                IsSalesCreditNoteAwaitingApprovalSelected = false;
                                IsSalesInvoiceDisputedSelected = false;
                                IsNonPOCreditNoteAwaitingApprovalSelected = false;
                                IsAwaitingApprovalSalesInvoicesSelected = false;
                                IsPOCreditNoteAwaitingApprovalSelected = false;

                                if (IsAwaitingApprovalSalesOrderInvoicesSelected)
                                {
                                    // The request is set before Refresh, so the collection loads
                                    // with the current scope and show-all level.
                                    AwaitingApprovalSalesOrderInvoices.DashboardSalesQuoteRequest = new DashboardSalesQuoteDetailsRequest() { UserId = _userId, CoyId = _menuItem.Identifier, IsShowAll = IsShowAllLevel };
                                    AwaitingApprovalSalesOrderInvoices.Refresh();
                                }
                                // Refresh on the collection may finish later, so this header can
                                // show a stale count. AwaitingApprovalRefreshComplete rewrites it
                                // once loading completes.
                                SelectedItemHeader = $@"Sales Quote - Awaiting Approval ({(AwaitingApprovalSalesOrderInvoices != null ? AwaitingApprovalSalesOrderInvoices.Count() : 0)})";
                                break;

                            // An unlisted category leaves the panel flags and the header as they
                            // were, although the status, GL voucher and pending activity flags
                            // above have already changed.
                            default:
                                break;
                        }
                    }
                }
            }
        }
        private void AwaitingApprovalRefreshComplete()
        {
            // Counts the quote collection after it finishes loading and rewrites the header with
            // that count.
            SelectedItemHeader = $@"Sales Quote - Awaiting Approval ({(AwaitingApprovalSalesOrderInvoices != null ? AwaitingApprovalSalesOrderInvoices.Count() : 0)})";
        }
        /// <summary>
        /// Loads sales credit notes using the IsCreditNote flag set by GetInvoiceDetails. The
        /// collection is replaced before the fetch, so the panel is empty while loading.
        /// </summary>
        private async Task GetSalesCreditNoteAwaitingApproval()
        {
            SalesInvoices = new SpecialisedObservableCollection<EntitySrMgmtSalesInvoiceDetailViewModel>();
            List<EntitySrMgmtSalesInvoiceDetailViewModel> result = new List<EntitySrMgmtSalesInvoiceDetailViewModel>();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.FinanceDashboardService.GetSrMgmtEntitySalesInvoiceDetail(_invoiceRequestParameters, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                // Credit notes arrive as positive amounts and are negated for display. Example:
                // 250 becomes -250. A row that is already negative would flip to positive.
                result.ForEach(x =>
                {
                    int negative = -1;
                    x.IsCreditNote = true;
                    x.Amount = negative * x.Amount;

                });
                // AddRange adds the negated rows to the collection created at the top.
                this.SalesInvoices.AddRange(result);
            }
        }
        /// <summary>
        /// Loads journal rows using the JournalDetailType set by the journal case in
        /// GetInvoiceDetails. A null or empty result leaves the new collection empty.
        /// </summary>
        private async Task GetJournalAwaitingApproval()
        {
            Journals = new SpecialisedObservableCollection<EntitySrMgmtJournalDetailViewModel>();
            List<EntitySrMgmtJournalDetailViewModel> result = new List<EntitySrMgmtJournalDetailViewModel>();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.FinanceDashboardService.GetSrMgmtEntityJournalDetail(_invoiceRequestParameters, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                this.Journals.AddRange(result);
            }
        }
        /// <summary>
        /// Loads purchase orders awaiting authorization, using the parameters as rebuilt by the
        /// latest click.
        /// </summary>
        private async Task GetPurchaseOrderInvoicesAwaitingApproval()
        {
            PurchaseOrderInvoices = new SpecialisedObservableCollection<EntitySrMgmtPurchaseOrderDetailViewModel>();
            List<EntitySrMgmtPurchaseOrderDetailViewModel> result = new List<EntitySrMgmtPurchaseOrderDetailViewModel>();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.FinanceDashboardService.GetSrMgmtEntityPurchaseOrderDetail(_invoiceRequestParameters, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                this.PurchaseOrderInvoices.AddRange(result);
            }
        }
        /// <summary>
        /// Unlike the other sales loaders, this one builds its own request from _userId and the
        /// current _menuItem Identifier, without a show-all flag.
        /// </summary>
        private async Task GetAwaitingApprovalSalesInvoices()
        {
            AwaitingApprovalSalesInvoices = new SpecialisedObservableCollection<AwaitingApprovalSalesInvoicesResponse>();
            List<AwaitingApprovalSalesInvoicesResponse> result = new List<AwaitingApprovalSalesInvoicesResponse>();
            var request = new AwaitingApprovalSalesInvoicesRequest() { UserIdentifier = _userId, CoyId = _menuItem.Identifier };
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.FinanceDashboardService.GetAwaitingApprovalSalesInvoiceDetails(request ,token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                // The attribute table is loaded only when there are rows to mark. After any
                // failure it becomes an empty list, so no row is treated as credit.
                await GetAttributeList();
                // SetSalesInvoiceSearchDetail changes each row in place and returns it, so the
                // list holds the same response objects, with credit amounts negated.
                var salesInvoiceList = (new List<AwaitingApprovalSalesInvoicesResponse>(result.Select(x => SetSalesInvoiceSearchDetail(x)))).ToList();
                this.AwaitingApprovalSalesInvoices.AddRange(salesInvoiceList);
            }
        }
        /// <summary>
        /// Returns the same entity it receives. A null row, or a missing attribute table, passes
        /// through unchanged.
        /// </summary>
        private AwaitingApprovalSalesInvoicesResponse SetSalesInvoiceSearchDetail(AwaitingApprovalSalesInvoicesResponse entity)
        {
            if (entity != null && _attributeList != null)
            {
                AttributeManager<TemporaryInvoiceHeaderAttribute> attributeManager = new AttributeManager<TemporaryInvoiceHeaderAttribute>(_attributeList, entity.Attribute);

                // Invoices with the Credit attribute are shown as negative. Amount is negated only
                // when positive, so -80 stays -80, and AmountUSD is treated the same way.
                // Amount.Value throws if Amount is null.
                if (attributeManager.AttributeExists(TemporaryInvoiceHeaderAttribute.Credit))
                {
                    if (entity.Amount.Value > Decimal.Zero)
                    {
                        entity.Amount = entity.Amount.Value * Decimal.MinusOne;
                    }
                    else
                    {
                        entity.Amount = entity.Amount.Value;
                    }
                    if (entity.AmountUSD.HasValue && entity.AmountUSD.Value > Decimal.Zero)
                    {
                        // AmountUSD may be null. It is negated only when present and positive, so
                        // 40 becomes -40 and null stays null.
                        entity.AmountUSD = entity.AmountUSD.Value * Decimal.MinusOne;
                    }
                }
            }
            return entity;
        }
        /// <summary>
        /// Fetches the INVHeader attribute table under a fresh token and stores a copy of the
        /// result.
        /// </summary>
        private async Task GetAttributeList()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            List<TableAttribute> attributes = new List<TableAttribute>();

            try { attributes = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("INVHeader", token); }
            catch (Exception) { }
            finally { _attributeList = new List<TableAttribute>(attributes); }
        }
        /// <summary>
        /// Builds a comparator request for Accepted credit notes from the current CoyId and
        /// show-all level, then maps each Accepted row into a PO invoice row model. Any exception
        /// is swallowed, and the panel is left empty.
        /// </summary>
        private async Task GetPOCreditNoteAwaitingApproval()
        {
            POInvoices = new SpecialisedObservableCollection<EntitySrMgmtPOInvoiceDetailViewModel>();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            var invoiceListRequest = new EntityComparatorInvoiceListRequestForDashboard()
            {
                AccountingCompanyId = _invoiceRequestParameters != null ? _invoiceRequestParameters.CoyId : string.Empty,
                SelectedComparatorStatus = new List<EntityInvoiceComparatorStatus>()
                {
                    EntityInvoiceComparatorStatus.Accepted,
                },
                SelectedColumns = new List<string>(),  //Not Assigned
                IsShowAllAwaitingApproval = IsShowAllLevel
            };
            var _invoiceList = new List<EntityInvoiceComparatorDetail>();
            POInvoices = new SpecialisedObservableCollection<EntitySrMgmtPOInvoiceDetailViewModel>();
            AddIsBusy();
            try
            {
                _invoiceList = await VMService.DataService.AccountsServiceCoreAPI.GetEntityInvoiceCreditNoteComparatorListForDashboard(invoiceListRequest, token); ;
            }
            catch (Exception) { }
            finally
            {
                RemoveIsBusy();
            }
            if (_invoiceList != null && _invoiceList.Any(x => x.ComparatorStatusEnum == EntityInvoiceComparatorStatus.Accepted))
            {
                foreach (var item in _invoiceList.Where(x => x.ComparatorStatusEnum == EntityInvoiceComparatorStatus.Accepted))
                {
                    // The same field mapping appears in GetPOInvoicesAwaitingApproval and
                    // GetPOInvoicesDisputed, so a change to the row model has to be made in all
                    // three places.
                    var model = new EntitySrMgmtPOInvoiceDetailViewModel();
                    model.CoyId = item.AccountingCompanyId;
                    model.CoyName = item.AccountingCompanyName;
                    model.InvoiceNumber = item.InvoiceNumber;
                    model.InvoiceDate = item.InvoiceDate;
                    // The PO number shown is the company id and the order number joined by a dash,
                    // for example C1 and 42 give "C1-42".
                    model.PONumber = item.AccountingCompanyId + "-" + item.OrderNumber;
                    model.Supplier = item.InvoiceSupplier;
                    model.Cur = item.OrderCurrency;
                    model.Freight = item.FreightLimit;
                    model.Tax = item.InvoiceTaxAmount;
                    // Amount holds the USD invoice total, not the amount in the order currency
                    // shown in Cur.
                    model.Amount = item.InvoiceTotalAmountUSD;
                    model.OrderId = item.PurchOrderSupplierId;
                    model.AuthLevel = item.Allocated;
                    model.Goods = item.InvoiceGoodsServiceAmount;
                    model.EicId = item.EicId;
                    POInvoices.Add(model);
                }
            }
        }
        /// <summary>
        /// Uses the same request shape as the credit note loader, but against the ordinary
        /// comparator endpoint with Accepted only, the status LoadData counts for the PO
        /// awaiting-approval figure.
        /// </summary>
        private async Task GetPOInvoicesAwaitingApproval()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            var invoiceListRequest = new EntityComparatorInvoiceListRequestForDashboard()
            {
                AccountingCompanyId = _invoiceRequestParameters != null ? _invoiceRequestParameters.CoyId : string.Empty,
                SelectedComparatorStatus = new List<EntityInvoiceComparatorStatus>()
                {
                    EntityInvoiceComparatorStatus.Accepted
                },
                SelectedColumns = new List<string>(),  //Not Assigned
                IsShowAllAwaitingApproval = IsShowAllLevel
            };
            var _invoiceList = new List<EntityInvoiceComparatorDetail>();
            POInvoices = new SpecialisedObservableCollection<EntitySrMgmtPOInvoiceDetailViewModel>();
            AddIsBusy();
            try
            {
                _invoiceList = await VMService.DataService.AccountsServiceCoreAPI.GetEntityInvoiceComparatorListForDashboard(invoiceListRequest, token); ;
            }
            catch (Exception) { }
            finally
            {
                RemoveIsBusy();
            }
            if (_invoiceList != null && _invoiceList.Any(x => x.ComparatorStatusEnum == EntityInvoiceComparatorStatus.Accepted))
            {
                foreach (var item in _invoiceList.Where(x => x.ComparatorStatusEnum == EntityInvoiceComparatorStatus.Accepted))
                {
                    var model = new EntitySrMgmtPOInvoiceDetailViewModel();
                    model.CoyId = item.AccountingCompanyId;
                    model.CoyName = item.AccountingCompanyName;
                    model.InvoiceNumber = item.InvoiceNumber;
                    model.InvoiceDate = item.InvoiceDate;
                    model.PONumber = item.AccountingCompanyId + "-" + item.OrderNumber;
                    model.Supplier = item.InvoiceSupplier;
                    model.Cur = item.OrderCurrency;
                    model.Freight = item.FreightLimit;
                    model.Tax = item.InvoiceTaxAmount;
                    model.Amount = item.InvoiceTotalAmountUSD;
                    model.OrderId = item.PurchOrderSupplierId;
                    model.AuthLevel = item.Allocated;
                    model.Goods = item.InvoiceGoodsServiceAmount;
                    model.EicId = item.EicId;
                    POInvoices.Add(model);
                }
            }
        }
        /// <summary>
        /// Requests Rejected, RejectVoid and Disputed rows, the three statuses LoadData adds into
        /// the PO disputed figure, and maps each into a PO invoice row.
        /// </summary>
        private async Task GetPOInvoicesDisputed()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            var invoiceListRequest = new EntityComparatorInvoiceListRequestForDashboard()
            {
                AccountingCompanyId = _invoiceRequestParameters != null ? _invoiceRequestParameters.CoyId : string.Empty,
                SelectedComparatorStatus = new List<EntityInvoiceComparatorStatus>()
                {
                    EntityInvoiceComparatorStatus.Rejected,
                    EntityInvoiceComparatorStatus.RejectVoid,
                    EntityInvoiceComparatorStatus.Disputed,

                },
                SelectedColumns = new List<string>(),  //Not Assigned
                IsShowAllAwaitingApproval = IsShowAllLevel
            };
            var _invoiceList = new List<EntityInvoiceComparatorDetail>();
            POInvoices = new SpecialisedObservableCollection<EntitySrMgmtPOInvoiceDetailViewModel>();
            AddIsBusy();
            try
            {
                _invoiceList = await VMService.DataService.AccountsServiceCoreAPI.GetEntityInvoiceComparatorListForDashboard(invoiceListRequest, token); ;
            }
            catch (Exception) { }
            finally
            {
                RemoveIsBusy();
            }
            if (_invoiceList != null && _invoiceList.Any(x => x.ComparatorStatusEnum == EntityInvoiceComparatorStatus.Rejected || x.ComparatorStatusEnum == EntityInvoiceComparatorStatus.RejectVoid || x.ComparatorStatusEnum == EntityInvoiceComparatorStatus.Disputed))
            {
                foreach (var item in _invoiceList.Where(x => x.ComparatorStatusEnum == EntityInvoiceComparatorStatus.Rejected || x.ComparatorStatusEnum == EntityInvoiceComparatorStatus.RejectVoid || x.ComparatorStatusEnum == EntityInvoiceComparatorStatus.Disputed))
                {
                    var model = new EntitySrMgmtPOInvoiceDetailViewModel();
                    model.CoyId = item.AccountingCompanyId;
                    model.CoyName = item.AccountingCompanyName;
                    model.InvoiceNumber = item.InvoiceNumber;
                    model.InvoiceDate = item.InvoiceDate;
                    model.PONumber = item.AccountingCompanyId + "-" + item.OrderNumber;
                    model.Supplier = item.InvoiceSupplier;
                    model.Cur = item.OrderCurrency;
                    model.Freight = item.FreightLimit;
                    model.Tax = item.InvoiceTaxAmount;
                    model.Amount = item.InvoiceTotalAmountUSD;
                    model.OrderId = item.PurchOrderSupplierId;
                    model.AuthLevel = item.Allocated;
                    model.Goods = item.InvoiceGoodsServiceAmount;
                    model.EicId = item.EicId;
                    POInvoices.Add(model);
                }
            }
        }
        /// <summary>
        /// Matches the other two non-PO loaders. The IsCreditNote flag set in GetInvoiceDetails is
        /// what makes this request different.
        /// </summary>
        private async Task GetNonPOCreditNoteAwaitingApproval()
        {
            NonPOInvoices = new SpecialisedObservableCollection<EntitySrMgmtNonPOInvoiceDetailViewModel>();
            List<EntitySrMgmtNonPOInvoiceDetailViewModel> result = new List<EntitySrMgmtNonPOInvoiceDetailViewModel>();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.FinanceDashboardService.GetSrMgmtEntityNonPOInvoiceDetail(_invoiceRequestParameters, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                this.NonPOInvoices.AddRange(result);
            }
        }
        /// <summary>
        /// Sends the request with IsForDisputedInvoice false and IsCreditNote as SetInputParameter
        /// left it.
        /// </summary>
        private async Task GetNonPOInvoicesAwaitingApproval()
        {
            NonPOInvoices = new SpecialisedObservableCollection<EntitySrMgmtNonPOInvoiceDetailViewModel>();
            List<EntitySrMgmtNonPOInvoiceDetailViewModel> result = new List<EntitySrMgmtNonPOInvoiceDetailViewModel>();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.FinanceDashboardService.GetSrMgmtEntityNonPOInvoiceDetail(_invoiceRequestParameters, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                this.NonPOInvoices.AddRange(result);
            }
        }
        /// <summary>
        /// Sends the request with IsForDisputedInvoice true. The body otherwise matches the other
        /// non-PO loaders.
        /// </summary>
        private async Task GetNonPOInvoicesDisputed()
        {
            NonPOInvoices = new SpecialisedObservableCollection<EntitySrMgmtNonPOInvoiceDetailViewModel>();
            List<EntitySrMgmtNonPOInvoiceDetailViewModel> result = new List<EntitySrMgmtNonPOInvoiceDetailViewModel>();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.FinanceDashboardService.GetSrMgmtEntityNonPOInvoiceDetail(_invoiceRequestParameters, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                this.NonPOInvoices.AddRange(result);
            }
        }
        /// <summary>
        /// Sends the request with both IsForDisputedInvoice and IsCreditNote false. Unlike the
        /// credit note loader, it adds amounts as returned.
        /// </summary>
        private async Task GetSalesInvoicesAwaitingApproval()
        {
            SalesInvoices = new SpecialisedObservableCollection<EntitySrMgmtSalesInvoiceDetailViewModel>();
            List<EntitySrMgmtSalesInvoiceDetailViewModel> result = new List<EntitySrMgmtSalesInvoiceDetailViewModel>();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.FinanceDashboardService.GetSrMgmtEntitySalesInvoiceDetail(_invoiceRequestParameters, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                this.SalesInvoices.AddRange(result);
            }
        }
        /// <summary>
        /// Sends the request with IsForDisputedInvoice true and adds rows without changing their
        /// amounts.
        /// </summary>
        private async Task GetSalesInvoicesDisputed()
        {
            SalesInvoices = new SpecialisedObservableCollection<EntitySrMgmtSalesInvoiceDetailViewModel>();
            List<EntitySrMgmtSalesInvoiceDetailViewModel> result = new List<EntitySrMgmtSalesInvoiceDetailViewModel>();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.FinanceDashboardService.GetSrMgmtEntitySalesInvoiceDetail(_invoiceRequestParameters, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                this.SalesInvoices.AddRange(result);
            }
        }
        /// <summary>
        /// Called without a token. Only cancellation is caught here; any other exception faults the
        /// task and reaches LoadData's catch.
        /// </summary>
        private async Task GetModulesListAsync()
        {
            try
            {
                _moduleList = await VMService.ModuleService.GetModules();
            }
            catch (OperationCanceledException) { }
        }
        /// <summary>
        /// Returns false for a null name, or when no module list has been loaded.
        /// </summary>
        private bool CheckIfModuleIsAssigned(string ModuleName)
        {
            bool moduleIsAssigned = false;
            if (ModuleName != null && _moduleList != null)
            {
                // This is an exact, case-sensitive match on the module name.
                moduleIsAssigned = _moduleList != null && _moduleList.Any(x => x.ModuleName == ModuleName);
            }
            return moduleIsAssigned;
        }
        #endregion
        #region Cleanup
        /// <summary>
        /// Each child is cleaned up before its reference is dropped, and base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            // CountDetail is cleared through its property, which raises a change notification. The
            // other members below are cleared through their fields, which raises none.
            if (CountDetail != null)
            {
                CountDetail.Cleanup();
                CountDetail = null;
            }
            if (_sideListFilter != null)
            {
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }
            if (_selectedVessel != null)
            {
                _selectedVessel.Cleanup();
                _selectedVessel = null;
            }
            if (_invoiceDetails != null)
            {
                _invoiceDetails.Cleanup();
                _invoiceDetails = null;
            }
            if (this._invoiceCountList != null)
            {
                _invoiceCountList.Clear();
                _invoiceCountList = null;
            }

            if (_actions != null)
            {
                _actions.Cleanup();
                _actions = null;
            }
            if (_searchActions != null)
            {
                _searchActions.Cleanup();
                _searchActions = null;
            }

            if (_accountsPayableAction != null)
            {
                _accountsPayableAction.Cleanup();
                _accountsPayableAction = null;
            }

            if (_costApprovalAction != null)
            {
                _costApprovalAction.Cleanup();
                _costApprovalAction = null;
            }
            if (_ledgerAction != null)
            {
                _ledgerAction.Cleanup();
                _ledgerAction = null;
            }
            if (_awaitingApprovalSalesInvoices != null)
            {
                _awaitingApprovalSalesInvoices.Cleanup();
                _awaitingApprovalSalesInvoices = null;
            }
            if (_selectedGlVoucherFlag != null)
            {
                _selectedGlVoucherFlag = null;
            }
            if (_selectedPendingActitvityDetailFlag != null)
            {
                _selectedPendingActitvityDetailFlag = null;
            }


            if (_attributeList != null)
            {
                _attributeList.Clear();
                _attributeList = null;
            }
            if (_awaitingApprovalSalesOrderInvoices != null)
            {
                _awaitingApprovalSalesOrderInvoices.Cleanup();
                _awaitingApprovalSalesOrderInvoices = null;
            }
            // Dropping the cached commands makes their getters build new ones if they are read
            // again.
            _getInvoiceDetailsCommand = null;
            _navigateToCostApprovalModuleCommand = null;
            _navigateAwaitingApprovalSalesInvoiceCommand = null;
            _navigateSalesOrderCommand = null;
            base.Cleanup();
        }
        #endregion 
    }
}

/*
 * Drives an entity finance dashboard. Refresh builds the side filter, reads the user id and calls
 * LoadData. LoadData turns the current _menuItem scope and the company-type choice into two
 * request objects, loads invoice and voucher counts, pending-activity counts and ledger-closing
 * counts together, and then loads inter-company totals. Clicking a count runs a command that
 * toggles one selection, clears the other panels' flags and fills a detail list plus
 * ListTotalCount. Action-panel menus are built lazily, several behind security keys, and each load
 * releases and recreates the shared cancellation token.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModel.Dashboard;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.EntityFilters;
using EvraTo.Framework.Common.Module.ViewModel.EntityNavigationTree;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Contracts.Custom.Accounts;
using static EvraTo.Framework.Dashboard.EntityFinance.Data.Enumerations;

namespace EvraTo.Framework.Dashboard.EntityFinance.ViewModel
{
    /// <summary>
    /// Handlers that select a count reset the selection flags of the other panels before loading
    /// their own detail list. They all share ListTotalCount and SelectedItemHeader for whichever
    /// list is currently shown.
    /// </summary>
    public class StartViewModel : BaseNavigationViewModel
    {
        #region instance Fields
        /// <summary>
        /// The scope of every request. Refresh sets it to a plain Entity item with no identifier,
        /// EntityCoyChanged sets an EntityFleet item carrying the accounting company id, and a tree
        /// selection copies the tree's selected value, which can be null. SetInputParameter checks
        /// it for null, but the ledger-closing methods read its Identifier directly.
        /// </summary>
        private UserMenuItem _menuItem;
        /// <summary>
        /// Filled by GetUserData and copied into both request objects. It keeps its previous value
        /// when no user is returned or the call is cancelled.
        /// </summary>
        private string _userId;
        /// <summary>
        /// Rebuilt from scratch by SetInputParameter on every LoadData. Besides the invoice count,
        /// it feeds the voucher count, the CompanyPriorityType passed to invoice detail view
        /// models, and the user and company of the accrual request.
        /// </summary>
        private InvoiceRequestParameters _invoiceRequestParameters;
        /// <summary>
        /// Rebuilt on every LoadData and then changed by GetPendingActivitiesDetails, which writes
        /// PendingActivityType, PendingActivitySubType and TypeId onto it before the detail
        /// requests that send it.
        /// </summary>
        private PendingActivitiesRequestParameter _pendingActivitiesRequestParameter;
        /// <summary>
        /// Written only by GetInvoiceCount and read in the merge continuation. Once GetInvoiceCount
        /// has finished, it holds a list, possibly empty, rather than null.
        /// </summary>
        private List<InvoiceCountResponseOverview> _invoiceCountList;
        /// <summary>
        /// Counterpart of _invoiceCountList, written by GetVoucherCount. It supplies
        /// JournalAwaitingApproval for each invoice row, matched by CoyId.
        /// </summary>
        private List<GlAwaitingApprovalVoucherCountResponse> _glVoucherCountList;
        private MenuItem _shipsureBI;
        private EntitySideNavigationTreeViewModel _sideListFilter;
        private string _selectedItemDisplayText;
        private List<Lookup> _companyTypes;
        private Lookup _selectedCompanyType;
        private InvoiceCountResponseOverview _allInvoicesSummaryCount;
        /// <summary>
        /// The row whose invoice or voucher details are open. A second click on the same row with
        /// the same header compares against this value and clears the selection.
        /// </summary>
        private InvoiceCountResponseOverview _selectedVessel;
        /// <summary>
        /// Per-company rows produced by the merge in GetAllInvoicesSummaryCount. It is set to null
        /// when a load returns no rows.
        /// </summary>
        private SpecialisedObservableCollection<InvoiceCountResponseOverview> _vesselInvoiceSummaryCount;
        private OverviewLandingPageEnum? _selectedInvoiceStatusFlag;
        private EntityInvoiceOverviewDetailViewModel _invoiceDetails;
        private string _selectedItemHeader;
        /// <summary>
        /// One count shared by all detail panels. Each detail loader overwrites it with the number
        /// of rows it shows, or 0 when nothing came back.
        /// </summary>
        private int _listTotalCount;
        /// <summary>
        /// Set from a security key in Refresh. ExecuteNavigateToCostApprovalModule does not
        /// navigate while it is false.
        /// </summary>
        private bool _isNavigateVesselCostApprovalVisible;
        private OverviewLandingPageEnum? _selectedGlVoucherFlag;
        private EntityAwaitingJournalVoucherDetailsViewModel _gLVoucherDetails;
        private MenuItem _actions;
        private PendingActivitiesOverviewCount _pendingActivitiesCount;
        private SpecialisedObservableCollection<PendingActivitiesOverviewDetails> _pendingActivitiesDetails;
        private SpecialisedObservableCollection<PeriodEndOverviewAccrualDetailViewModel> _accrualsList;
        private PeriodEndOverviewAccrualDetailViewModel _accrualAdditionalDetails;
        /// <summary>
        /// The pending-activity flag whose details are shown. Selecting it again clears it, and
        /// LoadData and the invoice and voucher handlers also reset it to null.
        /// </summary>
        private PeriodEndProcessOverviewEnum? _selectedPendingActitvityDetailFlag;
        /// <summary>
        /// True while an invoice or voucher count is selected. GetPendingActivitiesDetails sets it
        /// to false when a pending activity is chosen.
        /// </summary>
        private bool _isInvoiceOrGLVoucherCountSelected;
        private bool _isControllerSelected;
        private bool _isRollAndClearSelected;
        private bool _isExchangeRevalSelected;
        private bool _isFixedAssetDepreciationSelected;
        private bool _isAccrualSelected;
        private bool _isOtherAccrualSelected;
        private bool _isPOAccrualSelected;
        private bool _isAutoScheduleNotificationSelected;
        private bool _isInterCompanySettlement;
        private string _accrualDate;
        private MenuItem _searchActions;
        private MenuItem _accountsPayableAction;
        private MenuItem _costApprovalAction;
        private MenuItem _ledgerAction;
        private MenuItem _reports;
        private MenuItem _orderSeachAction;
        private MenuItem _invoiceComparatorAction;
        /// <summary>
        /// Set on each Refresh from today's date and written nowhere else in this class.
        /// </summary>
        private string _periodEndProcessDate;
        private bool _isInvoiceAccrualSelected;

        #endregion


        #region instance Properties
        /// <summary>
        /// Built on first read and then cached, so the permission check in GetShipsureBI runs when
        /// the menu is first requested rather than on every binding read.
        /// </summary>
        public MenuItem ShipsureBI
        {
            get {  return _shipsureBI ?? (_shipsureBI = GetShipsureBI()); }
        }
        public EntitySideNavigationTreeViewModel SideListFilter
        {
            get { return _sideListFilter; }
            set { Set(() => SideListFilter, ref _sideListFilter, value); }
        }

        public string SelectedItemDisplayText
        {
            get { return _selectedItemDisplayText; }
            set { Set(() => SelectedItemDisplayText, ref _selectedItemDisplayText, value); }
        }

        public List<Lookup> CompanyTypes
        {
            get { return _companyTypes; }
            set { Set(() => CompanyTypes, ref _companyTypes, value); }
        }

        public Lookup SelectedCompanyType
        {
            get { return _selectedCompanyType; }
            set
            {
                // Set returns true only when the new value differs from the old one, so picking
                // the type that is already selected does not reload. A changed value reloads
                // through OnCompanyPriorityTypeSelectionChanged, which ignores null.
                var changed = Set(() => SelectedCompanyType, ref _selectedCompanyType, value);
                if (changed)
                {
                    OnCompanyPriorityTypeSelectionChanged(value);
                }
            }
        }

        public InvoiceCountResponseOverview AllInvoicesSummaryCount
        {
            get { return _allInvoicesSummaryCount; }
            set { Set(() => AllInvoicesSummaryCount, ref _allInvoicesSummaryCount, value); }
        }

        public InvoiceCountResponseOverview SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }
        public SpecialisedObservableCollection<InvoiceCountResponseOverview> VesselInvoiceSummaryCount
        {
            get { return _vesselInvoiceSummaryCount; }
            set { Set(() => VesselInvoiceSummaryCount, ref _vesselInvoiceSummaryCount, value); }
        }
        public OverviewLandingPageEnum? SelectedInvoiceStatusFlag
        {
            get { return _selectedInvoiceStatusFlag; }
            set { Set(() => SelectedInvoiceStatusFlag, ref _selectedInvoiceStatusFlag, value); }
        }
        public EntityInvoiceOverviewDetailViewModel InvoiceDetails
        {
            get { return _invoiceDetails; }
            set { Set(() => InvoiceDetails, ref _invoiceDetails, value); }
        }
        public string SelectedItemHeader
        {
            get { return _selectedItemHeader; }
            set { Set(() => SelectedItemHeader, ref _selectedItemHeader, value); }
        }
        public int ListTotalCount
        {
            get { return _listTotalCount; }
            set { Set(() => ListTotalCount, ref _listTotalCount, value); }
        }
        public bool IsNavigateVesselCostApprovalVisible
        {
            get { return _isNavigateVesselCostApprovalVisible; }
            set { Set(() => IsNavigateVesselCostApprovalVisible, ref _isNavigateVesselCostApprovalVisible, value); }
        }
        public OverviewLandingPageEnum? SelectedGLVoucherFlag
        {
            get { return _selectedGlVoucherFlag; }
            set { Set(() => SelectedGLVoucherFlag, ref _selectedGlVoucherFlag, value); }
        }
        public EntityAwaitingJournalVoucherDetailsViewModel GLVoucherDetails
        {
            get { return _gLVoucherDetails; }
            set { Set(() => GLVoucherDetails, ref _gLVoucherDetails, value); }
        }
        /// <summary>
        /// Lazily built action panel that holds only the Refresh entry made by GetAction.
        /// </summary>
        public MenuItem Actions
        {
            get { return _actions ?? (_actions = GetAction()); }
        }
        public PendingActivitiesOverviewCount PendingActivitiesCount
        {
            get { return _pendingActivitiesCount; }
            set { Set(() => PendingActivitiesCount, ref _pendingActivitiesCount, value); }
        }
        public SpecialisedObservableCollection<PendingActivitiesOverviewDetails> PendingActivitiesDetails
        {
            get { return _pendingActivitiesDetails; }
            set { Set(() => PendingActivitiesDetails, ref _pendingActivitiesDetails, value); }
        }
        public SpecialisedObservableCollection<PeriodEndOverviewAccrualDetailViewModel> AccrualsList
        {
            get { return _accrualsList; }
            set { Set(() => AccrualsList, ref _accrualsList, value); }
        }
        public PeriodEndOverviewAccrualDetailViewModel AccrualAdditionalDetails
        {
            get { return _accrualAdditionalDetails; }
            set { Set(() => AccrualAdditionalDetails, ref _accrualAdditionalDetails, value); }
        }
        public PeriodEndProcessOverviewEnum? SelectedPendingActitvityDetailFlag
        {
            get { return _selectedPendingActitvityDetailFlag; }
            set { Set(() => SelectedPendingActitvityDetailFlag, ref _selectedPendingActitvityDetailFlag, value); }
        }
        public bool IsInvoiceOrGLVoucherCountSelected
        {
            get { return _isInvoiceOrGLVoucherCountSelected; }
            set { Set(() => IsInvoiceOrGLVoucherCountSelected, ref _isInvoiceOrGLVoucherCountSelected, value); }
        }
        public bool IsControllerSelected
        {
            get { return _isControllerSelected; }
            set { Set(() => IsControllerSelected, ref _isControllerSelected, value); }
        }
        public bool IsRollAndClearSelected
        {
            get { return _isRollAndClearSelected; }
            set { Set(() => IsRollAndClearSelected, ref _isRollAndClearSelected, value); }
        }
        public bool IsExchangeRevalSelected
        {
            get { return _isExchangeRevalSelected; }
            set { Set(() => IsExchangeRevalSelected, ref _isExchangeRevalSelected, value); }
        }
        public bool IsFixedAssetDepreciationSelected
        {
            get { return _isFixedAssetDepreciationSelected; }
            set { Set(() => IsFixedAssetDepreciationSelected, ref _isFixedAssetDepreciationSelected, value); }
        }
        public bool IsAccrualSelected
        {
            get { return _isAccrualSelected; }
            set { Set(() => IsAccrualSelected, ref _isAccrualSelected, value); }
        }
        public bool IsOtherAccrualSelected
        {
            get { return _isOtherAccrualSelected; }
            set { Set(() => IsOtherAccrualSelected, ref _isOtherAccrualSelected, value); }
        }
        public bool IsPOAccrualSelected
        {
            get { return _isPOAccrualSelected; }
            set { Set(() => IsPOAccrualSelected, ref _isPOAccrualSelected, value); }
        }
        public bool IsAutoScheduleNotificationSelected
        {
            get { return _isAutoScheduleNotificationSelected; }
            set { Set(() => IsAutoScheduleNotificationSelected, ref _isAutoScheduleNotificationSelected, value); }
        }
        public bool IsInterCompanySettlement
        {
            get => _isInterCompanySettlement;
            set { Set(() => IsInterCompanySettlement, ref _isInterCompanySettlement, value); }
        }
        public string AccrualDate
        {
            get => _accrualDate;
            set { Set(() => AccrualDate, ref _accrualDate, value); }
        }
        /// <summary>
        /// Each action-panel menu from here to InvoiceComparatorAction follows one pattern: the
        /// backing field stays null until the first read, the matching Get method then builds the
        /// MenuItem once, and later reads return that same instance. Cleanup cleans and nulls all
        /// seven of them, so a read after Cleanup builds them again.
        /// </summary>
        public MenuItem SearchActions
        {
            get { return _searchActions ?? (_searchActions = GetSearchActions()); }
        }
        public MenuItem AccountsPayableAction
        {
            get { return _accountsPayableAction ?? (_accountsPayableAction = GetAccountsPayableAction()); }
        }
        public MenuItem CostApprovalAction
        {
            get { return _costApprovalAction ?? (_costApprovalAction = GetVesselCostApprovalAction()); }
        }
        public MenuItem LedgerAction
        {
            get { return _ledgerAction ?? (_ledgerAction = GetLedgerAction()); }
        }
        public MenuItem Reports
        {
            get { return _reports ?? (_reports = GetReports()); }
        }

        public MenuItem OrderSearchAction
        {
            get { return _orderSeachAction ?? (_orderSeachAction = GetOrderSearchAction()); }
        }

        public MenuItem InvoiceComparatorAction
        {
            get { return _invoiceComparatorAction ?? (_invoiceComparatorAction = GetInvoiceComparatorAction()); }
        }

        public string PeriodEndProcessDate
        {
            get => _periodEndProcessDate;
            set { Set(() => PeriodEndProcessDate, ref _periodEndProcessDate, value); }
        }
        public bool IsInvoiceAccrualSelected
        {
            get { return _isInvoiceAccrualSelected; }
            set { Set(() => IsInvoiceAccrualSelected, ref _isInvoiceAccrualSelected, value); }
        }
        AvailableDashboardsMenuViewModel _dashboard;
        public AvailableDashboardsMenuViewModel Dashboard
        {
            get => _dashboard;
            set { Set(() => this.Dashboard, ref _dashboard, value); }
        }

        /// <summary>
        /// Count of ledger-closing issues for the current scope.
        /// GetLedgerClosingAutoScheduleNotificationCount replaces it on every LoadData, and a
        /// cancelled request keeps the previous value.
        /// </summary>
        private LedgerClosingAutoScheduleNotificationCountResponse _ledgerClosingAutoScheduleNotificationCount;

        public LedgerClosingAutoScheduleNotificationCountResponse LedgerClosingAutoScheduleNotificationCount
        {
            get { return _ledgerClosingAutoScheduleNotificationCount; }
            set { Set(() => LedgerClosingAutoScheduleNotificationCount, ref _ledgerClosingAutoScheduleNotificationCount, value); }
        }
        /// <summary>
        /// Detail rows for a selected ledger-closing flag. A new collection replaces it whenever a
        /// reply has rows.
        /// </summary>
        private SpecialisedObservableCollection<LedgerClosingAutoScheduleNotificationDetailResponseViewModel> _ledgerClosingAutoScheduleNotificationDetailList;

        public SpecialisedObservableCollection<LedgerClosingAutoScheduleNotificationDetailResponseViewModel> LedgerClosingAutoScheduleNotificationDetailList
        {
            get { return _ledgerClosingAutoScheduleNotificationDetailList; }
            set { Set(() => LedgerClosingAutoScheduleNotificationDetailList, ref _ledgerClosingAutoScheduleNotificationDetailList, value); }
        }

         private string _lceId;
        /// <summary>
        /// Key value of the ledger-closing flag requested last. A blank key stands for the total
        /// across all ledgers and selects the total header.
        /// </summary>
        public string LceId
        {
            get { return _lceId; }
            set { Set(() => LceId, ref _lceId, value); }
        }
        #endregion

        #region Command Properties
        private RelayCommand<object> _navigateFixedAssetInvoiceCommand;
        /// <summary>
        /// The three fixed-asset commands take a detail row as their parameter and open fixed-asset
        /// maintenance for that row's company. A parameter of any other type does nothing.
        /// </summary>
        public RelayCommand<object> NavigateFixedAssetInvoiceCommand
        {
            get
            {
                return _navigateFixedAssetInvoiceCommand ?? (_navigateFixedAssetInvoiceCommand = new RelayCommand<object>((obj) =>
                                                          NavigateFixedAssetInvoice(obj)
                                                         ));
            }
        }

        private RelayCommand<object> _navigateFixedAssetLedgerCommand;
        public RelayCommand<object> NavigateFixedAssetLedgerCommand
        {
            get
            {
                return _navigateFixedAssetLedgerCommand ?? (_navigateFixedAssetLedgerCommand = new RelayCommand<object>((obj) =>
                                                          NavigateFixedAssetLedger(obj)
                                                         ));
            }
        }

        private RelayCommand<object> _navigateFixedAssetPurchaseOrderCommand;
        public RelayCommand<object> NavigateFixedAssetPurchaseOrderCommand
        {
            get
            {
                return _navigateFixedAssetPurchaseOrderCommand ?? (_navigateFixedAssetPurchaseOrderCommand = new RelayCommand<object>((obj) =>
                                                          NavigateFixedAssetPurchaseOrder(obj)
                                                         ));
            }
        }
        private RelayCommand<object> _getInvoiceDetailsCommand;
        public RelayCommand<object> GetInvoiceDetailsCommand
        {
            // The parameter is the two-element list that GetInvoiceDetails unpacks. The handler is
            // async void, so any exception it does not catch is raised on the synchronization
            // context rather than returned to the command.
            get { return _getInvoiceDetailsCommand ?? (_getInvoiceDetailsCommand = new RelayCommand<object>(GetInvoiceDetails)); }
        }
        private RelayCommand<InvoiceCountResponseOverview> _navigateToCostApprovalModuleCommand;
        public RelayCommand<InvoiceCountResponseOverview> NavigateToCostApprovalModuleCommand
        {
            // Receives the invoice row directly and opens cost-approval invoice management for its
            // company, subject to the permission flag.
            get { return _navigateToCostApprovalModuleCommand ?? (_navigateToCostApprovalModuleCommand = new RelayCommand<InvoiceCountResponseOverview>(ExecuteNavigateToCostApprovalModule)); }
        }
        private RelayCommand<object> _getAwaitingJournalVoucherDetailsCommand;
        public RelayCommand<object> GetAwaitingJournalVoucherDetailsCommand
        {
            // Takes the same list-shaped parameter as GetInvoiceDetailsCommand, with a voucher
            // status at index 0.
            get { return _getAwaitingJournalVoucherDetailsCommand ?? (_getAwaitingJournalVoucherDetailsCommand = new RelayCommand<object>(GetAwaitingApprovalVoucherDetails)); }
        }
        private RelayCommand<object> _pendingActiviesCountClickCommand;
        public RelayCommand<object> PendingActiviesCountClickCommand
        {
            // The parameter is a PeriodEndProcessOverviewEnum value. Any other non-null value
            // clears the pending-activity details.
            get { return _pendingActiviesCountClickCommand ?? (_pendingActiviesCountClickCommand = new RelayCommand<object>(GetPendingActivitiesDetails)); }
        }
        private RelayCommand<PeriodEndOverviewAccrualDetailViewModel> _getAccrualOtherDetailsCommand;
        public RelayCommand<PeriodEndOverviewAccrualDetailViewModel> GetAccrualOtherDetailsCommand
        {
            // Receives the clicked accrual row and shows the list entry for the same accounting
            // company.
            get { return _getAccrualOtherDetailsCommand ?? (_getAccrualOtherDetailsCommand = new RelayCommand<PeriodEndOverviewAccrualDetailViewModel>(ExecuteAccrualOtherDetailsCommand)); }
        }

        /// <summary>
        /// The controller, roll-and-clear, exchange revaluation, fixed-asset depreciation and
        /// inter-company settlement commands each open their screen with a null argument, so the
        /// dashboard's company scope is not passed on.
        /// </summary>
        private RelayCommand _navigateToControllerCommand;
        public RelayCommand NavigateToControllerCommand
        {
            get { return _navigateToControllerCommand ?? (_navigateToControllerCommand = new RelayCommand(ExecuteNavigateToController)); }
        }
        private RelayCommand _navigateToRollAndClearCommand;
        public RelayCommand NavigateToRollAndClearCommand
        {
            get { return _navigateToRollAndClearCommand ?? (_navigateToRollAndClearCommand = new RelayCommand(ExecuteNavigateToRollAndClear)); }
        }
        private RelayCommand _navigateToExchangeRevaluationCommand;
        public RelayCommand NavigateToExchangeRevaluationCommand
        {
            get { return _navigateToExchangeRevaluationCommand ?? (_navigateToExchangeRevaluationCommand = new RelayCommand(ExecuteNavigateToExchangeRevaluation)); }
        }
        private RelayCommand _navigateToFixedAssetDepreciationCommand;
        public RelayCommand NavigateToFixedAssetDepreciationCommand
        {
            get { return _navigateToFixedAssetDepreciationCommand ?? (_navigateToFixedAssetDepreciationCommand = new RelayCommand(ExecuteNavigateToFixedAssetDepreciation)); }
        }
        private RelayCommand _navigateToInterCompanySettlementCommand;
        public RelayCommand NavigateToInterCompanySettlementCommand
        {
            get { return _navigateToInterCompanySettlementCommand ?? (_navigateToInterCompanySettlementCommand = new RelayCommand(ExecuteNavigateToInterCompanySettlement)); }
        }
        private RelayCommand _navigateToAccrucalsCommand;
        public RelayCommand NavigateToAccrucalsCommand
        {
            get { return _navigateToAccrucalsCommand ?? (_navigateToAccrucalsCommand = new RelayCommand(ExecuteNavigateToAccrucals)); }
        }
        #endregion
        #region constructor
        /// <summary>
        /// The dashboard menu is created here because Refresh and Initialise do not set it.
        /// </summary>
        public StartViewModel()
            : base("Entity Finance Dashboard", "Entity Finance Dashboard", new ResourceIcon("FinanceGeometry"))
        {
            Dashboard = new AvailableDashboardsMenuViewModel();
        }
        #endregion

        #region Overrides

        /// <summary>
        /// An async void override, so the steps before the first await run synchronously.
        /// base.Refresh runs only after the user id and all dashboard counts have loaded.
        /// </summary>
        protected async override void Refresh(object parameter)
        {

            this.SideListFilter = new EntitySideNavigationTreeViewModel(this.NavigationContext);
            // The lookup gets EntityCoyChanged as its selection callback, so choosing a company in
            // the lookup rescopes and reloads through that method.
            SideListFilter.AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(this.NavigationContext, EntityCoyChanged);
            // The company tree is refreshed first, then kept collapsed.
            SideListFilter.Refresh(null); SideListFilter.IsEntityCompanyOpen = false;

            SideListFilter.EntityCompany.ValueChanged += EntityCompanys_ValueChanged;


            // The Entity item is selected without raising ValueChanged, so
            // EntityCompanys_ValueChanged does not trigger a second load before the one below.
            SideListFilter.EntityCompany.SetSelectedWithoutRaise(new FilterItemTree<UserMenuItem>(this.NavigationContext, null, null, null, null,
                new UserMenuItem
                {
                    UserMenuItemType = UserMenuItemType.Entity
                }));

            // The display text is the enum name whose key matches UserMenuItemType.Fleet's key
            // value. EntityCoyChanged and the tree handler replace it later.
            SelectedItemDisplayText = EnumsHelper.GetEnumNameFromKeyValue(typeof(UserMenuItemType),
                EnumsHelper.GetKeyValue(UserMenuItemType.Fleet));
            // The initial scope is an Entity item with no Identifier. The first load therefore
            // sends a null Identifier and CoyId, and it requests the ledger-closing count with a
            // null company.
            this._menuItem = new UserMenuItem
            {
                UserMenuItemType = UserMenuItemType.Entity
            };

            // Looked up again on every Refresh, unlike the menu keys, which are read once when
            // their menus are first built.
            var securityKey = VMService.ModuleService.GetSecurityKey("EntityFinanceDashboard", "20A9E7CC-D278-42C3-AA0A-E3058A1874D8");
            // The cost-approval navigation is allowed only when the security key exists and grants
            // permission. ExecuteNavigateToCostApprovalModule checks this flag again.
            IsNavigateVesselCostApprovalVisible = securityKey != null && securityKey.Permission;

            // This is a display string with a three-letter month name and a four-digit year for
            // the current date.
            PeriodEndProcessDate = DateTime.Today.ToString("MMM yyyy");
           

           // The user id must be known before LoadData, because SetInputParameter copies it into
           // both requests.
           await GetUserData();
           // Awaited before base.Refresh, so the base refresh follows the completed counts.
           await LoadData();      


            base.Refresh(parameter);
        }

       

        /// <summary>
        /// This is called by the accounting company lookup. A valid company scopes the dashboard to
        /// that company (EntityFleet) and deselects the tree entry, so only one filter is active.
        /// </summary>
        private void EntityCoyChanged(AccountingCompanyPreviewViewModel obj)
        {
            if (obj != null && !string.IsNullOrWhiteSpace(obj.AccountingCompanyId))
            {
                // For example, the name "Alpha" and the id "A1" are shown as "Alpha - A1".
                SelectedItemDisplayText = obj.AccountingCompanyName + " - " + obj.AccountingCompanyId;
                _menuItem = new UserMenuItem
                {
                    UserMenuItemType = UserMenuItemType.EntityFleet,
                    Identifier = obj.AccountingCompanyId
                };
                if (SideListFilter != null && SideListFilter.EntityCompany != null && SideListFilter.EntityCompany.SelectedItem != null)
                {
                    SideListFilter.EntityCompany.SelectedItem.IsSelected = false;
                }
                // Fire-and-forget: ExecuteRefresh is async void, so this callback returns before
                // LoadData finishes.
                ExecuteRefresh();
            }
            else
            {
                // A null or blank company id clears the lookup selection and leaves the current
                // data as it is.
                if (SideListFilter != null && SideListFilter.AccountingCompanyLookup != null)
                    SideListFilter.AccountingCompanyLookup.SelectedItem = null;
            }

        }

        /// <summary>
        /// This handles a selection in the entity tree. An item without a name is ignored, and the
        /// menu item becomes the tree's selected value, or null.
        /// </summary>
        private void EntityCompanys_ValueChanged(object sender, EventArgs<IFilterItem> selectedEntity)
        {
            if (selectedEntity != null && selectedEntity.Data != null && selectedEntity.Data.Name != null)
            {
                SelectedItemDisplayText = selectedEntity.Data.Name;
                this._menuItem = this.SideListFilter != null && this.SideListFilter.EntityCompany != null ? this.SideListFilter.EntityCompany.SelectedValue : null;
                // Also fire-and-forget. The display text and the scope are updated before the
                // reload starts, so the reload reads the new _menuItem.
                ExecuteRefresh();
            }
        }

        /// <summary>
        /// Builds the company-type choices and preselects EntityAllAssignedCompanies. The two enum
        /// entries use their enum key values and descriptions, while the third uses a literal
        /// identifier and description.
        /// </summary>
        protected override void Initialise()
        {
            var tempCoyList = new List<Lookup>();
            tempCoyList.Add(new Lookup()
            {
                Identifier = EnumsHelper.GetKeyValue(CompanyTypePriorityEnum.EntityAllAssignedCompanies),
                Description = EnumsHelper.GetDescription<CompanyTypePriorityEnum>(CompanyTypePriorityEnum.EntityAllAssignedCompanies)
            });
            tempCoyList.Add(new Lookup()
            {
                Identifier = EnumsHelper.GetKeyValue(CompanyTypePriorityEnum.AssignedGroupCompanies),
                Description = EnumsHelper.GetDescription<CompanyTypePriorityEnum>(CompanyTypePriorityEnum.AssignedGroupCompanies)
            });
            // SetInputParameter compares this literal identifier as a string, so changing it here
            // means changing it there too.
            tempCoyList.Add(new Lookup()
            {
                Identifier = "7",
                Description = "All"
            });
            // The list is ordered by description, so the "All" entry's position depends on the
            // text, not on insertion order.
            CompanyTypes = tempCoyList.OrderBy(x => x.Description).ToList();
            // The backing field is set directly so the setter's reload does not fire during
            // Initialise. The raise below still updates the binding.
            _selectedCompanyType = CompanyTypes
                                .Where(x => x.Identifier == EnumsHelper.GetKeyValue(CompanyTypePriorityEnum.EntityAllAssignedCompanies))
                                .FirstOrDefault();
            // Notifies bindings of the preselected value without going through the setter, which
            // would start a load.
            RaisePropertyChanged(() => SelectedCompanyType);
            // base.Initialise runs after CompanyTypes and the selection are in place.
            base.Initialise();
        }

       #endregion

        #region Methods
        /// <summary>
        /// Only the company id is carried over from the clicked row into a new details object, with
        /// only the unrecorded-invoice flag set. The maintenance view receives that new object, not
        /// the row.
        /// </summary>
        private void NavigateFixedAssetInvoice(object obj)
        {
            if(obj is PendingActivitiesOverviewDetails)
            {
                PendingActivitiesOverviewDetails details = (PendingActivitiesOverviewDetails)obj;
                var fixedAssetInvoice = new PendingActivitiesOverviewDetails() { CoyId = details.CoyId };
                fixedAssetInvoice.UnrecordedAssetsInvoiceSelected = true;
                fixedAssetInvoice.UnrecordedAssetsLedgerSelected = false;
                fixedAssetInvoice.PurchaseOrderSelected = false;
                VMService.ModuleNavigationService.AccountMaintenance.NavigateFixedAssetMaintenanceStartView(fixedAssetInvoice);
            }
        }
        /// <summary>
        /// The same pattern as NavigateFixedAssetInvoice, but only the unrecorded-ledger flag is
        /// set.
        /// </summary>
        private void NavigateFixedAssetLedger(object obj)
        {
            if (obj is PendingActivitiesOverviewDetails)
            {
                PendingActivitiesOverviewDetails details = (PendingActivitiesOverviewDetails)obj;
                var fixedAssetInvoice = new PendingActivitiesOverviewDetails() { CoyId = details.CoyId };
                fixedAssetInvoice.UnrecordedAssetsInvoiceSelected = false;
                fixedAssetInvoice.UnrecordedAssetsLedgerSelected = true;
                fixedAssetInvoice.PurchaseOrderSelected = false;
                VMService.ModuleNavigationService.AccountMaintenance.NavigateFixedAssetMaintenanceStartView(fixedAssetInvoice);
            }
        }
        /// <summary>
        /// The same pattern again, with only the purchase-order flag set.
        /// </summary>
        private void NavigateFixedAssetPurchaseOrder(object obj)
        {
            if (obj is PendingActivitiesOverviewDetails)
            {
                PendingActivitiesOverviewDetails details = (PendingActivitiesOverviewDetails)obj;
                var fixedAssetInvoice = new PendingActivitiesOverviewDetails() { CoyId = details.CoyId };
                fixedAssetInvoice.UnrecordedAssetsInvoiceSelected = false;
                fixedAssetInvoice.UnrecordedAssetsLedgerSelected = false;
                fixedAssetInvoice.PurchaseOrderSelected = true;
                VMService.ModuleNavigationService.AccountMaintenance.NavigateFixedAssetMaintenanceStartView(fixedAssetInvoice);
            }
        }
        /// <summary>
        /// Opens the BI navigation with the current navigation context. It is reached only through
        /// the menu that GetShipsureBI builds.
        /// </summary>
        private void ShipsureBINavigation()
        {
            VMService.ModuleNavigationService.DundasBINavigation.NavigateDundasBI(NavigationContext);
        }
        private void ExecuteNavigateToCostApprovalModule(InvoiceCountResponseOverview invoiceCountResponseOverview)
        {
            // Navigation requires a company id and the cost-approval permission read in Refresh.
            if(invoiceCountResponseOverview != null && !string.IsNullOrWhiteSpace(invoiceCountResponseOverview.CoyID) && this.IsNavigateVesselCostApprovalVisible)
            {
                // The preview asks for all departments and non-draft invoices of the row's
                // company, and carries the row's company name.
                EntityAccountingCompanyPreviewViewModel entityAccountingCompanyPreview = new EntityAccountingCompanyPreviewViewModel
                {
                    IsShowAllDepartment = true,
                    Status = EntityInvoiceApprovalStatus.NonDraftInvoices,
                    AccountingCompanyId = invoiceCountResponseOverview.CoyID,
                    EntityCompanyName = invoiceCountResponseOverview.CoyName,
                };
                // The target screen receives its options in a string-keyed dictionary: the preview
                // under "EntityAccountingCompanyPreview" and the invoice type under
                // "AwaitingApprovalInvoiceType".
                Dictionary<string, object> parameters = new Dictionary<string, object>();
                parameters.Add("EntityAccountingCompanyPreview", entityAccountingCompanyPreview);
                parameters.Add("AwaitingApprovalInvoiceType", AwaitingApprovalInvoiceTypeEnum.CostApprovalInvoices);
                VMService.ModuleNavigationService.Invoicing.InvoicingNavigateEntityInvoiceManagement(parameters);
            }
        }

       
        /// <summary>
        /// Builds two desktop-only entries, Invoice Search and PO Search. Both are added
        /// unconditionally, with no security check.
        /// </summary>
        private MenuItem GetSearchActions()
        {
            var menuItem = new MenuItem();

            var items = new List<MenuItem>();
            items.Add(new MenuItem("Invoice Search", "Invoice Search", "SearchGeometry", new RelayCommand(SearchInvoice)) { DisplaySize = DisplaySize.Desktop });
            items.Add(new MenuItem("PO Search", "PO Search", "SearchGeometry", new RelayCommand(OrderSearch)) { DisplaySize = DisplaySize.Desktop });
            //Add the child menuItem to the Action Panel Menu
            if (items.Any())
            {
                menuItem.Items.AddRange(items);
            }
            return menuItem;
        }
        private void OrderSearch()
        {
            // PO Search opens the entity order search dialog with the navigation context. The
            // Order Search entry in GetOrderSearchAction uses a different navigation call.
            VMService.ModuleNavigationService.Common.NavigateToEntityOrderSearchDialogView(this.NavigationContext);
        }
        private void SearchInvoice()
        {
            VMService.ModuleNavigationService.Invoicing.NavigateEntityInvoiceSearchView();
        }
        /// <summary>
        /// A single Accounts Payable entry, added with no security check.
        /// </summary>
        private MenuItem GetAccountsPayableAction()
        {
            var menuItem = new MenuItem();

            var items = new List<MenuItem>();
            items.Add(new MenuItem("Accounts Payable", "Accounts Payable", "AccountsPayableGeometry", new RelayCommand(NavigateToAccountsPayable)) { DisplaySize = DisplaySize.Desktop });
            //Add the child menuItem to the Action Panel Menu
            if (items.Any())
            {
                menuItem.Items.AddRange(items);
            }
            return menuItem;
        }
        private void NavigateToAccountsPayable()
        {
            // An empty string is passed rather than a company from the dashboard scope.
            VMService.ModuleNavigationService.AccountsPayable.CreateEntityPayableAccounts(string.Empty);
        }
        /// <summary>
        /// A single entry that opens invoice management. Unlike the row-level cost-approval
        /// command, it is not gated by IsNavigateVesselCostApprovalVisible.
        /// </summary>
        private MenuItem GetVesselCostApprovalAction()
        {
            var menuItem = new MenuItem();

            var items = new List<MenuItem>();
            items.Add(new MenuItem("Entity Cost Approval", "Entity Cost Approval", "InvoiceManagementGeometry", new RelayCommand(NavigateToCostApproval)) { DisplaySize = DisplaySize.Desktop });
            //Add the child menuItem to the Action Panel Menu
            if (items.Any())
            {
                menuItem.Items.AddRange(items);
            }
            return menuItem;
        }
        private void NavigateToCostApproval()
        {
            // A null parameter dictionary, so no company or invoice type is preset, unlike in
            // ExecuteNavigateToCostApprovalModule.
            VMService.ModuleNavigationService.Invoicing.InvoicingNavigateEntityInvoiceManagement(null);
        }
        /// <summary>
        /// A single General Ledger entry, with no security check.
        /// </summary>
        private MenuItem GetLedgerAction()
        {
            var menuItem = new MenuItem();

            var items = new List<MenuItem>();
            items.Add(new MenuItem("Entity General Ledger", "Entity General Ledger", "LedgerGeometry", new RelayCommand(NavigateToVesselLedger)) { DisplaySize = DisplaySize.Desktop });
            //Add the child menuItem to the Action Panel Menu
            if (items.Any())
            {
                menuItem.Items.AddRange(items);
            }
             return menuItem;
        }
        private void NavigateToVesselLedger()
        {
            // A null argument is passed, so no dashboard scope reaches the ledger screen.
            VMService.ModuleNavigationService.Ledger.TransactionEntityAccountLedgerNavigation(null);
        }
        /// <summary>
        /// The reports sit under one drop-down button, which is added only if it holds items.
        /// </summary>
        private MenuItem GetReports()
        {
            var menuItem = new MenuItem();

            //Items with the sub groups under Reports menu
            var items = new MenuItemDropDownButton("Reports", "ManifestGeometry") { DisplaySize = DisplaySize.Desktop };
            // The four report entries sit inside the drop-down, and only the drop-down sets
            // DisplaySize.
            items.Items.Add(new MenuItem("Trial balance", "Trial balance", "ReportGeometry", new RelayCommand(NavigateTrialBalance)));
            items.Items.Add(new MenuItem("General Ledger", "General Ledger", "ReportGeometry", new RelayCommand(NavigateGeneralLedgerBC1)));
            items.Items.Add(new MenuItem("Balance Sheet", "Balance Sheet", "ReportGeometry", new RelayCommand(NavigateBalanceSheet)));
            items.Items.Add(new MenuItem("Running Cost Report", "Running Cost Report", "ReportGeometry", new RelayCommand(NavigateRunningCost)));

            //Add the child menuItem to the Action Panel Menu
            if (items.Items != null && items.Items.Any())
            {
                menuItem.Items.Add(items);
            }
            return menuItem;
        }
        /// <summary>
        /// Each report navigation passes the navigation context. The general ledger report also
        /// takes a second argument, which is passed as null.
        /// </summary>
        private void NavigateTrialBalance()
        {
            VMService.ModuleNavigationService.AccountMaintenance.NavigateTrialBalanceDialogView(NavigationContext);
        }
        private void NavigateGeneralLedgerBC1()
        {
            VMService.ModuleNavigationService.AccountMaintenance.VesselGeneralLedgerReportNavigationView(NavigationContext, null);
        }
        private void NavigateBalanceSheet()
        {
            VMService.ModuleNavigationService.AccountMaintenance.NavigateBalanceSheetReportView(NavigationContext);
        }
        private void NavigateRunningCost()
        {
            VMService.ModuleNavigationService.AccountMaintenance.NavigateRunningCostReportNavigationView(NavigationContext);
        }
        private void ExecuteNavigateToAccrucals()
        {
          
        }
        private void ExecuteNavigateToExchangeRevaluation()
        {
            VMService.ModuleNavigationService.AccountMaintenance.NavigateEntityExchangeRevaluation(null);
        }
        private void ExecuteNavigateToFixedAssetDepreciation()
        {
            VMService.ModuleNavigationService.AccountMaintenance.NavigateFixedAssetDepreciationStartView(null);
        }
        private void ExecuteNavigateToInterCompanySettlement()
        {
            VMService.ModuleNavigationService.AccountMaintenance.NavigateInterCompanySettlementStartView(null);
        }
        private void ExecuteNavigateToRollAndClear()
        {
            VMService.ModuleNavigationService.AccountMaintenance.NavigateEntityRollNClear(null);
        }
        private void ExecuteNavigateToController()
        {
            VMService.ModuleNavigationService.AccountMaintenance.NavigateEntityAccountController(null);
        }

        /// <summary>
        /// The Invoice Comparator item is added only with the security permission. Without it the
        /// menu item has no children.
        /// </summary>
        private MenuItem GetInvoiceComparatorAction()
        {
            var menuItem = new MenuItem();
            var items = new List<MenuItem>();
            // Looked up under the module name "FinanceDashboard", whereas the BI and cost-approval
            // keys use "EntityFinanceDashboard".
            var securityKey = VMService.ModuleService.GetSecurityKey("FinanceDashboard", "0FD9392D-5D13-4CF4-9C8F-D14A61B9044C");
            if (securityKey != null && securityKey.Permission)
            {
                // This entry is built with a ResourceIcon object, while the search and ledger
                // entries pass the icon name as a string.
                items.Add(new MenuItem("Invoice Comparator", "Invoice Comparator", new ResourceIcon("InvoiceComparatorGeometry"), new RelayCommand(NavigateToInvoiceComparator)) { DisplaySize = DisplaySize.Desktop });
            }
            if (items.Any())
            {
                menuItem.Items.AddRange(items);
            }
            return menuItem;
        }

        private void NavigateToInvoiceComparator()
        {
            VMService.ModuleNavigationService.Invoicing.NavigateInvoiceComparator(null);
        }

        /// <summary>
        /// The same permission pattern as GetInvoiceComparatorAction, with its own key. Without
        /// permission the returned menu has no children.
        /// </summary>
        private MenuItem GetOrderSearchAction()
        {
            var menuItem = new MenuItem();
            var items = new List<MenuItem>();
            var securityKey = VMService.ModuleService.GetSecurityKey("FinanceDashboard", "DFC202BA-17C8-43BB-B3C9-062EE20E79B5");
            if (securityKey != null && securityKey.Permission)
            {
                items.Add(new MenuItem("Order Search", "Order Search", new ResourceIcon("SearchGeometry"), new RelayCommand(NavigateToOrderSearch)) { DisplaySize = DisplaySize.Desktop });
            }
            if (items.Any())
            {
                menuItem.Items.AddRange(items);
            }
            return menuItem;
        }

        private void NavigateToOrderSearch()
        {
            // Opens order search through the common navigation service with the navigation
            // context.
            VMService.ModuleNavigationService.Common.NavigateOrderSearch(this.NavigationContext);
        }
        /// <summary>
        /// The BI entry is shown only when the security key grants permission.
        /// </summary>
        private MenuItem GetShipsureBI()
        {
            // The container itself carries the desktop size and is returned even when it holds no
            // child.
            var menuItem = new MenuItem { DisplaySize = DisplaySize.Desktop };
            var securityKey = VMService.ModuleService.GetSecurityKey("EntityFinanceDashboard", "BA9189FC-844F-4A14-AF26-00D2EF441791");
            if (securityKey != null && securityKey.Permission)
            {
                // The single child opens the BI reports through ShipsureBINavigation.
                var warehouseProducts = new MenuItem("ShipSure BI", "Navigate to ShipSure Business Intelligence reports",
                   new ResourceIcon("ArrowRightGeometry"), new RelayCommand(ShipsureBINavigation))
                { DisplaySize = DisplaySize.Desktop };

                menuItem.Items.Add(warehouseProducts);
            }

            return menuItem;
        }
        #endregion

        #region
        /// <summary>
        /// The Refresh entry calls ExecuteRefresh. That reloads counts for the current scope
        /// without rebuilding the side filter or rereading the user id, unlike the Refresh
        /// override.
        /// </summary>
        private MenuItem GetAction()
        {
            var menuItem = new MenuItem();

            //Items with the sub groups under Actions
            var refresh = new MenuItem("Refresh", "Refresh", "RefreshGeometry", new RelayCommand(ExecuteRefresh))
            { DisplaySize = DisplaySize.Desktop };
            menuItem.Items.Add(refresh);

            return menuItem;
        }

        /// <summary>
        /// This is async void because it is bound to a RelayCommand and the company selection
        /// callbacks. Exceptions other than cancellation are not caught here.
        /// </summary>
        private async void ExecuteRefresh()
        {
          await LoadData();
        }
        /// <summary>
        /// The current token is released but no new one is made, and the user lookup takes no
        /// token. The busy count is raised and then lowered in finally, and _userId changes only
        /// when a user is returned.
        /// </summary>
        private async Task GetUserData()
        {
            this.ReleaseCurrentCancelationToken();
            AddIsBusy();
            try
            {
                var user = await VMService.UserSessionData.GetCurrentUser();
                if (user != null)
                {
                    _userId = user.UserId;
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// A null selection does not reload.
        /// </summary>
        private async void OnCompanyPriorityTypeSelectionChanged(Lookup value)
        {
            if(value != null)
            {
                await LoadData();
            }
        }
        private void SetInputParameter()
        {
            // A new object on each call, so no value from the previous load carries over.
            _invoiceRequestParameters = new InvoiceRequestParameters();
            _invoiceRequestParameters.UserIdentifier = _userId;
            if (_menuItem != null)
            {
                // Both request objects take the identifier from the current menu item. When
                // _menuItem is null, only the user id and priority type are sent.
                _invoiceRequestParameters.MenuItemType = EnumsHelper.GetDescription(_menuItem.UserMenuItemType);
                _invoiceRequestParameters.Identifier = _menuItem.Identifier;
                // Identifier and CoyId get the same value from the scope.
                _invoiceRequestParameters.CoyId = _menuItem.Identifier;
            }
            // Identifier "7" is the "All" entry added in Initialise and maps to no priority filter
            // (null). Every other identifier must parse as an int or Convert.ToInt32 throws.
            // SelectedCompanyType must be non-null here; Initialise ensures that.
            _invoiceRequestParameters.CompanyPriorityType = SelectedCompanyType.Identifier != "7" ? Convert.ToInt32(SelectedCompanyType.Identifier) : null;

            // Also recreated, which drops the PendingActivityType, PendingActivitySubType and
            // TypeId that GetPendingActivitiesDetails wrote on the previous object.
            _pendingActivitiesRequestParameter = new PendingActivitiesRequestParameter();
            _pendingActivitiesRequestParameter.UserIdentifier = _userId;
            if (_menuItem != null)
            {
                _pendingActivitiesRequestParameter.MenuItemType = EnumsHelper.GetDescription(_menuItem.UserMenuItemType);
                // For an EntityFleet scope this is the accounting company id.
                // GetDepreciationSection and GetInterCompanySettlementCount filter their rows on
                // it.
                _pendingActivitiesRequestParameter.Identifier = _menuItem.Identifier;
                // A company id is sent only for a Vessel menu item whose OtherIdentifiers is
                // non-empty. In that case the dictionary must contain "CoyId", or the indexer
                // throws.
                _pendingActivitiesRequestParameter.CoyId = _menuItem.UserMenuItemType == UserMenuItemType.Vessel && _menuItem.OtherIdentifiers != null && _menuItem.OtherIdentifiers.Any() ? Convert.ToString(_menuItem.OtherIdentifiers["CoyId"]).ToString() : null;
            }
        }
        /// <summary>
        /// Called from Refresh, from the company-type setter and from the selection handlers. Those
        /// callers do not await each other, so loads can overlap, and the newest call creates the
        /// current token.
        /// </summary>
        private async Task LoadData()
        {
            // The current token is released before a new one is created, so every call started by
            // this load shares one token.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            // All selection state is cleared on each load so that no stale detail panel stays
            // highlighted against new counts.
            SelectedPendingActitvityDetailFlag = null;
            SelectedGLVoucherFlag = null;
            IsControllerSelected = IsRollAndClearSelected = IsExchangeRevalSelected = IsAccrualSelected = IsFixedAssetDepreciationSelected = IsInterCompanySettlement = IsAutoScheduleNotificationSelected = false;
            // The request parameters must be built before the three loads start, because they read
            // the shared fields concurrently.
            SetInputParameter();
            // Task.WhenAll waits for all three tasks. If any of them throws something other than a
            // cancellation, the await rethrows and GetInterCompanySettlementCount does not run.
            await Task.WhenAll(
                   GetAllInvoicesSummaryCount(token),
                   GetPendingActivitiesCount(token),
                   GetLedgerClosingAutoScheduleNotificationCount(token)
           );
            // The inter-company totals are written into PendingActivitiesCount, so they follow
            // the counts.
            await GetInterCompanySettlementCount();
        }
        /// <summary>
        /// A cancelled request leaves the result null, so the counts are cleared.
        /// </summary>
        private async Task GetPendingActivitiesCount(CancellationToken token)
        {
            PendingActivitiesOverviewCount result = null;
            AddIsBusy();
            try
            {
                // Sends the pending-activities parameters that SetInputParameter built for this
                // load.
                result = await VMService.DataService.FinanceDashboardService.GetEntityPendingActivitiesOverviewCount(_pendingActivitiesRequestParameter, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // A non-null result replaces the whole object, so GetInterCompanySettlementCount later
            // writes its totals onto the new instance.
            if (result != null)
            {
                this.PendingActivitiesCount = new PendingActivitiesOverviewCount();
                this.PendingActivitiesCount = result;
            }
            else
                this.PendingActivitiesCount = null;
        }
        /// <summary>
        /// Fetches invoice and voucher counts in parallel, merges them per company into
        /// VesselInvoiceSummaryCount, and sums them into AllInvoicesSummaryCount.
        /// </summary>
        private async Task GetAllInvoicesSummaryCount(CancellationToken token)
        {
            // These placeholders exist only until the merge below replaces them.
            if (AllInvoicesSummaryCount == null)
            {
                AllInvoicesSummaryCount = new InvoiceCountResponseOverview();
            }
            if (VesselInvoiceSummaryCount == null)
            {
                VesselInvoiceSummaryCount = new SpecialisedObservableCollection<InvoiceCountResponseOverview>();
            }
            // The continuation runs after both count requests finish. It joins voucher counts to
            // invoice rows on CoyId and takes the first match; a company with no voucher row gets
            // JournalAwaitingApproval 0. Voucher rows for companies with no invoice row are
            // dropped.
            VesselInvoiceSummaryCount = await Task.WhenAll(GetInvoiceCount(token), GetVoucherCount(token)).ContinueWith((response) =>
            {
                // The continuation ignores its response argument and reads the two list fields.
                // Both are non-null once GetInvoiceCount and GetVoucherCount have completed
                // normally, so an empty invoice list gives an empty collection here.
                if (_invoiceCountList != null && _glVoucherCountList != null)
                {
                    SpecialisedObservableCollection<InvoiceCountResponseOverview> tempList = new SpecialisedObservableCollection<InvoiceCountResponseOverview>();
                    // Each invoice row is copied field by field into a new object. Its pie list is
                    // null when the six counts other than discount are all zero; otherwise it has
                    // seven slices in a fixed order, discount included. JournalAwaitingApproval
                    // comes from the nullable VoucherCount, with null giving 0. For example, rows
                    // A and B with one voucher row for A of count 3 give A 3 and B 0, and a row
                    // with only DiscountInvoiceCount 2 gets no pie.
                    tempList.AddRange(_invoiceCountList.Select(details => new { details, glVoucherCount = _glVoucherCountList.Where(x => x.CoyId == details.CoyID).FirstOrDefault() }).Select(x => new InvoiceCountResponseOverview
                    {
                        CoyID = x.details.CoyID,
                        CoyName = x.details.CoyName,
                        VesId = x.details.VesId,
                        VesselName = x.details.VesselName,
                        PendingInvoiceCount = x.details.PendingInvoiceCount,
                        DisputeInvoiceCount = x.details.DisputeInvoiceCount,
                        AvailableForPostInvoiceCount = x.details.AvailableForPostInvoiceCount,
                        PostedInvoiceCount = x.details.PostedInvoiceCount,
                        ConfirmInvoiceCount = x.details.ConfirmInvoiceCount,
                        FinalizeInvoiceCount = x.details.FinalizeInvoiceCount,
                        DiscountInvoiceCount = x.details.DiscountInvoiceCount,
                        PendingInvoiceAmountUSDTotal = x.details.PendingInvoiceAmountUSDTotal,
                        DisputedInvoiceAmountUSDTotal = x.details.DisputedInvoiceAmountUSDTotal,
                        AvailableForPostingInvoiceAmountUSDTotal = x.details.AvailableForPostingInvoiceAmountUSDTotal,
                        PostedInvoiceAmountUSDTotal = x.details.PostedInvoiceAmountUSDTotal,
                        ConfirmInvoiceAmountUSDTotal = x.details.ConfirmInvoiceAmountUSDTotal,
                        FinalizeInvoiceAmountUSDTotal = x.details.FinalizeInvoiceAmountUSDTotal,
                        DiscountInvoiceAmountUSDTotal = x.details.DiscountInvoiceAmountUSDTotal,
                        VesselInvoicePieChartCountSummary = x.details.DisputeInvoiceCount == 0 && x.details.PendingInvoiceCount == 0 && x.details.AvailableForPostInvoiceCount == 0 && x.details.PostedInvoiceCount == 0 && x.details.ConfirmInvoiceCount == 0 && x.details.FinalizeInvoiceCount == 0 ? null :
                        new List<DashboardPiechartDetailsViewModel> {
                         new DashboardPiechartDetailsViewModel { ValueData = x.details.DisputeInvoiceCount, Description = "Disputed" },
                         new DashboardPiechartDetailsViewModel { ValueData = x.details.PendingInvoiceCount, Description = "Pending" },
                        new DashboardPiechartDetailsViewModel {ValueData = x.details.AvailableForPostInvoiceCount, Description = "Available For Posting" },
                        new DashboardPiechartDetailsViewModel { ValueData = x.details.PostedInvoiceCount, Description = "Available For Payment" },
                        new DashboardPiechartDetailsViewModel { ValueData = x.details.DiscountInvoiceCount, Description = "Discounted Invoices" },
                        new DashboardPiechartDetailsViewModel { ValueData = x.details.ConfirmInvoiceCount, Description = "Confirm Payment" },
                        new DashboardPiechartDetailsViewModel { ValueData = x.details.FinalizeInvoiceCount, Description = "Finalise Payment" }
                        },
                        JournalAwaitingApproval = x.glVoucherCount != null ? x.glVoucherCount.VoucherCount.GetValueOrDefault() : 0
                    }));
                    return tempList;
                }
                else
                    return new SpecialisedObservableCollection<InvoiceCountResponseOverview>();
            });
            // A non-empty merge replaces AllInvoicesSummaryCount with a fresh object that holds
            // the sums of the seven counts and the seven USD totals. CoyID, the names and
            // JournalAwaitingApproval are not set on this summary.
            if (VesselInvoiceSummaryCount != null && VesselInvoiceSummaryCount.Any())
            {
                if (VesselInvoiceSummaryCount != null && VesselInvoiceSummaryCount.Any())
                {
                    // The totals across all rows, e.g. two rows with 4 and 6 pending give
                    // PendingInvoiceCount 10.
                    AllInvoicesSummaryCount = new InvoiceCountResponseOverview
                    {
                        DisputeInvoiceCount = VesselInvoiceSummaryCount.Sum(x => x.DisputeInvoiceCount),
                        PendingInvoiceCount = VesselInvoiceSummaryCount.Sum(x => x.PendingInvoiceCount),
                        AvailableForPostInvoiceCount = VesselInvoiceSummaryCount.Sum(x => x.AvailableForPostInvoiceCount),
                        PostedInvoiceCount = VesselInvoiceSummaryCount.Sum(x => x.PostedInvoiceCount),
                        ConfirmInvoiceCount = VesselInvoiceSummaryCount.Sum(x => x.ConfirmInvoiceCount),
                        DiscountInvoiceCount = VesselInvoiceSummaryCount.Sum(x => x.DiscountInvoiceCount),
                        FinalizeInvoiceCount = VesselInvoiceSummaryCount.Sum(x => x.FinalizeInvoiceCount),
                        DisputedInvoiceAmountUSDTotal = VesselInvoiceSummaryCount.Sum(x => x.DisputedInvoiceAmountUSDTotal),
                        PendingInvoiceAmountUSDTotal = VesselInvoiceSummaryCount.Sum(x => x.PendingInvoiceAmountUSDTotal),
                        AvailableForPostingInvoiceAmountUSDTotal = VesselInvoiceSummaryCount.Sum(x => x.AvailableForPostingInvoiceAmountUSDTotal),
                        PostedInvoiceAmountUSDTotal = VesselInvoiceSummaryCount.Sum(x => x.PostedInvoiceAmountUSDTotal),
                        ConfirmInvoiceAmountUSDTotal = VesselInvoiceSummaryCount.Sum(x => x.ConfirmInvoiceAmountUSDTotal),
                        FinalizeInvoiceAmountUSDTotal = VesselInvoiceSummaryCount.Sum(x => x.FinalizeInvoiceAmountUSDTotal),
                        DiscountInvoiceAmountUSDTotal = VesselInvoiceSummaryCount.Sum(x => x.DiscountInvoiceAmountUSDTotal)
                    };
                    // The overall pie follows the same rule as each row: it is built only if some
                    // row has a non-zero count among the six statuses other than discount.
                    // Otherwise it stays null on the fresh summary.
                    if (VesselInvoiceSummaryCount.Any(x => x.DisputeInvoiceCount != 0 || x.PendingInvoiceCount != 0 || x.AvailableForPostInvoiceCount != 0 || x.PostedInvoiceCount != 0 || x.ConfirmInvoiceCount != 0 || x.FinalizeInvoiceCount != 0))
                    {
                        // Each slice sums its column again across all rows. For example, rows with
                        // Disputed 1 and 2 give a Disputed slice of 3.
                        AllInvoicesSummaryCount.VesselInvoicePieChartCountSummary = new List<DashboardPiechartDetailsViewModel> {
                        new DashboardPiechartDetailsViewModel { ValueData = VesselInvoiceSummaryCount.Sum(x => x.DisputeInvoiceCount), Description = "Disputed" },
                        new DashboardPiechartDetailsViewModel {ValueData = VesselInvoiceSummaryCount.Sum(x => x.PendingInvoiceCount), Description = "Pending" },
                        new DashboardPiechartDetailsViewModel {ValueData = VesselInvoiceSummaryCount.Sum(x => x.AvailableForPostInvoiceCount), Description = "Available For Posting" },
                        new DashboardPiechartDetailsViewModel {ValueData = VesselInvoiceSummaryCount.Sum(x => x.PostedInvoiceCount), Description = "Available For Payment" },
                        new DashboardPiechartDetailsViewModel {ValueData = VesselInvoiceSummaryCount.Sum(x => x.DiscountInvoiceCount), Description = "Discounted Invoices"},
                        new DashboardPiechartDetailsViewModel {ValueData = VesselInvoiceSummaryCount.Sum(x => x.ConfirmInvoiceCount), Description = "Confirm Payment" },
                        new DashboardPiechartDetailsViewModel {ValueData = VesselInvoiceSummaryCount.Sum(x => x.FinalizeInvoiceCount), Description = "Finalise Payment"}
                    };
                    }
                }
            }
            else
            {
                // An empty result nulls both the list and the summary, so the bound views show no
                // data rather than stale figures.
                VesselInvoiceSummaryCount = null;
                AllInvoicesSummaryCount = null;
            }
        }
        /// <summary>
        /// Any empty, null or cancelled result becomes an empty list, never null, which keeps the
        /// merge in GetAllInvoicesSummaryCount active.
        /// </summary>
        private async Task GetInvoiceCount(CancellationToken token)
        {
            // Starts as an empty list, so a cancelled call still reaches the check below with a
            // non-null value.
            List<InvoiceCountResponseOverview> result = new List<InvoiceCountResponseOverview>();
            AddIsBusy();
            try
            {
                // Reads _invoiceRequestParameters, which LoadData rebuilt before starting this
                // task.
                result = await VMService.DataService.FinanceDashboardService.GetEntityInvoiceOverviewCount(_invoiceRequestParameters, token);

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                // The result is copied into a new list before it is stored.
                _invoiceCountList = new List<InvoiceCountResponseOverview>(result);
            }
            else
            {
                _invoiceCountList = new List<InvoiceCountResponseOverview>();
            }

        }
        /// <summary>
        /// Requests the ledger-closing count for the scope's company. A null or empty Identifier
        /// sends a null company id.
        /// </summary>
        private async Task GetLedgerClosingAutoScheduleNotificationCount(CancellationToken token)
        {
            string coyId = null;
            // _menuItem must be non-null here. Refresh and the selection handlers always assign it
            // before LoadData.
            if (!string.IsNullOrEmpty(_menuItem.Identifier))
            {
                coyId = _menuItem.Identifier;
            }
            AddIsBusy();
            try
            {
                // Assigned straight from the service, so a null reply clears the count, while a
                // cancellation keeps the previous value.
                LedgerClosingAutoScheduleNotificationCount = await VMService.DataService.SSFinanceAPI.GetLedgerClosingAutoScheduleNotificationCount(true, coyId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Maps the selected flag to a key and a header, then loads the matching detail rows with
        /// IsUserCoyRequired true and the scope's company id.
        /// </summary>
        private async Task GetLedgerClosingAutoScheduleNotificationDetails(PeriodEndProcessOverviewEnum selectedLceId)
        {
            // An enum whose key is empty or blank is treated as the total of all ledger closing
            // issues.
            LceId = EnumsHelper.GetKeyValue(selectedLceId);
            if (string.IsNullOrWhiteSpace(LceId))
            {
                SelectedItemHeader = EnumsHelper.GetDescription(PeriodEndProcessOverviewEnum.TotalLedgerClosingIssue);
            }
            else
            {
                // A non-blank key that matches none of the three ledgers leaves SelectedItemHeader
                // as GetPendingActivitiesDetails set it.
                if (LceId == EnumsHelper.GetKeyValue(PeriodEndProcessOverviewEnum.PurchaseLedgerClosingIssue))
                {
                    SelectedItemHeader = EnumsHelper.GetDescription(PeriodEndProcessOverviewEnum.PurchaseLedgerClosingIssue);
                }
                else if (LceId == EnumsHelper.GetKeyValue(PeriodEndProcessOverviewEnum.SalesLedgerClosingIssueCount))
                {
                    SelectedItemHeader = EnumsHelper.GetDescription(PeriodEndProcessOverviewEnum.SalesLedgerClosingIssueCount);
                }
                else if (LceId == EnumsHelper.GetKeyValue(PeriodEndProcessOverviewEnum.GeneralLedgerClosingIssue))
                {
                    SelectedItemHeader = EnumsHelper.GetDescription(PeriodEndProcessOverviewEnum.GeneralLedgerClosingIssue);
                }
            }
            // CoyId is read from _menuItem.Identifier directly, so a scope without an identifier
            // sends null.
            var ledgerClosingAutoScheduleNotificationDetail = new LedgerClosingAutoScheduleNotificationDetailRequest
            {
                LceId = LceId,
                IsUserCoyRequired = true,
                CoyId = _menuItem.Identifier
            };
            List<LedgerClosingAutoScheduleNotificationDetailResponse> response = null;
            AddIsBusy();
            try
            {
                // This uses the current token rather than creating one, so it shares cancellation
                // with whatever load last created it.
                response = await VMService.DataService.SSFinanceAPI.GetLedgerClosingAutoScheduleNotificationDetails(ledgerClosingAutoScheduleNotificationDetail, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // The old list is reset first. When the response is empty, the list stays reset and
            // ListTotalCount keeps its previous value.
            if (LedgerClosingAutoScheduleNotificationDetailList != null)
            {
                LedgerClosingAutoScheduleNotificationDetailList.Reset();
            }
            if (response != null && response.Any())
            {
                // A new collection replaces the reset one only when rows arrived.
                LedgerClosingAutoScheduleNotificationDetailList = new SpecialisedObservableCollection<LedgerClosingAutoScheduleNotificationDetailResponseViewModel>();
                // Each response row is wrapped in a view model that also receives the navigation
                // context.
                LedgerClosingAutoScheduleNotificationDetailList.AddRange(response.Select(x => new LedgerClosingAutoScheduleNotificationDetailResponseViewModel(x, this.NavigationContext)).ToList());
                ListTotalCount = LedgerClosingAutoScheduleNotificationDetailList.Count();
            }
        }
        /// <summary>
        /// As with invoices, any failure or empty reply gives an empty list, not null.
        /// </summary>
        private async Task GetVoucherCount(CancellationToken token)
        {
            List<GlAwaitingApprovalVoucherCountResponse> result = new List<GlAwaitingApprovalVoucherCountResponse>();
            AddIsBusy();
            try
            {
                // Vouchers use the same _invoiceRequestParameters as invoices, so both counts
                // share the scope and the priority type.
                result = await VMService.DataService.FinanceDashboardService.GetEntityGeneralLedgerAwaitingApprovalVoucherList(_invoiceRequestParameters, token);

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                // The result is copied into a new list, as in GetInvoiceCount.
                _glVoucherCountList = new List<GlAwaitingApprovalVoucherCountResponse>(result);
            }
            else
            {
                _glVoucherCountList = new List<GlAwaitingApprovalVoucherCountResponse>();
            }
        }
        /// <summary>
        /// Opens or closes invoice details for a clicked count. For example, clicking Pending on
        /// row A loads A's New invoices, clicking Pending on A again closes them, and clicking
        /// Disputed on A switches to A's disputed invoices.
        /// </summary>
        private async void GetInvoiceDetails(object selectedItem)
        {
            // The previous detail view model is cleaned up and its backing field nulled without
            // raising a change. On the toggle-off path this leaves InvoiceDetails null, so
            // ListTotalCount below resolves to 0.
            if (_invoiceDetails != null)
            {
                _invoiceDetails.Cleanup();
                _invoiceDetails = null;
            }
            if (selectedItem != null)
            {
                // The command parameter is expected to be a List<object> holding the status enum
                // at index 0 and the row (InvoiceCountResponseOverview) at index 1. Any other
                // shape throws on the casts below.
                List<object> items = (List<object>)selectedItem;
                if (items != null && items.Any())
                {
                    //Fetch invoices or remove invoice details
                    if (SelectedVessel != (InvoiceCountResponseOverview)items[1] || SelectedItemHeader != SetSelectedItemHeaderContent((OverviewLandingPageEnum)items[0]))
                    {
                        SelectedInvoiceStatusFlag = (OverviewLandingPageEnum)items[0];
                        SelectedGLVoucherFlag = null;
                        SelectedPendingActitvityDetailFlag = null;
                        // Resets the controller, roll-and-clear, exchange-revaluation and accrual
                        // flags so those panels stop showing as selected.
                        IsControllerSelected = IsRollAndClearSelected = IsExchangeRevalSelected = IsAccrualSelected = false;
                        SelectedItemHeader = SetSelectedItemHeaderContent((OverviewLandingPageEnum)items[0]);
                        SelectedVessel = (InvoiceCountResponseOverview)items[1];
                        IsInvoiceOrGLVoucherCountSelected = true;
                        // DiscountedInvoices has a header but no case here, so InvoiceDetails
                        // stays null and ListTotalCount becomes 0.
                        switch (SelectedInvoiceStatusFlag)
                        {
                            case OverviewLandingPageEnum.Pending:
                                // Each case builds the detail view model from the row's company,
                                // name and vessel id, one or more status keys, this load's
                                // priority type and the string "EntityFinanceDashboard". It then
                                // awaits RefreshAsync so the count below sees the loaded invoices.
                                this.InvoiceDetails = new EntityInvoiceOverviewDetailViewModel(SelectedVessel.CoyID, SelectedVessel.CoyName, SelectedVessel.VesId, EnumsHelper.GetKeyValue(InvoiceStatus.New), _invoiceRequestParameters != null && _invoiceRequestParameters.CompanyPriorityType != null ? _invoiceRequestParameters.CompanyPriorityType : null, InvoiceStatus.New, "EntityFinanceDashboard");
                                await InvoiceDetails.RefreshAsync(null);
                                break;
                            case OverviewLandingPageEnum.DisputeInvoice:
                                this.InvoiceDetails = new EntityInvoiceOverviewDetailViewModel(SelectedVessel.CoyID, SelectedVessel.CoyName, SelectedVessel.VesId, EnumsHelper.GetKeyValue(InvoiceStatus.Dispute), _invoiceRequestParameters != null && _invoiceRequestParameters.CompanyPriorityType != null ? _invoiceRequestParameters.CompanyPriorityType : null, InvoiceStatus.Dispute, "EntityFinanceDashboard");
                                await InvoiceDetails.RefreshAsync(null);
                                break;
                            case OverviewLandingPageEnum.AvailableForPosting:
                                this.InvoiceDetails = new EntityInvoiceOverviewDetailViewModel(SelectedVessel.CoyID, SelectedVessel.CoyName, SelectedVessel.VesId, EnumsHelper.GetKeyValue(InvoiceStatus.Authorised), _invoiceRequestParameters != null && _invoiceRequestParameters.CompanyPriorityType != null ? _invoiceRequestParameters.CompanyPriorityType : null, InvoiceStatus.Authorised, "EntityFinanceDashboard");
                                await InvoiceDetails.RefreshAsync(null);
                                break;
                            case OverviewLandingPageEnum.SelectForPayment:
                                var commaSepearetdInvoices = EnumsHelper.GetKeyValue(InvoiceStatus.Posted);
                                // Available-for-payment lists invoices under the Posted status
                                // key, and the view model's own status is Posted.
                                this.InvoiceDetails = new EntityInvoiceOverviewDetailViewModel(SelectedVessel.CoyID, SelectedVessel.CoyName, SelectedVessel.VesId, commaSepearetdInvoices, _invoiceRequestParameters != null && _invoiceRequestParameters.CompanyPriorityType != null ? _invoiceRequestParameters.CompanyPriorityType : null, InvoiceStatus.Posted, "EntityFinanceDashboard");
                                await InvoiceDetails.RefreshAsync(null);
                                break;
                            case OverviewLandingPageEnum.ConfirmPayment:
                                this.InvoiceDetails = new EntityInvoiceOverviewDetailViewModel(SelectedVessel.CoyID, SelectedVessel.CoyName, SelectedVessel.VesId, EnumsHelper.GetKeyValue(InvoiceStatus.Confirmed), _invoiceRequestParameters != null && _invoiceRequestParameters.CompanyPriorityType != null ? _invoiceRequestParameters.CompanyPriorityType : null, InvoiceStatus.Confirmed, "EntityFinanceDashboard");
                                await InvoiceDetails.RefreshAsync(null);
                                break;
                            case OverviewLandingPageEnum.FinalisePayment:
                                // Finalise Payment lists both finalized and discounted invoices as
                                // a comma-joined pair of status keys. The view model's own status
                                // is still Finalized.
                                this.InvoiceDetails = new EntityInvoiceOverviewDetailViewModel(SelectedVessel.CoyID, SelectedVessel.CoyName, SelectedVessel.VesId, EnumsHelper.GetKeyValue(InvoiceStatus.Finalized) + "," + EnumsHelper.GetKeyValue(InvoiceStatus.Discounted), _invoiceRequestParameters != null && _invoiceRequestParameters.CompanyPriorityType != null ? _invoiceRequestParameters.CompanyPriorityType : null, InvoiceStatus.Finalized, "EntityFinanceDashboard");
                                await InvoiceDetails.RefreshAsync(null);
                                break;
                        }
                    }
                    else
                    {
                        // Clearing the row and the header means the next click on any count loads
                        // details again.
                        SelectedVessel = null;
                        SelectedItemHeader = null;
                        ListTotalCount = 0;
                        IsInvoiceOrGLVoucherCountSelected = false;
                    }
                    // This runs on both branches. After toggle-off InvoiceDetails is already null,
                    // so the count is 0.
                    ListTotalCount = this.InvoiceDetails != null && this.InvoiceDetails.InvoiceCollection != null && this.InvoiceDetails.InvoiceCollection.Any() ? this.InvoiceDetails.InvoiceCollection.Count : 0;
                }
            }
        }
        /// <summary>
        /// Maps a status to the header text shown above the invoice list, and GetInvoiceDetails
        /// compares this same text to spot a repeat click. For example, SelectForPayment gives
        /// "Available For Payment"; statuses outside the seven give null.
        /// </summary>
        private string SetSelectedItemHeaderContent(OverviewLandingPageEnum invoiceStatus)
        {
            return invoiceStatus == OverviewLandingPageEnum.Pending ? "Pending" :
                            invoiceStatus == OverviewLandingPageEnum.DisputeInvoice ? "Disputed" :
                            invoiceStatus == OverviewLandingPageEnum.AvailableForPosting ? "Available For Posting" :
                            invoiceStatus == OverviewLandingPageEnum.SelectForPayment ? "Available For Payment" :
                            invoiceStatus == OverviewLandingPageEnum.ConfirmPayment ? "Confirm Payment" :
                            invoiceStatus == OverviewLandingPageEnum.FinalisePayment ? "Finalise Payment" :
                            invoiceStatus == OverviewLandingPageEnum.DiscountedInvoices ? "Discounted Invoice" : null;
        }
        /// <summary>
        /// The voucher counterpart of GetInvoiceDetails. The parameter is a List&lt;object&gt; with
        /// a status at index 0 and an InvoiceCountResponseOverview at index 1, and any other shape
        /// throws on the casts.
        /// </summary>
        private async void GetAwaitingApprovalVoucherDetails(object selectedItem)
        {
            if (selectedItem != null)
            {
                List<object> items = (List<object>)selectedItem;
                if (items != null && items.Any())
                {
                    //Fetch invoices or remove invoice details
                    if (SelectedVessel != (InvoiceCountResponseOverview)items[1] || SelectedItemHeader != SetSelectedItemHeaderContentForGlAwaitingJournalVoucher((OverviewLandingPageEnum)items[0]))
                    {
                        SelectedGLVoucherFlag = (OverviewLandingPageEnum)items[0];
                        SelectedInvoiceStatusFlag = null;
                        SelectedPendingActitvityDetailFlag = null;
                        IsControllerSelected = IsRollAndClearSelected = IsExchangeRevalSelected = IsAccrualSelected = false;
                        SelectedItemHeader = SetSelectedItemHeaderContentForGlAwaitingJournalVoucher((OverviewLandingPageEnum)items[0]);
                        SelectedVessel = (InvoiceCountResponseOverview)items[1];
                        // Reset before the request, so a stale count is not shown while vouchers
                        // load.
                        ListTotalCount = 0;
                        IsInvoiceOrGLVoucherCountSelected = true;
                        // Only AwaitingApproval loads vouchers. Other statuses leave
                        // GLVoucherDetails as it was.
                        switch (SelectedGLVoucherFlag)
                        {
                            case OverviewLandingPageEnum.AwaitingApproval:
                                // The voucher view model takes only the row's company id.
                                this.GLVoucherDetails = new EntityAwaitingJournalVoucherDetailsViewModel(SelectedVessel.CoyID);
                                await GLVoucherDetails.RefreshAsync(null);
                                break;
                        }
                        // Counted after RefreshAsync has completed, from the loaded voucher
                        // collection.
                        ListTotalCount = this.GLVoucherDetails != null && this.GLVoucherDetails.VoucherCollection != null && this.GLVoucherDetails.VoucherCollection.Any() ? this.GLVoucherDetails.VoucherCollection.Count : 0;
                    }
                    else
                    {
                        SelectedVessel = null;
                        SelectedItemHeader = null;
                        ListTotalCount = 0;
                        IsInvoiceOrGLVoucherCountSelected = false;
                    }
                }
            }
        }
        private string SetSelectedItemHeaderContentForGlAwaitingJournalVoucher(OverviewLandingPageEnum selectedStatus)
        {
            // This turns the enum name into "Awaiting Approval" by inserting a space after
            // "Awaiting". Any other status gives null.
            return selectedStatus == OverviewLandingPageEnum.AwaitingApproval ? OverviewLandingPageEnum.AwaitingApproval.ToString().Replace("Awaiting", "Awaiting ") : null;
        }
        /// <summary>
        /// Handles a click on a pending-activity count. The flag decides which group flags are set
        /// and which loader runs, and a null parameter does nothing.
        /// </summary>
        private async void GetPendingActivitiesDetails(object selectedItem)
        {
            if (selectedItem != null)
            {
                if (selectedItem is PeriodEndProcessOverviewEnum)
                {
                    var selectedFlag = (PeriodEndProcessOverviewEnum)selectedItem;
                    // Choosing the flag that is already selected clears the pending-activity
                    // selection. Any other flag, or no current flag, loads the matching detail.
                    if ((SelectedPendingActitvityDetailFlag == null || selectedFlag != SelectedPendingActitvityDetailFlag.Value) || SelectedPendingActitvityDetailFlag == null)
                    {
                        SelectedInvoiceStatusFlag = null;
                        SelectedGLVoucherFlag = null;
                        SelectedPendingActitvityDetailFlag = selectedFlag;
                        // The header is the flag's description. The period parsing below and in
                        // the depreciation branch reads it back.
                        SelectedItemHeader = EnumsHelper.GetDescription(SelectedPendingActitvityDetailFlag.Value);
                        // The controller group is the plain controller flag plus its one-, three-
                        // and six-month variants.
                        IsControllerSelected = (selectedFlag == PeriodEndProcessOverviewEnum.Controller
                            || selectedFlag == PeriodEndProcessOverviewEnum.ControllerSixMonths
                            || selectedFlag == PeriodEndProcessOverviewEnum.ControllerOneMonth
                            || selectedFlag == PeriodEndProcessOverviewEnum.ControllerThreeMonths) ? true : false; ;
                        // The roll-and-clear group covers the one-, three-, six- and twelve-month
                        // variants.
                        IsRollAndClearSelected = (selectedFlag == PeriodEndProcessOverviewEnum.RollAndClearOneMonth
                            || selectedFlag == PeriodEndProcessOverviewEnum.RollAndClearSixMonths
                            || selectedFlag == PeriodEndProcessOverviewEnum.RollAndClearThreeMonths
                            || selectedFlag == PeriodEndProcessOverviewEnum.RollAndClearTwelveMonths) ? true : false;
                        // The exchange revaluation group covers the no-date, one-, three- and
                        // six-month variants.
                        IsExchangeRevalSelected = (selectedFlag == PeriodEndProcessOverviewEnum.ExchangeRevalNoDate
                            || selectedFlag == PeriodEndProcessOverviewEnum.ExchangeRevalSixMonths
                            || selectedFlag == PeriodEndProcessOverviewEnum.ExchangeRevalOneMonth
                            || selectedFlag == PeriodEndProcessOverviewEnum.ExchangeRevalThreeMonths) ? true : false;
                        // IsAccrualSelected groups the three accrual flags. The three flags that
                        // follow pick which accrual type GetAccruableList requests.
                        IsAccrualSelected = (selectedFlag == PeriodEndProcessOverviewEnum.InvoiceOrderAccruals
                            || selectedFlag == PeriodEndProcessOverviewEnum.OtherAccruals
                            || selectedFlag == PeriodEndProcessOverviewEnum.POAccruals) ? true : false;
                        IsOtherAccrualSelected = (selectedFlag == PeriodEndProcessOverviewEnum.OtherAccruals) ? true : false;
                        IsPOAccrualSelected = (selectedFlag == PeriodEndProcessOverviewEnum.POAccruals) ? true : false;
                        IsInvoiceAccrualSelected = (selectedFlag == PeriodEndProcessOverviewEnum.InvoiceOrderAccruals) ? true : false;
                        IsInvoiceOrGLVoucherCountSelected = false;
                        // Covers the three fixed-asset detail flags. The depreciation period flags
                        // are handled separately further down.
                        IsFixedAssetDepreciationSelected = (selectedFlag == PeriodEndProcessOverviewEnum.FixedAssetPurchaseOrder ||
                                                                selectedFlag == PeriodEndProcessOverviewEnum.FixedAssetUnrecordedInvoice ||
                                                                selectedFlag == PeriodEndProcessOverviewEnum.FixedAssetUnrecordedLedger) ? true : false;
                        // Covers the six inter-company flags, which navigate away instead of
                        // loading a list.
                        IsInterCompanySettlement = (selectedFlag == PeriodEndProcessOverviewEnum.AccCompAPPosted ||
                                                     selectedFlag == PeriodEndProcessOverviewEnum.AccCompAPUnposted ||
                                                      selectedFlag == PeriodEndProcessOverviewEnum.AccCompARPosted ||
                                                        selectedFlag == PeriodEndProcessOverviewEnum.UnAccCompAPPosted ||
                                                         selectedFlag == PeriodEndProcessOverviewEnum.UnAccCompAPUnposted ||
                                                          selectedFlag == PeriodEndProcessOverviewEnum.UnAccCompARPosted) ? true : false;
                        // Covers the four ledger-closing flags, the total plus the three ledgers.
                        IsAutoScheduleNotificationSelected = (selectedFlag == PeriodEndProcessOverviewEnum.TotalLedgerClosingIssue ||
                                                     selectedFlag == PeriodEndProcessOverviewEnum.GeneralLedgerClosingIssue ||
                                                      selectedFlag == PeriodEndProcessOverviewEnum.PurchaseLedgerClosingIssue ||
                                                        selectedFlag == PeriodEndProcessOverviewEnum.SalesLedgerClosingIssueCount) ? true : false;
                        // The sub-type is written onto the shared request parameter. It persists
                        // until the next SetInputParameter call rebuilds it in LoadData.
                        if (_pendingActivitiesRequestParameter != null && (IsControllerSelected || IsRollAndClearSelected || IsExchangeRevalSelected))
                        {
                            // The nested conditional gives the controller priority, then
                            // roll-and-clear, then exchange revaluation. The flags set above are
                            // mutually exclusive, so at most one applies.
                            _pendingActivitiesRequestParameter.PendingActivityType = IsControllerSelected ? EnumsHelper.GetKeyValue(PeriodEndProcessOverviewModule.Controller)
                                                                                            : IsRollAndClearSelected ? EnumsHelper.GetKeyValue(PeriodEndProcessOverviewModule.RollAndClear)
                                                                                            : IsExchangeRevalSelected ? EnumsHelper.GetKeyValue(PeriodEndProcessOverviewModule.ExchangeReval) : null;
                            // SelectedItemHeader holds the description of the selected
                            // PeriodEndProcessOverviewEnum. That same text must also be a
                            // description in PeriodEndProcessOverviewPeriod, or Enum.Parse throws.
                            // This only runs for controller, roll-and-clear and
                            // exchange-revaluation flags.
                            PeriodEndProcessOverviewPeriod period = (PeriodEndProcessOverviewPeriod)Enum.Parse(typeof(PeriodEndProcessOverviewPeriod), EnumsHelper.GetEnumItemFromDescription(typeof(PeriodEndProcessOverviewPeriod), SelectedItemHeader));
                            // The parsed period's key value is sent as the sub-type.
                            _pendingActivitiesRequestParameter.PendingActivitySubType = EnumsHelper.GetKeyValue(period);
                        }

                        // The branch order matters. A flag matching none of the groups above falls
                        // through to the accrual list.
                        if (IsControllerSelected || IsRollAndClearSelected || IsExchangeRevalSelected)
                        {
                            // Sends the type and sub-type just written onto the shared parameters.
                            await GetPendingActivitiesList();
                        }
                        else if (IsFixedAssetDepreciationSelected)
                        {
                            // TypeId comes from GetFixedAssetTypeId, so
                            // FixedAssetUnrecordedLedger, for example, sends 2.
                            if (_pendingActivitiesRequestParameter != null)
                                _pendingActivitiesRequestParameter.TypeId = GetFixedAssetTypeId(selectedFlag);
                            await GetFixedAssetDetails(selectedFlag);
                        }
                        else if (IsInterCompanySettlement)
                        {
                            // Opens the screen with a null argument. ListTotalCount and the detail
                            // lists keep their previous contents.
                            VMService.ModuleNavigationService.AccountMaintenance.NavigateInterCompanySettlementStartView(null);
                        }
                        else if (IsAutoScheduleNotificationSelected)
                        {
                            // Passes the selected flag, which is mapped there to a ledger key and
                            // a header.
                            await GetLedgerClosingAutoScheduleNotificationDetails(selectedFlag);
                        }
                        else if (selectedFlag == PeriodEndProcessOverviewEnum.FixedAssetDepreciationNoDate
                            || selectedFlag == PeriodEndProcessOverviewEnum.FixedAssetDepreciationSixMonths
                            || selectedFlag == PeriodEndProcessOverviewEnum.FixedAssetDepreciationThreeMonths
                            || selectedFlag == PeriodEndProcessOverviewEnum.FixedAssetDepreciation1Month)
                        {
                            // The header text is parsed back into a period as for the controller
                            // flags, so this flag's description must also be a period description.
                            await GetDepreciationSection((PeriodEndProcessOverviewPeriod)Enum.Parse(typeof(PeriodEndProcessOverviewPeriod), EnumsHelper.GetEnumItemFromDescription(typeof(PeriodEndProcessOverviewPeriod), SelectedItemHeader)));
                        }
                        else
                        {
                            // Reached by the accrual flags and by any flag in no group. For a flag
                            // in no group, all three accrual flags are false and GetAccruableList
                            // falls back to PO accruals.
                            await GetAccruableList();
                        }
                    }
                    else
                    {
                        // Clearing the selection resets the flag and the group flags but leaves
                        // the detail lists, the header and ListTotalCount as they were.
                        SelectedPendingActitvityDetailFlag = null;
                        IsControllerSelected = IsRollAndClearSelected = IsExchangeRevalSelected = IsAccrualSelected = IsFixedAssetDepreciationSelected = IsInterCompanySettlement = IsAutoScheduleNotificationSelected = false;
                    }
                }
                else
                {
                    // A non-enum parameter clears the details list and the flag.
                    this.PendingActivitiesDetails = null;
                    SelectedPendingActitvityDetailFlag = null;
                }
            }
        }
        /// <summary>
        /// Loads fixed-asset rows using the TypeId that the caller set on the shared
        /// pending-activities parameters.
        /// </summary>
        private async Task GetFixedAssetDetails(PeriodEndProcessOverviewEnum selectedFlag)
        {
            // A fresh collection replaces the previous details before the request. An empty result
            // then sets it to null.
            this.PendingActivitiesDetails = new SpecialisedObservableCollection<PendingActivitiesOverviewDetails>(this.NavigationContext);
            List<PendingActivitiesOverviewDetails> result = null;
            // A new token is created for this request instead of reusing the one from LoadData.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.FinanceDashboardService.GetEntityFixedAssetDetail(_pendingActivitiesRequestParameter, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Rows are added to the collection created at the start of the method.
            if (result != null && result.Any())
            {
                this.PendingActivitiesDetails.AddRange(result);
                ListTotalCount = this.PendingActivitiesDetails.Count();
            }
            else
            {
                this.PendingActivitiesDetails = null;
                ListTotalCount = 0;
            }
        }
        /// <summary>
        /// This sums the count column matching the flag, treating null as 0. For example, counts 2,
        /// null and 5 give 7.
        /// </summary>
        private int GetFixedAssetCountByTypeId(PeriodEndProcessOverviewEnum selectedFlag, List<PendingActivitiesOverviewDetails> result)
        {
            switch (selectedFlag)
            {
                case PeriodEndProcessOverviewEnum.FixedAssetUnrecordedInvoice:
                    return result.Sum(x => x.UnrecordedAssetsInvoiceCount.GetValueOrDefault());
                case PeriodEndProcessOverviewEnum.FixedAssetUnrecordedLedger:
                    return result.Sum(x => x.UnrecordedAssetsLedgerCount.GetValueOrDefault());
                case PeriodEndProcessOverviewEnum.FixedAssetPurchaseOrder:
                    return result.Sum(x => x.PurchaseOrderCount.GetValueOrDefault());
                default:
                    return 0;
            }
        }
        /// <summary>
        /// These are the type ids sent to the fixed-asset detail service: 1 for unrecorded invoice,
        /// 2 for unrecorded ledger, 3 for purchase order, and 0 for any other flag.
        /// </summary>
        private int GetFixedAssetTypeId(PeriodEndProcessOverviewEnum selectedFlag)
        {
            switch (selectedFlag)
            {
                case PeriodEndProcessOverviewEnum.FixedAssetUnrecordedInvoice:
                    return 1;
                case PeriodEndProcessOverviewEnum.FixedAssetUnrecordedLedger:
                    return 2;
                case PeriodEndProcessOverviewEnum.FixedAssetPurchaseOrder:
                    return 3;
                default:
                    return 0;
            }
        }
        /// <summary>
        /// Calls the aux control account update and returns its int result, or 0 when cancelled. No
        /// busy state is raised here, because the caller already holds one.
        /// </summary>
        private async Task<int> UpdateAuxControlAccountInGeneralLedgerTransaction()
        {
            this.ReleaseCurrentCancelationToken();
            var updateAuxCotrolAccServiceResponse = 0;
            try
            {
                updateAuxCotrolAccServiceResponse = await VMService.DataService.AccountsServiceCoreAPI.UpdateAuxControlAccount(this.CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
            }
            return updateAuxCotrolAccServiceResponse;
        }
        /// <summary>
        /// Updates the inter-company settlement totals on PendingActivitiesCount. The aux control
        /// update is awaited first; the group totals are then fetched for today's cut-off with
        /// ShowOnlyAssignCoyData false, and company filtering is done here.
        /// </summary>
        private async Task GetInterCompanySettlementCount()
        {
            // The busy count is raised before both service calls and lowered in the finally after
            // the totals request.
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();

            var updateResponse = await UpdateAuxControlAccountInGeneralLedgerTransaction();
            // Null in the initial Entity scope, which has no identifier, so the totals then cover
            // all returned rows.
            var coyId = _pendingActivitiesRequestParameter?.Identifier;
            // The cut-off date is today at midnight.
            var settleDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day);
            List<InterCompanyTotalsResponse> result = null;
            try
            {
                result = await VMService.DataService.AccountsServiceCoreAPI.GetGroupInterCompanyTotals(new GetGroupInterCompanyTotalsRequest() { CutOffDate = settleDate, ShowOnlyAssignCoyData = false }, this.CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            // Skipped when PendingActivitiesCount is null, for example after a cancelled count
            // request, because the totals have nowhere to go.
            if (result != null && result.Any() && PendingActivitiesCount != null)
            {

                // A selected company narrows the totals to its rows. If no row matches, all six
                // figures are set to 0.
                if (!string.IsNullOrWhiteSpace(coyId))

                {
                    // String.Equals here is an ordinal, case-sensitive comparison of the company
                    // ids.
                    if (result.Any(x => x.AccountingCompanyId.Equals(coyId)))
                    {
                        result = result.Where(x => x.AccountingCompanyId.Equals(coyId)).ToList();
                        // Each total is rounded to two decimals with Math.Round's default to-even
                        // rule, so 10.005 becomes 10.00 and 10.015 becomes 10.02.
                        this.PendingActivitiesCount.AccCompARPosted = Math.Round(result.Sum(x => x.AccountedCompanyAccRecivablePosted.GetValueOrDefault()), 2);
                        this.PendingActivitiesCount.AccCompAPUnposted = Math.Round(result.Sum(x => x.AccountedCompanyAccPayableUnposted.GetValueOrDefault()), 2);
                        this.PendingActivitiesCount.AccCompAPPosted = Math.Round(result.Sum(x => x.AccountedCompanyAccPayablePosted.GetValueOrDefault()), 2);
                        this.PendingActivitiesCount.UnAccCompARPosted = Math.Round(result.Sum(x => x.UnaccountedCompanyAccRecivablePosted.GetValueOrDefault()), 2);
                        this.PendingActivitiesCount.UnAccCompAPUnposted = Math.Round(result.Sum(x => x.UnaccountedCompanyAccPayableUnposted.GetValueOrDefault()), 2);
                        this.PendingActivitiesCount.UnAccCompAPPosted = Math.Round(result.Sum(x => x.UnaccountedCompanyAccPayablePosted.GetValueOrDefault()), 2);
                    }
                    else
                    {
                        // When no row matches the selected company, zeros are shown instead of
                        // group totals.
                        this.PendingActivitiesCount.AccCompARPosted = 0;
                        this.PendingActivitiesCount.AccCompAPUnposted = 0;
                        this.PendingActivitiesCount.AccCompAPPosted = 0;
                        this.PendingActivitiesCount.UnAccCompARPosted = 0;
                        this.PendingActivitiesCount.UnAccCompAPUnposted = 0;
                        this.PendingActivitiesCount.UnAccCompAPPosted = 0;
                    }
                }
                else
                {
                    // With no company selected the totals sum all returned rows. For example, AR
                    // posted values of 1.234 and 2.5 give 3.734, which rounds to 3.73.
                    this.PendingActivitiesCount.AccCompARPosted = Math.Round(result.Sum(x => x.AccountedCompanyAccRecivablePosted.GetValueOrDefault()), 2);
                    this.PendingActivitiesCount.AccCompAPUnposted = Math.Round(result.Sum(x => x.AccountedCompanyAccPayableUnposted.GetValueOrDefault()), 2);
                    this.PendingActivitiesCount.AccCompAPPosted = Math.Round(result.Sum(x => x.AccountedCompanyAccPayablePosted.GetValueOrDefault()), 2);
                    this.PendingActivitiesCount.UnAccCompARPosted = Math.Round(result.Sum(x => x.UnaccountedCompanyAccRecivablePosted.GetValueOrDefault()), 2);
                    this.PendingActivitiesCount.UnAccCompAPUnposted = Math.Round(result.Sum(x => x.UnaccountedCompanyAccPayableUnposted.GetValueOrDefault()), 2);
                    this.PendingActivitiesCount.UnAccCompAPPosted = Math.Round(result.Sum(x => x.UnaccountedCompanyAccPayablePosted.GetValueOrDefault()), 2);
                }
                // The six values were set on the existing object, so the property change is raised
                // explicitly to refresh the bindings.
                RaisePropertyChanged(() => PendingActivitiesCount);
            }
        }
        /// <summary>
        /// Loads accounting companies for the given period from the service and shows one row per
        /// company with its last depreciation date.
        /// </summary>
        private async Task GetDepreciationSection(PeriodEndProcessOverviewPeriod period)
        {
            this.PendingActivitiesDetails = new SpecialisedObservableCollection<PendingActivitiesOverviewDetails>(this.NavigationContext);
            List<AccountingCompanyPreview> result = null;
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.AccountsServiceCoreAPI.GetEFDBAccCompanyByUser(period, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                // The scope identifier is the filter. Null parameters give an empty string, which
                // counts as no filter.
                var selectedCoyId = _pendingActivitiesRequestParameter != null ? _pendingActivitiesRequestParameter.Identifier : string.Empty;
                // The count and the rows shown are both filtered to the selected company when one
                // is set.
                this.ListTotalCount = !string.IsNullOrWhiteSpace(selectedCoyId) ? result.Count(x => x.AccountingCompanyId.Equals(selectedCoyId)) : result.Count();
                result = !string.IsNullOrWhiteSpace(selectedCoyId) ? result.Where(x => x.AccountingCompanyId.Equals(selectedCoyId)).ToList() : result;
                foreach (var item in result)
                {
                    // Only the company id, the company name and the last depreciation date are
                    // filled on each row.
                    var data = new PendingActivitiesOverviewDetails
                    {
                        CoyId = item.AccountingCompanyId,
                        AccountingCompanyName = item.AccountingCompanyName,
                        LastDepreciationDate = item.LastDepreciationDate
                    };
                    this.PendingActivitiesDetails.Add(data);
                }
                // Raised once after all rows have been added.
                RaisePropertyChanged(() => this.PendingActivitiesDetails);
            }
            else
            {
                this.PendingActivitiesDetails = null;
                this.ListTotalCount = 0;
            }            
        }
        /// <summary>
        /// Loads accrual rows for the accrual type that the selection flags choose, using the user
        /// and company from _invoiceRequestParameters.
        /// </summary>
        private async Task GetAccruableList()
        {
            // The old list is cleared before it is replaced, so bindings still holding it see it
            // empty.
            if (this.AccrualsList != null)
            {
                this.AccrualsList.Clear();
            }
            List<PeriodEndOverviewAccrualDetail> result = null;
            AccrualTypes accrualType = AccrualTypes.POAccruals;
            // The invoice accrual flag wins over the others, then other accruals, then PO. With no
            // flag set the default is PO accruals.
            if (IsInvoiceAccrualSelected)
            {
                accrualType = AccrualTypes.InvoiceOrderAccruals;
            }
            else
            {
                if (IsOtherAccrualSelected)
                    accrualType = AccrualTypes.OtherAccruals;
                else if (IsPOAccrualSelected)
                    accrualType = AccrualTypes.POAccruals;
            }           
            // A new collection is assigned even when the request parameters are null; in that case
            // it stays empty and ListTotalCount is unchanged.
            this.AccrualsList = new SpecialisedObservableCollection<PeriodEndOverviewAccrualDetailViewModel>(this.NavigationContext);
            if (_pendingActivitiesRequestParameter != null)
            {
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();
                // The busy state is shown on the list itself rather than on the whole dashboard.
                this.AccrualsList.AddIsBusy();
                try
                {
                    // The request reads _invoiceRequestParameters while guarding on
                    // _pendingActivitiesRequestParameter. SetInputParameter always builds both
                    // together.
                    result = await VMService.DataService.AccountsServiceCoreAPI.FetchEntityAccrualDetailsOverview(new EntityAccrualDetailsOverviewRequest
                    {
                        UserIdentifier = _invoiceRequestParameters.UserIdentifier,
                        CoyId = _invoiceRequestParameters.CoyId,
                        AccrualType = accrualType
                    }, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    this.AccrualsList.RemoveIsBusy();
                }
                if (result != null && result.Any())
                {
                    this.AccrualsList.AddRange(result.Select(x => new PeriodEndOverviewAccrualDetailViewModel(x, this.NavigationContext)).ToList());
                    // The count is taken from the reply, which matches the rows just added.
                    ListTotalCount = result.Count();
                }
                else
                {
                    this.AccrualsList.Clear();
                    ListTotalCount = 0;
                }
            }
        }
        /// <summary>
        /// Loads controller, roll-and-clear or exchange-revaluation rows using the
        /// PendingActivityType and PendingActivitySubType that GetPendingActivitiesDetails set.
        /// </summary>
        private async Task GetPendingActivitiesList()
        {
            // The busy state is shown on the new collection, so only the detail list shows
            // loading, not the whole dashboard.
            this.PendingActivitiesDetails = new SpecialisedObservableCollection<PendingActivitiesOverviewDetails>(this.NavigationContext);
            List<PendingActivitiesOverviewDetails> result = null;
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            PendingActivitiesDetails.AddIsBusy();
            try
            {
                result = await VMService.DataService.FinanceDashboardService.GetEntityPendingActivitiesOverviewDetailsByType(_pendingActivitiesRequestParameter, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                PendingActivitiesDetails.RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                this.PendingActivitiesDetails.AddRange(result);
                ListTotalCount = this.PendingActivitiesDetails.Count();
            }
            else
            {
                // An empty or cancelled reply nulls the collection, so the view binds to no list.
                this.PendingActivitiesDetails = null;
                ListTotalCount = 0;
            }
        }

        /// <summary>
        /// AccrualsList must be non-null when a non-null item arrives, as it is after
        /// GetAccruableList has run. Entries are matched with == on AccountingCompanyId.
        /// </summary>
        private void ExecuteAccrualOtherDetailsCommand(PeriodEndOverviewAccrualDetailViewModel selectedItem)
        {
            if(selectedItem != null)
            {
                // The details shown are the first list entry with the same accounting company id.
                // A company not in the list clears the panel.
                if (this.AccrualsList.Any(x => x.AccountingCompanyId == selectedItem.AccountingCompanyId))
                {
                    // The lookup goes by company id rather than using the clicked object, so the
                    // panel shows the list's own entry.
                    AccrualAdditionalDetails = this.AccrualsList.FirstOrDefault(x => x.AccountingCompanyId == selectedItem.AccountingCompanyId);
                }
                else
                {
                    AccrualAdditionalDetails = null;
                }
            }
            else
            {
                AccrualAdditionalDetails = null;
            }
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Child view models and menus are cleaned before their fields are nulled. Command fields
        /// are dropped so lazy getters would rebuild them.
        /// </summary>
        public override void Cleanup()
        {
            if (_sideListFilter != null)
            {
                this._sideListFilter.Cleanup();
                this._sideListFilter = null;
            }
            if (_allInvoicesSummaryCount != null)
            {
                // Data-only fields such as this one are nulled without a Cleanup call.
                this._allInvoicesSummaryCount = null;
            }
            if (_selectedVessel != null)
            {
                _selectedVessel.Cleanup();
                _selectedVessel = null;
            }
            if (_companyTypes != null)
            {
                _companyTypes = null;
            }
            if (_vesselInvoiceSummaryCount != null)
            {
                _vesselInvoiceSummaryCount = null;
            }
            if (_invoiceDetails != null)
            {
                _invoiceDetails.Cleanup();
                _invoiceDetails = null;
            }
            if (_gLVoucherDetails != null)
            {
                _gLVoucherDetails.Cleanup();
                _gLVoucherDetails = null;
            }
            if (_invoiceCountList != null)
            {
                // Cleared before the reference is dropped.
                _invoiceCountList.Clear();
                _invoiceCountList = null;
            }
            if (_glVoucherCountList != null)
            {
                _glVoucherCountList = null;
            }
            if (_actions != null)
            {
                _actions.Cleanup();
                _actions = null;
            }
            if (_pendingActivitiesCount != null)
            {
                _pendingActivitiesCount.Cleanup();
                _pendingActivitiesCount = null;
            }
            if (_pendingActivitiesDetails != null)
            {
                _pendingActivitiesDetails.Cleanup();
                _pendingActivitiesDetails = null;
            }
            if (this._accrualsList != null)
            {
                this._accrualsList.Cleanup();
                this._accrualsList = null;
            }
            if (this._ledgerClosingAutoScheduleNotificationCount != null)
            {
                this._ledgerClosingAutoScheduleNotificationCount = null;
            }
            if (this._ledgerClosingAutoScheduleNotificationDetailList != null)
            {
                this._ledgerClosingAutoScheduleNotificationDetailList.Cleanup();
                this._ledgerClosingAutoScheduleNotificationDetailList = null;
            }
            if (_accrualAdditionalDetails != null)
            {
                _accrualAdditionalDetails.Cleanup();
                _accrualAdditionalDetails = null;
            }
            if (this._searchActions != null)
            {
                this._searchActions.Cleanup();
                this._searchActions = null;
            }
            if (this._accountsPayableAction != null)
            {
                this._accountsPayableAction.Cleanup();
                this._accountsPayableAction = null;
            }
            if (this._costApprovalAction != null)
            {
                this._costApprovalAction.Cleanup();
                this._costApprovalAction = null;
            }
            if (this._reports != null)
            {
                this._reports.Cleanup();
                this._reports = null;
            }
            if (this._ledgerAction != null)
            {
                this._ledgerAction.Cleanup();
                this._ledgerAction = null;
            }
            if (_selectedGlVoucherFlag != null)
            {
                _selectedGlVoucherFlag = null;
            }
            if (_selectedPendingActitvityDetailFlag != null)
            {
                _selectedPendingActitvityDetailFlag = null;
            }
            if (this._invoiceComparatorAction != null)
            {
                this._invoiceComparatorAction.Cleanup();
                this._invoiceComparatorAction = null;
            }
            if (this._orderSeachAction != null)
            {
                this._orderSeachAction.Cleanup();
                this._orderSeachAction = null;
            }

            // The cached commands are dropped after the children, so the lazy getters would create
            // new ones on the next read.
            _getInvoiceDetailsCommand = null;
            _navigateToCostApprovalModuleCommand = null;
            _pendingActiviesCountClickCommand = null;
            _getAwaitingJournalVoucherDetailsCommand = null;
            _getAccrualOtherDetailsCommand = null;
            _navigateToControllerCommand = null;
            _navigateToAccrucalsCommand = null;
            _navigateToExchangeRevaluationCommand = null;
            _navigateToFixedAssetDepreciationCommand = null;
            _navigateToRollAndClearCommand = null;
            _navigateFixedAssetInvoiceCommand = null;
            _navigateFixedAssetLedgerCommand = null;
            _navigateFixedAssetPurchaseOrderCommand = null;
            // base.Cleanup runs last, after this class has released its own children.
            base.Cleanup();
        }
        #endregion
    }
}

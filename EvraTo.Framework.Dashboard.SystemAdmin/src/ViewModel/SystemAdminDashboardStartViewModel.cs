/*
 * Drives a dashboard of period-end pending activities. A company tree and an accounting-company
 * lookup set the current filter. The filter becomes request parameters that fetch activity counts
 * and inter-company totals, and a click on a count tile loads the matching detail list. Refresh
 * builds the side filter, reads the current user's id and then calls LoadData, while a usable
 * filter choice stores a new _menuItem and reloads through ExecuteRefresh. SetInputParameter must
 * run after _userId and _menuItem are set, because every fetch reads the two parameter objects it
 * builds. Each fetch replaces the shared cancellation token and treats cancellation as an empty
 * result, and the ribbon menus and navigation commands are built lazily and released in Cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.ViewModel.EntityNavigationTree;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Enumerations;
using System.Threading;
using EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Dashboard.SystemAdmin.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Dashboard;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using static EvraTo.Framework.Dashboard.SystemAdmin.Data.Enumerations.Enums;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Model.SharedAPI;
using System.Windows;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using Telerik.Windows.Data;

using EvraTo.Framework.Common.Model.Accounts;

namespace EvraTo.Framework.Dashboard.SystemAdmin.ViewModel
{
    /// <summary>
    /// Relies on members it does not declare: NavigationContext, VMService, the busy markers
    /// (AddIsBusy and RemoveIsBusy) and the cancellation-token helpers. All of them come from
    /// BaseNavigationViewModel. Refresh and Cleanup override base methods and call the base
    /// versions at their end.
    /// </summary>
    public class SystemAdminDashboardStartViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Holds the current filter scope. After Refresh it is a UserNature item with no
        /// identifier. A lookup choice makes it a UserCompany item, and a tree choice makes it the
        /// tree's selected value, which may be null. SetInputParameter reads it at the start of
        /// every load.
        /// </summary>
        private UserMenuItem _menuItem;
        /// <summary>
        /// Null until GetUserData finds a current user. Request parameters built before then carry
        /// a null UserIdentifier.
        /// </summary>
        private string _userId;
        /// <summary>
        /// Both request objects are rebuilt from scratch by SetInputParameter at the start of every
        /// LoadData. Values that GetPendingActivitiesDetails writes onto the pending-activities
        /// object (type, sub-type, TypeId) therefore last only until the next reload.
        /// </summary>
        private InvoiceRequestParameters _invoiceRequestParameters;
        private PendingActivitiesRequestParameter _pendingActivitiesRequestParameter;
        /// <summary>
        /// These hold the last invoice count and GL voucher count responses. GetInvoiceCount and
        /// GetVoucherCount replace them wholesale, and Cleanup sets them to null.
        /// </summary>
        private List<InvoiceCountResponseOverview> _invoiceCountList;
        private List<GlAwaitingApprovalVoucherCountResponse> _glVoucherCountList;
        /// <summary>
        /// Built on the first read of ShipsureBI, so its permission check runs once for each
        /// instance.
        /// </summary>
        private MenuItem _shipsureBI;
        /// <summary>
        /// Recreated on every Refresh, each time with a new ValueChanged subscription. Cleanup
        /// calls the tree's own Cleanup before the field is dropped.
        /// </summary>
        private EntitySideNavigationTreeViewModel _sideListFilter;
        private string _selectedItemDisplayText;
        private string _selectedItemHeader;
        /// <summary>
        /// Row count of whichever detail list loaded last: pending activities, fixed assets or
        /// accruals. Each loader sets it to 0 when its result is empty or cancelled.
        /// </summary>
        private int _listTotalCount;

        private MenuItem _actions;


        /// <summary>
        /// Figures for the count tiles. GetPendingActivitiesCount replaces the whole object, and
        /// GetInterCompanySettlementCount then edits its inter-company fields in place.
        /// </summary>
        private PendingActivitiesOverviewCount _pendingActivitiesCount;
        /// <summary>
        /// Rows for controller, roll-and-clear, exchange-revaluation or fixed-asset clicks. It is
        /// null when no rows have loaded or the last load returned none.
        /// </summary>
        private SpecialisedObservableCollection<PendingActivitiesOverviewDetails> _pendingActivitiesDetails;
        /// <summary>
        /// Rows for the three accrual tiles. Unlike PendingActivitiesDetails, an empty load leaves
        /// this as an empty collection rather than null.
        /// </summary>
        private SpecialisedObservableCollection<PeriodEndOverviewAccrualDetailViewModel> _accrualsList;
        /// <summary>
        /// The row shown in the accrual side panel. It is set by ExecuteAccrualOtherDetailsCommand
        /// and is null when nothing matches.
        /// </summary>
        private PeriodEndOverviewAccrualDetailViewModel _accrualAdditionalDetails;

        /// <summary>
        /// Flag of the tile whose details are open, or null when none is open.
        /// GetPendingActivitiesDetails compares a click against it to decide between opening and
        /// collapsing, and LoadData clears it.
        /// </summary>
        private PeriodEndProcessOverviewEnum? _selectedPendingActitvityDetailFlag;
        /// <summary>
        /// These Is...Selected flags tell the view which detail panel to show.
        /// GetPendingActivitiesDetails sets them as a group from the clicked enum value.
        /// </summary>
        private bool _isInvoiceOrGLVoucherCountSelected;
        private bool _isControllerSelected;
        private bool _isRollAndClearSelected;
        private bool _isExchangeRevalSelected;
        private bool _isFixedAssetDepreciationSelected;
        private bool _isAccrualSelected;
        private bool _isOtherAccrualSelected;
        private bool _isPOAccrualSelected;
        private bool _isInterCompanySettlement;
        private string _accrualDate;


        /// <summary>
        /// Ribbon groups that are built on first read of their property and released in Cleanup.
        /// </summary>
        private MenuItem _searchActions;
        private MenuItem _accountsPayableAction;
        private MenuItem _costApprovalAction;
        private MenuItem _ledgerAction;
        private MenuItem _reports;
        private MenuItem _orderSeachAction;
        private MenuItem _invoiceComparatorAction;

        public MenuItem ShipsureBI
        {
            get
            {
                // The null-coalescing assignment builds the menu once and returns the cached
                // instance on later reads. The getter never returns null, because a
                // permission-less build still yields an empty large menu item.
                return _shipsureBI ?? (_shipsureBI = GetShipsureBI());
            }
        }
        public EntitySideNavigationTreeViewModel SideListFilter
        {
            get
            {
                return _sideListFilter;
            }
            set
            {
                // Set raises PropertyChanged only when the new value differs from the stored one,
                // so assigning the same instance again does not notify the view.
                Set(() => SideListFilter, ref _sideListFilter, value);
            }
        }
        public string SelectedItemDisplayText
        {
            get
            {
                return _selectedItemDisplayText;
            }
            set
            {
                // Header text above the dashboard. It shows the Global name after Refresh, a
                // company name and id after a lookup choice, or the tree item's Name after a tree
                // choice.
                Set(() => SelectedItemDisplayText, ref _selectedItemDisplayText, value);
            }
        }
        public string SelectedItemHeader
        {
            get
            {
                return _selectedItemHeader;
            }
            set
            {
                // Doubles as the lookup key for the period sub-type in
                // GetPendingActivitiesDetails, so it must hold the clicked flag's description when
                // that lookup runs.
                Set(() => SelectedItemHeader, ref _selectedItemHeader, value);
            }
        }
        public int ListTotalCount
        {
            get
            {
                return _listTotalCount;
            }
            set
            {
                Set(() => ListTotalCount, ref _listTotalCount, value);
            }
        }
        public MenuItem Actions
        {
            get
            {
                // Holds only the Refresh button. That button reloads data without rebuilding the
                // side filter.
                return _actions ?? (_actions = GetAction());
            }
        }

        public PendingActivitiesOverviewCount PendingActivitiesCount
        {
            get { return _pendingActivitiesCount; }
            set
            {
                Set(() => PendingActivitiesCount, ref _pendingActivitiesCount, value);
            }
        }

        public SpecialisedObservableCollection<PendingActivitiesOverviewDetails> PendingActivitiesDetails
        {
            get { return _pendingActivitiesDetails; }
            set
            {
                Set(() => PendingActivitiesDetails, ref _pendingActivitiesDetails, value);
            }
        }

        public SpecialisedObservableCollection<PeriodEndOverviewAccrualDetailViewModel> AccrualsList
        {
            get { return _accrualsList; }
            set
            {
                Set(() => AccrualsList, ref _accrualsList, value);
            }
        }

        public PeriodEndOverviewAccrualDetailViewModel AccrualAdditionalDetails
        {
            get { return _accrualAdditionalDetails; }
            set
            {
                Set(() => AccrualAdditionalDetails, ref _accrualAdditionalDetails, value);
            }
        }

        public PeriodEndProcessOverviewEnum? SelectedPendingActitvityDetailFlag
        {
            get { return _selectedPendingActitvityDetailFlag; }
            set
            {
                Set(() => SelectedPendingActitvityDetailFlag, ref _selectedPendingActitvityDetailFlag, value);
            }
        }

        public bool IsInvoiceOrGLVoucherCountSelected
        {
            get { return _isInvoiceOrGLVoucherCountSelected; }
            set
            {
                Set(() => IsInvoiceOrGLVoucherCountSelected, ref _isInvoiceOrGLVoucherCountSelected, value);
            }
        }

        public bool IsControllerSelected
        {
            get { return _isControllerSelected; }
            set
            {
                Set(() => IsControllerSelected, ref _isControllerSelected, value);
            }
        }

        public bool IsRollAndClearSelected
        {
            get { return _isRollAndClearSelected; }
            set
            {
                Set(() => IsRollAndClearSelected, ref _isRollAndClearSelected, value);
            }
        }

        public bool IsExchangeRevalSelected
        {
            get { return _isExchangeRevalSelected; }
            set
            {
                Set(() => IsExchangeRevalSelected, ref _isExchangeRevalSelected, value);
            }
        }

        public bool IsFixedAssetDepreciationSelected
        {
            get { return _isFixedAssetDepreciationSelected; }
            set
            {
                Set(() => IsFixedAssetDepreciationSelected, ref _isFixedAssetDepreciationSelected, value);
            }
        }

        /// <summary>
        /// True for any of the three accrual tiles. IsOtherAccrualSelected, IsPOAccrualSelected and
        /// IsInvoiceAccrualSelected narrow it to one type, which GetAccruableList turns into the
        /// request's AccrualType.
        /// </summary>
        public bool IsAccrualSelected
        {
            get { return _isAccrualSelected; }
            set
            {
                Set(() => IsAccrualSelected, ref _isAccrualSelected, value);
            }
        }

        public bool IsOtherAccrualSelected
        {
            get { return _isOtherAccrualSelected; }
            set
            {
                Set(() => IsOtherAccrualSelected, ref _isOtherAccrualSelected, value);
            }
        }

        public bool IsPOAccrualSelected
        {
            get { return _isPOAccrualSelected; }
            set
            {
                Set(() => IsPOAccrualSelected, ref _isPOAccrualSelected, value);
            }
        }

        /// <summary>
        /// Set for any of the six accounted or unaccounted AR/AP tiles. A click with this flag
        /// opens the inter-company screen instead of loading a list.
        /// </summary>
        public bool IsInterCompanySettlement
        {
            get { return _isInterCompanySettlement; }
            set
            {
                Set(() => IsInterCompanySettlement, ref _isInterCompanySettlement, value);
            }
        }

        public string AccrualDate
        {
            get { return _accrualDate; }
            set
            {
                Set(() => AccrualDate, ref _accrualDate, value);
            }
        }

        public MenuItem SearchActions
        {
            get
            {
                return _searchActions ?? (_searchActions = GetSearchActions());
            }
        }

        public MenuItem AccountsPayableAction
        {
            get
            {
                // A single large button that opens the payable-accounts screen.
                return _accountsPayableAction ?? (_accountsPayableAction = GetAccountsPayableAction());
            }
        }

        public MenuItem CostApprovalAction
        {
            get
            {
                // GetVesselCostApprovalAction builds an Entity Cost Approval button, and its
                // command opens entity invoice management with a null argument.
                return _costApprovalAction ?? (_costApprovalAction = GetVesselCostApprovalAction());
            }
        }

        public MenuItem LedgerAction
        {
            get
            {
                return _ledgerAction ?? (_ledgerAction = GetLedgerAction());
            }
        }

        public MenuItem Reports
        {
            get
            {
                return _reports ?? (_reports = GetReports());
            }
        }

        public MenuItem OrderSearchAction
        {
            get
            {
                // Permission-gated: without the key's Permission, the cached item has no children.
                return _orderSeachAction ?? (_orderSeachAction = GetOrderSearchAction());
            }
        }

        public MenuItem InvoiceComparatorAction
        {
            get
            {
                // Permission-gated like OrderSearchAction. The check happens only on first read,
                // so a later change of permission is not picked up until Cleanup drops the cached
                // item.
                return _invoiceComparatorAction ?? (_invoiceComparatorAction = GetInvoiceComparatorAction());
            }
        }

        private string _periodEndProcessDate;
        public string PeriodEndProcessDate
        {
            get
            {
                return _periodEndProcessDate;
            }
            set
            {
                Set(() => PeriodEndProcessDate, ref _periodEndProcessDate, value);
            }
        }

        private bool _isInvoiceAccrualSelected;

        /// <summary>
        /// Set together with the other accrual sub-flags in GetPendingActivitiesDetails. Neither
        /// LoadData nor the collapse branch resets it, unlike IsAccrualSelected.
        /// </summary>
        public bool IsInvoiceAccrualSelected
        {
            get { return _isInvoiceAccrualSelected; }
            set
            {
                Set(() => IsInvoiceAccrualSelected, ref _isInvoiceAccrualSelected, value);
            }
        }

        private AvailableDashboardsMenuViewModel _dashboard;
        /// <summary>
        /// Menu of the other available dashboards. It is created once in the constructor and not
        /// replaced by this class afterwards.
        /// </summary>
        public AvailableDashboardsMenuViewModel Dashboard
        {
            get
            {
                return _dashboard;
            }

            set
            {
                Set(() => Dashboard, ref _dashboard, value);
            }
        }

        /// <summary>
        /// Passes the screen title twice and a resource icon to the base. No data loads here;
        /// loading waits for Refresh.
        /// </summary>
        public SystemAdminDashboardStartViewModel() : base("System Admin Dashboard", "System Admin Dashboard", new ResourceIcon("FinanceGeometry"))
        {
            Dashboard = new AvailableDashboardsMenuViewModel();
        }

        /// <summary>
        /// The order matters. The side filter is built first, then the user id is read, then the
        /// data is loaded, and the base refresh runs last.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            // Each call builds a fresh tree that replaces the previous one in the bound property.
            SideListFilter = new EntitySideNavigationTreeViewModel(NavigationContext);
            // The tree's company lookup reports each choice to EntityCoyChanged, which may reload
            // the data.
            SideListFilter.AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, EntityCoyChanged);
            // Loads the tree first, because the lines after it read and change EntityCompany.
            SideListFilter.Refresh(null);
            SideListFilter.IsEntityCompanyOpen = false;
            // From here on, every tree selection change reloads the dashboard through
            // EntityCompanys_ValueChanged.
            SideListFilter.EntityCompany.ValueChanged += EntityCompanys_ValueChanged;
            // The neutral selection is set without raising ValueChanged. Otherwise the handler
            // attached just above would trigger an extra refresh before the user data is loaded.
            SideListFilter.EntityCompany.SetSelectedWithoutRaise(new FilterItemTree<UserMenuItem>(NavigationContext, null, null, null, null, new UserMenuItem { UserMenuItemType = UserMenuItemType.UserNature }, false));
            // The header initially shows the Global scope name, even though the item selected in
            // the tree is of type UserNature.
            SelectedItemDisplayText = EnumsHelper.GetEnumNameFromKeyValue(typeof(UserMenuItemType), EnumsHelper.GetKeyValue(UserMenuItemType.Global));

            // Matches the neutral tree selection set above. The first load therefore sends the
            // UserNature type with a null Identifier and CoyId.
            _menuItem = new UserMenuItem { UserMenuItemType = UserMenuItemType.UserNature };
            // The key is looked up, but the shown code does not read it further.
            var right = VMService.ModuleService.GetSecurityKey("EntityFinanceDashboard", "20A9E7CC-D278-42C3-AA0A-E3058A1874D8");

            // Formats as the abbreviated month name followed by the four-digit year, using the
            // current culture.
            PeriodEndProcessDate = DateTime.Today.ToString("MMM yyyy");
            // _userId must be loaded before LoadData, because SetInputParameter copies it into
            // both request parameter objects.
            await GetUserData();

            // base.Refresh runs only after LoadData has finished, including the inter-company
            // totals. Because Refresh is async void, its caller cannot await any of this, and an
            // exception other than cancellation surfaces from the async void method rather than to
            // the caller.
            await LoadData();
            base.Refresh(parameter);
        }

        /// <summary>
        /// Handles a choice in the accounting-company lookup. For example, a company named Alpha
        /// with id 001 is shown as "Alpha - 001" and becomes a UserCompany menu item with
        /// Identifier 001. SetInputParameter then copies that into Identifier and CoyId for both
        /// requests.
        /// </summary>
        private void EntityCoyChanged(AccountingCompanyPreviewViewModel obj)
        {
            if (obj != null && !string.IsNullOrWhiteSpace(obj.AccountingCompanyId))
            {
                SelectedItemDisplayText = obj.AccountingCompanyName + " - " + obj.AccountingCompanyId;
                _menuItem = new UserMenuItem { UserMenuItemType = UserMenuItemType.UserCompany, Identifier = obj.AccountingCompanyId };

                if (SideListFilter != null
                && SideListFilter.EntityCompany != null
                && SideListFilter.EntityCompany.SelectedItem != null)
                {
                    // The tree selection is cleared so that the company picked in the lookup is
                    // the only visible filter.
                    SideListFilter.EntityCompany.SelectedItem.IsSelected = false;
                }
                // Reloads the data only and keeps the current side filter, unlike Refresh.
                ExecuteRefresh();
            }
            else
            {
                // An empty or cleared company choice resets the lookup and does not reload the
                // data.
                if (SideListFilter != null && SideListFilter.AccountingCompanyLookup != null)
                {
                    SideListFilter.AccountingCompanyLookup.SelectedItem = null;
                }
            }
        }
        /// <summary>
        /// Handles a selection in the company tree. A missing event payload or an item with a null
        /// Name is ignored and nothing reloads.
        /// </summary>
        private void EntityCompanys_ValueChanged(object sender, EventArgs<IFilterItem> selectedEntity)
        {
            if (selectedEntity != null && selectedEntity.Data != null && selectedEntity.Data.Name != null)
            {
                SelectedItemDisplayText = selectedEntity.Data.Name;
                // The menu item falls back to null when the tree is gone. With a null menu item,
                // SetInputParameter sends only the user id.
                _menuItem = SideListFilter != null && SideListFilter.EntityCompany != null ? SideListFilter.EntityCompany.SelectedValue : null;
                // Reloads with the new menu item. SelectedItemDisplayText has already changed, so
                // the header updates before the data arrives.
                ExecuteRefresh();
            }
        }

        #region Fixed Asset Maintenance Page
        
        /// <summary>
        /// Commands for the fixed-asset detail rows. Each receives the clicked row as its parameter
        /// and is created once, then cached until Cleanup.
        /// </summary>
        RelayCommand<object> _navigateFixedAssetInvoiceCommand;
        public RelayCommand<object> NavigateFixedAssetInvoiceCommand
        {
            get { return _navigateFixedAssetInvoiceCommand ?? (_navigateFixedAssetInvoiceCommand = new RelayCommand<object>(NavigateFixedAssetInvoice)); }
        }

        RelayCommand<object> _navigateFixedAssetLedgerCommand;
        public RelayCommand<object> NavigateFixedAssetLedgerCommand
        {
            get { return _navigateFixedAssetLedgerCommand ?? (_navigateFixedAssetLedgerCommand = new RelayCommand<object>(NavigateFixedAssetLedger)); }
        }

        RelayCommand<object> _navigateFixedAssetPurchaseOrderCommand;
        public RelayCommand<object> NavigateFixedAssetPurchaseOrderCommand
        {
            get { return _navigateFixedAssetPurchaseOrderCommand ?? (_navigateFixedAssetPurchaseOrderCommand = new RelayCommand<object>(NavigateFixedAssetPurchaseOrder)); }
        }

        /// <summary>
        /// A new overview object carries only the company and the tab flags to the fixed-asset
        /// maintenance screen. The clicked row itself is not passed on.
        /// </summary>
        private void NavigateFixedAssetInvoice(object obj)
        {
            // Any other parameter, including null, fails the type test and nothing happens.
            if (obj is PendingActivitiesOverviewDetails)
            {
                PendingActivitiesOverviewDetails items = (PendingActivitiesOverviewDetails)obj;

                PendingActivitiesOverviewDetails periodeEndProcessOverview = new PendingActivitiesOverviewDetails();

                periodeEndProcessOverview.CoyId = items.CoyId;
                // Only the invoice flag is set, which the target screen receives alongside the
                // row's company.
                periodeEndProcessOverview.UnrecordedAssetsInvoiceSelected = true;
                periodeEndProcessOverview.UnrecordedAssetsLedgerSelected = false;
                periodeEndProcessOverview.PurchaseOrderSelected = false;


                // The target screen receives the new object, which carries CoyId from the row and
                // the three flags.
                VMService.ModuleNavigationService.AccountMaintenance.NavigateFixedAssetMaintenanceStartView(periodeEndProcessOverview);
            }
        }

        private void NavigateFixedAssetLedger(object obj)
        {
            if (obj is PendingActivitiesOverviewDetails)
            {
                PendingActivitiesOverviewDetails items = (PendingActivitiesOverviewDetails)obj;
                PendingActivitiesOverviewDetails periodeEndProcessOverview = new PendingActivitiesOverviewDetails();

                // Same target screen as the invoice command. Only the ledger flag is set here.
                periodeEndProcessOverview.CoyId = items.CoyId;
                periodeEndProcessOverview.UnrecordedAssetsInvoiceSelected = false;
                periodeEndProcessOverview.UnrecordedAssetsLedgerSelected = true;
                periodeEndProcessOverview.PurchaseOrderSelected = false;


                VMService.ModuleNavigationService.AccountMaintenance.NavigateFixedAssetMaintenanceStartView(periodeEndProcessOverview);
            }
        }

        private void NavigateFixedAssetPurchaseOrder(object obj)
        {
            if (obj is PendingActivitiesOverviewDetails)
            {
                PendingActivitiesOverviewDetails items = (PendingActivitiesOverviewDetails)obj;
                PendingActivitiesOverviewDetails periodeEndProcessOverview = new PendingActivitiesOverviewDetails();

                periodeEndProcessOverview.CoyId = items.CoyId;
                periodeEndProcessOverview.UnrecordedAssetsInvoiceSelected = false;
                periodeEndProcessOverview.UnrecordedAssetsLedgerSelected = true;
                periodeEndProcessOverview.PurchaseOrderSelected = true;


                // Same fixed-asset maintenance screen as the other two row commands, reached with
                // the row's company.
                VMService.ModuleNavigationService.AccountMaintenance.NavigateFixedAssetMaintenanceStartView(periodeEndProcessOverview);
            }
        }


        #endregion

        /// <summary>
        /// Opens the BI reports screen in this view's navigation context. The only path to it is
        /// the command on the ShipsureBI menu item.
        /// </summary>
        private void ShipsureBINavigation()
        {
            VMService.ModuleNavigationService.DundasBINavigation.NavigateDundasBI(NavigationContext);
        }

        #region Action Space items
        /// <summary>
        /// Builds a container MenuItem whose children are two large buttons, invoice search and PO
        /// search. Neither button is permission-checked.
        /// </summary>
        private MenuItem GetSearchActions()
        {
            var searchAction = new MenuItem();
            List<MenuItem> items = new List<MenuItem>();

            items.Add(new MenuItem("Invoice Search", "Invoice Search", "SearchGeometry",
                 new RelayCommand(SearchInvoice))
            { DisplaySize = DisplaySize.Large });

            // PO Search opens the entity order search dialog. That target differs from the one
            // used by the permission-gated Order Search button in GetOrderSearchAction.
            items.Add(new MenuItem("PO Search", "PO Search", "SearchGeometry",
              new RelayCommand(OrderSearch))
            { DisplaySize = DisplaySize.Large });

            if (items.Any())
            {
                searchAction.Items.AddRange(items);
            }

            return searchAction;
        }

        private void OrderSearch()
        {
            VMService.ModuleNavigationService.Common.NavigateToEntityOrderSearchDialogView(NavigationContext);
        }


        private void SearchInvoice()
        {
            // Opens entity invoice search without passing the navigation context or the current
            // filter.
            VMService.ModuleNavigationService.Invoicing.NavigateEntityInvoiceSearchView();
        }

        private MenuItem GetAccountsPayableAction()
        {
            var accountsPayableAction = new MenuItem();
            List<MenuItem> items = new List<MenuItem>();

            items.Add(new MenuItem("Accounts Payable", "Accounts Payable", "AccountsPayableGeometry",
                 new RelayCommand(NavigateToAccountsPayable))
            { DisplaySize = DisplaySize.Large });

            if (items.Any())
            {
                accountsPayableAction.Items.AddRange(items);
            }

            return accountsPayableAction;
        }
        private void NavigateToAccountsPayable()
        {
            // The payable-accounts screen is given an empty string instead of a company id, so the
            // current filter is not carried over.
            VMService.ModuleNavigationService.AccountsPayable.CreateEntityPayableAccounts(string.Empty);
        }

        private MenuItem GetVesselCostApprovalAction()
        {
            var accountsPayableAction = new MenuItem();
            List<MenuItem> items = new List<MenuItem>();

            items.Add(new MenuItem("Entity Cost Approval", "Entity Cost Approval", "InvoiceManagementGeometry",
                 new RelayCommand(NavigateToCostApproval))
            { DisplaySize = DisplaySize.Large });

            if (items.Any())
            {
                accountsPayableAction.Items.AddRange(items);
            }

            return accountsPayableAction;
        }
        private void NavigateToCostApproval()
        {
            // A null argument is passed, so the current company filter is not carried into invoice
            // management.
            VMService.ModuleNavigationService.Invoicing.InvoicingNavigateEntityInvoiceManagement(null);
        }

        private MenuItem GetLedgerAction()
        {
            var ledgerAction = new MenuItem();
            List<MenuItem> items = new List<MenuItem>();

            // The button label names the entity general ledger; its command opens the transaction
            // ledger with a null argument.
            items.Add(new MenuItem("Entity General Ledger", "Entity General Ledger", "LedgerGeometry",
                 new RelayCommand(NavigateToVesselLedger))
            { DisplaySize = DisplaySize.Large });

            if (items.Any())
            {
                ledgerAction.Items.AddRange(items);
            }

            return ledgerAction;
        }
        private void NavigateToVesselLedger()
        {
            VMService.ModuleNavigationService.Ledger.TransactionEntityAccountLedgerNavigation(null);
        }


        /// <summary>
        /// Unlike the other groups, the four reports sit inside one drop-down button, so the
        /// container holds at most that one child.
        /// </summary>
        private MenuItem GetReports()
        {
            var reports = new MenuItem();
            var reportDropDown = new MenuItemDropDownButton("Reports", "ManifestGeometry")
            { DisplaySize = DisplaySize.Large };

            reportDropDown.Items.Add(new MenuItem("Trial balance", "Trial balance", "ReportGeometry",
                 new RelayCommand(NavigateTrialBalance)));

            reportDropDown.Items.Add(new MenuItem("General Ledger", "General Ledger", "ReportGeometry",
                 new RelayCommand(NavigateGeneralLedgerBC1)));

            reportDropDown.Items.Add(new MenuItem("Balance Sheet", "Balance Sheet", "ReportGeometry",
                 new RelayCommand(NavigateBalanceSheet)));

            reportDropDown.Items.Add(new MenuItem("Running Cost Report", "Running Cost Report", "ReportGeometry",
                 new RelayCommand(NavigateRunningCost)));

            // The drop-down is added to the menu only when it has entries.
            if (reportDropDown.Items != null && reportDropDown.Items.Any())
            {
                reports.Items.Add(reportDropDown);
            }

            return reports;
        }

        private void NavigateTrialBalance()
        {
            VMService.ModuleNavigationService.AccountMaintenance.NavigateTrialBalanceDialogView(NavigationContext);
        }

        private void NavigateGeneralLedgerBC1()
        {
            // Opens the general ledger report with both extra arguments null, so no account or
            // period is preset.
            VMService.ModuleNavigationService.AccountMaintenance.VesselGeneralLedgerReportNavigationView(NavigationContext, null, null);
        }

        private void NavigateBalanceSheet()
        {
            // The report screens all receive NavigationContext, so they open in the same
            // navigation context as this dashboard.
            VMService.ModuleNavigationService.AccountMaintenance.NavigateBalanceSheetReportView(NavigationContext);
        }
        private void NavigateRunningCost()
        {
            VMService.ModuleNavigationService.AccountMaintenance.NavigateRunningCostReportNavigationView(NavigationContext);
        }

        private void ExecuteNavigateToAccrucals()
        {

        }

        /// <summary>
        /// These handlers back the bindable commands below and open their screens with a null
        /// argument, so neither the company filter nor the clicked tile is passed on.
        /// </summary>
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

        RelayCommand _navigateToControllerCommand;
        public RelayCommand NavigateToControllerCommand
        {
            // Each command is created on first read and cached. Cleanup sets the field to null, so
            // a later read would build a new one.
            get { return _navigateToControllerCommand ?? (_navigateToControllerCommand = new RelayCommand(ExecuteNavigateToController)); }
        }


        RelayCommand _navigateToRollAndClearCommand;
        public RelayCommand NavigateToRollAndClearCommand
        {
            get { return _navigateToRollAndClearCommand ?? (_navigateToRollAndClearCommand = new RelayCommand(ExecuteNavigateToRollAndClear)); }
        }

        RelayCommand _navigateToExchangeRevaluationCommand;
        public RelayCommand NavigateToExchangeRevaluationCommand
        {
            get { return _navigateToExchangeRevaluationCommand ?? (_navigateToExchangeRevaluationCommand = new RelayCommand(ExecuteNavigateToExchangeRevaluation)); }
        }

        RelayCommand _navigateToFixedAssetDepreciationCommand;
        public RelayCommand NavigateToFixedAssetDepreciationCommand
        {
            get { return _navigateToFixedAssetDepreciationCommand ?? (_navigateToFixedAssetDepreciationCommand = new RelayCommand(ExecuteNavigateToFixedAssetDepreciation)); }
        }

        RelayCommand _navigateToInterCompanySettlementCommand;
        public RelayCommand NavigateToInterCompanySettlementCommand
        {
            get { return _navigateToInterCompanySettlementCommand ?? (_navigateToInterCompanySettlementCommand = new RelayCommand(ExecuteNavigateToInterCompanySettlement)); }
        }

        RelayCommand _navigateToAccrucalsCommand;
        public RelayCommand NavigateToAccrucalsCommand
        {
            get { return _navigateToAccrucalsCommand ?? (_navigateToAccrucalsCommand = new RelayCommand(ExecuteNavigateToAccrucals)); }
        }

        private MenuItem GetInvoiceComparatorAction()
        {
            var invoiceComparator = new MenuItem();
            List<MenuItem> items = new List<MenuItem>();

            // Looked up only when the menu is first built, so a permission change after that is
            // not reflected until Cleanup releases the cached item.
            var securedKey = VMService.ModuleService.GetSecurityKey("FinanceDashboard", "0FD9392D-5D13-4CF4-9C8F-D14A61B9044C");
            // The Invoice Comparator button is added only when the user has this permission.
            // Otherwise the menu item is empty.
            if (securedKey != null && securedKey.Permission)
            {
                items.Add(new MenuItem("Invoice Comparator", "Invoice Comparator", new ResourceIcon("InvoiceComparatorGeometry"),
                    new RelayCommand(NavigateToInvoiceComparator))
                {
                    DisplaySize = DisplaySize.Large
                });
            }

            if (items.Any())
            {
                invoiceComparator.Items.AddRange(items);
            }

            return invoiceComparator;
        }

        private void NavigateToInvoiceComparator()
        {
            VMService.ModuleNavigationService.Invoicing.NavigateInvoiceComparator(null);
        }

        private MenuItem GetOrderSearchAction()
        {
            var orderSeachAction = new MenuItem();
            List<MenuItem> items = new List<MenuItem>();
            // Uses a separate key from the Invoice Comparator, so the two buttons are granted
            // independently.
            var securedKey = VMService.ModuleService.GetSecurityKey("FinanceDashboard", "DFC202BA-17C8-43BB-B3C9-062EE20E79B5");
            // The Order Search button is added only when the user has this permission. Otherwise
            // the menu item is empty.
            if (securedKey != null && securedKey.Permission)
            {
                items.Add(new MenuItem("Order Search", "Order Search", new ResourceIcon("SearchGeometry"),
                    new RelayCommand(NavigateToOrderSearch))
                {
                    DisplaySize = DisplaySize.Large
                });
            }

            if (items.Any())
            {
                orderSeachAction.Items.AddRange(items);
            }

            return orderSeachAction;
        }

        private void NavigateToOrderSearch()
        {
            // Opens order search in the current navigation context with a null second argument.
            VMService.ModuleNavigationService.Common.NavigateOrderSearch(NavigationContext, null);
        }

        #endregion

        #region New functionalities

        private RelayCommand<object> _pendingActiviesCountClickCommand;
        public RelayCommand<object> PendingActiviesCountClickCommand
        {
            // Bound to the count tiles. The parameter is expected to be a
            // PeriodEndProcessOverviewEnum, and any other non-null value clears the detail list
            // and the selection.
            get { return _pendingActiviesCountClickCommand ?? (_pendingActiviesCountClickCommand = new RelayCommand<object>(GetPendingActivitiesDetails)); }
        }

        private RelayCommand<PeriodEndOverviewAccrualDetailViewModel> _getAccrualOtherDetailsCommand;
        public RelayCommand<PeriodEndOverviewAccrualDetailViewModel> GetAccrualOtherDetailsCommand
        {
            // Bound to clicks on accrual rows. The clicked row is passed straight to
            // ExecuteAccrualOtherDetailsCommand.
            get { return _getAccrualOtherDetailsCommand ?? (_getAccrualOtherDetailsCommand = new RelayCommand<PeriodEndOverviewAccrualDetailViewModel>(ExecuteAccrualOtherDetailsCommand)); }
        }

        private MenuItem GetShipsureBI()
        {
            // Created with a large display size even when it ends up with no children.
            var actions = new MenuItem() { DisplaySize = DisplaySize.Large };

            var securedKeyForShipsurePortal = VMService.ModuleService.GetSecurityKey("EntityFinanceDashboard", "BA9189FC-844F-4A14-AF26-00D2EF441791");
            // The BI shortcut appears only with this permission. Without it an empty large menu
            // item is returned.
            if (securedKeyForShipsurePortal != null && securedKeyForShipsurePortal.Permission)
            {
                var exportBaseItem = new MenuItem("ShipSure BI", "Navigate to ShipSure Business Intelligence reports", new ResourceIcon("ArrowRightGeometry"),
                new RelayCommand(ShipsureBINavigation), null)
                { DisplaySize = DisplaySize.Large };

                actions.Items.Add(exportBaseItem);
            }

            return actions;
        }
        #endregion

        private MenuItem GetAction()
        {
            var actions = new MenuItem();

            // The button calls ExecuteRefresh, which reloads counts with the current filter but
            // does not recreate the side tree as Refresh(object) does.
            var refreshButton = new MenuItem("Refresh", "Refresh", "RefreshGeometry", new RelayCommand(ExecuteRefresh)) { DisplaySize = DisplaySize.Large };
            actions.Items.Add(refreshButton);

            return actions;
        }

        /// <summary>
        /// This is async void because it is bound as a command and fired from event handlers.
        /// Exceptions other than cancellation are not caught here.
        /// </summary>
        private async void ExecuteRefresh()
        {
            // Awaiting inside async void means a cancelled load completes quietly, because every
            // fetch catches OperationCanceledException itself.
            await LoadData();
        }

        /// <summary>
        /// Releases the current token without creating a new one, and the user call gets no token.
        /// A null user leaves _userId unchanged, which on the first load means null.
        /// </summary>
        private async Task GetUserData()
        {
            ReleaseCurrentCancelationToken();
            // AddIsBusy and RemoveIsBusy are paired through finally, so the busy state is released
            // even when the call throws.
            AddIsBusy();
            try
            {
                var user = await VMService.UserSessionData.GetCurrentUser();
                if (user != null)
                {
                    _userId = user.UserId;
                }
            }
            catch (OperationCanceledException) { /*Do Nothing*/ }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// A null lookup value does nothing; any other value triggers a full LoadData with the
        /// current filter.
        /// </summary>
        private async void OnCompanyPriorityTypeSelectionChanged(Lookup value)
        {
            if (value != null)
            {
                await LoadData();
            }
        }

        /// <summary>
        /// Example: for a Vessel item with Identifier V1 and OtherIdentifiers holding CoyId 042,
        /// the invoice parameters get Identifier and CoyId V1. The pending-activities parameters
        /// get Identifier V1 and CoyId 042. With a null _menuItem both objects carry only the user
        /// id.
        /// </summary>
        private void SetInputParameter()
        {
            _invoiceRequestParameters = new InvoiceRequestParameters();
            _invoiceRequestParameters.UserIdentifier = _userId;
            if (_menuItem != null)
            {
                // MenuItemType is sent as the enum member's description text, not its name or
                // numeric value.
                _invoiceRequestParameters.MenuItemType = EnumsHelper.GetDescription(_menuItem.UserMenuItemType);
                _invoiceRequestParameters.Identifier = _menuItem.Identifier;
                // CoyId and Identifier carry the same value for invoice requests, and the accrual
                // request below reads CoyId from here.
                _invoiceRequestParameters.CoyId = _menuItem.Identifier;
            }

            _pendingActivitiesRequestParameter = new PendingActivitiesRequestParameter();
            // The pending-activities object starts fresh, so PendingActivityType, sub-type and
            // TypeId from an earlier tile click are gone.
            _pendingActivitiesRequestParameter.UserIdentifier = _userId;
            if (_menuItem != null)
            {
                _pendingActivitiesRequestParameter.MenuItemType = EnumsHelper.GetDescription(_menuItem.UserMenuItemType);
                _pendingActivitiesRequestParameter.Identifier = _menuItem.Identifier;
                // CoyId is filled only for a Vessel item whose OtherIdentifiers dictionary has
                // entries, and the value is read from its "CoyId" key. For all other item types it
                // stays null.
                _pendingActivitiesRequestParameter.CoyId = _menuItem.UserMenuItemType == UserMenuItemType.Vessel
                    && _menuItem.OtherIdentifiers != null && _menuItem.OtherIdentifiers.Any() ? Convert.ToString(_menuItem.OtherIdentifiers["CoyId"]) : null;
            }
        }

        #region Load Data

        private async Task LoadData()
        {
            // Each reload clears the previous drill-down selection, so the detail panels never
            // show data for an earlier company filter.
            SelectedPendingActitvityDetailFlag = new PeriodEndProcessOverviewEnum?();
            // The chained assignment sets six flags to false. The three accrual sub-flags and
            // IsInvoiceOrGLVoucherCountSelected are left as they were.
            IsControllerSelected = IsRollAndClearSelected = IsExchangeRevalSelected = IsAccrualSelected = IsInterCompanySettlement = IsFixedAssetDepreciationSelected = false;
            // This runs before the fetches because they read the request parameters built here
            // from _userId and _menuItem.
            SetInputParameter();

            // The pending-activities count must finish before the inter-company totals run.
            // GetInterCompanySettlementCount writes into PendingActivitiesCount and does nothing
            // while it is null.
            await Task.WhenAll(GetPendingActivitiesCount());
            // Runs only after the counts have loaded, whether or not they succeeded. If the counts
            // came back null, this call still queries the services but writes nothing.
            await GetInterCompanySettlementCount();
        }

        /// <summary>
        /// Fetches the tile counts for the current filter and publishes them to
        /// PendingActivitiesCount.
        /// </summary>
        private async Task GetPendingActivitiesCount()
        {
            PendingActivitiesOverviewCount result = null;
            // Every fetch in this class replaces the shared cancellation token before it calls the
            // service. A cancelled call only leaves result null.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // Uses the pending-activities parameters from SetInputParameter. Its CoyId is null
                // except for Vessel items.
                result = await VMService.DataService.FinanceDashboardService.GetSystemAdminActivitiesCount(_pendingActivitiesRequestParameter, token);
            }
            catch (OperationCanceledException) { /*Do Nothing*/ }
            finally
            {
                RemoveIsBusy();
            }
            // A null result clears the counts, so the tiles do not keep figures from an earlier
            // filter.
            if (result != null)
            {
                PendingActivitiesCount = new PendingActivitiesOverviewCount();
                // The view sees two changes, first an empty object and then the result, because
                // each assignment is a different instance.
                PendingActivitiesCount = result;
            }
            else
            {
                // Setting null here also makes the following inter-company step skip its update.
                PendingActivitiesCount = null;
            }
        }

        /// <summary>
        /// Uses the invoice parameters, whose CoyId equals the menu item's Identifier.
        /// </summary>
        private async Task GetInvoiceCount()
        {
            // result starts as an empty list. It stays that way on cancellation and becomes null
            // only if the service returns null; both cases end as an empty cached list.
            var result = new List<InvoiceCountResponseOverview>();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.FinanceDashboardService.GetEntityInvoiceOverviewCount(_invoiceRequestParameters, token);
            }
            catch (OperationCanceledException) { /*Do Nothing*/ }
            finally
            {
                RemoveIsBusy();
            }
            // An empty result is stored as an empty list, never as null.
            if (result != null && result.Any())
            {
                _invoiceCountList = new List<InvoiceCountResponseOverview>(result);
            }
            else
            {
                _invoiceCountList = new List<InvoiceCountResponseOverview>();
            }
        }

        private async Task GetVoucherCount()
        {
            var result = new List<GlAwaitingApprovalVoucherCountResponse>();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // Reads GL vouchers awaiting approval with the same invoice parameters as
                // GetInvoiceCount.
                result = await VMService.DataService.FinanceDashboardService.GetEntityGeneralLedgerAwaitingApprovalVoucherList(_invoiceRequestParameters, token);
            }
            catch (OperationCanceledException) { /*Do Nothing*/ }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                _glVoucherCountList = new List<GlAwaitingApprovalVoucherCountResponse>(result);
            }
            else
            {
                _glVoucherCountList = new List<GlAwaitingApprovalVoucherCountResponse>();
            }
        }



        /// <summary>
        /// Click handler for the count tiles. It sets the panel flags from the clicked enum,
        /// prepares the request type fields, then loads one of three lists or opens the
        /// inter-company screen. For ControllerThreeMonths, IsControllerSelected becomes true and
        /// PendingActivityType becomes the Controller key value. The sub-type is the
        /// PeriodEndProcessOverviewPeriod member whose description equals that flag's description.
        /// </summary>
        private async void GetPendingActivitiesDetails(object selectedItem)
        {
            if (selectedItem != null)
            {
                if (selectedItem is PeriodEndProcessOverviewEnum)
                {
                    var selectedFlag = (PeriodEndProcessOverviewEnum)selectedItem;

                    // A second click on the flag that is already selected goes to the else branch
                    // and collapses the details. Any other flag, or a first click, loads that
                    // flag's details.
                    if (!(SelectedPendingActitvityDetailFlag != null && selectedFlag == SelectedPendingActitvityDetailFlag) || SelectedPendingActitvityDetailFlag == null)
                    {
                        // Recording the flag first lets a second click on the same tile take the
                        // collapse branch.
                        SelectedPendingActitvityDetailFlag = selectedFlag;
                        // The header is the flag's description, and the period lookup further down
                        // also uses it.
                        SelectedItemHeader = EnumsHelper.GetDescription(SelectedPendingActitvityDetailFlag.Value);
                        // The four controller tiles (uncleared entries and one, three and six
                        // months) share one panel.
                        IsControllerSelected = selectedFlag == PeriodEndProcessOverviewEnum.UnclearedEntries || selectedFlag == PeriodEndProcessOverviewEnum.ControllerThreeMonths
                            || selectedFlag == PeriodEndProcessOverviewEnum.ControllerSixMonths || selectedFlag == PeriodEndProcessOverviewEnum.ControllerOneMonth;
                        IsRollAndClearSelected = selectedFlag == PeriodEndProcessOverviewEnum.RollAndClearOneMonth || selectedFlag == PeriodEndProcessOverviewEnum.RollAndClearSixMonths
                            || selectedFlag == PeriodEndProcessOverviewEnum.RollAndClearThreeMonths || selectedFlag == PeriodEndProcessOverviewEnum.RollAndClearTwelveMonths;
                        IsExchangeRevalSelected = selectedFlag == PeriodEndProcessOverviewEnum.ExchangeRevalNoDate || selectedFlag == PeriodEndProcessOverviewEnum.ExchangeRevalSixMonths
                            || selectedFlag == PeriodEndProcessOverviewEnum.ExchangeRevalOneMonth || selectedFlag == PeriodEndProcessOverviewEnum.ExchangeRevalThreeMonths;
                        // Any of the three accrual tiles sets IsAccrualSelected. The three lines
                        // after it pick exactly one sub-type, because they test against distinct
                        // enum members.
                        IsAccrualSelected = selectedFlag == PeriodEndProcessOverviewEnum.InvoiceOrderAccruals || selectedFlag == PeriodEndProcessOverviewEnum.OtherAccruals || selectedFlag == PeriodEndProcessOverviewEnum.POAccruals;
                        IsOtherAccrualSelected = selectedFlag == PeriodEndProcessOverviewEnum.OtherAccruals;
                        IsPOAccrualSelected = selectedFlag == PeriodEndProcessOverviewEnum.POAccruals;
                        IsInvoiceAccrualSelected = selectedFlag == PeriodEndProcessOverviewEnum.InvoiceOrderAccruals;

                        IsInvoiceOrGLVoucherCountSelected = false;
                        // The three fixed-asset tiles share a panel and an endpoint and differ
                        // only in the TypeId set below.
                        IsFixedAssetDepreciationSelected = selectedFlag == PeriodEndProcessOverviewEnum.FixedAssetPurchaseOrder || selectedFlag == PeriodEndProcessOverviewEnum.FixedAssetUnrecordedInvoice
                            || selectedFlag == PeriodEndProcessOverviewEnum.FixedAssetUnrecordedLedger;
                        IsInterCompanySettlement = selectedFlag == PeriodEndProcessOverviewEnum.AccCompAPPosted || selectedFlag == PeriodEndProcessOverviewEnum.AccCompAPUnposted
                            || selectedFlag == PeriodEndProcessOverviewEnum.AccCompARPosted || selectedFlag == PeriodEndProcessOverviewEnum.UnAccCompAPPosted || selectedFlag == PeriodEndProcessOverviewEnum.UnAccCompAPUnposted
                            || selectedFlag == PeriodEndProcessOverviewEnum.UnAccCompARPosted;

                        // Stays null until the first LoadData has run SetInputParameter, so a
                        // click before that skips setting the type fields.
                        if (_pendingActivitiesRequestParameter != null)
                        {
                            if (IsControllerSelected || IsRollAndClearSelected || IsExchangeRevalSelected)
                            {
                                // If more than one flag were true, Controller wins over
                                // RollAndClear, and RollAndClear wins over ExchangeRevaluation.
                                // The three flags come from disjoint enum sets, so only one is
                                // ever true.
                                _pendingActivitiesRequestParameter.PendingActivityType = IsControllerSelected ? EnumsHelper.GetKeyValue(PeriodEndProcessOverviewModule.Controller)
                                : IsRollAndClearSelected ? EnumsHelper.GetKeyValue(PeriodEndProcessOverviewModule.RollAndClear) :
                                IsExchangeRevalSelected ? EnumsHelper.GetKeyValue(PeriodEndProcessOverviewModule.ExchangeRevalulation) : null;
                                // The header text doubles as a lookup key here. The description of
                                // the clicked flag must also be the description of a
                                // PeriodEndProcessOverviewPeriod member. If it is not, Enum.Parse
                                // throws and the detail list is never loaded.
                                var period = (PeriodEndProcessOverviewPeriod)Enum.Parse(typeof(PeriodEndProcessOverviewPeriod), EnumsHelper.GetEnumItemFromDescription(typeof(PeriodEndProcessOverviewPeriod), SelectedItemHeader));
                                // The sub-type sent is the key value of the matched period member,
                                // not its name.
                                _pendingActivitiesRequestParameter.PendingActivitySubType = EnumsHelper.GetKeyValue(period);
                            }
                        }

                        // Controller, roll-and-clear and exchange-revaluation entries share one
                        // list endpoint. They are told apart by the PendingActivityType and
                        // PendingActivitySubType set just above.
                        if (IsControllerSelected || IsRollAndClearSelected || IsExchangeRevalSelected)
                        {
                            // Loaded with the type and sub-type set just above on the shared
                            // parameter object.
                            await GetPendingActivitiesList();
                        }
                        else if (IsFixedAssetDepreciationSelected)
                        {
                            if (_pendingActivitiesRequestParameter != null)
                            {
                                // Maps the flag to 1, 2 or 3 so the fixed-asset endpoint returns
                                // only that category.
                                _pendingActivitiesRequestParameter.TypeId = GetFixedAssetTypeId(selectedFlag);
                            }
                            // Without parameters the request still runs, with a null parameter
                            // object.
                            await GetFixedAssetDetails(selectedFlag);
                        }
                        else if (IsInterCompanySettlement)
                        {
                            // Inter-company settlement loads no detail list here. It opens its own
                            // screen instead.
                            VMService.ModuleNavigationService.AccountMaintenance.NavigateInterCompanySettlementStartView(null);
                        }
                        else
                        {
                            // Anything not matched above falls through to the accrual list.
                            await GetAccruableList();
                        }
                    }
                    else
                    {
                        // Collapsing clears the selection and the panel flags but keeps the loaded
                        // lists and ListTotalCount as they were.
                        SelectedPendingActitvityDetailFlag = null;
                        IsControllerSelected = false;
                        IsRollAndClearSelected = false;
                        IsExchangeRevalSelected = false;
                        IsAccrualSelected = false;
                        IsFixedAssetDepreciationSelected = false;
                        IsInterCompanySettlement = false;
                    }
                }
                else
                {
                    // A non-enum parameter drops the pending-activity list and the selection but
                    // leaves the panel flags unchanged.
                    PendingActivitiesDetails = null;
                    SelectedPendingActitvityDetailFlag = null;
                }
            }
        }

        private async Task GetFixedAssetDetails(PeriodEndProcessOverviewEnum selectedFlag)
        {
            // A new collection is created for each request, so rows from the previous selection
            // are never mixed in.
            PendingActivitiesDetails = new SpecialisedObservableCollection<PendingActivitiesOverviewDetails>(NavigationContext);

            List<PendingActivitiesOverviewDetails> result = null;
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // The TypeId already set by the caller on the parameters decides which fixed-asset
                // rows come back.
                result = await VMService.DataService.FinanceDashboardService.GetEntityFixedAssetDetail(_pendingActivitiesRequestParameter, token);
            }
            catch (OperationCanceledException) { /*Do Nothing*/ }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                PendingActivitiesDetails.AddRange(result);
                // Count of the rows just added; the collection was empty before AddRange.
                ListTotalCount = PendingActivitiesDetails.Count();
            }
            else
            {
                // An empty or cancelled result sets the list to null rather than leaving it empty,
                // and the total resets to 0.
                PendingActivitiesDetails = null;
                ListTotalCount = 0;
            }
        }

        /// <summary>
        /// Sums one count column over all rows, with a null count counted as 0. For example, rows
        /// with 2, null and 3 give 5. Flags that are not fixed-asset flags give 0.
        /// </summary>
        private int GetFixedAssetCountByTypeId(PeriodEndProcessOverviewEnum selectedFlag, List<PendingActivitiesOverviewDetails> result)
        {
            switch (selectedFlag)
            {
                case PeriodEndProcessOverviewEnum.FixedAssetUnrecordedInvoice:
                    // Example: rows with UnrecordedAssetsInvoiceCount 4, null and 1 give 5 for the
                    // invoice flag.
                    return result.Sum(x => x.UnrecordedAssetsInvoiceCount.GetValueOrDefault());
                case PeriodEndProcessOverviewEnum.FixedAssetUnrecordedLedger:
                    return result.Sum(x => x.UnrecordedAssetsLedgerCount.GetValueOrDefault());
                case PeriodEndProcessOverviewEnum.FixedAssetPurchaseOrder:
                    return result.Sum(x => x.PurchaseOrderCount.GetValueOrDefault());

            }
            return 0;
        }

        /// <summary>
        /// The type id sent to the fixed-asset detail endpoint is 1 for unrecorded invoices, 2 for
        /// unrecorded ledger entries and 3 for purchase orders. Any other flag gives 0.
        /// </summary>
        private int GetFixedAssetTypeId(PeriodEndProcessOverviewEnum selectedFlag)
        {
            // The numbers must match what the fixed-asset detail endpoint expects for each
            // category; 0 reaches it only if a non-fixed-asset flag is passed.
            switch (selectedFlag)
            {
                case PeriodEndProcessOverviewEnum.FixedAssetUnrecordedInvoice:
                    return 1;
                case PeriodEndProcessOverviewEnum.FixedAssetUnrecordedLedger:
                    return 2;
                case PeriodEndProcessOverviewEnum.FixedAssetPurchaseOrder:
                    return 3;
            }
            return 0;
        }

        /// <summary>
        /// Returns the service's integer result, or 0 when cancelled. It sets no busy marker of its
        /// own, because the caller's AddIsBusy covers it.
        /// </summary>
        private async Task<int> UpdateAuxControlAccountInGeneralLedgerTransaction()
        {
            ReleaseCurrentCancelationToken();
            int result = 0;
            try
            {
                result = await VMService.DataService.AccountsServiceCoreAPI.UpdateAuxControlAccount(CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException) { /*Do Nothing*/ }
            return result;
        }

        /// <summary>
        /// Refreshes the six inter-company amounts on the existing PendingActivitiesCount. It first
        /// runs the aux control account update, then requests group totals as of today and filters
        /// them by company if one is selected.
        /// </summary>
        private async Task GetInterCompanySettlementCount()
        {
            // The busy marker is added before the first await, and the finally further down
            // removes it once the totals request ends.
            AddIsBusy();
            ReleaseCurrentCancelationToken();

            // The aux control account update is awaited before the totals are read, so that the
            // totals reflect it. A cancelled update yields 0 and the totals are still fetched.
            var updateResponse = await UpdateAuxControlAccountInGeneralLedgerTransaction();

            // The filter is the pending-activities Identifier, which for a lookup's UserCompany
            // item is the company id. Under the neutral UserNature item it is null, so group
            // totals are shown.
            var coyId = _pendingActivitiesRequestParameter != null ? _pendingActivitiesRequestParameter.Identifier : null;
            // This is today's date at midnight, the same value as DateTime.Today. It is used as
            // the settlement cut-off.
            var settleDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day);

            List<InterCompanyTotalsResponse> result = null;
            try
            {
                // Totals are requested for all companies. Any company filter is applied
                // afterwards, in memory.
                result = await VMService.DataService.AccountsServiceCoreAPI.GetGroupInterCompanyTotals(new GetGroupInterCompanyTotalsRequest() { CutOffDate = settleDate, ShowOnlyAssignCoyData = false }, CreateCurrentCancelationToken());

            }
            catch (OperationCanceledException) { /*Do Nothing*/ }
            finally
            {
                RemoveIsBusy();
            }
            // Totals are merged only into an existing count object. A failed or empty response
            // leaves the inter-company figures unchanged.
            if (result != null && result.Any() && PendingActivitiesCount != null)
            {
                // With a company filter, only that company's rows are summed. A company that has
                // no rows gets zeros rather than the group totals.
                if (!string.IsNullOrWhiteSpace(coyId))
                {
                    // Equals on a string compares ordinally and is case-sensitive, so "abc" does
                    // not match "ABC".
                    if (result.Any(x => x.AccountingCompanyId.Equals(coyId)))
                    {
                        // Example: rows for company A with AR posted 1.10 and 2.20 and for company
                        // B with 5.00 give 3.30 when the filter is A.
                        result = result.Where(x => x.AccountingCompanyId.Equals(coyId)).ToList();
                        // Null amounts count as 0. Math.Round without a mode rounds half to even,
                        // so a decimal sum of 2.345 shows as 2.34.
                        PendingActivitiesCount.AccCompARPosted = Math.Round(result.Sum(x => x.AccountedCompanyAccRecivablePosted.GetValueOrDefault()), 2);
                        PendingActivitiesCount.AccCompAPUnposted = Math.Round(result.Sum(x => x.AccountedCompanyAccPayableUnposted.GetValueOrDefault()), 2);
                        PendingActivitiesCount.AccCompAPPosted = Math.Round(result.Sum(x => x.AccountedCompanyAccPayablePosted.GetValueOrDefault()), 2);

                        PendingActivitiesCount.UnAccCompARPosted = Math.Round(result.Sum(x => x.UnaccountedCompanyAccRecivablePosted.GetValueOrDefault()), 2);
                        PendingActivitiesCount.UnAccCompAPUnposted = Math.Round(result.Sum(x => x.UnaccountedCompanyAccPayableUnposted.GetValueOrDefault()), 2);
                        PendingActivitiesCount.UnAccCompAPPosted = Math.Round(result.Sum(x => x.UnaccountedCompanyAccPayablePosted.GetValueOrDefault()), 2);
                    }
                    else
                    {
                        // Zeros rather than the previous figures, so a company with no
                        // inter-company rows never shows another company's totals.
                        PendingActivitiesCount.AccCompARPosted = 0;
                        PendingActivitiesCount.AccCompAPUnposted = 0;
                        PendingActivitiesCount.AccCompAPPosted = 0;

                        PendingActivitiesCount.UnAccCompARPosted = 0;
                        PendingActivitiesCount.UnAccCompAPUnposted = 0;
                        PendingActivitiesCount.UnAccCompAPPosted = 0;
                    }
                }

                else
                {
                    // Without a company filter every row is summed, so the tiles show totals for
                    // the whole group.
                    PendingActivitiesCount.AccCompARPosted = Math.Round(result.Sum(x => x.AccountedCompanyAccRecivablePosted.GetValueOrDefault()), 2);
                    PendingActivitiesCount.AccCompAPUnposted = Math.Round(result.Sum(x => x.AccountedCompanyAccPayableUnposted.GetValueOrDefault()), 2);
                    PendingActivitiesCount.AccCompAPPosted = Math.Round(result.Sum(x => x.AccountedCompanyAccPayablePosted.GetValueOrDefault()), 2);

                    PendingActivitiesCount.UnAccCompARPosted = Math.Round(result.Sum(x => x.UnaccountedCompanyAccRecivablePosted.GetValueOrDefault()), 2);
                    PendingActivitiesCount.UnAccCompAPUnposted = Math.Round(result.Sum(x => x.UnaccountedCompanyAccPayableUnposted.GetValueOrDefault()), 2);
                    PendingActivitiesCount.UnAccCompAPPosted = Math.Round(result.Sum(x => x.UnaccountedCompanyAccPayablePosted.GetValueOrDefault()), 2);
                }

                // The fields were changed on the same instance, so the view has to be notified
                // explicitly.
                RaisePropertyChanged(() => PendingActivitiesCount);
            }
        }

        /// <summary>
        /// Loads the accrual rows of the chosen type for the filtered company into a fresh
        /// AccrualsList and updates ListTotalCount.
        /// </summary>
        private async Task GetAccruableList()
        {
            if (AccrualsList != null)
            {
                // Empties the currently bound list straight away, so old rows disappear before the
                // new collection replaces it.
                AccrualsList.Clear();
            }
            List<PeriodEndOverviewAccrualDetail> result = null;
            // Defaults to PO accrual when none of the three accrual flags is set.
            AccrualTypes accrualType = AccrualTypes.POAccrual;
            // If more than one sub-flag were set, invoice wins over other and other wins over PO.
            // GetPendingActivitiesDetails sets at most one of them.
            if (IsInvoiceAccrualSelected)
            {
                accrualType = AccrualTypes.InvoiceAccrual;
            }
            else if (IsOtherAccrualSelected)
            {
                accrualType = AccrualTypes.OtherAccrual;
            }
            else if (IsPOAccrualSelected)
            {
                accrualType = AccrualTypes.POAccrual;
            }

            // A new collection replaces the one cleared above, so the busy indicator and rows
            // belong to this request only.
            AccrualsList = new SpecialisedObservableCollection<PeriodEndOverviewAccrualDetailViewModel>(NavigationContext);
            // Without parameters, which means no LoadData has run yet, the new list stays empty
            // and ListTotalCount keeps its old value.
            if (_pendingActivitiesRequestParameter != null)
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                // The busy state is set on the new collection rather than on the view model, as it
                // is in the count loads.
                AccrualsList.AddIsBusy();
                try
                {
                    // The company comes from the invoice request parameters, which hold the
                    // filtered company id. It is null when no company is selected.
                    result = await VMService.DataService.AccountsServiceCoreAPI.FetchEntityAccrualDetailsOverview(new EntityAccrualDetailsOverviewRequest() { UserIdentifier = _invoiceRequestParameters.UserIdentifier, CoyId = _invoiceRequestParameters.CoyId, AccrualType = accrualType }, token);
                }
                catch (OperationCanceledException) { /*Do Nothing*/ }
                finally
                {
                    AccrualsList.RemoveIsBusy();
                }
                if (result != null && result.Any())
                {
                    // Each result row is wrapped in its own detail view model that shares this
                    // navigation context.
                    AccrualsList.AddRange(result.Select(x => new PeriodEndOverviewAccrualDetailViewModel(x, NavigationContext)).ToList());
                    ListTotalCount = result.Count();
                }
                else
                {
                    // The list is kept as an empty collection here rather than set to null, unlike
                    // the pending-activity lists.
                    AccrualsList.Clear();
                    // Zero is written only on this path; a skipped request above leaves the count
                    // untouched.
                    ListTotalCount = 0;
                }
            }
        }

        /// <summary>
        /// Loads the controller, roll-and-clear or exchange-revaluation rows for the type and
        /// sub-type already set on the request parameter.
        /// </summary>
        private async Task GetPendingActivitiesList()
        {
            // A fresh collection for each request, so rows from the previous tile are not mixed
            // in.
            PendingActivitiesDetails = new SpecialisedObservableCollection<PendingActivitiesOverviewDetails>(NavigationContext);

            List<PendingActivitiesOverviewDetails> result = null;
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            // The busy marker is set on the collection itself, so it is the new, still empty list
            // that shows as busy.
            PendingActivitiesDetails.AddIsBusy();
            try
            {
                result = await VMService.DataService.FinanceDashboardService.GetEntityPendingActivitiesOverviewDetailsByType(_pendingActivitiesRequestParameter, token);
            }
            catch (OperationCanceledException) { /*Do Nothing*/ }
            finally
            {
                PendingActivitiesDetails.RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                PendingActivitiesDetails.AddRange(result);
                // Counted from the service result, which here equals the number of rows added.
                ListTotalCount = result.Count();
            }
            else
            {
                // Null rather than an empty list, the same convention as GetFixedAssetDetails.
                PendingActivitiesDetails = null;
                ListTotalCount = 0;
            }
        }

        #endregion

        /// <summary>
        /// Shows the first accrual row of the same accounting company as the clicked row. A null
        /// selection, or a company no longer in the list, clears the detail panel.
        /// </summary>
        private void ExecuteAccrualOtherDetailsCommand(PeriodEndOverviewAccrualDetailViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                // Matching is by AccountingCompanyId alone. Clicking the second of two rows for
                // the same company therefore shows the first.
                if (AccrualsList.Any(x => x.AccountingCompanyId == selectedItem.AccountingCompanyId))
                {
                    var result = AccrualsList.FirstOrDefault(x => x.AccountingCompanyId == selectedItem.AccountingCompanyId);
                    AccrualAdditionalDetails = result;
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

        #region BaseViewModel Override
        /// <summary>
        /// Releases child view models and menus and drops the cached commands, so the lazy getters
        /// would rebuild them if the view model were reused.
        /// </summary>
        public override void Cleanup()
        {
            // Each owned child is cleaned up before its field is nulled, and base.Cleanup runs
            // after all of them.
            if (_sideListFilter != null)
            {
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }
            if (_invoiceCountList != null)
            {
                // The plain lists hold no view models, so clearing or dropping the reference is
                // enough.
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
                // The backing fields are cleared directly rather than through the properties, so
                // no change notifications are raised here.
                _pendingActivitiesCount.Cleanup();
                _pendingActivitiesCount = null;
            }
            if (_pendingActivitiesDetails != null)
            {
                _pendingActivitiesDetails.Cleanup();
                _pendingActivitiesDetails = null;
            }
            if (_accrualsList != null)
            {
                _accrualsList.Cleanup();
                _accrualsList = null;
            }
            if (_accrualAdditionalDetails != null)
            {
                _accrualAdditionalDetails.Cleanup();
                _accrualAdditionalDetails = null;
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
            if (_reports != null)
            {
                _reports.Cleanup();
                _reports = null;
            }
            if (_ledgerAction != null)
            {
                _ledgerAction.Cleanup();
                _ledgerAction = null;
            }
            // Resets the open tile so a reused instance starts with no detail panel selected.
            if (_selectedPendingActitvityDetailFlag != null)
            {
                _selectedPendingActitvityDetailFlag = null;
            }
            if (_invoiceComparatorAction != null)
            {
                _invoiceComparatorAction.Cleanup();
                _invoiceComparatorAction = null;
            }
            if (_orderSeachAction != null)
            {
                _orderSeachAction.Cleanup();
                _orderSeachAction = null;
            }
            // Dropping the cached commands makes their getters build new ones on the next read.
            _pendingActiviesCountClickCommand = null;
            _getAccrualOtherDetailsCommand = null;
            _navigateToControllerCommand = null;
            _navigateToAccrucalsCommand = null;
            _navigateToExchangeRevaluationCommand = null;
            _navigateToFixedAssetDepreciationCommand = null;
            _navigateToRollAndClearCommand = null;
            _navigateFixedAssetInvoiceCommand = null;
            _navigateFixedAssetLedgerCommand = null;
            _navigateFixedAssetPurchaseOrderCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}

/*
 * Drives the vessel invoice management detail screen. It holds a set of invoice tabs (comparator,
 * non-PO, commitments, agent advances, agent invoices, crew), header facts about the selected
 * accounting company, permission-gated action menus and an awaiting-approval count header. Refresh
 * receives a VesselFilterItem, which sets SelectedMenu, then reads navigation values from the
 * item's OtherIdentifiers and calls OnMenuItemSelected. For fleet management items, that path
 * loads the company, its additional info and the counts together, then the accounts payable
 * summary; other items load only the counts. All loaders share the base class's current
 * cancellation token and busy counter, and Refresh relies on the tab fields that InitialiseItems
 * creates.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Filters;
using EvraTo.Framework.Common.Module.ViewModel.VesselQuickLinks;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.AgentsAdvancesOrInvoice;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.Comparator;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.Commitments;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.Crew;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.VesselInvoiceManagement
{
    /// <summary>
    /// Detail half of a list/detail screen; the base class supplies navigation context, busy
    /// tracking, the current cancellation token and the Refresh and Cleanup hooks used below.
    /// </summary>
    public class VesselInvoiceManagementDetailViewModel : Common.Module.Patterns.ListDetailView.DetailViewModel
    {

        #region Fields

        /// <summary>
        /// Refresh writes this field directly from navigation values, which skips the property
        /// setter's push to the tabs and its count reload, and then raises the change itself.
        /// </summary>
        private bool _isShowAllDepartment = false;
        private AccountingCompanyDetailViewModel _accountingCompanyDetail;
        private ComparatorTabViewModel _comparatorTabViewModel;
        private VesselNonPOTabViewModel _nonPOTabViewModel;
        private CommitmentsTabViewModel _commitmentsTab;
        /// <summary>
        /// Result of the company lookup by id; ManagementTypeDescription is read from it and
        /// NavigateVessel depends on the identifier it supplies.
        /// </summary>
        private AccCompanyDetail _accountingCompany;
        /// <summary>
        /// Comes from the "CoyId" navigation value and is cleared on every SelectedMenu assignment.
        /// </summary>
        private string _accountingCompanyId;
        private string _headerTitle;
        private VesselFilterItem _selectedVessel;
        /// <summary>
        /// Last My Responsibilities item passed to Refresh; Cleanup releases it.
        /// </summary>
        private VesselFilterItem _myResponsibilityMenuItem;
        /// <summary>
        /// Backing field of SelectedMenu; GetAccountingCompanyAsync overwrites its Identifier in
        /// place for fleet management companies.
        /// </summary>
        private UserMenuItem _selectedMenu;
        private bool _headerIsVisible;
        private SpecialisedObservableCollection<MenuItem> _actions;
        private KPI _accountingCompanyManagement;
        private string _accountingCompanyTitle;
        private string _accountingCompanyDisplay;
        private string _statusId;
        /// <summary>
        /// Accounts payable summary that UpdateValues reads; reset to null at the start of each
        /// lookup and left null when the lookup is cancelled.
        /// </summary>
        private AccountsPayableAccountingCompanyPreview _baseParameter;
        /// <summary>
        /// Vessel management detail id copied from the first VesselManagementDetail entry of a
        /// fleet management company.
        /// </summary>
        private string _welnerenId;
        private VesselManagementDetailViewModel _showVesselMappedDetails;
        private bool _isShowAllDepartmentVisible;
        /// <summary>
        /// The four menu fields below are built lazily by their property getters and dropped in
        /// Cleanup.
        /// </summary>
        private MenuItem _searchActions;
        private MenuItem _comparatorActions;
        private MenuItem _reports;
        private MenuItem _npInvoiceActions;
        private InvoiceSummaryForApprovalViewModel _invoiceCountHeader;
        /// <summary>
        /// Set from the "AwaitingInvoiceApprovalType" navigation value and cleared at the start of
        /// each Refresh; it decides which tab Refresh selects.
        /// </summary>
        private AwaitingApprovalInvoiceTypeEnum? _awaitingApprovalInvoiceType;
        /// <summary>
        /// Both agent fields use the same tab type; the enum value passed to the constructor in
        /// InitialiseItems tells advances apart from agent invoices.
        /// </summary>
        private AgentsAdvancesTabViewModel _agentsAdvancesTabViewModel;
        private AgentsAdvancesTabViewModel _agentsInvoicesTabViewModel;
        private CrewTabViewModel _crewTabViewModel;
        private bool _isLedgerModuleAccess;
        private VesselQuickLinksViewModel _quickLinks;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Runtime constructor with no body; the tab set comes from the InitialiseItems override.
        /// </summary>
        public VesselInvoiceManagementDetailViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
        }

        /// <summary>
        /// Design-time constructor using the design navigation context; in design mode
        /// InitialiseItems returns tabs built with parameterless constructors and keeps no tab
        /// fields.
        /// </summary>
        public VesselInvoiceManagementDetailViewModel() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            Initialise();
        }

        #endregion Constructor

        #region Properties

        public AccountingCompanyDetailViewModel AccountingCompanyDetail
        {
            get
            {
                return _accountingCompanyDetail;
            }
            set
            {
                // Replaced only when GetAccountCompanyAdditionalInfo gets a non-null entity; a
                // cancelled or empty load keeps the previous value.
                Set(() => AccountingCompanyDetail, ref _accountingCompanyDetail, value);
            }
        }


        public AccCompanyDetail AccountingCompany
        {
            get
            {
                return _accountingCompany;
            }
            set
            {
                Set(() => AccountingCompany, ref _accountingCompany, value);
                // ManagementTypeDescription is derived from AccountingCompany, so bindings must be
                // told it changed too.
                RaisePropertyChanged(() => ManagementTypeDescription);
            }
        }
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set { Set(() => AccountingCompanyId, ref _accountingCompanyId, value); }
        }

        /// <summary>
        /// Reads the office type description of the first VesselManagementDetail entry only; null
        /// when the company, the list, the first entry's office type or its description is missing
        /// or empty. With two entries, the second one is never shown.
        /// </summary>
        public string ManagementTypeDescription
        {
            get
            {
                if (AccountingCompany != null && AccountingCompany.VesselManagementDetail != null && AccountingCompany.VesselManagementDetail.Any() && AccountingCompany.VesselManagementDetail.FirstOrDefault().VesselManagementOfficeType != null && !string.IsNullOrEmpty(AccountingCompany.VesselManagementDetail.FirstOrDefault().VesselManagementOfficeType.VmoDesc))
                {
                    return AccountingCompany.VesselManagementDetail.FirstOrDefault().VesselManagementOfficeType.VmoDesc;
                }
                else
                    return null;

            }
        }

        /// <summary>
        /// These three values are plain auto properties with no notification;
        /// GetVesselManagemenetDetailsForSelectedMenu raises their changes explicitly after filling
        /// them.
        /// </summary>
        public string AccountingCompanyStatusDescription
        {
            get;
            set;
        }

        public DateTime? FinancialYearEndDate
        {
            get;
            set;
        }
        public DateTime? FinancialYearStartDate
        {
            get;
            set;
        }

        public string HeaderTitle
        {
            get
            { return _headerTitle; }
            set
            { Set(() => HeaderTitle, ref _headerTitle, value); }
        }

        /// <summary>
        /// Every assignment, even one that Set treats as unchanged, pushes the item's Entity into
        /// SelectedMenu, and null clears it. That assignment also clears AccountingCompanyId.
        /// </summary>
        public VesselFilterItem SelectedVessel
        {
            get
            {
                return _selectedVessel;
            }

            set
            {
                Set(() => SelectedVessel, ref _selectedVessel, value);

                if (value != null)
                {
                    SelectedMenu = value.Entity;
                }
                else
                {
                    SelectedMenu = null;
                }
            }
        }

        /// <summary>
        /// The setter stores the value without raising a change and always clears
        /// AccountingCompanyId. Fleet management items show the header and keep the current title.
        /// Other items with display text take that text as the title and hide the header. Items
        /// with null text leave both as they are.
        /// </summary>
        public UserMenuItem SelectedMenu
        {
            get
            {
                return _selectedMenu;
            }

            set
            {
                _selectedMenu = value;
                AccountingCompanyId = null;
                if (value != null && value.DisplayText != null && value.UserMenuItemType == UserMenuItemType.FleetManagement)
                {
                    HeaderIsVisible = true;
                }
                else if (value != null && value.DisplayText != null)
                {
                    HeaderTitle = value.DisplayText;
                    HeaderIsVisible = false;
                }

                // SetChildItemSelected is async void, so the child selection in the vessel filter
                // finishes after this setter returns.
                if (SelectedVessel != null)
                {
                    if (SelectedVessel.Entity.UserMenuItemType == UserMenuItemType.FleetManagement)
                    {
                        SetChildItemSelected();
                    }
                }
            }
        }

        public bool HeaderIsVisible
        {
            get
            { return _headerIsVisible; }
            set
            { Set(() => HeaderIsVisible, ref _headerIsVisible, value); }
        }

        /// <summary>
        /// Built once on first read, so permission checks are evaluated then; later change
        /// notifications re-read the same collection and do not re-check permissions.
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> Actions
        {
            get
            {
                return _actions ?? (_actions = new SpecialisedObservableCollection<MenuItem>(GetActions()));
            }
        }

        /// <summary>
        /// Traffic-light status of the company, set only by UpdateValues.
        /// </summary>
        public KPI AccountingCompanyManagement
        {
            get { return _accountingCompanyManagement; }
            set { Set(() => AccountingCompanyManagement, ref _accountingCompanyManagement, value); }
        }

        public string AccountingCompanyTitle
        {
            get { return _accountingCompanyTitle; }
            set { Set(() => AccountingCompanyTitle, ref _accountingCompanyTitle, value); }
        }

        public string AccountingCompanyDisplay
        {
            get { return _accountingCompanyDisplay; }
            set { Set(() => AccountingCompanyDisplay, ref _accountingCompanyDisplay, value); }
        }

        public string StatusId
        {
            get { return _statusId; }
            set { Set(() => StatusId, ref _statusId, value); }
        }

        /// <summary>
        /// Shown only when the comparator tab exists and is not selected; see
        /// ShowAllDepartmentVisible.
        /// </summary>
        public bool IsShowAllDepartment
        {
            get
            {
                return _isShowAllDepartment;
            }

            set
            {
                // The block below runs only when Set reports a change. It copies the flag to the
                // five tabs that take it (the comparator tab has no such setting) and then reloads
                // the count header.
                if (Set(() => IsShowAllDepartment, ref _isShowAllDepartment, value))
                {
                    if (_nonPOTabViewModel != null)
                    {
                        _nonPOTabViewModel.IsShowAllDepartment = _isShowAllDepartment;
                    }
                    if (_commitmentsTab != null)
                    {
                        _commitmentsTab.IsShowAllDepartment = _isShowAllDepartment;

                    }
                    if (_agentsAdvancesTabViewModel != null)
                    {
                        _agentsAdvancesTabViewModel.IsShowAllDepartment = _isShowAllDepartment;
                    }
                    if (_agentsInvoicesTabViewModel != null)
                    {
                        _agentsInvoicesTabViewModel.IsShowAllDepartment = _isShowAllDepartment;

                    }
                    if (_crewTabViewModel != null)
                    {
                        _crewTabViewModel.IsShowAllDepartment = _isShowAllDepartment;
                    }
                    // The task is not awaited; GetInvoiceCountHeader handles its own busy state
                    // and cancellation.
                    var task = GetInvoiceCountHeader();
                }
            }
        }
        public VesselManagementDetailViewModel ShowVesselMappedDetails
        {
            get { return _showVesselMappedDetails; }

            set { Set(() => ShowVesselMappedDetails, ref _showVesselMappedDetails, value); }
        }
        /// <summary>
        /// Kept in step with the comparator tab's selection by ShowAllDepartmentVisible, which the
        /// comparator tab receives as a callback.
        /// </summary>
        public bool IsShowAllDepartmentVisible
        {
            get
            {
                return _isShowAllDepartmentVisible;
            }

            set
            {
                Set(() => IsShowAllDepartmentVisible, ref _isShowAllDepartmentVisible, value);
            }
        }
        public MenuItem SearchActions
        {
            get { return _searchActions ?? (_searchActions = GetSearchActions()); }
        }

        /// <summary>
        /// Unlike the other menus this one has a setter, because ShowAllDepartmentVisible can
        /// replace it once the comparator tab exists.
        /// </summary>
        public MenuItem ComparatorActions
        {
            get { return _comparatorActions ?? (_comparatorActions = GetComparatorActions()); }
            set { Set(() => ComparatorActions, ref _comparatorActions, value); }
        }
        public MenuItem Reports
        {
            get { return _reports ?? (_reports = GetReports()); }
        }

        public MenuItem NPInvoiceActions
        {
            get { return _npInvoiceActions ?? (_npInvoiceActions = GetNonPOInvoiceActions()); }
        }

        /// <summary>
        /// Replaced only when a count request returns a result; a cancelled or empty request keeps
        /// the previous header.
        /// </summary>
        public InvoiceSummaryForApprovalViewModel InvoiceCountHeader
        {
            get { return _invoiceCountHeader; }

            set { Set(() => InvoiceCountHeader, ref _invoiceCountHeader, value); }
        }
        public VesselQuickLinksViewModel QuickLinks
        {
            get
            { return _quickLinks; }

            set
            { Set(() => QuickLinks, ref _quickLinks, value); }
        }

        private RelayCommand _navigateVesselCommand;

        public RelayCommand NavigateVesselCommand
        {
            // Navigates with the selected menu's Identifier; for fleet management items that is
            // the VesId set by GetAccountingCompanyAsync.
            get { return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand(NavigateVessel)); }
        }

        private RelayCommand _showVesselMappedDetailsCommand;

        /// <summary>
        /// The property name is bound as spelled; it runs GetVesselMappedDetails.
        /// </summary>
        public RelayCommand ShwowVesselMappedDetailsCommand
        {
            get { return _showVesselMappedDetailsCommand ?? (_showVesselMappedDetailsCommand = new RelayCommand(GetVesselMappedDetails)); }
        }

        #endregion Properties

        #region Methods

        #region Public Methods

        /// <summary>
        /// Loads extra company info under the caller's token. Cancellation is swallowed and leaves
        /// the entity null, so the current AccountingCompanyDetail stays.
        /// </summary>
        private async Task GetAccountCompanyAdditionalInfo(string coyId, CancellationToken token)
        {
            AccountingCompanyDetail entity = null;
            try
            {
                entity = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanyAdditionalInfo(coyId, token);
            }
            catch (OperationCanceledException) { }

            if (entity != null)
            {
                AccountingCompanyDetail = new AccountingCompanyDetailViewModel(entity, NavigationContext);
            }
        }

        /// <summary>
        /// Replaces AccountingCompany, possibly with null. Callers must have set _selectedMenu,
        /// which is dereferenced without a check. For fleet management companies that have
        /// management entries, the first entry supplies the vessel identifier and the WelnerenId,
        /// and the matching child is then selected in the vessel filter.
        /// </summary>
        private async Task GetAccountingCompanyAsync(string coyId, CancellationToken token)
        {
            try
            {
                AccountingCompany = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(coyId, token);

                if (_selectedMenu.UserMenuItemType == UserMenuItemType.FleetManagement && AccountingCompany != null && AccountingCompany.VesselManagementDetail != null && AccountingCompany.VesselManagementDetail.Any())
                {
                    // The selected menu item is changed in place, so NavigateVessel and later
                    // count requests use this VesId instead of the original identifier.
                    _selectedMenu.Identifier = AccountingCompany.VesselManagementDetail.FirstOrDefault().VesId;
                    // _welnerenId is what GetVesselMappedDetails later loads; it stays unset until a
                    // fleet management company has been loaded.
                    _welnerenId = AccountingCompany.VesselManagementDetail.FirstOrDefault().WelnerenId;

                    await SelectedVessel.SetChildItemSelected(_selectedMenu.Identifier);
                }
            }
            catch (OperationCanceledException) { }

        }


        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Creates the six tabs in display order, with the non-PO tab selected first. The
        /// comparator tab gets ShowAllDepartmentVisible as a callback and the non-PO tab gets
        /// RefreshVisibility. The fields are assigned before the collection is built because
        /// Refresh, IsShowAllDepartment and Cleanup reach the tabs through them.
        /// </summary>
        protected override INavigationChildCollection InitialiseItems()
        {
            if (IsInDesignMode)
            {
                return new TabCollectionViewModel(
                    NavigationContext,
                   new ComparatorTabViewModel(),
                    new VesselNonPOTabViewModel { IsSelected = true },
                    new CommitmentsTabViewModel(),
                    new AgentsAdvancesTabViewModel(),
                    new AgentsAdvancesTabViewModel(),
                    new CrewTabViewModel());
            }

            _comparatorTabViewModel = new ComparatorTabViewModel(NavigationContext, ShowAllDepartmentVisible);
            _nonPOTabViewModel = new VesselNonPOTabViewModel(NavigationContext, RefreshVisibility) { IsSelected = true };
            _commitmentsTab = new CommitmentsTabViewModel(NavigationContext);
            _agentsAdvancesTabViewModel = new AgentsAdvancesTabViewModel(NavigationContext, AwaitingApprovalInvoiceTypeEnum.Advance);
            _agentsInvoicesTabViewModel = new AgentsAdvancesTabViewModel(NavigationContext, AwaitingApprovalInvoiceTypeEnum.AgentsInvoice);
            _crewTabViewModel = new CrewTabViewModel(NavigationContext);
            // Runs after _comparatorTabViewModel is assigned, so the visibility check and any
            // comparator menu rebuild see the tab.
            ShowAllDepartmentVisible();

            return new TabCollectionViewModel(
                NavigationContext,
                _comparatorTabViewModel,
                _nonPOTabViewModel,
                _commitmentsTab,
                _agentsAdvancesTabViewModel,
                _agentsInvoicesTabViewModel,
                _crewTabViewModel);
        }

        /// <summary>
        /// Hides the show-all-department toggle when the comparator tab is selected or absent and
        /// shows it otherwise. It also rebuilds the comparator menu when the existing one has no
        /// items and the comparator tab is selected; for example, a menu built while the tab was
        /// still null has no toggle.
        /// </summary>
        private void ShowAllDepartmentVisible()
        {
            if (_comparatorTabViewModel != null)
            {
                if (_comparatorTabViewModel.IsSelected)
                {
                    IsShowAllDepartmentVisible = false;
                }
                else
                {
                    IsShowAllDepartmentVisible = true;
                }
            }
            else
            {
                IsShowAllDepartmentVisible = false;
            }

            if (ComparatorActions == null || (ComparatorActions != null && !ComparatorActions.Items.Any() && _comparatorTabViewModel != null && _comparatorTabViewModel.IsSelected))
            {
                ComparatorActions = GetComparatorActions();
            }

            // Raised again so bindings refresh even when Set saw no change in the value.
            RaisePropertyChanged(() => IsShowAllDepartmentVisible);
        }

        /// <summary>
        /// Gets the actions.
        /// </summary>
        /// <returns>The actions the user is permitted to use.</returns>
        private SpecialisedObservableCollection<MenuItem> GetActions()
        {
            // The five create actions are added in a fixed order, each only when its security key
            // grants permission; with no permissions the collection is empty, not null.
            var collection = new SpecialisedObservableCollection<MenuItem>();

            if (VMService.ModuleService.GetSecurityKey("Invoicing", "C60AD8BA-82CA-456E-AAEF-FCF1213B971A").Permission)
            {
                collection.Add(new MenuItem
                {
                    Command = new RelayCommand(CreateNonPOInvoiceOrCreditNote, CanCreateNonPOInvoiceOrCreditNote),
                    Label = "Create Invoice",
                    Icon = "CreateInvoiceGeometry",
                    DisplaySize = DisplaySize.OnlyWithFocus
                });
            }

            if (VMService.ModuleService.GetSecurityKey("Invoicing", "91492219-39F2-4828-B833-F26DDB108EF6").Permission)
            {
                collection.Add(new MenuItem
                {
                    Command = new RelayCommand(NavigateAddEditCommitmentsDialogView),
                    Label = "Create Commitment",
                    Icon = "CreateCommitmentGeometry",
                    DisplaySize = DisplaySize.OnlyWithFocus
                });
            }

            if (VMService.ModuleService.GetSecurityKey("Invoicing", "FA9467BD-3152-4530-97AB-161102AF4167").Permission)
            {
                collection.Add(new MenuItem
                {
                    Command = new RelayCommand(NavigateAddEditAgentAdvancesDialogView),
                    Label = "Create Advance",
                    Icon = "CreateAdvanceGeometry",
                    DisplaySize = DisplaySize.OnlyWithFocus
                });
            }

            if (VMService.ModuleService.GetSecurityKey("Invoicing", "7747B2F5-2157-4153-8336-E21C118B4D67").Permission)
            {
                collection.Add(new MenuItem
                {
                    Command = new RelayCommand(NavigateAddEditAgentInvoicesDialogView),
                    Label = "Create Agent Invoice",
                    Icon = "CreateAgentInvoiceGeometry",
                    DisplaySize = DisplaySize.OnlyWithFocus
                });
            }

            if (VMService.ModuleService.GetSecurityKey("Invoicing", "75B43C7D-4BDA-4BAF-94B2-4FCB90F69979").Permission)
            {
                collection.Add(new MenuItem
                {
                    Command = new RelayCommand(CreateMultiInvoiceNonPo),
                    Label = "Create Multi Invoice NonPo",
                    Icon = "CreateInvoiceGeometry",
                    DisplaySize = DisplaySize.OnlyWithFocus
                });
            }

            return collection;
        }

        /// <summary>
        /// Returns a container item whose Items hold the permitted entries, so a denied permission
        /// gives an empty container rather than null; GetComparatorActions and
        /// GetNonPOInvoiceActions follow the same pattern.
        /// </summary>
        private MenuItem GetSearchActions()
        {
            MenuItem actions = new MenuItem();
            List<MenuItem> items = new List<MenuItem>();

            if (VMService.ModuleService.GetSecurityKey("Invoicing", "753ABF25-523C-489F-9A3C-630470174A7A").Permission)
            {
                items.Add(new MenuItem("Invoice Search", "Invoice Search", "SearchGeometry", new RelayCommand(SearchInvoice))
                { DisplaySize = DisplaySize.OnlyWithFocus });
            }

            if (items.Any())
            {
                actions.Items.AddRange(items);
            }

            return actions;
        }

        private void SearchInvoice()
        {
            VMService.ModuleNavigationService.Invoicing.InvoicingNavigateInvoiceSearch();
        }

        private MenuItem GetComparatorActions()
        {
            MenuItem actions = new MenuItem();
            List<MenuItem> items = new List<MenuItem>();

            // With no comparator tab, or without permission, the menu stays empty and the tab's
            // AuthorisedPending toggle is not replaced.
            if (_comparatorTabViewModel != null && VMService.ModuleService.GetSecurityKey("Invoicing", "8BAE1B1A-C5BA-4BBB-9E2F-77E865F9D3BC").Permission)
            {
                // The toggle is stored on the comparator tab as well as in this menu. Its initial
                // checked state mirrors the tab's ShowAuthorisationPendingInvoiceOnly, and
                // pressing it calls the tab's own switch method.
                _comparatorTabViewModel.AuthorisedPending = new MenuItemToggleButton("Authorisation Pending", "AuthorisationPendingGeometry", new RelayCommand(_comparatorTabViewModel.SwtichAuthorisationPendingInvoices)) { IsChecked = _comparatorTabViewModel.ShowAuthorisationPendingInvoiceOnly };

                items.Add(_comparatorTabViewModel.AuthorisedPending);
            }
            if (items.Any())
            {
                actions.Items.AddRange(items);
            }
            return actions;
        }

        private MenuItem GetReports()
        {
            MenuItem actions = new MenuItem();
            List<MenuItem> items = new List<MenuItem>();

            // The comparator and exception reports are always added, so the Reports drop-down is
            // always present with two to four entries, depending on the two permission checks.
            items.Add(new MenuItem() { Command = new RelayCommand(ComparatorReport), Label = "Comparator Report", Icon = "ArrowRightGeometry" });

            if (VMService.ModuleService.GetSecurityKey("Invoicing", "B7A4A9C6-88B1-4229-8335-105BD284D61A").Permission)
            {
                items.Add(new MenuItem() { Command = new RelayCommand(DisputedReport), Label = "Disputed Report", Icon = "ArrowRightGeometry" });
            }

            items.Add(new MenuItem()
            {
                Command = new RelayCommand(ExceptionReport),
                Label = "Exception Report",
                Icon = "ArrowRightGeometry"
            });
            if (VMService.ModuleService.GetSecurityKey("Invoicing", "082C93E5-C9E7-4342-9DEF-1407F168CB58").Permission)
            {
                items.Add(new MenuItem()
                {
                    Command = new RelayCommand(ComparisonInvoiceReport),
                    Label = "Comparison Report",
                    Icon = "ArrowRightGeometry"
                });
            }
            if (items.Any())
            {
                // All reports are grouped under a single drop-down button instead of being added
                // as separate items.
                actions.Items.Add(new MenuItemDropDownButton("Reports", "ManifestGeometry", items.ToArray())
                {
                    DisplaySize = DisplaySize.OnlyWithFocus
                });
            }
            return actions;
        }

        private MenuItem GetNonPOInvoiceActions()
        {
            MenuItem actions = new MenuItem();
            List<MenuItem> items = new List<MenuItem>();

            if (VMService.ModuleService.GetSecurityKey("Invoicing", "00FDCF95-4F24-4925-80E8-ECCDBA18BBB7").Permission)
            {
                items.Add(new MenuItem("Pending Invoices", "Pending Invoices", "InvoiceAccrualGeometry", new RelayCommand(NavigatePendingInvoice))
                { DisplaySize = DisplaySize.OnlyWithFocus });
            }
            if (items.Any())
            {
                actions.Items.AddRange(items);
            }
            return actions;
        }

        private void NavigatePendingInvoice()
        {
            VMService.ModuleNavigationService.Invoicing.NavigateToPendingInvoicesReportView(NavigationContext);
        }

        private void ComparisonInvoiceReport()
        {
            VMService.ModuleNavigationService.Common.NavigateComparisonInvoiceReport(NavigationContext);
        }

        private void ComparatorReport()
        {
            VMService.ModuleNavigationService.Invoicing.NavigateInvoiceComparatorReport(NavigationContext);
        }
        private void ExceptionReport()
        {
            VMService.ModuleNavigationService.Invoicing.NavigateExceptionInvoiceReport(NavigationContext);
        }

        private void DisputedReport()
        {
            VMService.ModuleNavigationService.Common.NavigateDisputedInvoiceReport(NavigationContext);
        }

        /// <summary>
        /// Always true, so the Create Invoice command is never disabled by this check.
        /// </summary>
        private bool CanCreateNonPOInvoiceOrCreditNote()
        {
            return true;
        }

        private void CreateNonPOInvoiceOrCreditNote()
        {
            VMService.ModuleNavigationService.Invoicing.InvoicingNavigateRegisterInvoice(NavigationContext, "Register Vessel Invoice / Credit Note");
        }

        //commitment dialog box
        private void NavigateAddEditCommitmentsDialogView()
        {
            // Opens the commitments dialog with its title and the
            // IsCalledForEntitynvoiceManagement key set to false for this vessel screen.
            Dictionary<string, object> parameter = new Dictionary<string, object>
            {
                { "Title", "Commitments"},
                { "IsCalledForEntitynvoiceManagement", false}
            };
            VMService.ModuleNavigationService.Invoicing.NavigateAddEditCommitmentsDialogView(NavigationContext, parameter);
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Callback handed to the non-PO tab. The header is shown first, and then the SelectedMenu
        /// setter may hide it again: a non-fleet item with display text sets the title and hides
        /// the header.
        /// </summary>
        private void RefreshVisibility(UserMenuItem SelectedMenuItem)
        {
            HeaderIsVisible = true;
            SelectedMenu = SelectedMenuItem;
        }

        /// <summary>
        /// Async void and not awaited by SelectedAccountingCompanyChanged. It releases the screen's
        /// current token and creates a new one, so it takes over the token the caller's loads used.
        /// When the lookup is cancelled or returns nothing, the status, dates and KPI keep their
        /// previous values.
        /// </summary>
        private async void GetVesselManagemenetDetailsForSelectedMenu(string accountingCompanyId)
        {
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            _baseParameter = null;

            try
            {
                _baseParameter = await VMService.DataService.AccountsServiceCoreAPI.GetAccountsPayableAccCompany(new Common.Model.Finance.GetAccountsPayableAccCompanyRequest
                {
                    AccountingCompanyId = accountingCompanyId
                }, cancelToken);
            }
            catch (OperationCanceledException) { }

            if (_baseParameter != null)
            {
                AccountingCompanyStatusDescription = _baseParameter.AccountingCompanyStatusDescription;
                FinancialYearStartDate = _baseParameter.FinancialYearStartDate;
                FinancialYearEndDate = _baseParameter.FinancialYearEndDate;
                RaisePropertyChanged(() => FinancialYearStartDate);
                RaisePropertyChanged(() => FinancialYearEndDate);
                RaisePropertyChanged(() => AccountingCompanyStatusDescription);
                // UpdateValues reads _baseParameter, so it is only called once the lookup has
                // produced a non-null result.
                UpdateValues();
            }
        }

        /// <summary>
        /// Maps the status id to a KPI: Preview gives NA, OnMonitoring gives Green, ToBeMonitored
        /// gives Red, and any other value, null included, gives Amber.
        /// </summary>
        private void UpdateValues()
        {
            if (_baseParameter.AccountingCompanyStatusId == EnumsHelper.GetKeyValue(AccountingCompanyStatus.Preview))
                AccountingCompanyManagement = KPI.NA;

            else if (_baseParameter.AccountingCompanyStatusId == EnumsHelper.GetKeyValue(AccountingCompanyStatus.OnMonitoring))
                AccountingCompanyManagement = KPI.Green;

            else if (_baseParameter.AccountingCompanyStatusId == EnumsHelper.GetKeyValue(AccountingCompanyStatus.ToBeMonitored))
                AccountingCompanyManagement = KPI.Red;

            else
                AccountingCompanyManagement = KPI.Amber;

            // A multi-vessel company shows "Multi vessel"; otherwise the vessel name is used,
            // which may be empty.
            AccountingCompanyTitle = _baseParameter.IsMultiVesselCompany ? "Multi vessel" : _baseParameter.VesselName;

            // Example: id "C1" and title "Vessel A" give "C1 - Vessel A"; an empty title gives
            // just "C1", and a null id gives null.
            AccountingCompanyDisplay = ((_baseParameter.AccountingCompanyId != null) && (!String.IsNullOrEmpty(AccountingCompanyTitle)))
                ? $"{_baseParameter.AccountingCompanyId} - {AccountingCompanyTitle}"
                : _baseParameter.AccountingCompanyId;

            // The status key is turned into an enum item name, parsed and shown as that item's
            // description; an empty or null status gives "". Enum.Parse throws if the key does not
            // map to a name of AccountingCompanyDisplayStatus.
            StatusId = !string.IsNullOrEmpty(_baseParameter.AccountingCompanyStatusId) ?
                EnumsHelper.GetDescription((AccountingCompanyDisplayStatus)Enum.Parse(typeof(AccountingCompanyDisplayStatus),
                EnumsHelper.GetEnumItemFromKeyValue(typeof(AccountingCompanyDisplayStatus), _baseParameter.AccountingCompanyStatusId))) : "";
        }

        /// <summary>
        /// Does nothing for a null parameter. Otherwise the parameter is used as a
        /// VesselFilterItem, and its menu entity and OtherIdentifiers drive the header, the tab
        /// selection and the loads that follow.
        /// </summary>
        public override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                _awaitingApprovalInvoiceType = null;

                // This assignment runs the SelectedVessel and SelectedMenu setters, which clear
                // AccountingCompanyId; CoyId is therefore read afterwards.
                SelectedVessel = parameter as VesselFilterItem;
                bool isComparatorInvoice = false;

                // My Responsibilities items are remembered; any other item turns off the
                // comparator tab's authorisation-pending filter.
                if (SelectedVessel.Entity.UserMenuItemType == UserMenuItemType.MyResponsibilities)
                {
                    _myResponsibilityMenuItem = SelectedVessel;
                }
                else
                {
                    if (_comparatorTabViewModel != null)
                    {
                        _comparatorTabViewModel.ShowAuthorisationPendingInvoiceOnly = false;
                        RaisePropertyChanged(() => _comparatorTabViewModel.ShowAuthorisationPendingInvoiceOnly);
                    }
                }

                Dictionary<string, object> dict = null;
                dict = SelectedVessel.Entity.OtherIdentifiers;
                // Values are cast directly, so each key must hold a bool, an
                // AwaitingApprovalInvoiceTypeEnum, a bool and a string respectively. A missing
                // ShowAllDepartments key keeps the previous flag, while the awaiting type and the
                // comparator flag were already reset for this call.
                if (dict != null)
                {
                    if (dict.ContainsKey("ShowAllDepartments"))
                    {
                        _isShowAllDepartment = (bool)dict["ShowAllDepartments"];
                    }
                    if (dict.ContainsKey("AwaitingInvoiceApprovalType"))
                    {
                        _awaitingApprovalInvoiceType = (AwaitingApprovalInvoiceTypeEnum)dict["AwaitingInvoiceApprovalType"];
                    }
                    if (dict.ContainsKey("IsComparatorInvoice"))
                        isComparatorInvoice = (bool)dict["IsComparatorInvoice"];

                    // Raised only when identifiers are present, because the field was written
                    // without going through the setter.
                    RaisePropertyChanged(() => IsShowAllDepartment);

                    if (dict.ContainsKey("CoyId"))
                    {
                        AccountingCompanyId = (string)dict["CoyId"];
                    }
                }

                // The header band is shown only for fleet management items.
                HeaderIsVisible = _selectedVessel != null && _selectedVessel.Entity.UserMenuItemType == UserMenuItemType.FleetManagement;

                if (SelectedVessel != null)
                {
                    HeaderTitle = SelectedVessel.Entity.DisplayText;
                    if (string.IsNullOrEmpty(HeaderTitle))
                    {
                        // Falls back to the menu type's enum description when the item has no
                        // display text.
                        HeaderTitle = EnumsHelper.GetDescription(SelectedVessel.Entity.UserMenuItemType);
                    }

                    // OnMenuItemSelected is async void and is not awaited: the company and count
                    // loads continue in the background while the tab selection below runs. For
                    // fleet management items it uses the AccountingCompanyId read above.
                    OnMenuItemSelected(SelectedVessel.Entity.UserMenuItemType);

                    //on the vessel overview 'Invoice Count Header' If User Clicks on Count,Go to the respective tab
                    if (_awaitingApprovalInvoiceType != null)
                    {
                        // Each awaiting type selects its matching tab. Crew expense also turns on
                        // show-all-departments and the allotment sub-tab of the crew tab; a value
                        // outside these five selects nothing.
                        if (_awaitingApprovalInvoiceType != null && _awaitingApprovalInvoiceType == AwaitingApprovalInvoiceTypeEnum.Commitment)
                        {
                            _commitmentsTab.IsSelected = true;
                        }
                        else if (_awaitingApprovalInvoiceType != null && _awaitingApprovalInvoiceType == AwaitingApprovalInvoiceTypeEnum.NonPOInvoice)
                        {
                            _nonPOTabViewModel.IsSelected = true;
                        }

                        else if (_awaitingApprovalInvoiceType != null && _awaitingApprovalInvoiceType == AwaitingApprovalInvoiceTypeEnum.Advance)
                        {
                            _agentsAdvancesTabViewModel.IsSelected = true;
                        }
                        else if (_awaitingApprovalInvoiceType != null && _awaitingApprovalInvoiceType == AwaitingApprovalInvoiceTypeEnum.AgentsInvoice)
                        {
                            _agentsInvoicesTabViewModel.IsSelected = true;
                        }
                        else if (_awaitingApprovalInvoiceType != null && _awaitingApprovalInvoiceType == AwaitingApprovalInvoiceTypeEnum.CrewExpense)
                        {
                            _crewTabViewModel.IsSelected = true;
                            _crewTabViewModel.IsShowAllDepartment = true;
                            _crewTabViewModel.IsAllotmentTabSelected = true;
                        }
                    }

                    // Applied after the awaiting-type selection, so a comparator request is set
                    // last.
                    if (isComparatorInvoice)
                    {
                        _comparatorTabViewModel.IsSelected = true;

                    }
                    // The base refresh runs after the tab selection and receives the same filter
                    // item.
                    base.Refresh(SelectedVessel);


                    // These are notified because they are derived or lazily built, and no setter
                    // has raised them.
                    RaisePropertyChanged(() => ManagementTypeDescription);
                    RaisePropertyChanged(() => Actions);
                    // Asks the comparator menu to raise its command changes so its buttons
                    // re-query their state.
                    ComparatorActions.RaiseCommandChanges();

                    RaisePropertyChanged(() => ComparatorActions);
                }
                // Each refresh resets the mapped details to an empty placeholder and recreates the
                // quick links, so nothing from a previous vessel is shown until the command
                // reloads it.
                ShowVesselMappedDetails = new VesselManagementDetailViewModel(new VesselManagementDetail(), NavigationContext);
                QuickLinks = new VesselQuickLinksViewModel();
                QuickLinks.Refresh();
            }
        }

        /// <summary>
        /// Releases the current token and creates a new one before loading counts. The busy counter
        /// is added and removed in try/finally, so it stays balanced when the load is cancelled.
        /// </summary>
        private async Task GetInvoiceCountHeader()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                AddIsBusy();
                await GetInvoiceCount(token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Does nothing when no menu is selected. The request carries a new UserMenuItem built from
        /// only five fields of the selected menu, plus the company id and the show-all flag. A
        /// cancelled or empty result keeps the previous header.
        /// </summary>
        private async Task GetInvoiceCount(CancellationToken token)
        {
            if (SelectedMenu != null)
            {
                var menuItem = new UserMenuItem()
                {
                    UserMenuItemType = SelectedMenu.UserMenuItemType,
                    Children = SelectedMenu.Children,
                    DisplayText = SelectedMenu.DisplayText,
                    HasChildren = SelectedMenu.HasChildren,
                    Identifier = SelectedMenu.Identifier
                };
                InvoiceForApprovalRequest request = new InvoiceForApprovalRequest()
                {
                    MenuItem = menuItem,
                    AccountingCompanyId = AccountingCompanyId,
                    IsShowAllDepartment = IsShowAllDepartment
                };
                InvoiceSummaryForApproval result = null; ;
                try
                {
                    result = await VMService.DataService.AccountsServiceCoreAPI.GetCostApprovalInvoiceCountHeader(request, token);
                }
                catch (OperationCanceledException) { }
                if (result != null)
                {
                    InvoiceCountHeader = new InvoiceSummaryForApprovalViewModel(result, NavigationContext);
                }
            }
        }

        /// <summary>
        /// Async void so the SelectedMenu setter can start it; skipped when the selected menu has
        /// no identifier.
        /// </summary>
        private async void SetChildItemSelected()
        {
            if (_selectedMenu != null && !string.IsNullOrEmpty(_selectedMenu.Identifier))
            {
                await SelectedVessel.SetChildItemSelected(_selectedMenu.Identifier);
            }
        }

        /// <summary>
        /// Fleet management items go through the company load, which also fetches counts; every
        /// other type only reloads the count header.
        /// </summary>
        private async void OnMenuItemSelected(UserMenuItemType userMenuItem)
        {
            if (userMenuItem == UserMenuItemType.FleetManagement)
            {
                SelectedAccountingCompanyChanged(this.AccountingCompanyId);
            }
            else
            {
                await GetInvoiceCountHeader();
            }
        }

        /// <summary>
        /// A blank company id clears AccountingCompany and only re-selects the vessel child by
        /// identifier, so no counts or header details are loaded. Otherwise the three loads run
        /// concurrently under one fresh token and the busy counter is held until they finish. The
        /// accounts payable summary is started only after all three have completed.
        /// </summary>
        private async void SelectedAccountingCompanyChanged(string coyId)
        {
            if (string.IsNullOrWhiteSpace(coyId))
            {
                if (_selectedMenu != null && !string.IsNullOrEmpty(_selectedMenu.Identifier))
                {
                    await SelectedVessel.SetChildItemSelected(_selectedMenu.Identifier);
                }
                AccountingCompany = null;
                return;
            }

            try
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                AddIsBusy();

                // Each of the three loads swallows its own cancellation, so WhenAll completes
                // normally when they are cancelled and the header detail load still starts.
                await Task.WhenAll
                (
                GetAccountCompanyAdditionalInfo(coyId, token),
                GetAccountingCompanyAsync(coyId, token),
                GetInvoiceCount(token));

                GetVesselManagemenetDetailsForSelectedMenu(coyId);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Does nothing without a selected menu.
        /// </summary>
        private void NavigateVessel()
        {
            if (_selectedMenu != null)
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(_selectedMenu.Identifier);
            }
        }

        /// <summary>
        /// Runs only once _welnerenId has been set by a fleet management company load. The busy
        /// indicator is shown on the details view model, not on this screen.
        /// </summary>
        private async void GetVesselMappedDetails()
        {
            // Skipped until a fleet management company load has set the id.
            if (!String.IsNullOrEmpty(_welnerenId))
            {
                ShowVesselMappedDetails.AddIsBusy();
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                VesselManagementDetail selectedManagementDetail = null;

                try
                {
                    selectedManagementDetail = await VMService.DataService.VesselServiceCoreAPI.GetVesselManagementDetailById(_welnerenId, token);
                }
                catch (OperationCanceledException) { }
                finally { ShowVesselMappedDetails.RemoveIsBusy(); }

                // On cancellation or a null result, the placeholder that Refresh created stays in
                // place; the busy flag was removed from that same instance in the finally block.
                if (selectedManagementDetail != null)
                {
                    ShowVesselMappedDetails = new VesselManagementDetailViewModel(selectedManagementDetail, NavigationContext);
                }
            }
        }

        /// <summary>
        /// Agent advances and agent invoices share one navigation; the ForAgentInvoices flag in the
        /// next method selects the invoice variant.
        /// </summary>
        private void NavigateAddEditAgentAdvancesDialogView()
        {
            VMService.ModuleNavigationService.Invoicing.NavigateToAgentAdvances(NavigationContext);
        }

        private void NavigateAddEditAgentInvoicesDialogView()
        {
            VMService.ModuleNavigationService.Invoicing.NavigateToAgentAdvances(NavigationContext, new Dictionary<string, object> { { "ForAgentInvoices", true } });
        }


        private void CreateMultiInvoiceNonPo()
        {
            // Uses the same registration navigation as Create Invoice, with its own title and
            // further arguments.
            VMService.ModuleNavigationService.Invoicing.InvoicingNavigateRegisterInvoice(NavigationContext, "Create Multi Invoice NonPo", false, null, true);
        }

        /// <summary>
        /// Releases the selected items, the tabs, the detail view models, the count header and the
        /// quick links, and nulls each field, so setters such as IsShowAllDepartment then skip the
        /// tabs. The menus, the commands and the cached company data are also dropped before the
        /// base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedVessel != null)
            {
                _selectedVessel.Cleanup();
                _selectedVessel = null;
            }
            if (_myResponsibilityMenuItem != null)
            {
                _myResponsibilityMenuItem.Cleanup();
                _myResponsibilityMenuItem = null;
            }

            // Reading Actions here builds the collection if it has not been built yet; it is
            // cleaned but its field is not cleared.
            if (Actions != null)
            {
                Actions.Cleanup();
            }

            if (_comparatorTabViewModel != null)
            {
                _comparatorTabViewModel.Cleanup();
                _comparatorTabViewModel = null;
            }

            if (_nonPOTabViewModel != null)
            {
                _nonPOTabViewModel.Cleanup();
                _nonPOTabViewModel = null;
            }

            if (_commitmentsTab != null)
            {
                _commitmentsTab.Cleanup();
                _commitmentsTab = null;
            }

            if (_agentsInvoicesTabViewModel != null)
            {
                _agentsInvoicesTabViewModel.Cleanup();
                _agentsInvoicesTabViewModel = null;
            }

            if (_agentsAdvancesTabViewModel != null)
            {
                _agentsAdvancesTabViewModel.Cleanup();
                _agentsAdvancesTabViewModel = null;
            }

            if (_showVesselMappedDetails != null)
            {
                _showVesselMappedDetails.Cleanup();
                _showVesselMappedDetails = null;
            }

            if (_accountingCompanyDetail != null)
            {
                _accountingCompanyDetail.Cleanup();
                _accountingCompanyDetail = null;
            }

            if (_crewTabViewModel != null)
            {
                _crewTabViewModel.Cleanup();
                _crewTabViewModel = null;
            }

            if (_invoiceCountHeader != null)
            {
                _invoiceCountHeader.Cleanup();
                _invoiceCountHeader = null;
            }

            _comparatorActions = null;
            _searchActions = null;
            _accountingCompany = null;
            _baseParameter = null;
            _accountingCompany = null;
            _selectedMenu = null;
            _showVesselMappedDetailsCommand = null;
            _navigateVesselCommand = null;
            if (_quickLinks != null)
            {
                _quickLinks.Cleanup();
                _quickLinks = null;
            }

            base.Cleanup();
        }

        #endregion Private Methods

        #endregion Methods
    }
}

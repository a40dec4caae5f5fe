/*
 * Drives the entity purchase-to-pay dashboard start screen. Refresh rebuilds the side navigation
 * tree and the company lookup, fetches the current user and the module list in parallel, and then
 * runs LoadData. Tree picks, lookup picks, priority-type changes and the Refresh button each run
 * LoadData, which turns the shared _menuItem, _userId and SelectedCompanyType into
 * _invoiceRequestParameters. Depending on IsSummaryView, LoadData either refreshes the comparator
 * invoice list or loads the comparator summary, and in both modes it merges invoice and GL voucher
 * counts per company and sums them into totals. Loads, the Refresh fetches and document downloads
 * share one current cancellation token, so each new one cancels the previous. Count cells open
 * toggling detail panes, and the ribbon menus are built lazily and released in Cleanup.
 */
using mvvm = GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.EntityNavigationTree;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Dashboard.EntityP2P.Data.Enumerations;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModel.EntityFilters;
using EvraTo.Framework.Common.Module.ViewModel.Dashboard;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Contracts.Custom.EntityPurchasing;

namespace EvraTo.Framework.Dashboard.EntityP2P.ViewModel
{
    /// <summary>
    /// SetInputParameter dereferences SelectedCompanyType, which only Initialise fills, so
    /// Initialise must have run before any load reaches it. The paired AddIsBusy and RemoveIsBusy
    /// calls and the Release/Create cancellation token calls come from BaseNavigationViewModel, and
    /// every asynchronous fetch here brackets itself with them.
    /// </summary>
    public class EntityP2PDashboardStartViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// This is a plain public field, not a property, so setting it raises no change notice and
        /// has no effect until the next company-mode load passes it to the comparator list.
        /// </summary>
        public string EicId;
        /// <summary>
        /// This is the selection that drives every load. After Refresh it is the
        /// all-invoice-summary entry. After a tree pick it is the tree's selected value, and after
        /// a lookup pick it is an AccountingCompany item whose Identifier is the company id.
        /// SetInputParameter turns it into the request, and IsSummaryView is derived from its type.
        /// </summary>
        private UserMenuItem _menuItem;
        /// <summary>
        /// GetUserData fills this field. It stays at its previous value, which is null on the first
        /// Refresh, when the current user is null or the fetch is cancelled, and the request then
        /// carries that value as UserIdentifier.
        /// </summary>
        private string _userId;
        /// <summary>
        /// SetInputParameter rebuilds this at the start of every LoadData. Both count fetches read
        /// it, and GetInvoiceDetails reads it for the priority type. It is null until the first
        /// load, and the detail constructors then receive a null priority.
        /// </summary>
        private InvoiceRequestParameters _invoiceRequestParameters;
        /// <summary>
        /// These hold the latest results of GetInvoiceCount and GetVoucherCount. The merge in
        /// GetAllInvoicesSummaryCount reads these fields rather than task results, so both fetches
        /// must have finished before the merge runs.
        /// </summary>
        private List<InvoiceCountResponseOverview> _invoiceCountList;
        private List<GlAwaitingApprovalVoucherCountResponse> _glVoucherCountList;
        private ProgressIndicator _progress;
        private bool _hasPurchasingRights;
        private bool _showAuthorisationPendingInvoiceOnly;
        private EntityInvoiceComparatorCollectionViewModel _invoiceComparatorList;
        private bool _isSummaryView;
        private EntityInvoiceComparatorSummaryViewModel _comparatorInvoiceSummary;
        private EntityInvoiceComparatorSummaryItem _selectedComparator;
        private bool _canShowAuthorisePendingInvoices;
        private bool _showDisputedInvoiceOnly;
        private bool _showAgedInvoiceOnly;
        private EntityCompanyFilterItem _selectedTreeItem;
        private MenuItem _shipsureBI;
        private EntitySideNavigationTreeViewModel _sideListFilter;
        private string _selectedItemDisplayText;
        private List<Lookup> _companyTypes;
        private Lookup _selectedCompanyType;
        private InvoiceCountResponseOverview _allInvoicesSummaryCount;
        private InvoiceCountResponseOverview _selectedVessel;
        private SpecialisedObservableCollection<InvoiceCountResponseOverview> _vesselInvoiceSummaryCount;
        private OverviewLandingPageEnum? _selectedInvoiceStatusFlag;
        private EntityInvoiceOverviewDetailViewModel _invoiceDetails;
        private string _selectedItemHeader;
        private int _listTotalCount;
        private bool _isNavigateVesselCostApprovalVisible;
        private OverviewLandingPageEnum? _selectedGlVoucherFlag;
        private EntityAwaitingJournalVoucherDetailsViewModel _gLVoucherDetails;
        private MenuItem _actions;
        private bool _isInvoiceOrGLVoucherCountSelected;
        private MenuItem _searchActions;
        private MenuItem _accountsPayableAction;
        private MenuItem _costApprovalAction;
        private MenuItem _ledgerAction;
        private MenuItem _reports;
        private MenuItem _orderSeachAction;
        private MenuItem _invoiceComparatorAction;
        private AvailableDashboardsMenuViewModel _dashboard;
        /// <summary>
        /// CreateProgess creates this indicator when a download starts, and CleanupProgess sets it
        /// back to null. A null value means no download progress is shown. The setter raises a
        /// change notice, so the view follows both transitions.
        /// </summary>
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        /// <summary>
        /// GetModuleRights sets this during Refresh, and NavigateOrder checks it. It stays false
        /// until that fetch completes, so an order link clicked before then does nothing.
        /// </summary>
        public bool HasPurchasingRights
        {
            get { return _hasPurchasingRights; }
            set { Set(() => HasPurchasingRights, ref _hasPurchasingRights, value); }
        }

        /// <summary>
        /// GetInvoiceList reads this flag on the next company-mode load and turns it into the
        /// comparator list's status filter. Changing it alone does not start a reload.
        /// </summary>
        public bool ShowAuthorisationPendingInvoiceOnly
        {
            get { return _showAuthorisationPendingInvoiceOnly; }
            set { Set(() => ShowAuthorisationPendingInvoiceOnly, ref _showAuthorisationPendingInvoiceOnly, value); }
        }

        public EntityInvoiceComparatorCollectionViewModel InvoiceComparatorList
        {
            get { return _invoiceComparatorList; }
            set { Set(() => InvoiceComparatorList, ref _invoiceComparatorList, value); }
        }

        /// <summary>
        /// This is true only while _menuItem is the all-invoice-summary entry. LoadData uses it to
        /// choose between the comparator summary and the comparator invoice list. The Show commands
        /// clear it before they select a company in the tree.
        /// </summary>
        public bool IsSummaryView
        {
            get { return _isSummaryView; }
            set { Set(() => IsSummaryView, ref _isSummaryView, value); }
        }

        public EntityInvoiceComparatorSummaryViewModel ComparatorInvoiceSummary
        {
            get { return _comparatorInvoiceSummary; }
            set { Set(() => ComparatorInvoiceSummary, ref _comparatorInvoiceSummary, value); }
        }

        public EntityInvoiceComparatorSummaryItem SelectedComparator
        {
            get { return _selectedComparator; }
            set { Set(() => SelectedComparator, ref _selectedComparator, value); }
        }

        public bool CanShowAuthorisePendingInvoices
        {
            get { return _canShowAuthorisePendingInvoices; }
            set { Set(() => CanShowAuthorisePendingInvoices, ref _canShowAuthorisePendingInvoices, value); }
        }

        /// <summary>
        /// The Show commands write this flag's backing field directly, so those writes raise no
        /// change notice. GetInvoiceList copies the value into the comparator list on the next
        /// company-mode load.
        /// </summary>
        public bool ShowDisputedInvoiceOnly
        {
            get { return _showDisputedInvoiceOnly; }
            set { Set(() => ShowDisputedInvoiceOnly, ref _showDisputedInvoiceOnly, value); }
        }

        public bool ShowAgedInvoiceOnly
        {
            get { return _showAgedInvoiceOnly; }
            set { Set(() => ShowAgedInvoiceOnly, ref _showAgedInvoiceOnly, value); }
        }

        /// <summary>
        /// The menu is built on first read and cached, and Cleanup does not reset it, so the
        /// security key inside GetShipsureBI is checked only once for this instance.
        /// </summary>
        public MenuItem ShipsureBI
        {
            get { return _shipsureBI ?? (_shipsureBI = GetShipsureBI()); }
        }

        /// <summary>
        /// Each Refresh replaces this filter. The summary commands reach the fleet tree through it,
        /// and they do nothing while it or its EntityCompany is null.
        /// </summary>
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

        /// <summary>
        /// The value is one of the three lookups built in Initialise. SetInputParameter turns its
        /// Identifier into the request's priority type, so a null value would make that method
        /// throw.
        /// </summary>
        public Lookup SelectedCompanyType
        {
            get { return _selectedCompanyType; }
            set
            {
                // A load starts only when the value actually changes. Setting the same lookup
                // again does nothing.
                if (Set(() => SelectedCompanyType, ref _selectedCompanyType, value))
                {
                    OnCompanyPriorityTypeSelectionChanged(value);
                }
            }
        }

        /// <summary>
        /// These totals across all companies are recomputed from VesselInvoiceSummaryCount after
        /// every load. They become null when the merged list comes back empty.
        /// </summary>
        public InvoiceCountResponseOverview AllInvoicesSummaryCount
        {
            get { return _allInvoicesSummaryCount; }
            set { Set(() => AllInvoicesSummaryCount, ref _allInvoicesSummaryCount, value); }
        }

        /// <summary>
        /// This is the company row of the open detail pane. Both detail commands set and clear it
        /// together with SelectedItemHeader, and that pair is the key their toggle checks compare
        /// against.
        /// </summary>
        public InvoiceCountResponseOverview SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        /// <summary>
        /// This holds the merged per-company rows, one for each invoice count row. Each load
        /// replaces the whole collection rather than updating it in place, so bindings see a new
        /// object on every load.
        /// </summary>
        public SpecialisedObservableCollection<InvoiceCountResponseOverview> VesselInvoiceSummaryCount
        {
            get { return _vesselInvoiceSummaryCount; }
            set { Set(() => VesselInvoiceSummaryCount, ref _vesselInvoiceSummaryCount, value); }
        }

        /// <summary>
        /// Only one of this flag and SelectedGLVoucherFlag is set at a time by the detail commands,
        /// because each command nulls the other before it loads.
        /// </summary>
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

        /// <summary>
        /// This is the row count of whichever detail pane is open. It is zero when nothing is
        /// selected, when the selection was toggled off, or when the loaded collection is empty.
        /// </summary>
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

        /// <summary>
        /// Every LoadData clears this flag at its start. A reload therefore drops the voucher flag,
        /// while SelectedVessel and SelectedItemHeader keep their values.
        /// </summary>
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
        /// The menu holds only the Refresh button. That button runs ExecuteRefresh, so it reloads
        /// with the current selection and does not rebuild the side filter the way Refresh does.
        /// </summary>
        public MenuItem Actions
        {
            get { return _actions ?? (_actions = GetAction()); }
        }

        /// <summary>
        /// This is true while a count cell's detail pane is open. Both detail commands set it on a
        /// new pick and clear it when the same cell is picked again.
        /// </summary>
        public bool IsInvoiceOrGLVoucherCountSelected
        {
            get { return _isInvoiceOrGLVoucherCountSelected; }
            set { Set(() => IsInvoiceOrGLVoucherCountSelected, ref _isInvoiceOrGLVoucherCountSelected, value); }
        }

        /// <summary>
        /// The two search buttons are added without any security check, unlike the Invoice
        /// Comparator and Order Search menus, which are filtered by a security key.
        /// </summary>
        public MenuItem SearchActions
        {
            get { return _searchActions ?? (_searchActions = GetSearchActions()); }
        }

        public MenuItem AccountsPayableAction
        {
            get
            {
                return _accountsPayableAction ?? (_accountsPayableAction = GetAccountsPayableAction());
            }
        }

        public MenuItem CostApprovalAction
        {
            get
            {
                // The cached menu opens invoice management with no parameters.
                // ExecuteNavigateToCostApprovalModule opens the same view preloaded with one
                // company.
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
                return _orderSeachAction ?? (_orderSeachAction = GetOrderSearchAction());
            }
        }

        public MenuItem InvoiceComparatorAction
        {
            get
            {
                return _invoiceComparatorAction ?? (_invoiceComparatorAction = GetInvoiceComparatorAction());
            }
        }

        /// <summary>
        /// The dashboard menu is created in the constructor. The setter uses the MvvmLight Set
        /// overload that takes the property name from the calling member.
        /// </summary>
        public AvailableDashboardsMenuViewModel Dashboard
        {
            get { return _dashboard; }
            set
            {
                Set(ref _dashboard, value);
            }
        }

        private RelayCommand<EntityInvoiceComparatorDetailsViewModel> _downloadInvoiceCommand;
        public RelayCommand<EntityInvoiceComparatorDetailsViewModel> DownloadInvoiceCommand
        {
            get
            {
                // The command passes the clicked comparator row straight to DownloadInvoice, which
                // ignores a null row.
                return _downloadInvoiceCommand ?? (_downloadInvoiceCommand = new RelayCommand<EntityInvoiceComparatorDetailsViewModel>(DownloadInvoice));
            }
        }

        private RelayCommand<EntityInvoiceComparatorDetailsViewModel> _navigateOrderCommand;
        public RelayCommand<EntityInvoiceComparatorDetailsViewModel> NavigateOrderCommand
        {
            get
            {
                // The command passes the clicked row to NavigateOrder. That method acts only when
                // purchasing rights are present and the row has both a company id and an order
                // number.
                return _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand<EntityInvoiceComparatorDetailsViewModel>(NavigateOrder));
            }
        }

        private RelayCommand _viewEntityInvoicesCommand;
        public RelayCommand ViewEntityInvoicesCommand
        {
            get
            {
                // Unlike the link command, this command reads SelectedComparator instead of a
                // parameter and leaves the aged and disputed flags and IsSummaryView unchanged, so
                // the next load keeps whatever filters were last set.
                return _viewEntityInvoicesCommand ?? (_viewEntityInvoicesCommand = new RelayCommand(() =>
                {
                    // Companies with no invoices are not opened.
                    if (SelectedComparator != null && SelectedComparator.InvoiceCount > 0 && SideListFilter != null && SideListFilter.EntityCompany != null && SideListFilter.EntityCompany.FleetFilters != null)
                    {
                        // The company is selected in the side list's entity tree, as the summary's links do.
                        SideListFilter.EntityCompany.FleetFilters.SetChildItemSelected(SelectedComparator.AccountingCompanyId);
                    }
                }));
            }
        }

        private RelayCommand<EntityInvoiceComparatorSummaryItem> _viewEntityInvoicesLinkCommand;
        public RelayCommand<EntityInvoiceComparatorSummaryItem> ViewEntityInvoicesLinkCommand
        {
            get
            {
                // The command hands the clicked summary row to ShowEntityInvoices, which clears
                // the aged and disputed filters before it selects the company.
                return _viewEntityInvoicesLinkCommand ?? (_viewEntityInvoicesLinkCommand = new RelayCommand<EntityInvoiceComparatorSummaryItem>(ShowEntityInvoices));
            }
        }

        private RelayCommand<EntityInvoiceComparatorSummaryItem> _viewDisputedInvoicesCommand;
        public RelayCommand<EntityInvoiceComparatorSummaryItem> ViewDisputedInvoicesCommand
        {
            get
            {
                return _viewDisputedInvoicesCommand ?? (_viewDisputedInvoicesCommand = new RelayCommand<EntityInvoiceComparatorSummaryItem>(ShowDisputedInvoices));
            }
        }

        private RelayCommand<EntityInvoiceComparatorSummaryItem> _viewAgedInvoicesCommand;
        public RelayCommand<EntityInvoiceComparatorSummaryItem> ViewAgedInvoicesCommand
        {
            get
            {
                return _viewAgedInvoicesCommand ?? (_viewAgedInvoicesCommand = new RelayCommand<EntityInvoiceComparatorSummaryItem>(ShowAgedInvoices));
            }
        }
        private RelayCommand<object> _getInvoiceDetailsCommand;
        public RelayCommand<object> GetInvoiceDetailsCommand
        {
            get
            {
                // The command parameter is passed through unchecked. GetInvoiceDetails casts it to
                // a List<object> with the landing-page flag first and the company row second.
                return _getInvoiceDetailsCommand ?? (_getInvoiceDetailsCommand = new RelayCommand<object>(GetInvoiceDetails));
            }
        }
        private RelayCommand<InvoiceCountResponseOverview> _navigateToCostApprovalModuleCommand;
        public RelayCommand<InvoiceCountResponseOverview> NavigateToCostApprovalModuleCommand
        {
            get
            {
                // The command forwards the clicked company row to
                // ExecuteNavigateToCostApprovalModule, which also requires the cost approval
                // permission that Refresh reads.
                return _navigateToCostApprovalModuleCommand ?? (_navigateToCostApprovalModuleCommand = new RelayCommand<InvoiceCountResponseOverview>(ExecuteNavigateToCostApprovalModule));
            }
        }

        private RelayCommand<object> _getAwaitingJournalVoucherDetailsCommand;
        public RelayCommand<object> GetAwaitingJournalVoucherDetailsCommand
        {
            get
            {
                // The command uses the same two-item list parameter as GetInvoiceDetailsCommand,
                // but it opens the GL voucher pane instead of the invoice pane.
                return _getAwaitingJournalVoucherDetailsCommand ?? (_getAwaitingJournalVoucherDetailsCommand = new RelayCommand<object>(GetAwaitingApprovalVoucherDetails));
            }
        }
        /// <summary>
        /// The base receives the display title twice and an icon resource key. The comparator list
        /// is created here with NavigationContext, so it exists before any load, and Refresh does
        /// not rebuild it.
        /// </summary>
        public EntityP2PDashboardStartViewModel()
            : base("Entity P2P Dashboard", "Entity P2P Dashboard",
                new ResourceIcon("FinanceGeometry"))
        {
            Dashboard = new AvailableDashboardsMenuViewModel();

            if (InvoiceComparatorList == null)
            {
                InvoiceComparatorList = new EntityInvoiceComparatorCollectionViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// This is async void, so callers cannot await it, and exceptions other than those handled
        /// inside the fetches surface on the dispatcher.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            // A fresh side filter is built on every refresh, and its ValueChanged handler is
            // attached to the new EntityCompany each time.
            SideListFilter = new EntitySideNavigationTreeViewModel(NavigationContext);
            // The lookup receives a callback that forwards each picked company to
            // EntityCoyChanged, so a lookup pick starts a load without going through the tree's
            // ValueChanged event.
            SideListFilter.AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(this.NavigationContext,
            AccountingCompanyPreviewViewModel => EntityCoyChanged(AccountingCompanyPreviewViewModel));
            // The ValueChanged handler is attached only after this call, so selection changes that
            // the call itself raises never reach EntityCompanys_ValueChanged or start a load.
            SideListFilter.Refresh(null);

            SideListFilter.IsEntityCompanyOpen = false;
            SideListFilter.EntityCompany.ValueChanged += EntityCompanys_ValueChanged;

            //set the selected item without raising an event
            SideListFilter.EntityCompany.SetSelectedWithoutRaise(new FilterItemTree<UserMenuItem>(NavigationContext, null, null, null,
                null, new UserMenuItem()
                {
                    UserMenuItemType = UserMenuItemType.AllInvoiceSummary
                }));

            // The display text is the enum name found by mapping AllEntity to its key value and
            // back.
            SelectedItemDisplayText = EnumsHelper.GetEnumNameFromKeyValue(typeof(UserMenuItemType),
                EnumsHelper.GetKeyValue(UserMenuItemType.AllEntity));

            // Each Refresh resets the selection to the all-invoice summary, so a company picked
            // before the refresh is dropped, and the first load after it always shows the summary.
            _menuItem = new UserMenuItem()
            {
                UserMenuItemType = UserMenuItemType.AllInvoiceSummary
            };

            // This permission gates ExecuteNavigateToCostApprovalModule as well as controlling
            // visibility.
            IsNavigateVesselCostApprovalVisible =
                VMService.ModuleService.GetSecurityKey("EntityP2PDashboard",
                    "20A9E7CC-D278-42C3-AA0A-E3058A1874D8").Permission;

            // The result is always true here, because _menuItem was just set to AllInvoiceSummary.
            // EntityCompanys_ValueChanged repeats the same test, and there it can be false.
            IsSummaryView = _menuItem != null && _menuItem.UserMenuItemType == UserMenuItemType.AllInvoiceSummary;

            // The user data and the module rights are fetched in parallel under one token.
            // LoadData then swaps in its own token, which cancels this one, so it must run only
            // after the user id is known.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            // A non-cancellation exception from either fetch is rethrown by this await, which
            // skips LoadData and base.Refresh. A cancelled fetch is swallowed inside it, and the
            // sequence continues.
            await Task.WhenAll(
                GetUserData(token),
                GetModuleRights(token));

            // LoadData needs _userId from GetUserData, because SetInputParameter copies it into
            // the request.
            await LoadData();

            // The base Refresh runs last, only after the first dashboard load has completed or
            // been cancelled.
            base.Refresh(parameter);
        }

        /// <summary>
        /// A company picked in the lookup switches to single-company mode and deselects the tree
        /// item, so only one source of selection stays active. An empty id clears the lookup
        /// instead of loading.
        /// </summary>
        private void EntityCoyChanged(AccountingCompanyPreviewViewModel obj)
        {
            // A whitespace-only id counts as empty, so a lookup that reports a blank company
            // clears the lookup instead of loading.
            if (obj != null && !string.IsNullOrWhiteSpace(obj.AccountingCompanyId))
            {
                IsSummaryView = false;
                // For a company named Alpha with id 100, the header reads "Alpha - 100".
                SelectedItemDisplayText = obj.AccountingCompanyName + " - " + obj.AccountingCompanyId;
                // The type is AccountingCompany and not AllInvoiceSummary, which keeps
                // IsSummaryView false, so the next load refreshes the comparator invoice list for
                // this company instead of the summary.
                _menuItem = new UserMenuItem()
                {
                    UserMenuItemType = UserMenuItemType.AccountingCompany,
                    Identifier = obj.AccountingCompanyId
                };

                if (SideListFilter != null && SideListFilter.EntityCompany != null &&
                    SideListFilter.EntityCompany.SelectedItem != null)
                {
                    // _menuItem has already been replaced before this deselection, so the company
                    // selection is in place before any tree notification that the change may
                    // cause.
                    SideListFilter.EntityCompany.SelectedItem.IsSelected = false;
                }

                // ExecuteRefresh is async void, so this handler returns at once while the load
                // continues in the background.
                ExecuteRefresh();
            }
            else
            {
                if (SideListFilter != null && SideListFilter.AccountingCompanyLookup != null)
                {
                    // Nulling the lookup leaves _menuItem alone and starts no load, so the
                    // previous selection stays in effect.
                    SideListFilter.AccountingCompanyLookup.SelectedItem = null;
                }
            }
        }

        /// <summary>
        /// A tree pick with no name is ignored. Otherwise the tree's value becomes the menu item,
        /// and summary mode is on only for the all-invoice-summary entry.
        /// </summary>
        private void EntityCompanys_ValueChanged(object sender, EventArgs<IFilterItem> selectedEntity)
        {
            // The event's Data is checked only for a name. The menu item itself is read from the
            // tree's SelectedValue, not from the event.
            if (selectedEntity != null && selectedEntity.Data != null && selectedEntity.Data.Name != null)
            {
                SelectedItemDisplayText = selectedEntity.Data.Name;
                // A missing side filter leaves _menuItem null. SetInputParameter then sends no
                // menu type or identifier, and summary mode turns off.
                _menuItem = (SideListFilter != null && SideListFilter.EntityCompany != null) ? SideListFilter.EntityCompany.SelectedValue : null;
                IsSummaryView = _menuItem != null && _menuItem.UserMenuItemType == UserMenuItemType.AllInvoiceSummary;
                // The reload uses the _menuItem just read from the tree. When the Show commands
                // caused this event, it also uses the aged and disputed flags they wrote.
                ExecuteRefresh();
            }
        }

        protected override void Initialise()
        {
            // An empty summary exists from the start, so the summary view has an object to bind to
            // before the first load assigns a filled one.
            ComparatorInvoiceSummary = new EntityInvoiceComparatorSummaryViewModel(NavigationContext);
            // The "All" entry uses the literal identifier "7". SetInputParameter tests for that
            // same string to send no priority, so the two places must stay in step.
            var companyTypes = new List<Lookup>
            {
                new Lookup
                {
                    // Enum key values serve as identifiers, and SetInputParameter parses them with
                    // Convert.ToInt32, so every entry other than "All" must be a numeric string.
                    Identifier = EnumsHelper.GetKeyValue(CompanyTypePriorityEnum.UrgentTasks),
                    Description = EnumsHelper.GetDescription(CompanyTypePriorityEnum.UrgentTasks)
                },
                new Lookup
                {
                    Identifier = EnumsHelper.GetKeyValue(CompanyTypePriorityEnum.PriorityTasks),
                    Description = EnumsHelper.GetDescription(CompanyTypePriorityEnum.PriorityTasks)
                },
                new Lookup
                {
                    Identifier = "7",
                    Description = "All"
                }
            };

            // The list is sorted by description, so "All" shows in alphabetical position and not
            // last.
            CompanyTypes = companyTypes.OrderBy(x => x.Description).ToList();
            // This sets the backing field directly and then raises the change event, so the first
            // selection updates the binding without running OnCompanyPriorityTypeSelectionChanged
            // and starting a load before Refresh has run.
            _selectedCompanyType = CompanyTypes.Where(x => x.Identifier == EnumsHelper.GetKeyValue(CompanyTypePriorityEnum.UrgentTasks)).FirstOrDefault();
            RaisePropertyChanged(() => SelectedCompanyType);
            // The base initialisation runs after the lookup list and the first selection exist.
            base.Initialise();
        }

        private void NavigateOrder(EntityInvoiceComparatorDetailsViewModel selectedItem)
        {
            // Navigation to an order needs the Purchasing module right, which GetModuleRights sets
            // during Refresh, and it needs both the company id and the order number.
            if (HasPurchasingRights && selectedItem != null
                                    && !string.IsNullOrWhiteSpace(selectedItem.AccountingCompanyId)
                                    && !string.IsNullOrWhiteSpace(selectedItem.OrderNumber))
            {
                // The order number is passed first and the company id second.
                VMService.ModuleNavigationService.Purchasing.NavigateEntityProcurementItemView(selectedItem.OrderNumber,
                    selectedItem.AccountingCompanyId);
            }
        }

        /// <summary>
        /// This opens the Dundas BI view in the current navigation context. It is reached only
        /// through the ShipsureBI menu, which has a button only when its security key grants
        /// permission.
        /// </summary>
        private void ShipsureBINavigation()
        {
            VMService.ModuleNavigationService.DundasBINavigation.NavigateDundasBI(NavigationContext);
        }

        private void ExecuteNavigateToCostApprovalModule(InvoiceCountResponseOverview invoiceCountResponseOverview)
        {
            // The cost approval screen opens at the nth approval stage for all departments of the
            // chosen company, and only when the user holds the cost approval permission.
            if (invoiceCountResponseOverview != null && !string.IsNullOrWhiteSpace(invoiceCountResponseOverview.CoyID) && IsNavigateVesselCostApprovalVisible)
            {
                var entityAccountingCompanyPreview = new EntityAccountingCompanyPreviewViewModel
                {
                    IsShowAllDepartment = true,
                    Status = EntityInvoiceApprovalStatus.NthApproval,
                    AccountingCompanyId = invoiceCountResponseOverview.CoyID,
                    EntityCompanyName = invoiceCountResponseOverview.CoyName
                };

                // The company preview and the Invoice awaiting-approval type travel under these
                // two string keys, so the keys must match the ones the invoicing navigation reads.
                var navigationParameter = new Dictionary<string, object>();
                navigationParameter.Add("EntityAccountingCompanyPreview", entityAccountingCompanyPreview);
                navigationParameter.Add("AwaitingApprovalInvoiceType", AwaitingApprovalInvoiceTypeEnum.Invoice);
                VMService.ModuleNavigationService.Invoicing.InvoicingNavigateEntityInvoiceManagement(navigationParameter);
            }
        }

        #region Search Communication Actions

        /// <summary>
        /// The container holds two buttons, and both are added unconditionally.
        /// </summary>
        private MenuItem GetSearchActions()
        {
            var container = new MenuItem();
            var items = new List<MenuItem>();

            items.Add(new MenuItem("Invoice Search", "Invoice Search", "SearchGeometry",
            new RelayCommand(SearchInvoice))
            { DisplaySize = DisplaySize.Normal });

            items.Add(new MenuItem("PO Search", "PO Search", "SearchGeometry",
            new RelayCommand(OrderSearch))
            { DisplaySize = DisplaySize.Normal });

            if (items.Any())
            {
                container.Items.AddRange(items);
            }

            return container;
        }

        /// <summary>
        /// The PO Search button opens the entity order search dialog. This is a different
        /// navigation call from the Order Search menu's NavigateOrderSearch.
        /// </summary>
        private void OrderSearch()
        {
            VMService.ModuleNavigationService.Common.NavigateToEntityOrderSearchDialogView(NavigationContext);
        }

        private void SearchInvoice()
        {
            VMService.ModuleNavigationService.Invoicing.NavigateEntityInvoiceSearchView();
        }

        /// <summary>
        /// This menu has a single Accounts Payable button with no permission check. The button
        /// opens the entity payable accounts view.
        /// </summary>
        private MenuItem GetAccountsPayableAction()
        {
            var container = new MenuItem();
            var items = new List<MenuItem>();

            items.Add(new MenuItem("Accounts Payable", "Accounts Payable", "AccountsPayableGeometry",
                new RelayCommand(NavigateToAccountsPayable))
            { DisplaySize = DisplaySize.Normal });
            if (items.Any())
            {
                container.Items.AddRange(items);
            }

            return container;
        }

        private void NavigateToAccountsPayable()
        {
            VMService.ModuleNavigationService.AccountsPayable.CreateEntityPayableAccounts(string.Empty);
        }

        #endregion

        #region vessel Cost Approval Action

        /// <summary>
        /// No permission check guards this menu, although the per-company cost approval command
        /// checks IsNavigateVesselCostApprovalVisible.
        /// </summary>
        private MenuItem GetVesselCostApprovalAction()
        {
            var container = new MenuItem();
            var items = new List<MenuItem>();

            items.Add(new MenuItem("Entity Cost Approval", "Entity Cost Approval",
                "InvoiceManagementGeometry",
                new RelayCommand(NavigateToCostApproval))
            { DisplaySize = DisplaySize.Normal });

            if (items.Any())
            {
                container.Items.AddRange(items);
            }

            return container;
        }

        private void NavigateToCostApproval()
        {
            VMService.ModuleNavigationService.Invoicing.InvoicingNavigateEntityInvoiceManagement(null);
        }

        #endregion

        #region Ledger Action

        /// <summary>
        /// The single Entity General Ledger button opens the transaction entity account ledger
        /// view, and no permission check is applied.
        /// </summary>
        private MenuItem GetLedgerAction()
        {
            var container = new MenuItem();
            var items = new List<MenuItem>();

            items.Add(new MenuItem("Entity General Ledger", "Entity General Ledger",
                "LedgerGeometry",
                new RelayCommand(NavigateToVesselLedger))
            { DisplaySize = DisplaySize.Normal });

            if (items.Any())
            {
                container.Items.AddRange(items);
            }

            return container;
        }

        private void NavigateToVesselLedger()
        {
            VMService.ModuleNavigationService.Ledger.TransactionEntityAccountLedgerNavigation();
        }

        #endregion

        #region Reports Action

        /// <summary>
        /// The four report buttons share a single drop-down button, which is the only item in the
        /// returned container.
        /// </summary>
        private MenuItem GetReports()
        {
            var container = new MenuItem();

            var item = new MenuItemDropDownButton("Reports", "ManifestGeometry")
            { DisplaySize = DisplaySize.Normal };

            item.Items.Add(new MenuItem("Trial balance", "Trial balance", "ReportGeometry",
                new RelayCommand(NavigateTrialBalance)));

            item.Items.Add(new MenuItem("General Ledger", "General Ledger", "ReportGeometry",
                new RelayCommand(NavigateGeneralLedgerBC1)));

            item.Items.Add(new MenuItem("Balance Sheet", "Balance Sheet", "ReportGeometry",
                new RelayCommand(NavigateBalanceSheet)));

            item.Items.Add(new MenuItem("Running Cost Report", "Running Cost Report", "ReportGeometry",
                new RelayCommand(NavigateRunningCost)));

            if (item.Items != null && item.Items.Any())
            {
                container.Items.Add(item);
            }

            return container;
        }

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

        private void ExecuteNavigateToInterCompanySettlement()
        {
            VMService.ModuleNavigationService.AccountMaintenance.NavigateInterCompanySettlementStartView(null);
        }

        #endregion
        #region Invoice Comparator Action

        /// <summary>
        /// The permission is read once, when the menu is first built. When the key denies access, a
        /// container with no items is returned, so the binding still gets a non-null menu.
        /// </summary>
        private MenuItem GetInvoiceComparatorAction()
        {
            var container = new MenuItem();
            var items = new List<MenuItem>();

            if (VMService.ModuleService.GetSecurityKey("FinanceDashboard", "0FD9392D-5D13-4CF4-9C8F-D14A61B9044C").Permission)
            {
                items.Add(new MenuItem("Invoice Comparator", "Invoice Comparator", new ResourceIcon("InvoiceComparatorGeometry"),
                    new RelayCommand(NavigateToInvoiceComparator))
                { DisplaySize = DisplaySize.Normal });
            }

            if (items.Any())
            {
                container.Items.AddRange(items);
            }

            return container;
        }

        private void NavigateToInvoiceComparator()
        {
            VMService.ModuleNavigationService.Invoicing.NavigateInvoiceComparator();
        }

        #endregion

        #region order Search Action

        /// <summary>
        /// This follows the same pattern as the comparator menu, under a different security key.
        /// Denied permission yields an empty container rather than null.
        /// </summary>
        private MenuItem GetOrderSearchAction()
        {
            var container = new MenuItem();
            var items = new List<MenuItem>();

            if (VMService.ModuleService.GetSecurityKey("FinanceDashboard", "DFC202BA-17C8-43BB-B3C9-062EE20E79B5").Permission)
            {
                items.Add(new MenuItem("Order Search", "Order Search", new ResourceIcon("SearchGeometry"),
                    new RelayCommand(NavigateToOrderSearch))
                { DisplaySize = DisplaySize.Normal });
            }

            if (items.Any())
            {
                container.Items.AddRange(items);
            }

            return container;
        }

        private void NavigateToOrderSearch()
        {
            VMService.ModuleNavigationService.Common.NavigateOrderSearch(NavigationContext);
        }

        #endregion

        #region Helpers;

        /// <summary>
        /// The document is opened fire-and-forget. The returned task is not awaited, so failures
        /// other than cancellation are not observed here.
        /// </summary>
        private void DownloadInvoice(EntityInvoiceComparatorDetailsViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                var download = ViewInvoiceDocument(selectedItem);
            }
        }

        /// <summary>
        /// The invoice document is downloaded by its document id and EicId into a local path, with
        /// progress reported through the shared Progress indicator, and the file is then opened.
        /// </summary>
        private async Task ViewInvoiceDocument(EntityInvoiceComparatorDetailsViewModel selectedItem)
        {
            string documentPath = null;
            // The busy marker is added before any await and removed in finally, so it is cleared
            // whether the download completes, is cancelled or throws.
            AddIsBusy();
            // This swaps the shared cancellation token, so starting a download cancels any
            // dashboard load still running, and a later load cancels the download.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            // This reuses an existing indicator when one is present, so the download's progress is
            // reported to whatever indicator the view is already showing.
            CreateProgess();
            try
            {
                // The token is the one created just above. A later LoadData or download replaces
                // it, which makes this call throw OperationCanceledException, and that exception
                // is swallowed below.
                documentPath = await VMService.DataService.DocumentService.DownloadCloudDocument(
                selectedItem.InvoiceDocumentId, selectedItem.EicId, DocumentCategory.Invoice,
                Progress, cancelToken);
            }
            catch (OperationCanceledException)
            {
                // do nothing...
            }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled or failed download leaves the path null and shows nothing. A path to a
            // file that is not on disk shows a warning.
            if (!String.IsNullOrWhiteSpace(documentPath))
            {
                if (File.Exists(documentPath))
                {
                    // The file opens with the shell's default handler for its type.
                    Process.Start(documentPath);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Warning, "Document not found.");
                }
            }

            // Progress is cleared here, and also by the ProgressComplete handler, so
            // CleanupProgess must tolerate running twice. The null check inside it does this.
            CleanupProgess();
        }

        private void CreateProgess()
        {
            // Only one indicator exists at a time, so a second download that starts during a first
            // one shares its progress.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                // CleanupProgess removes the handler again, so each indicator holds at most one
                // subscription from this view model.
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// The busy marker is held during the module fetch, and the result sets
        /// HasPurchasingRights, which NavigateOrder checks. A cancelled fetch leaves the previous
        /// value in place.
        /// </summary>
        private async Task GetModuleRights(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                var moduleList = await VMService.ModuleService.GetModules();

                // Purchasing rights are inferred by the exact module name "Purchasing". A null
                // module list counts as no rights.
                HasPurchasingRights = moduleList != null && moduleList.Any(x => x.ModuleName == "Purchasing");
            }
            catch (OperationCanceledException)
            {
                //do nothing...
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// The filter flags are pushed into the list before RefreshWithSelection reads them. EicId
        /// preselects one invoice, and it is cleared after use so that later refreshes do not
        /// reselect it.
        /// </summary>
        private void GetInvoiceList(List<string> selectedColumns)
        {
            InvoiceComparatorList.ShowAgedInvoiceOnly = ShowAgedInvoiceOnly;
            InvoiceComparatorList.ShowDisputedInvoiceOnly = ShowDisputedInvoiceOnly;
            // The authorisation-pending switch off means no status filter at all, not an
            // "authorised" filter.
            InvoiceComparatorList.InvoiceStatus = !ShowAuthorisationPendingInvoiceOnly ?
                default(EntityInvoiceComparatorStatus?) : EntityInvoiceComparatorStatus.PendingForAuthorisation;
            // LoadData passes an empty list, so no extra columns are requested on a normal load.
            InvoiceComparatorList.SelectedColumns = selectedColumns;
            InvoiceComparatorList.RefreshWithSelection(EicId);
            EicId = null;
        }

        /// <summary>
        /// The property is cleared through its setter, so the view is told about the null before
        /// the next summary is assigned.
        /// </summary>
        private void CleanComparatorInvoiceSummary()
        {
            if (ComparatorInvoiceSummary != null)
            {
                ComparatorInvoiceSummary.Cleanup();
                ComparatorInvoiceSummary = null;
            }
        }

        /// <summary>
        /// The summary request drops the identifier from a copy of the menu item, so the summary
        /// always covers the whole tree node and the menu item itself is left unchanged.
        /// </summary>
        private async Task GetEntityInvoiceComparatorSummary(UserMenuItem selectedMenuItem, CancellationToken token)
        {
            // A null menu item skips everything, so the existing summary stays in place and no
            // request is made.
            if (selectedMenuItem != null)
            {
                var selectedItem = new UserMenuItem
                {
                    DisplayText = selectedMenuItem.DisplayText,
                    UserMenuItemType = selectedMenuItem.UserMenuItemType,
                    HasChildren = selectedMenuItem.HasChildren,
                    Identifier = null,
                    Children = selectedMenuItem.Children
                };

                // The old summary is cleaned up before the fetch, so the view shows nothing while
                // loading. A null or cancelled result still ends with an empty summary object,
                // never with null.
                CleanComparatorInvoiceSummary();

                EntityInvoiceComparatorSummary results = null;

                AddIsBusy();

                try
                {
                    // The token is the one LoadData created, so a newer load cancels this request,
                    // and the fallback below then installs an empty summary.
                    results = await VMService.DataService.AccountsServiceCoreAPI.GetEntityInvoiceComparatorSummary(
                        selectedItem, token);
                }
                catch (OperationCanceledException)
                {
                    // do nothing...
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (results != null)
                {
                    ComparatorInvoiceSummary = new EntityInvoiceComparatorSummaryViewModel(results, NavigationContext);
                }
                else
                {
                    ComparatorInvoiceSummary = new EntityInvoiceComparatorSummaryViewModel(NavigationContext);
                }
            }
        }

        /// <summary>
        /// The filter flags are set on the backing fields, which raises no change notice. Selecting
        /// the company in the fleet tree then fires the tree's ValueChanged, which leads to
        /// ExecuteRefresh.
        /// </summary>
        private void ShowEntityInvoices(EntityInvoiceComparatorSummaryItem selectedItem)
        {
            // A company with zero invoices is ignored, and the filters and the view mode stay
            // unchanged.
            if (selectedItem != null && selectedItem.InvoiceCount > 0)
            {
                _showAgedInvoiceOnly = false;
                _showDisputedInvoiceOnly = false;
                // This setter notifies the view at once. If the tree's ValueChanged follows,
                // EntityCompanys_ValueChanged recomputes the value from the selected tree item.
                IsSummaryView = false;

                if (SideListFilter != null && SideListFilter.EntityCompany != null && SideListFilter.EntityCompany.FleetFilters != null)
                {
                    SideListFilter.EntityCompany.FleetFilters.SetChildItemSelected(selectedItem.AccountingCompanyId);
                }
            }
        }

        private void ShowDisputedInvoices(EntityInvoiceComparatorSummaryItem selectedItem)
        {
            // This is gated on the disputed count. With three disputed invoices the list reloads
            // showing only those, and with zero nothing happens.
            if (selectedItem != null && selectedItem.DisputedInvoiceCount > 0)
            {
                _showAgedInvoiceOnly = false;
                // Disputed and aged are exclusive. Each Show command sets at most one of the two
                // flags and clears the other.
                _showDisputedInvoiceOnly = true;
                IsSummaryView = false;

                if (SideListFilter != null && SideListFilter.EntityCompany != null && SideListFilter.EntityCompany.FleetFilters != null)
                {
                    SideListFilter.EntityCompany.FleetFilters.SetChildItemSelected(selectedItem.AccountingCompanyId);
                }
            }
        }

        private void ShowAgedInvoices(EntityInvoiceComparatorSummaryItem selectedItem)
        {
            // The aged view is gated on the disputed count, the same as the disputed view.
            if (selectedItem != null && selectedItem.DisputedInvoiceCount > 0)
            {
                // Only the aged filter is set, and GetInvoiceList passes it to the comparator list
                // on the load that the tree selection triggers.
                _showAgedInvoiceOnly = true;
                _showDisputedInvoiceOnly = false;
                IsSummaryView = false;

                if (SideListFilter != null && SideListFilter.EntityCompany != null && SideListFilter.EntityCompany.FleetFilters != null)
                {
                    SideListFilter.EntityCompany.FleetFilters.SetChildItemSelected(selectedItem.AccountingCompanyId);
                }
            }
        }

        private MenuItem GetShipsureBI()
        {
            // This container carries Normal display size itself, unlike the other containers. It
            // stays empty when the security key denies permission.
            var container = new MenuItem { DisplaySize = DisplaySize.Normal };

            if (VMService.ModuleService.GetSecurityKey("EntityP2PDashboard",
                "BA9189FC-844F-4A14-AF26-00D2EF441791").Permission)
            {
                var item = new MenuItem("ShipSure BI", "Navigate to ShipSure Business Intelligence reports",
                    new ResourceIcon("ArrowRightGeometry"), new RelayCommand(ShipsureBINavigation))
                { DisplaySize = DisplaySize.Normal };
                container.Items.Add(item);
            }

            return container;
        }

        private MenuItem GetAction()
        {
            var container = new MenuItem();
            var refresh = new MenuItem("Refresh", "Refresh", "RefreshGeometry",
                new RelayCommand(ExecuteRefresh)) { DisplaySize = DisplaySize.Normal };
            container.Items.Add(refresh);
            return container;
        }

        /// <summary>
        /// This async void wrapper lets LoadData back a RelayCommand and event handlers. Callers
        /// cannot wait for it to finish.
        /// </summary>
        private async void ExecuteRefresh()
        {
            await LoadData();
        }

        /// <summary>
        /// The busy marker is held while the current user is read. _userId is left unchanged when
        /// the user is null or the call is cancelled, so an id from an earlier Refresh survives.
        /// </summary>
        private async Task GetUserData(CancellationToken token)
        {
            AddIsBusy();

            try
            {
                User user = await VMService.UserSessionData.GetCurrentUser();

                if (user != null)
                {
                    _userId = user.UserId;
                }
            }
            catch (OperationCanceledException)
            {
                // do nothing...
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// A null lookup does not reload. This is async void, so it is not awaited by the setter.
        /// </summary>
        private async void OnCompanyPriorityTypeSelectionChanged(Lookup value)
        {
            if (value != null)
            {
                await LoadData();
            }
        }

        /// <summary>
        /// A fresh parameter object is built on each call rather than mutating the old one, so
        /// requests already in flight keep the object they were given.
        /// </summary>
        private void SetInputParameter()
        {
            var invoiceRequestParameters = new InvoiceRequestParameters
            {
                UserIdentifier = _userId
            };

            // With a null _menuItem the request has no menu type, identifier or company, and the
            // comparator list keeps the company id from its last load.
            if (_menuItem != null)
            {
                // The menu type is sent as the enum's description text, not as its numeric key.
                invoiceRequestParameters.MenuItemType = EnumsHelper.GetDescription(_menuItem.UserMenuItemType);
                invoiceRequestParameters.Identifier = _menuItem.Identifier;
                // The same menu identifier fills Identifier, CoyId and the comparator list's
                // company, so all three follow the current tree or lookup selection.
                invoiceRequestParameters.CoyId = _menuItem.Identifier;
                InvoiceComparatorList.AccountingCompanyId = _menuItem.Identifier;
            }

            // "7" is the identifier given to the "All" entry in Initialise, and it is sent as no
            // priority filter. Any other identifier must parse as an integer, or Convert.ToInt32
            // throws. SelectedCompanyType must not be null here.
            invoiceRequestParameters.CompanyPriorityType = SelectedCompanyType.Identifier == "7" ? default(int?) : Convert.ToInt32(SelectedCompanyType.Identifier);

            // With the "All" lookup selected, the request's CompanyPriorityType is null. With
            // either task lookup, it is that lookup's key parsed to an int.
            _invoiceRequestParameters = invoiceRequestParameters;
        }

        /// <summary>
        /// Each load cancels the previous token, so a quicker second refresh stops the first one's
        /// requests. Each fetch swallows its cancellation and falls back to an empty list.
        /// </summary>
        private async Task LoadData()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // The voucher flag is cleared before anything else, so the voucher pane's selection
            // does not survive a reload, while the invoice flag does.
            SelectedGLVoucherFlag = null;
            // The request parameters must be rebuilt before any fetch, because the count calls
            // read the _invoiceRequestParameters field and not a local copy.
            SetInputParameter();

            // Summary mode loads the comparator summary. Company mode refreshes the comparator
            // invoice list with no extra columns. The count overview below loads in both modes.
            if (!IsSummaryView)
            {
                // The comparator list is refreshed without awaiting it, so LoadData goes straight
                // on to the counts while the list loads.
                GetInvoiceList(new List<string>());
            }
            else
            {
                // The summary is awaited before the counts start, so in summary mode the two loads
                // run one after the other and both use the same token.
                await GetEntityInvoiceComparatorSummary(_menuItem, token);
            }
            // WhenAll over a single task behaves like awaiting that task alone.
            await Task.WhenAll(
           GetAllInvoicesSummaryCount(token)
                );
        }

        private async Task GetAllInvoicesSummaryCount(CancellationToken token)
        {
            // Both bound properties are made to exist before the fetch, so the bindings have
            // objects to read while loading. The else branch at the end sets both to null again
            // when no rows come back.
            if (AllInvoicesSummaryCount == null)
            {
                AllInvoicesSummaryCount = new InvoiceCountResponseOverview();
            }

            if (VesselInvoiceSummaryCount == null)
            {
                VesselInvoiceSummaryCount = new SpecialisedObservableCollection<InvoiceCountResponseOverview>();
            }

            // Both counts run together and the continuation merges them by company id. Each
            // invoice row picks up the first voucher row with the same CoyId, so a company that
            // has vouchers but no invoices gets no row at all. The continuation only reads the
            // shared lists, so it must run after both fetches have assigned them.
            VesselInvoiceSummaryCount = await Task.WhenAll(GetInvoiceCount(token), GetVoucherCount(token))
                .ContinueWith(response =>
                {
                    // Both lists are always reassigned by GetInvoiceCount and GetVoucherCount,
                    // even on an empty or cancelled result, so in practice this check fails only
                    // if a fetch throws something other than a cancellation.
                    if (_invoiceCountList != null && _glVoucherCountList != null)
                    {
                        var invoiceCounts = new SpecialisedObservableCollection<InvoiceCountResponseOverview>();
                        // Each (count == 0).Equals(false) test means count != 0, and
                        // JournalAwaitingApproval takes the first voucher row's VoucherCount, with
                        // a null count or a missing row giving 0. A row with 2 disputed invoices,
                        // 3 awaiting vouchers and zeros elsewhere gets a seven-slice chart with 2
                        // in Disputed and 0 in the rest, and a JournalAwaitingApproval of 3. A row
                        // whose only non-zero count is discounted gets a null chart.
                        invoiceCounts.AddRange(_invoiceCountList.Select(details => new
                        {
                            details,
                            glVoucherItemCount = _glVoucherCountList.Where(x => x.CoyId == details.CoyID).FirstOrDefault()
                        }).Select(x => new InvoiceCountResponseOverview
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
                            VesselInvoicePieChartCountSummary = (x.details.DisputeInvoiceCount == 0).Equals(false)
                            || (x.details.PendingInvoiceCount == 0).Equals(false)
                            || (x.details.AvailableForPostInvoiceCount == 0).Equals(false)
                            || (x.details.PostedInvoiceCount == 0).Equals(false)
                            || (x.details.ConfirmInvoiceCount == 0).Equals(false)
                            || (x.details.FinalizeInvoiceCount == 0).Equals(false)
                           ? new List<DashboardPiechartDetailsViewModel>() { new DashboardPiechartDetailsViewModel { ValueData = x.details.DisputeInvoiceCount, Description = "Disputed" },
                            new DashboardPiechartDetailsViewModel { ValueData = x.details.PendingInvoiceCount , Description = "Pending" },
                            new DashboardPiechartDetailsViewModel { ValueData = x.details.AvailableForPostInvoiceCount , Description = "Available For Posting" },
                            new DashboardPiechartDetailsViewModel { ValueData = x.details.PostedInvoiceCount , Description = "Available For Payment"},
                            new DashboardPiechartDetailsViewModel { ValueData = x.details.DiscountInvoiceCount , Description = "Discounted Invoices"},
                            new DashboardPiechartDetailsViewModel { ValueData = x.details.ConfirmInvoiceCount, Description = "Confirm Payment" },
                            new DashboardPiechartDetailsViewModel { ValueData = x.details.FinalizeInvoiceCount, Description = "Finalise Payment" }}
                            : null,
                            JournalAwaitingApproval = x.glVoucherItemCount != null ? x.glVoucherItemCount.VoucherCount ?? 0 : 0
                        }));

                        // Because the continuation runs whether WhenAll succeeded, faulted or was
                        // cancelled, and never inspects response, a fault in either fetch does not
                        // propagate out of the await above.
                        return invoiceCounts;
                    }

                    // This branch is reached only when one of the two lists is null. The merged
                    // result is then empty, which makes the code below null out both the rows and
                    // the totals.
                    return new SpecialisedObservableCollection<InvoiceCountResponseOverview>();
                });

            // An empty merged list clears both the per-company list and the totals, so the view
            // shows no data rather than stale or zero totals.
            if (VesselInvoiceSummaryCount != null && VesselInvoiceSummaryCount.Any())
            {
                if (VesselInvoiceSummaryCount != null && VesselInvoiceSummaryCount.Any())
                {
                    // The totals are summed from the merged per-company rows, not fetched
                    // separately. For example, companies with 2 and 5 pending invoices give a
                    // pending total of 7.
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

                    // The pie chart for the totals follows the same rule as the per-company
                    // charts: discount counts alone do not produce a chart. When no company
                    // qualifies, the freshly built totals keep a null chart.
                    if (VesselInvoiceSummaryCount.Any(x => (x.DisputeInvoiceCount == 0).Equals(false)
                        || (x.PendingInvoiceCount == 0).Equals(false)
                        || (x.AvailableForPostInvoiceCount == 0).Equals(false)
                        || (x.PostedInvoiceCount == 0).Equals(false)
                        || (x.ConfirmInvoiceCount == 0).Equals(false)
                        || (x.FinalizeInvoiceCount == 0).Equals(false)))
                    {
                        AllInvoicesSummaryCount.VesselInvoicePieChartCountSummary =
                            new List<DashboardPiechartDetailsViewModel>()
                            {
                                new DashboardPiechartDetailsViewModel { ValueData = VesselInvoiceSummaryCount.Sum(x => x.DisputeInvoiceCount) , Description = "Disputed"},
                                new DashboardPiechartDetailsViewModel { ValueData = VesselInvoiceSummaryCount.Sum(x => x.PendingInvoiceCount) , Description = "Pending"},
                                new DashboardPiechartDetailsViewModel { ValueData = VesselInvoiceSummaryCount.Sum(x => x.AvailableForPostInvoiceCount) , Description = "Available For Posting"},
                                new DashboardPiechartDetailsViewModel { ValueData = VesselInvoiceSummaryCount.Sum(x => x.PostedInvoiceCount) , Description = "Available For Payment"},
                                new DashboardPiechartDetailsViewModel { ValueData = VesselInvoiceSummaryCount.Sum(x => x.DiscountInvoiceCount) , Description = "Discounted Invoices"},
                                new DashboardPiechartDetailsViewModel { ValueData = VesselInvoiceSummaryCount.Sum(x => x.ConfirmInvoiceCount) , Description = "Confirm Payment"},
                                new DashboardPiechartDetailsViewModel { ValueData = VesselInvoiceSummaryCount.Sum(x => x.FinalizeInvoiceCount) , Description = "Finalise Payment"}
                            };
                    }
                }
            }
            else
            {
                // Both properties become null here rather than empty, and the next load recreates
                // empty objects at its start before fetching.
                VesselInvoiceSummaryCount = null;
                AllInvoicesSummaryCount = null;
            }
        }

        private async Task GetInvoiceCount(CancellationToken token)
        {
            // The fetch starts from an empty list, so a cancelled fetch or a null result ends with
            // _invoiceCountList empty rather than holding the previous load's rows.
            var result = new List<InvoiceCountResponseOverview>();
            AddIsBusy();

            try
            {
                result = await VMService.DataService.FinanceDashboardService.GetEntityInvoiceOverviewCount(_invoiceRequestParameters, token);
            }
            catch (OperationCanceledException)
            {
                // do nothing...
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                // The result is stored in a new list, so the field does not share the list object
                // returned by the service.
                _invoiceCountList = new List<InvoiceCountResponseOverview>(result);
            }
            else
            {
                _invoiceCountList = new List<InvoiceCountResponseOverview>();
            }
        }

        private async Task GetVoucherCount(CancellationToken token)
        {
            // This mirrors GetInvoiceCount for GL vouchers awaiting approval. It uses the same
            // request parameters and token, so both counts describe the same selection.
            var result = new List<GlAwaitingApprovalVoucherCountResponse>();
            AddIsBusy();

            try
            {
                result = await VMService.DataService.FinanceDashboardService.GetEntityGeneralLedgerAwaitingApprovalVoucherList(_invoiceRequestParameters, token);
            }
            catch (OperationCanceledException)
            {
                // do nothing...
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                // Several rows for one company may be kept here, but the merge uses only the first
                // row whose CoyId matches.
                _glVoucherCountList = new List<GlAwaitingApprovalVoucherCountResponse>(result);
            }
            else
            {
                _glVoucherCountList = new List<GlAwaitingApprovalVoucherCountResponse>();
            }
        }

        /// <summary>
        /// The parameter must be a List&lt;object&gt; holding the landing-page enum at index 0 and
        /// the company row at index 1. A different shape throws on the cast or on the index.
        /// </summary>
        private async void GetInvoiceDetails(object selectedItem)
        {
            // The previous detail is cleaned on every call, even when the same cell is clicked
            // again to close it.
            if (_invoiceDetails != null)
            {
                _invoiceDetails.Cleanup();
                _invoiceDetails = null;
            }

            if (selectedItem != null)
            {
                var items = (List<object>)selectedItem;

                // An empty list returns without changing the current selection.
                if (items != null && items.Any())
                {
                    // Clicking the same company and status again toggles the selection off. A
                    // different company or status loads the new detail list.
                    if (SelectedVessel != (InvoiceCountResponseOverview)items[1]
                        || SelectedItemHeader != SetSelectedItemHeaderContent((OverviewLandingPageEnum)items[0]))
                    {
                        // The flag, header and company row are all set before any await, so the
                        // view shows the new selection while its details load.
                        SelectedInvoiceStatusFlag = (OverviewLandingPageEnum)items[0];
                        SelectedGLVoucherFlag = null;
                        SelectedItemHeader = SetSelectedItemHeaderContent((OverviewLandingPageEnum)items[0]);
                        SelectedVessel = (InvoiceCountResponseOverview)items[1];
                        IsInvoiceOrGLVoucherCountSelected = true;

                        switch (SelectedInvoiceStatusFlag)
                        {
                            case OverviewLandingPageEnum.Pending:
                                // Each case passes the company id, name and vessel id, the status
                                // key text, the priority type of the last request and the
                                // dashboard name. The rows load on RefreshAsync, and
                                // ListTotalCount is set only after that completes.
                                InvoiceDetails = new EntityInvoiceOverviewDetailViewModel(SelectedVessel.CoyID, SelectedVessel.CoyName, SelectedVessel.VesId,
                                    EnumsHelper.GetKeyValue(InvoiceStatus.PendingInvoice), _invoiceRequestParameters != null ? _invoiceRequestParameters.CompanyPriorityType : default(int?),
                                    InvoiceStatus.PendingInvoice, "EntityP2PDashboard");

                                await InvoiceDetails.RefreshAsync();
                                break;
                            case OverviewLandingPageEnum.DisputeInvoice:
                                InvoiceDetails = new EntityInvoiceOverviewDetailViewModel(SelectedVessel.CoyID, SelectedVessel.CoyName, SelectedVessel.VesId,
                                    EnumsHelper.GetKeyValue(InvoiceStatus.DisputeInvoice), _invoiceRequestParameters != null ? _invoiceRequestParameters.CompanyPriorityType : default(int?),
                                    InvoiceStatus.DisputeInvoice, "EntityP2PDashboard");

                                await InvoiceDetails.RefreshAsync();
                                break;
                            case OverviewLandingPageEnum.AvailableForPosting:
                                InvoiceDetails = new EntityInvoiceOverviewDetailViewModel(SelectedVessel.CoyID, SelectedVessel.CoyName, SelectedVessel.VesId,
                                   EnumsHelper.GetKeyValue(InvoiceStatus.AvailableForPosting), _invoiceRequestParameters != null ? _invoiceRequestParameters.CompanyPriorityType : default(int?),
                                   InvoiceStatus.AvailableForPosting, "EntityP2PDashboard");

                                await InvoiceDetails.RefreshAsync();
                                break;
                            // The "select for payment" cell lists invoices with the
                            // available-for-payment status.
                            case OverviewLandingPageEnum.SelectForPayment:
                                var commaSepearetdInvoices = EnumsHelper.GetKeyValue(InvoiceStatus.AvailableForPayment);

                                InvoiceDetails = new EntityInvoiceOverviewDetailViewModel(SelectedVessel.CoyID, SelectedVessel.CoyName, SelectedVessel.VesId,
                                   commaSepearetdInvoices, _invoiceRequestParameters != null ? _invoiceRequestParameters.CompanyPriorityType : default(int?),
                                   InvoiceStatus.AvailableForPayment, "EntityP2PDashboard");

                                await InvoiceDetails.RefreshAsync();
                                break;

                            case OverviewLandingPageEnum.ConfirmPayment:
                                InvoiceDetails = new EntityInvoiceOverviewDetailViewModel(SelectedVessel.CoyID, SelectedVessel.CoyName, SelectedVessel.VesId,
                                    EnumsHelper.GetKeyValue(InvoiceStatus.ConfirmPayment), _invoiceRequestParameters != null ? _invoiceRequestParameters.CompanyPriorityType : default(int?),
                                    InvoiceStatus.ConfirmPayment, "EntityP2PDashboard");

                                await InvoiceDetails.RefreshAsync();
                                break;

                            case OverviewLandingPageEnum.FinalisePayment:
                                // Finalise payment shows finalise and discounted invoices
                                // together, joined as a comma-separated status list.
                                var finalisePayementAndDiscountInvoiceCommaSepearetdInvoices = EnumsHelper.GetKeyValue(InvoiceStatus.FinalisePayment) + ","
                                    + EnumsHelper.GetKeyValue(InvoiceStatus.DiscountedInvoice);

                                // The status text holds two keys joined by a comma, while the
                                // status argument names only FinalisePayment.
                                InvoiceDetails = new EntityInvoiceOverviewDetailViewModel(SelectedVessel.CoyID, SelectedVessel.CoyName, SelectedVessel.VesId,
                                   finalisePayementAndDiscountInvoiceCommaSepearetdInvoices, _invoiceRequestParameters != null ? _invoiceRequestParameters.CompanyPriorityType : default(int?),
                                   InvoiceStatus.FinalisePayment, "EntityP2PDashboard");

                                await InvoiceDetails.RefreshAsync();
                                break;
                        }

                        // A status with no case here, such as discounted invoices, leaves
                        // InvoiceDetails null and the count at zero.
                        ListTotalCount = InvoiceDetails != null && InvoiceDetails.InvoiceCollection != null && InvoiceDetails.InvoiceCollection.Any() ? InvoiceDetails.InvoiceCollection.Count : 0;
                    }
                    else
                    {
                        // The toggle-off path clears only the selection fields and the count. The
                        // details were already cleaned at the top of the method.
                        SelectedVessel = null;
                        SelectedItemHeader = null;
                        ListTotalCount = 0;
                        IsInvoiceOrGLVoucherCountSelected = false;
                    }
                }
            }
        }

        /// <summary>
        /// The header text doubles as the selection key in the toggle checks, so two statuses must
        /// never map to the same text.
        /// </summary>
        private string SetSelectedItemHeaderContent(OverviewLandingPageEnum invoiceStatus)
        {
            // Any status without a mapping returns null. For example, AwaitingApproval gives null
            // here but "Awaiting Approval" in the voucher variant. SelectForPayment maps to
            // "Available For Payment", the same label the charts use for posted counts.
            return (invoiceStatus == OverviewLandingPageEnum.Pending) ? "Pending" : (
                    invoiceStatus == OverviewLandingPageEnum.DisputeInvoice) ? "Disputed" :
                    (invoiceStatus == OverviewLandingPageEnum.AvailableForPosting) ? "Available For Posting" :
                    (invoiceStatus == OverviewLandingPageEnum.SelectForPayment) ? "Available For Payment" :
                    (invoiceStatus == OverviewLandingPageEnum.ConfirmPayment) ? "Confirm Payment" :
                    (invoiceStatus == OverviewLandingPageEnum.FinalisePayment) ? "Finalise Payment" :
                    (invoiceStatus == OverviewLandingPageEnum.DiscountedInvoices) ? "Discounted Invoice" :
                    null;
        }

        /// <summary>
        /// The parameter has the same shape as in GetInvoiceDetails, with the flag at index 0 and
        /// the company row at index 1. The same casts apply and throw on any other shape.
        /// </summary>
        private async void GetAwaitingApprovalVoucherDetails(object selectedItem)
        {
            if (selectedItem != null)
            {
                var items = (List<object>)selectedItem;

                if (items != null && items.Any())
                {
                    // This uses the same toggle rule as the invoice details, so clicking the same
                    // voucher cell twice clears the selection.
                    if (SelectedVessel != (InvoiceCountResponseOverview)items[1]
                        || SelectedItemHeader != SetSelectedItemHeaderContentForGlAwaitingJournalVoucher((OverviewLandingPageEnum)items[0]))
                    {
                        // The invoice flag is nulled so that only the voucher selection is marked.
                        SelectedGLVoucherFlag = (OverviewLandingPageEnum)items[0];
                        SelectedInvoiceStatusFlag = null;
                        SelectedItemHeader = SetSelectedItemHeaderContentForGlAwaitingJournalVoucher((OverviewLandingPageEnum)items[0]);
                        SelectedVessel = (InvoiceCountResponseOverview)items[1];
                        // The count is reset before the await, so a stale total does not show
                        // while vouchers load.
                        ListTotalCount = 0;
                        IsInvoiceOrGLVoucherCountSelected = true;

                        switch (SelectedGLVoucherFlag)
                        {
                            case OverviewLandingPageEnum.AwaitingApproval:
                                // Vouchers are looked up by company id only, with no vessel or
                                // priority filter, unlike the invoice details.
                                GLVoucherDetails = new EntityAwaitingJournalVoucherDetailsViewModel(SelectedVessel.CoyID);
                                await GLVoucherDetails.RefreshAsync();
                                break;
                        }

                        // Only the awaiting-approval flag loads vouchers. Any other flag leaves
                        // the previous voucher details in place, and the count reflects those
                        // details.
                        ListTotalCount = GLVoucherDetails != null && GLVoucherDetails.VoucherCollection != null && GLVoucherDetails.VoucherCollection.Any() ? GLVoucherDetails.VoucherCollection.Count() : 0;
                    }
                    else
                    {
                        // Clearing the selection leaves GLVoucherDetails in place, so the next
                        // voucher pick replaces it.
                        SelectedVessel = null;
                        SelectedItemHeader = null;
                        ListTotalCount = 0;
                        IsInvoiceOrGLVoucherCountSelected = false;
                    }
                }
            }
        }

        /// <summary>
        /// Only AwaitingApproval gets header text. Any other flag yields null.
        /// </summary>
        private string SetSelectedItemHeaderContentForGlAwaitingJournalVoucher(OverviewLandingPageEnum selectedStatus) =>
            (selectedStatus == OverviewLandingPageEnum.AwaitingApproval) ?
            "Awaiting Approval" : null;

        #endregion

        #region Clean Up

        /// <summary>
        /// Every child view model and cached menu is cleaned up and released, so the lazy getters
        /// would rebuild them if the instance were used again.
        /// </summary>
        public override void Cleanup()
        {
            // Progress is cleared first, through the dispatcher, so its completion handler is
            // detached before the child view models are released.
            CleanupProgess();

            if (InvoiceComparatorList != null)
            {
                // The comparator list and the summary are cleared through their setters, so bound
                // views are told that they are gone.
                InvoiceComparatorList.Cleanup();
                InvoiceComparatorList = null;
            }

            if (ComparatorInvoiceSummary != null)
            {
                ComparatorInvoiceSummary.Cleanup();
                ComparatorInvoiceSummary = null;
            }

            if (_selectedComparator != null)
            {
                _selectedComparator = null;
            }

            if (_selectedTreeItem != null)
            {
                _selectedTreeItem.Cleanup();
                _selectedTreeItem = null;
            }

            _viewEntityInvoicesCommand = null;
            _viewEntityInvoicesLinkCommand = null;
            _viewDisputedInvoicesCommand = null;
            _viewAgedInvoicesCommand = null;

            // The backing field is used here, so no change notice is raised for SideListFilter,
            // unlike the comparator list and the summary above.
            if (_sideListFilter != null)
            {
                _sideListFilter.Cleanup();
                _sideListFilter = null;

            }

            if (_allInvoicesSummaryCount != null)
            {
                _allInvoicesSummaryCount = null;
            }

            // The selected company row is cleaned before release, while the totals row and the
            // merged collection above are only released.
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

            // The invoice count list is emptied before release, while the voucher count list below
            // is only released.
            if (_invoiceCountList != null)
            {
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

            if (_selectedGlVoucherFlag != null)
            {
                _selectedGlVoucherFlag = null;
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
            // These commands are dropped so that their lazy getters would create new ones if the
            // instance were used again.
            _getInvoiceDetailsCommand = null;
            _navigateToCostApprovalModuleCommand = null;
            _getAwaitingJournalVoucherDetailsCommand = null;

            // The base cleanup runs last, after every child and cached menu has been released.
            base.Cleanup();
        }

        /// <summary>
        /// This is marshalled to the UI thread because it may be called from the ProgressComplete
        /// event or after an await on another thread, and Progress is a bound property. It throws
        /// if Application.Current is null.
        /// </summary>
        private void CleanupProgess()
        {
            // Invoke blocks until the delegate has run, so Progress is null when this returns. A
            // second call finds it null and does nothing.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (Progress != null)
                {
                    // The handler is detached before the reference is dropped, so a completion
                    // raised later by the old indicator cannot call back into this view model.
                    Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                    Progress = null;
                }
            });
        }
        #endregion
    }
}

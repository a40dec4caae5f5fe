/*
 * Drives a consolidated landing page of vessel cost approval counts, one row per accounting
 * company, and the drill-down panels and navigations that start from it. Refresh builds a
 * side-list filter whose selection callback, GetAllCompany, calls LoadData. LoadData runs three
 * fetches in parallel, each storing its result in a private field, then joins those fields by
 * AccountingCompanyId into VesselOrderItems. Clicking a count cell calls GetItemDetail or
 * GetCostApprovalDetail, which record SelectedVessel, SelectedItemHeader and
 * SelectedOverviewDetailFlags and build a detail list. Later voucher, line-detail and navigation
 * commands read that recorded state, so a selection must come first; permission flags read in
 * Refresh gate most navigation commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Data.FinanceOverview;
using EvraTo.Framework.Common.Module.ViewModel.VesselAccountingCompanyList;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.Invoicing.Model.Enumerations;
using EvraTo.Framework.Invoicing.Model;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.OverviewConsolidated
{
    /// <summary>
    /// Properties raise change notifications through MvvmLight's Set, which notifies only when the
    /// new value differs from the stored one.
    /// </summary>
    public class CostApprovalOverviewConsolidatedStartViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Side-list filter whose nested Filter.Filter.MenuItem is the scope sent to every overview
        /// fetch. Refresh replaces it and Cleanup cleans it up.
        /// </summary>
        private VesselAccountingCompanyStartItemsFilterViewModel _sideListFilter;
        private string _selectedItemDisplayText;
        /// <summary>
        /// Rows of the overview grid. Each LoadData merge replaces the whole collection rather than
        /// editing it, and the reference is set to null when the menu item type is not one LoadData
        /// accepts.
        /// </summary>
        private SpecialisedObservableCollection<AccountsPayableLandingPageItemWrapper> _vesselOrderItems;
        /// <summary>
        /// Result of the cost approval overview fetch; each entry becomes exactly one grid row. It
        /// is cleared after every successful merge, so it only holds data between a fetch and the
        /// merge that consumes it.
        /// </summary>
        private List<APCostApprovalLandingPageResponseViewModel> _nonPOOverview;
        /// <summary>
        /// Comparator summary per accounting company, matched to rows by AccountingCompanyId; a
        /// company with no entry shows zero comparator counts.
        /// </summary>
        private List<InvoiceComparatorSummaryItem> _comparatorInvoiceCount;
        /// <summary>
        /// Comparator invoice list of the open comparator panel; GetDetailsGridList cleans up the
        /// old one and builds a new one on each click.
        /// </summary>
        private ComparatorSearchCollectionViewModel _comparatorList;
        /// <summary>
        /// Row whose count cell was last clicked; null while no detail panel is open.
        /// NavigateCostApprovalByVoucher reads it for the company, and GetComparatorList reads it
        /// for the search request.
        /// </summary>
        private AccountsPayableLandingPageItemWrapper _selectedVessel;
        /// <summary>
        /// Which count cell of SelectedVessel was clicked; it decides the approval status filter
        /// that NavigateCostApprovalByVoucher passes on.
        /// </summary>
        private OverviewLandingPageEnum? _selectedOverviewDetailFlags;
        /// <summary>
        /// Description text of the clicked flag. Together with SelectedVessel it identifies the
        /// open cell, so a second click on that cell closes the panel.
        /// </summary>
        private string _selectedItemHeader;
        /// <summary>
        /// Row count of whichever detail list was loaded last. GetItemDetail resets it to 0, and
        /// the refresh-complete callbacks set it.
        /// </summary>
        private int _listTotalCount;
        /// <summary>
        /// Accounting company of the last GetCostApprovalDetail selection; GetLineDetailsList needs
        /// it and does nothing while it is blank.
        /// </summary>
        private string _accountingCompanyId;
        /// <summary>
        /// Account lines of one voucher, filled by GetLineDetailsListAsync and reused from one
        /// voucher to the next.
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _lineDetailsList;
        /// <summary>
        /// Detail list for the open cost approval, commitment or agent cell; each new selection
        /// cleans up the previous one first.
        /// </summary>
        private CostApprovalOverviewNonPODetailViewModel _costApprovalDetailNonPO;
        private bool _isShowAllDepartment;
        /// <summary>
        /// Permission flags read in Refresh. Each command checks its flag inside its own method, so
        /// a command whose flag is false does nothing when invoked.
        /// </summary>
        private bool _isNavigateVesselCostApprovalVisible;
        private bool _isNavigateComparatorVisible;
        private bool _isNavigateCreateInvoiceVisible;
        /// <summary>
        /// Set from the module list rather than from a security key, and only after that
        /// asynchronous lookup returns.
        /// </summary>
        private bool _isNavigateVesselDetailsVisible;
        /// <summary>
        /// True only while an agent advance or agent invoice detail is open; every other
        /// GetCostApprovalDetail selection resets it to false.
        /// </summary>
        private bool _isAgentsVisible;
        /// <summary>
        /// Invoice category of the open cost approval detail. Each case of GetCostApprovalDetail
        /// sets it, NavigateCostApprovalByVoucher forwards it, and it keeps its last value after
        /// the panel is closed.
        /// </summary>
        private AwaitingApprovalInvoiceTypeEnum _awaitingApprovalInvoiceType;
        private MenuItem _searchActions;
        /// <summary>
        /// Pending invoice counts per department for each accounting company, matched to rows like
        /// the comparator summary and giving zeros when nothing matches. It stays null until the
        /// first successful fetch, and while it is null the merge yields an empty grid.
        /// </summary>
        private List<APPendingInvCountDeptwiseLandingPageResponseViewModel> _pendingDeptWise;

        public VesselAccountingCompanyStartItemsFilterViewModel SideListFilter
        {
            get { return _sideListFilter; }
            set { Set(() => SideListFilter, ref _sideListFilter, value); }
        }

        public string SelectedItemDisplayText
        {
            get { return _selectedItemDisplayText; }
            set { Set(() => SelectedItemDisplayText, ref _selectedItemDisplayText, value); }
        }

        public SpecialisedObservableCollection<AccountsPayableLandingPageItemWrapper> VesselOrderItems
        {
            get { return _vesselOrderItems; }
            set { Set(() => VesselOrderItems, ref _vesselOrderItems, value); }
        }

        public ComparatorSearchCollectionViewModel ComparatorList
        {
            get { return _comparatorList; }
            set { Set(() => ComparatorList, ref _comparatorList, value); }
        }

        public AccountsPayableLandingPageItemWrapper SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        public OverviewLandingPageEnum? SelectedOverviewDetailFlags
        {
            get { return _selectedOverviewDetailFlags; }
            set { Set(() => SelectedOverviewDetailFlags, ref _selectedOverviewDetailFlags, value); }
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

        public SpecialisedObservableCollection<Lookup> LineDetailsList
        {
            get { return _lineDetailsList; }
            set { Set(() => LineDetailsList, ref _lineDetailsList, value); }
        }

        public CostApprovalOverviewNonPODetailViewModel CostApprovalDetailNonPO
        {
            get { return _costApprovalDetailNonPO; }
            set { Set(() => CostApprovalDetailNonPO, ref _costApprovalDetailNonPO, value); }
        }

        /// <summary>
        /// Every assignment reloads the grid, even when the value is unchanged, because LoadData is
        /// called after Set whether or not Set changed anything. The flag is also copied into the
        /// overview request and into every detail and navigation call, so toggling it changes both
        /// the counts and the drill-downs.
        /// </summary>
        public bool IsShowAllDepartment
        {
            get { return _isShowAllDepartment; }
            set { Set(() => IsShowAllDepartment, ref _isShowAllDepartment, value); LoadData();  }
        }

        public bool IsNavigateVesselCostApprovalVisible
        {
            get { return _isNavigateVesselCostApprovalVisible; }
            set { Set(() => IsNavigateVesselCostApprovalVisible, ref _isNavigateVesselCostApprovalVisible, value); }
        }

        public bool IsNavigateComparatorVisible
        {
            get { return _isNavigateComparatorVisible; }
            set { Set(() => IsNavigateComparatorVisible, ref _isNavigateComparatorVisible, value); }
        }

        public bool IsNavigateCreateInvoiceVisible
        {
            get { return _isNavigateCreateInvoiceVisible; }
            set { Set(() => IsNavigateCreateInvoiceVisible, ref _isNavigateCreateInvoiceVisible, value); }
        }

        public bool IsNavigateVesselDetailsVisible
        {
            get { return _isNavigateVesselDetailsVisible; }
            set { Set(() => IsNavigateVesselDetailsVisible, ref _isNavigateVesselDetailsVisible, value); }
        }

        public bool IsAgentsVisible
        {
            get { return _isAgentsVisible; }
            set { Set(() => IsAgentsVisible, ref _isAgentsVisible, value); }
        }

        /// <summary>
        /// Built once on first read and cached; the permission check inside GetSearchActions is
        /// therefore evaluated only at that moment.
        /// </summary>
        public MenuItem SearchActions => _searchActions ?? (_searchActions = GetSearchActions());

        /// <summary>
        /// Falls back to the USD key value when global settings are missing or when their group
        /// currency is blank or whitespace.
        /// </summary>
        public string GroupCurrency
        {
            get
            {
                var currency = CurrencyConstants.USD.GetKeyValue();
                return (VMService.ModuleService.GlobalSettings != null &&
                        !string.IsNullOrWhiteSpace(VMService.ModuleService.GlobalSettings.GroupCurrency))
                    ? VMService.ModuleService.GlobalSettings.GroupCurrency
                    : currency;
            }
        }

        /// <summary>
        /// Also true when the fallback applies, since GroupCurrency then returns the USD key value
        /// itself.
        /// </summary>
        public bool IsGroupCurrencyUSD
        {
            get { return GroupCurrency == CurrencyConstants.USD.GetKeyValue(); }
        }

        #region Commands
        private RelayCommand<object> _getLineDetailsCommand;
        /// <summary>
        /// Each command is created on the first read of its property and cached in its backing
        /// field. CommandsCleanUp nulls the fields, so a read after cleanup creates a fresh
        /// command.
        /// </summary>
        public RelayCommand<object> GetLineDetailsCommand => _getLineDetailsCommand ?? (_getLineDetailsCommand = new RelayCommand<object>(GetLineDetailsList));

        private RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshPageDetails));

        private RelayCommand<AccountsPayableLandingPageItemWrapper> _navigateVesselCommand;
        /// <summary>
        /// The four row navigation commands take the wrapper bound to the clicked grid row. Each
        /// target method ignores a null wrapper or a wrapper without an entity.
        /// </summary>
        public RelayCommand<AccountsPayableLandingPageItemWrapper> NavigateVesselCommand => _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand<AccountsPayableLandingPageItemWrapper>(NavigateVessel));

        private RelayCommand<AccountsPayableLandingPageItemWrapper> _navigateVesselCostApprovalCommand;
        public RelayCommand<AccountsPayableLandingPageItemWrapper> NavigateVesselCostApprovalCommand => _navigateVesselCostApprovalCommand ?? (_navigateVesselCostApprovalCommand = new RelayCommand<AccountsPayableLandingPageItemWrapper>(NavigateVesselCostApproval));

        private RelayCommand<AccountsPayableLandingPageItemWrapper> _navigateCreditNoteCommand;
        public RelayCommand<AccountsPayableLandingPageItemWrapper> NavigateCreditNoteCommand => _navigateCreditNoteCommand ?? (_navigateCreditNoteCommand = new RelayCommand<AccountsPayableLandingPageItemWrapper>(NavigateCreditNote));

        private RelayCommand<AccountsPayableLandingPageItemWrapper> _navigatePOComparatorCommand;
        public RelayCommand<AccountsPayableLandingPageItemWrapper> NavigatePOComparatorCommand => _navigatePOComparatorCommand ?? (_navigatePOComparatorCommand = new RelayCommand<AccountsPayableLandingPageItemWrapper>(NavigatePOComparator));

        private RelayCommand<object> _getItemDetailCommand;
        /// <summary>
        /// GetItemDetailCommand and GetCostApprovalDetailCommand expect a List&lt;object&gt; whose
        /// first item is the clicked OverviewLandingPageEnum and whose second is the row wrapper.
        /// </summary>
        public RelayCommand<object> GetItemDetailCommand => _getItemDetailCommand ?? (_getItemDetailCommand = new RelayCommand<object>(GetItemDetail));

        private RelayCommand<BaseScrollItem<ComparatorInvoiceSearchResponseViewModel>> _navigateInvoiceOrderCommand;
        public RelayCommand<BaseScrollItem<ComparatorInvoiceSearchResponseViewModel>> NavigateInvoiceOrderCommand => _navigateInvoiceOrderCommand ?? (_navigateInvoiceOrderCommand = new RelayCommand<BaseScrollItem<ComparatorInvoiceSearchResponseViewModel>>(NavigateInvoiceOrder));

        private RelayCommand<object> _getCostApprovalDetailCommand;
        public RelayCommand<object> GetCostApprovalDetailCommand => _getCostApprovalDetailCommand ?? (_getCostApprovalDetailCommand = new RelayCommand<object>(GetCostApprovalDetail));

        private RelayCommand<object> _navigateCostApprovalByVoucherCommand;
        /// <summary>
        /// Takes the voucher row of the open detail list; the company comes from SelectedVessel,
        /// not from the parameter.
        /// </summary>
        public RelayCommand<object> NavigateCostApprovalByVoucherCommand => _navigateCostApprovalByVoucherCommand ?? (_navigateCostApprovalByVoucherCommand = new RelayCommand<object>(NavigateCostApprovalByVoucher));

        private RelayCommand<object> _navigateCostApprovalByTotalCommand;
        /// <summary>
        /// Takes the bare flag of a total cell rather than a flag-and-row list.
        /// </summary>
        public RelayCommand<object> NavigateCostApprovalByTotalCommand => _navigateCostApprovalByTotalCommand ?? (_navigateCostApprovalByTotalCommand = new RelayCommand<object>(NavigateCostApprovalByTotal));
        #endregion

        /// <summary>
        /// Sample state is built only in the designer. At run time every field stays unset until
        /// Refresh runs, so _nonPOOverview, _comparatorInvoiceCount and _pendingDeptWise all start
        /// out null.
        /// </summary>
        public CostApprovalOverviewConsolidatedStartViewModel() : base(
                "Vessel Cost Approval Overview Consolidated", "Vessel Cost Approval Overview Consolidated",
                new ResourceIcon("InvoiceGeometry"))
        {
            if (IsInDesignMode)
            {
                if (SideListFilter is null)
                {
                    // The design-time filter mirrors the one Refresh builds at run time, so the
                    // designer shows the consolidated scope with empty lists.
                    SideListFilter = new VesselAccountingCompanyStartItemsFilterViewModel(NavigationContext,
                        new EntityAccountingCompanyStartParameter(), GetAllCompany)
                    {
                        IsVesselsOpen = false,
                        Filter =
                        {
                            Filter = {MenuItem = new UserMenuItem {UserMenuItemType = UserMenuItemType.Consolidated}}
                        }
                    };
                    // Resolves the enum name for the consolidated key, so the heading shows the
                    // same text Refresh sets.
                    SelectedItemDisplayText = EnumsHelper.GetEnumNameFromKeyValue(typeof(UserMenuItemType),
                        UserMenuItemType.Consolidated.GetKeyValue());
                    
                    VesselOrderItems = new SpecialisedObservableCollection<AccountsPayableLandingPageItemWrapper>();
                    _nonPOOverview = new List<APCostApprovalLandingPageResponseViewModel>();
                    _comparatorInvoiceCount = new List<InvoiceComparatorSummaryItem>();
                }
            }
        }

        /// <summary>
        /// Callback handed to the side-list filter. It ignores its start parameter and reads the
        /// selection from SideListFilter instead. Nothing happens unless the whole
        /// Filter.Filter.MenuItem chain is non-null; otherwise the menu item's display text becomes
        /// the heading and the grid reloads.
        /// </summary>
        private void GetAllCompany(EntityAccountingCompanyStartParameter menuItem)
        {
            if (SideListFilter is not null &&
                SideListFilter.Filter is not null &&
                SideListFilter.Filter.Filter is not null &&
                SideListFilter.Filter.Filter.MenuItem is not null)
            {
                SelectedItemDisplayText = SideListFilter.Filter.Filter.MenuItem.DisplayText;
                LoadData();
            }
        }

        /// <summary>
        /// Shows the vessel-details navigation only when the module list contains a module named
        /// exactly "Vessel"; a null list leaves the flag as it was. It is async void, so Refresh
        /// does not wait for it, and the flag can change after Refresh has returned.
        /// </summary>
        private async void CheckIfVesselDetailsModuleIsAssigned()
        {
            var token = GetCurrentCancellationToken();
            var ModuleList = await VMService.ModuleService.GetModules();
            if (ModuleList != null)
            {
                IsNavigateVesselDetailsVisible = ModuleList.Any(x => x.ModuleName == "Vessel");
            }
        }

        /// <summary>
        /// Reloads the grid for the scope chosen in the side-list filter. Being async void, it
        /// hands control back to its caller, such as the IsShowAllDepartment setter or Refresh, at
        /// the first await, and the grid is replaced later.
        /// </summary>
        private async void LoadData()
        {
            // Eleven scope types are accepted; any other type, or a missing filter or menu item,
            // takes the else branch. Because the types are listed one by one, a new
            // UserMenuItemType is rejected until it is added here.
            if (SideListFilter is not null &&
                SideListFilter.Filter is not null && 
                SideListFilter.Filter.Filter.MenuItem is not null &&
                (SideListFilter.Filter.Filter.MenuItem.UserMenuItemType == UserMenuItemType.Consolidated ||
                 SideListFilter.Filter.Filter.MenuItem.UserMenuItemType == UserMenuItemType.Fleet ||
                 SideListFilter.Filter.Filter.MenuItem.UserMenuItemType == UserMenuItemType.Vessel ||
                 SideListFilter.Filter.Filter.MenuItem.UserMenuItemType == UserMenuItemType.Office ||
                 SideListFilter.Filter.Filter.MenuItem.UserMenuItemType ==
                 UserMenuItemType.GroupofVessels ||
                 SideListFilter.Filter.Filter.MenuItem.UserMenuItemType == UserMenuItemType.ServiceLine ||
                 SideListFilter.Filter.Filter.MenuItem.UserMenuItemType ==
                 UserMenuItemType.ShipManager ||
                 SideListFilter.Filter.Filter.MenuItem.UserMenuItemType == UserMenuItemType.BareBoat ||
                 SideListFilter.Filter.Filter.MenuItem.UserMenuItemType == UserMenuItemType.Custom ||
                 SideListFilter.Filter.Filter.MenuItem.UserMenuItemType == UserMenuItemType.Operator ||
                 SideListFilter.Filter.Filter.MenuItem.UserMenuItemType ==
                 UserMenuItemType.Registration))
            {
                // A collection must exist before the busy marker can be added, because the marker
                // is added to the collection itself.
                if (VesselOrderItems is null)
                {
                    VesselOrderItems = new SpecialisedObservableCollection<AccountsPayableLandingPageItemWrapper>();
                }

                VesselOrderItems.AddIsBusy();

                try
                {
                    // The three fetches start here at once and run concurrently. Each writes its
                    // own field instead of returning a value, so the merge below reads fields, not
                    // task results.
                    var tasks = new List<Task>
                    {
                        GetNonPoAsync(),
                        GetComparatorCountOverView(),
                        GetPendingInvDeptWise()
                    };

                    // The continuation never inspects the WhenAll task, so it runs even if a fetch
                    // was cancelled or failed. It merges whatever the three fields hold at that
                    // moment, which may be a list left from an earlier load.
                    VesselOrderItems = await Task.WhenAll(tasks).ContinueWith(response =>
                    {
                        // If any source is still null, for example _pendingDeptWise before its
                        // first successful fetch, the grid becomes an empty collection rather than
                        // showing partial rows.
                        if (_nonPOOverview != null && _pendingDeptWise != null && _comparatorInvoiceCount != null)
                        {
                            // Rows are gathered in a new collection and swapped in by the
                            // assignment above, so the bound grid sees one replacement rather than
                            // many additions.
                            var tempList = new SpecialisedObservableCollection<AccountsPayableLandingPageItemWrapper>();

                            // Builds one row per overview entry and matches the department and
                            // comparator entries by AccountingCompanyId, taking the first match of
                            // each. For example, with overview entries for companies A and B and a
                            // comparator entry only for A with InvoiceCount 5, row A gets
                            // ComparatorTotalCount 5 and row B gets 0. Department or comparator
                            // entries for companies absent from the overview produce no rows.
                            tempList.AddRange(_nonPOOverview.Select(detailOverview => new {detailOverview, pendingDeptWise = _pendingDeptWise.Where(x => x.AccountingCompanyId == detailOverview.AccountingCompanyId).FirstOrDefault()})
                                .Select(b => new
                                {
                                    b.detailOverview, b.pendingDeptWise, comparatorInvoice =
                                        _comparatorInvoiceCount.Where(x =>
                                                x.AccountingCompanyId == b.detailOverview.AccountingCompanyId)
                                            .FirstOrDefault()
                                })
                                .Select(b => new AccountsPayableLandingPageItemWrapper(
                                    new AccountsPayableLandingPageItem
                                    {
                                        Identifier = b.detailOverview.Identifier,
                                        AccountingCompanyId = b.detailOverview.AccountingCompanyId,
                                        Description = b.detailOverview.Description,
                                        CostApprovalTotalCount = b.detailOverview.TotalInvoices,
                                        CostApprovalPendingCount = b.detailOverview.TotalPendingInvoices,
                                        CostApprovalDisputedCount = b.detailOverview.TotalDisputedInvoices,
                                        CostApprovalAwaitingCount =
                                            b.detailOverview.TotalAwaitingApprovalInvoices,
                                        AgedInvoicesCount = b.detailOverview.ThreeMonthsOlderInvoiceCount,
                                        ComparatorTotalCount =
                                            b.comparatorInvoice != null ? b.comparatorInvoice.InvoiceCount : 0,
                                        ComparatorDisputedCount =
                                            b.comparatorInvoice != null
                                                ? b.comparatorInvoice.DisputedInvoiceCount
                                                : 0,
                                        AccountsCount = b.pendingDeptWise != null ? b.pendingDeptWise.TotalPendingInvoiceAccounts : 0,
                                        CrewCount = b.pendingDeptWise != null ? b.pendingDeptWise.TotalPendingInvoiceCrew : 0,
                                        TechnicalCount = b.pendingDeptWise != null ? b.pendingDeptWise.TotalPendingInvoicesTechnical : 0,
                                        QualityAssuranceCount = b.pendingDeptWise != null ? b.pendingDeptWise.TotalPendingInvoicesQA : 0            
                                    },
                                    NavigationContext)));
                            // Emptied after use so the same list is not merged twice. If the next
                            // overview fetch returns null or is cancelled, the next merge finds an
                            // empty list and shows no rows.
                            _nonPOOverview.Clear();
                            return tempList;
                        }
                        return new SpecialisedObservableCollection<AccountsPayableLandingPageItemWrapper>();
                    });
                }
                catch (Exception)
                {
                }
                finally
                {
                    // Runs after success, after a caught exception, and after an empty merge
                    // alike, and acts on whichever collection VesselOrderItems holds at that
                    // point.
                    VesselOrderItems.RemoveIsBusy();
                }
            }
            else
            {
                // Scopes LoadData does not handle leave the page with no grid collection at all.
                VesselOrderItems = null;
            }
        }

        /// <summary>
        /// Fetches the cost approval overview for the current scope, always with the Vessel invoice
        /// category, and wraps each result in a landing-page view model. A null result leaves the
        /// previous list in place. Cancellation is swallowed; any other exception faults this task,
        /// which the merge continuation does not inspect.
        /// </summary>
        private async Task GetNonPoAsync()
        {
            try
            {
                // The request takes the menu item straight from the side filter, which LoadData
                // has already checked for null before starting this fetch.
                var result = await VMService.DataService.AccountsServiceCoreAPI.GetAPCostApprovalOverview(
                    new GetAPCostApprovalOverviewRequest
                    {
                        UserMenuItem = SideListFilter.Filter.Filter.MenuItem,
                        IsShowAllDepartment = IsShowAllDepartment,
                        AwaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.Vessel
                    }, CreateCurrentCancelationToken());
                if (result != null)
                {
                    // Each entry is wrapped with the navigation context. The merge reads
                    // Identifier, AccountingCompanyId, Description and the invoice counts from
                    // these wrappers.
                    _nonPOOverview = result.Select(x => new APCostApprovalLandingPageResponseViewModel(x, NavigationContext)).ToList();
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Loads comparator invoice counts for the current scope. A null response keeps the
        /// previous summary, and cancellation is swallowed.
        /// </summary>
        private async Task GetComparatorCountOverView()
        {
            try
            {
                var result = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceComparatorSummary(
                    SideListFilter.Filter.Filter.MenuItem,
                    CreateCurrentCancelationToken());
                if (result != null)
                {
                    // Only the summary list is kept; the merge matches its entries to rows by
                    // AccountingCompanyId.
                    _comparatorInvoiceCount = result.ComparatorSummaryList;
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Loads the pending invoice counts per department from the finance API for the current
        /// scope and wraps each entry. A null result keeps the previous list, and cancellation is
        /// swallowed.
        /// </summary>
        private async Task GetPendingInvDeptWise()
        {
            try
            {
                var result = await VMService.DataService.SSFinanceAPI.GetCPConsolidatedPendingInvCountDeptwise(
                    SideListFilter.Filter.Filter.MenuItem,
                    CreateCurrentCancelationToken());
                if (result != null)
                {
                    _pendingDeptWise = result.Select(x => new APPendingInvCountDeptwiseLandingPageResponseViewModel(x, NavigationContext)).ToList();
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Target of RefreshCommand. It reloads the grid with the current filter but, unlike
        /// Refresh, does not rebuild the filter or read the permissions again.
        /// </summary>
        private void RefreshPageDetails()
        {
            LoadData();
        }

        /// <summary>
        /// Refresh-complete callback of ComparatorList. It copies the list's item count into
        /// ListTotalCount, and does nothing if the list has been cleaned up and set to null by
        /// then.
        /// </summary>
        private void OnComparatorListComplete()
        {
            if (ComparatorList != null)
            {
                ListTotalCount = ComparatorList.Count();
            }
        }

        /// <summary>
        /// Resets the page to the consolidated scope. A fresh side filter is built with
        /// GetAllCompany as its selection callback and IsVesselsOpen false, then the grid is loaded
        /// and the navigation permissions are read. LoadData is not awaited, so the permission
        /// flags are set while its fetches are still running; the flags gate only commands, not the
        /// grid.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            SideListFilter = new VesselAccountingCompanyStartItemsFilterViewModel(NavigationContext,
                new EntityAccountingCompanyStartParameter(), GetAllCompany)
            {
                IsVesselsOpen = false,
                Filter = {Filter = {MenuItem = new UserMenuItem {UserMenuItemType = UserMenuItemType.Consolidated}}}
            };
            // Initialises the filter's vessel list, whose SelectedItem NavigateCostApprovalByTotal
            // later passes on.
            SideListFilter.Vessels.Initialise();
            SelectedItemDisplayText = EnumsHelper.GetEnumNameFromKeyValue(typeof(UserMenuItemType), UserMenuItemType.Consolidated.GetKeyValue());
            LoadData();
            // These three permission results gate, in order: the comparator commands
            // (NavigatePOComparator and NavigateInvoiceOrder), the credit note command, and the
            // three cost approval navigations.
            IsNavigateComparatorVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "0FD9392D-5D13-4CF4-9C8F-D14A61B9044C").Permission;
            IsNavigateCreateInvoiceVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "C60AD8BA-82CA-456E-AAEF-FCF1213B971A").Permission;
            IsNavigateVesselCostApprovalVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "20A9E7CC-D278-42C3-AA0A-E3058A1874D8").Permission;
            // Fire-and-forget; the vessel-details flag changes whenever the module list arrives.
            CheckIfVesselDetailsModuleIsAssigned();
        }

        #region Search Actions
        
        /// <summary>
        /// Builds the search menu for the page. The Invoice Search entry is added only when the
        /// user holds the matching permission; otherwise an item with no children is returned.
        /// </summary>
        private MenuItem GetSearchActions()
        {

            var searchAction = new MenuItem();

            var innerActions = new List<MenuItem>();

            if (VMService.ModuleService.GetSecurityKey("Invoicing", "753ABF25-523C-489F-9A3C-630470174A7A").Permission)
            {
                innerActions.Add(new MenuItem("Invoice Search", "Invoice Search", "SearchGeometry",
                    new RelayCommand(SearchInvoice)) {DisplaySize = DisplaySize.TwoThird});
            }

            if (innerActions.Any())
            {
                searchAction.Items.AddRange(innerActions);
            }

            return searchAction;
        }

        #endregion

        #region CommandFunction

        /// <summary>
        /// Opens the vessel module for the row's Identifier. A null row, or a row without an
        /// entity, is ignored.
        /// </summary>
        private void NavigateVessel(AccountsPayableLandingPageItemWrapper selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(selectedItem.Entity.Identifier, false);
            }
        }

        /// <summary>
        /// Opens invoice management for the row's accounting company with the current department
        /// toggle. It requires a non-blank company id, an existing side filter and the cost
        /// approval permission read in Refresh.
        /// </summary>
        private void NavigateVesselCostApproval(AccountsPayableLandingPageItemWrapper selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrWhiteSpace(selectedItem.Entity.AccountingCompanyId) && SideListFilter != null && IsNavigateVesselCostApprovalVisible)
            {
                var vesselDetail = new ManagementVesselDetail
                {
                    AccountingCompanyId = selectedItem.Entity.AccountingCompanyId
                };
                // The two nulls leave out the voucher number and the status list, and false leaves
                // out the aged-invoice filter, matching the argument order used in
                // NavigateCostApprovalByVoucher.
                VMService.ModuleNavigationService.Invoicing.InvoicingNavigateInvoiceManagement(vesselDetail, null, null, false, IsShowAllDepartment);
            }
        }

        /// <summary>
        /// Opens the register-invoice screen. The row must exist, but none of its data is passed,
        /// so the screen opens the same way for every row.
        /// </summary>
        private void NavigateCreditNote(AccountsPayableLandingPageItemWrapper selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null && IsNavigateCreateInvoiceVisible)
            {
                VMService.ModuleNavigationService.Invoicing.InvoicingNavigateRegisterInvoice(NavigationContext, "Register Vessel Invoice / Credit Note", false);
            }
        }

        /// <summary>
        /// Opens the invoice comparator for the row's accounting company when the id is not blank
        /// and the comparator permission is granted.
        /// </summary>
        private void NavigatePOComparator(AccountsPayableLandingPageItemWrapper selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrWhiteSpace(selectedItem.Entity.AccountingCompanyId) && IsNavigateComparatorVisible)
            {
                VMService.ModuleNavigationService.Invoicing.NavigateInvoiceComparator(selectedItem.Entity.AccountingCompanyId);
            }
        }

        /// <summary>
        /// Starts the order lookup without awaiting it, so the command returns at once and
        /// NavigateOrderAsync manages its own busy state and errors.
        /// </summary>
        private void NavigateInvoiceOrder(BaseScrollItem<ComparatorInvoiceSearchResponseViewModel> selectedPurchaseOrderDetails)
        {
            if (IsNavigateComparatorVisible)
            {
                var tsk = NavigateOrderAsync(selectedPurchaseOrderDetails);
            }
        }

        /// <summary>
        /// Navigates from a voucher in the open cost approval detail to invoice management. It
        /// depends on state left by GetCostApprovalDetail: SelectedVessel supplies the company,
        /// SelectedOverviewDetailFlags picks the status filter, and _awaitingApprovalInvoiceType
        /// gives the category. The parameter must be a NonPOOverviewCostApprovalViewModel with an
        /// entity; anything else does nothing.
        /// </summary>
        private void NavigateCostApprovalByVoucher(object selectedInvoice)
        {
            if (SelectedVessel != null && SelectedVessel.Entity != null && IsNavigateVesselCostApprovalVisible)
            {
                var vesselDetail = new ManagementVesselDetail
                {
                    AccountingCompanyId = SelectedVessel.Entity.AccountingCompanyId
                };

                var nonPOCostApprovalOverviewViewModel = selectedInvoice as NonPOOverviewCostApprovalViewModel;
                if (nonPOCostApprovalOverviewViewModel != null && nonPOCostApprovalOverviewViewModel.Entity != null)
                {
                    if (SideListFilter != null)
                    {

                        var invoiceApprovalStatus = new List<InvoiceApprovalStatus>();
                        bool isAgedInvoices = false;
                        // Each status family maps to a single approval status whatever the
                        // category; for example, a voucher opened from CommitmentDisputed is sent
                        // with a list holding only Disputed.
                        if (SelectedOverviewDetailFlags == OverviewLandingPageEnum.CostApprovalAwaitingApproval ||
                            SelectedOverviewDetailFlags == OverviewLandingPageEnum.CommitmentAwaitingApproval ||
                            SelectedOverviewDetailFlags == OverviewLandingPageEnum.AgentAdvancesAwaiting ||
                            SelectedOverviewDetailFlags == OverviewLandingPageEnum.AgentInvoicesAwaiting)
                        {
                            invoiceApprovalStatus.Add(InvoiceApprovalStatus.Awaiting);
                        }
                        else if (SelectedOverviewDetailFlags == OverviewLandingPageEnum.CostApprovalDisputed ||
                                 SelectedOverviewDetailFlags == OverviewLandingPageEnum.CommitmentDisputed ||
                                 SelectedOverviewDetailFlags == OverviewLandingPageEnum.AgentAdvancesDisputed ||
                                 SelectedOverviewDetailFlags == OverviewLandingPageEnum.AgentInvoicesDisputed)
                        {
                            invoiceApprovalStatus.Add(InvoiceApprovalStatus.Disputed);
                        }
                        else if (SelectedOverviewDetailFlags == OverviewLandingPageEnum.Pending ||
                                 SelectedOverviewDetailFlags == OverviewLandingPageEnum.CommitmentPending ||
                                 SelectedOverviewDetailFlags == OverviewLandingPageEnum.AgentAdvancesPending ||
                                 SelectedOverviewDetailFlags == OverviewLandingPageEnum.AgentInvoicesPending)
                        {
                            invoiceApprovalStatus.Add(InvoiceApprovalStatus.Pending);
                        }
                        else if (SelectedOverviewDetailFlags == OverviewLandingPageEnum.AgedInvoices)
                        {
                            // Aged invoices are selected by this flag alone, with an empty status
                            // list.
                            isAgedInvoices = true;
                        }
                        else if (SelectedOverviewDetailFlags == OverviewLandingPageEnum.CommitmentDraft)
                        {
                            invoiceApprovalStatus.Add(InvoiceApprovalStatus.Draft);
                        }

                        // Total flags match no branch above, so they are sent with an empty status
                        // list and isAgedInvoices false.
                        VMService.ModuleNavigationService.Invoicing.InvoicingNavigateInvoiceManagement(
                            vesselDetail,
                            nonPOCostApprovalOverviewViewModel.Entity.InvoiceVoucherNumber,
                            invoiceApprovalStatus,
                            isAgedInvoices,
                            IsShowAllDepartment, _awaitingApprovalInvoiceType);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the full purchase order for a comparator row and opens it in purchasing. The
        /// lookup runs only when both the company id and the order number are non-blank.
        /// Cancellation and any other exception are swallowed and leave order null. A null
        /// selection skips both the navigation and the alert.
        /// </summary>
        private async Task NavigateOrderAsync(BaseScrollItem<ComparatorInvoiceSearchResponseViewModel> selectedPurchaseOrderDetails)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            PurchOrderDetails order = null;

            if (selectedPurchaseOrderDetails != null && selectedPurchaseOrderDetails.Entity != null)
            {
                if (!string.IsNullOrWhiteSpace(selectedPurchaseOrderDetails.Entity.AccountingCompanyId) && !string.IsNullOrWhiteSpace(selectedPurchaseOrderDetails.Entity.OrderNumber))
                {
                    // The request carries only the company and the order number; the returned
                    // order supplies the values used for navigation.
                    var req = new PurchOrderDetails
                    {
                        CoyId = selectedPurchaseOrderDetails.Entity.AccountingCompanyId,
                        OrdOrderNo = selectedPurchaseOrderDetails.Entity.OrderNumber
                    };

                    try
                    {
                        order = await VMService.DataService.PurchasingDataserviceAPI.GetPurchaseOrderDetails(req, cancelToken);
                    }
                    catch (OperationCanceledException) { }
                    catch (Exception) { }
                }
                if (order != null)
                {
                    // Navigation uses the order number and company from the returned order, not
                    // from the clicked row.
                    VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(order.OrdOrderNo, order.CoyId);
                }
                else
                {
                    // Shown when either id was blank, when the lookup failed or was cancelled, or
                    // when the service returned nothing.
                    VMService.DialogService.Alert("Order not found.");
                }

            }

            // The busy marker is removed even when the selection was null, and also after a
            // cancelled or failed lookup.
            RemoveIsBusy();
        }

        #endregion

        #region CommandFunction For Details Grid

        /// <summary>
        /// Handles a click on a comparator count cell. Clicking the same cell of the same row again
        /// closes the panel by clearing the selection; any other click selects the new cell and
        /// loads its list.
        /// </summary>
        private void GetItemDetail(object selectedItem)
        {
            // Zeroed before any list loads, so the old total is not shown while the new list
            // fetches.
            ListTotalCount = 0;
            var selectedOverview = (List<object>)selectedItem;
            var selectedFlag = (OverviewLandingPageEnum)selectedOverview[0];
            if (selectedOverview.Any())
            {
                // A cell is identified by the row reference plus the flag's description, so two
                // flags sharing one description would count as the same cell.
                if (SelectedVessel != (AccountsPayableLandingPageItemWrapper)selectedOverview[1] || SelectedItemHeader != selectedFlag.GetDescription())
                {
                    // Clearing all three properties first raises change notifications for the
                    // empty state before the new selection is applied.
                    SelectedVessel = null;
                    SelectedItemHeader = null;
                    SelectedOverviewDetailFlags = null;
                    // Row, header and flag are set before the list load that follows, because
                    // GetDetailsGridList reads SelectedVessel.
                    SelectedVessel = (AccountsPayableLandingPageItemWrapper)selectedOverview[1];
                    SelectedItemHeader = selectedFlag.GetDescription();
                    SelectedOverviewDetailFlags = selectedFlag;
                    GetDetailsGridList(selectedFlag);
                }
                else
                {
                    // Closing leaves SelectedOverviewDetailFlags as it was and does not reload or
                    // clear the comparator list.
                    SelectedVessel = null;
                    SelectedItemHeader = null;
                }
            }

        }

        /// <summary>
        /// Handles a click on a cost approval, commitment or agent count cell, with the same list
        /// parameter and toggle rule as GetItemDetail. Any existing detail view model is cleaned up
        /// first, so a click that closes the panel also disposes the open list. On a new selection,
        /// the flag decides both the invoice category and the status filter of a new
        /// CostApprovalOverviewNonPODetailViewModel, and the category is kept for
        /// NavigateCostApprovalByVoucher.
        /// </summary>
        private void GetCostApprovalDetail(object selectedItem)
        {
            if (CostApprovalDetailNonPO != null)
            {
                CostApprovalDetailNonPO.Cleanup();
                CostApprovalDetailNonPO = null;
            }

            var selectedOverview = (List<object>)selectedItem;
            if (SelectedVessel != (AccountsPayableLandingPageItemWrapper)selectedOverview[1] || SelectedItemHeader != ((OverviewLandingPageEnum)selectedOverview[0]).GetDescription())
            {
                SelectedOverviewDetailFlags = (OverviewLandingPageEnum)selectedOverview[0];
                SelectedVessel = (AccountsPayableLandingPageItemWrapper)selectedOverview[1];
                SelectedItemHeader = ((OverviewLandingPageEnum)selectedOverview[0]).GetDescription();
                var selectedAccountPayableLandingPageItem = (AccountsPayableLandingPageItemWrapper)selectedOverview[1];
                // Stored for GetLineDetailsList, which loads the account lines of a voucher for
                // this company.
                _accountingCompanyId = selectedAccountPayableLandingPageItem.Entity.AccountingCompanyId;
                // Reset for every new selection; only the agent advance and agent invoice cases
                // set it back to true.
                IsAgentsVisible = false;
                // Mapping by family: cost approval flags, including Pending and AgedInvoices, use
                // the Vessel category; commitment flags use Commitment; agent advance flags use
                // AgentAdvances; agent invoice flags use Agents. Within a family, Total passes no
                // status list, while each Awaiting, Pending, Disputed or Draft flag passes a list
                // holding only that status.
                switch (SelectedOverviewDetailFlags)
                {
                    // Every case follows the same order: create the detail view model, record its
                    // category, attach the count callback, then call Refresh, so the callback is
                    // in place before Refresh is called.
                    case OverviewLandingPageEnum.CostApprovalTotal:
                        CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(
                            selectedAccountPayableLandingPageItem.Entity.AccountingCompanyId,
                            selectedAccountPayableLandingPageItem.Entity.Description, false, null, NavigationContext,
                            awaitingApprovalInvoiceType: AwaitingApprovalInvoiceTypeEnum.Vessel,
                            isShowAllDepartment: IsShowAllDepartment);
                        _awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.Vessel;
                        CostApprovalOnRefreshComplete();
                        CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.CostApprovalAwaitingApproval:
                        CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(
                            selectedAccountPayableLandingPageItem.Entity.AccountingCompanyId,
                            selectedAccountPayableLandingPageItem.Entity.Description, false, null, NavigationContext,
                            awaitingApprovalInvoiceType: AwaitingApprovalInvoiceTypeEnum.Vessel,
                            invoiceApprovalStatus: new List<InvoiceApprovalStatus>
                            {
                                InvoiceApprovalStatus.Awaiting
                            }, isShowAllDepartment: IsShowAllDepartment);
                        _awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.Vessel;
                        IsAgentsVisible = false;
                        CostApprovalOnRefreshComplete();
                        CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.Pending:
                        CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(
                            selectedAccountPayableLandingPageItem.Entity.AccountingCompanyId,
                            selectedAccountPayableLandingPageItem.Entity.Description, false, null, NavigationContext,
                            awaitingApprovalInvoiceType: AwaitingApprovalInvoiceTypeEnum.Vessel,
                            invoiceApprovalStatus: new List<InvoiceApprovalStatus>
                            {
                                InvoiceApprovalStatus.Pending
                            }, isShowAllDepartment: IsShowAllDepartment);
                        _awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.Vessel;
                        CostApprovalOnRefreshComplete();
                        CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.CostApprovalDisputed:
                        CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(
                            selectedAccountPayableLandingPageItem.Entity.AccountingCompanyId,
                            selectedAccountPayableLandingPageItem.Entity.Description, false, null, NavigationContext,
                            awaitingApprovalInvoiceType: AwaitingApprovalInvoiceTypeEnum.Vessel,
                            invoiceApprovalStatus: new List<InvoiceApprovalStatus>
                            {
                                InvoiceApprovalStatus.Disputed
                            }, isShowAllDepartment: IsShowAllDepartment);
                        _awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.Vessel;
                        CostApprovalOnRefreshComplete();
                        CostApprovalDetailNonPO.Refresh();
                        break;
                    // Aged invoices pass a null status list and set threeMonthsOlder instead.
                    case OverviewLandingPageEnum.AgedInvoices:
                        CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(
                            selectedAccountPayableLandingPageItem.Entity.AccountingCompanyId,
                            selectedAccountPayableLandingPageItem.Entity.Description, false, null, NavigationContext,
                            awaitingApprovalInvoiceType: AwaitingApprovalInvoiceTypeEnum.Vessel,
                            invoiceApprovalStatus: null, threeMonthsOlder: true,
                            isShowAllDepartment: IsShowAllDepartment);
                        _awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.Vessel;
                        CostApprovalOnRefreshComplete();
                        CostApprovalDetailNonPO.Refresh();
                        break;
                    // Commitment cases mirror the cost approval ones with the Commitment category,
                    // and they add a Draft case that has no cost approval counterpart.
                    case OverviewLandingPageEnum.CommitmentTotal:
                        CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(
                            selectedAccountPayableLandingPageItem.Entity.AccountingCompanyId,
                            selectedAccountPayableLandingPageItem.Entity.Description, false, null, NavigationContext,
                            awaitingApprovalInvoiceType: AwaitingApprovalInvoiceTypeEnum.Commitment,
                            isShowAllDepartment: IsShowAllDepartment);
                        _awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.Commitment;
                        CostApprovalOnRefreshComplete();
                        CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.CommitmentAwaitingApproval:
                        CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(
                            selectedAccountPayableLandingPageItem.Entity.AccountingCompanyId,
                            selectedAccountPayableLandingPageItem.Entity.Description, false, null, NavigationContext,
                            awaitingApprovalInvoiceType: AwaitingApprovalInvoiceTypeEnum.Commitment,
                            invoiceApprovalStatus: new List<InvoiceApprovalStatus>
                            {
                                InvoiceApprovalStatus.Awaiting
                            }, isShowAllDepartment: IsShowAllDepartment);
                        _awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.Commitment;
                        CostApprovalOnRefreshComplete();
                        CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.CommitmentPending:
                        CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(
                            selectedAccountPayableLandingPageItem.Entity.AccountingCompanyId,
                            selectedAccountPayableLandingPageItem.Entity.Description, false, null, NavigationContext,
                            awaitingApprovalInvoiceType: AwaitingApprovalInvoiceTypeEnum.Commitment,
                            invoiceApprovalStatus: new List<InvoiceApprovalStatus>
                            {
                                InvoiceApprovalStatus.Pending
                            }, isShowAllDepartment: IsShowAllDepartment);
                        _awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.Commitment;
                        CostApprovalOnRefreshComplete();
                        CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.CommitmentDisputed:
                        CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(
                            selectedAccountPayableLandingPageItem.Entity.AccountingCompanyId,
                            selectedAccountPayableLandingPageItem.Entity.Description, false, null, NavigationContext,
                            awaitingApprovalInvoiceType: AwaitingApprovalInvoiceTypeEnum.Commitment,
                            invoiceApprovalStatus: new List<InvoiceApprovalStatus>
                            {
                                InvoiceApprovalStatus.Disputed
                            }, isShowAllDepartment: IsShowAllDepartment);
                        _awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.Commitment;
                        CostApprovalOnRefreshComplete();
                        CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.CommitmentDraft:
                        CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(
                            selectedAccountPayableLandingPageItem.Entity.AccountingCompanyId,
                            selectedAccountPayableLandingPageItem.Entity.Description, false, null, NavigationContext,
                            awaitingApprovalInvoiceType: AwaitingApprovalInvoiceTypeEnum.Commitment,
                            invoiceApprovalStatus: new List<InvoiceApprovalStatus>
                            {
                                InvoiceApprovalStatus.Draft
                            }, isShowAllDepartment: IsShowAllDepartment);
                        _awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.Commitment;
                        CostApprovalOnRefreshComplete();
                        CostApprovalDetailNonPO.Refresh();
                        break;
                    // Agent advance and agent invoice cases also set IsAgentsVisible to true.
                    case OverviewLandingPageEnum.AgentAdvancesTotal:
                        CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(
                            selectedAccountPayableLandingPageItem.Entity.AccountingCompanyId,
                            selectedAccountPayableLandingPageItem.Entity.Description, false, null, NavigationContext,
                            awaitingApprovalInvoiceType: AwaitingApprovalInvoiceTypeEnum.AgentAdvances,
                            isShowAllDepartment: IsShowAllDepartment);
                        _awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.AgentAdvances;
                        IsAgentsVisible = true;
                        CostApprovalOnRefreshComplete();
                        CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.AgentAdvancesDisputed:
                        CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(
                            selectedAccountPayableLandingPageItem.Entity.AccountingCompanyId,
                            selectedAccountPayableLandingPageItem.Entity.Description, false, null, NavigationContext,
                            awaitingApprovalInvoiceType: AwaitingApprovalInvoiceTypeEnum.AgentAdvances,
                            invoiceApprovalStatus: new List<InvoiceApprovalStatus>
                            {
                                InvoiceApprovalStatus.Disputed
                            }, isShowAllDepartment: IsShowAllDepartment);
                        _awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.AgentAdvances;
                        IsAgentsVisible = true;
                        CostApprovalOnRefreshComplete();
                        CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.AgentAdvancesPending:
                        CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(
                            selectedAccountPayableLandingPageItem.Entity.AccountingCompanyId,
                            selectedAccountPayableLandingPageItem.Entity.Description, false, null, NavigationContext,
                            awaitingApprovalInvoiceType: AwaitingApprovalInvoiceTypeEnum.AgentAdvances,
                            invoiceApprovalStatus: new List<InvoiceApprovalStatus>
                            {
                                InvoiceApprovalStatus.Pending
                            }, isShowAllDepartment: IsShowAllDepartment);
                        _awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.AgentAdvances;
                        IsAgentsVisible = true;
                        CostApprovalOnRefreshComplete();
                        CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.AgentInvoicesAwaiting:
                        CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(
                            selectedAccountPayableLandingPageItem.Entity.AccountingCompanyId,
                            selectedAccountPayableLandingPageItem.Entity.Description, false, null, NavigationContext,
                            awaitingApprovalInvoiceType: AwaitingApprovalInvoiceTypeEnum.Agents,
                            invoiceApprovalStatus: new List<InvoiceApprovalStatus>
                            {
                                InvoiceApprovalStatus.Awaiting
                            }, isShowAllDepartment: IsShowAllDepartment);
                        _awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.Agents;
                        IsAgentsVisible = true;
                        CostApprovalOnRefreshComplete();
                        CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.AgentAdvancesAwaiting:
                        CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(
                            selectedAccountPayableLandingPageItem.Entity.AccountingCompanyId,
                            selectedAccountPayableLandingPageItem.Entity.Description, false, null, NavigationContext,
                            awaitingApprovalInvoiceType: AwaitingApprovalInvoiceTypeEnum.AgentAdvances,
                            invoiceApprovalStatus: new List<InvoiceApprovalStatus>
                            {
                                InvoiceApprovalStatus.Awaiting
                            }, isShowAllDepartment: IsShowAllDepartment);
                        _awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.AgentAdvances;
                        IsAgentsVisible = true;
                        CostApprovalOnRefreshComplete();
                        CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.AgentInvoicesDisputed:
                        CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(
                            selectedAccountPayableLandingPageItem.Entity.AccountingCompanyId,
                            selectedAccountPayableLandingPageItem.Entity.Description, false, null, NavigationContext,
                            awaitingApprovalInvoiceType: AwaitingApprovalInvoiceTypeEnum.Agents,
                            invoiceApprovalStatus: new List<InvoiceApprovalStatus>
                            {
                                InvoiceApprovalStatus.Disputed
                            }, isShowAllDepartment: IsShowAllDepartment);
                        _awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.Agents;
                        IsAgentsVisible = true;
                        CostApprovalOnRefreshComplete();
                        CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.AgentInvoicesPending:
                        CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(
                            selectedAccountPayableLandingPageItem.Entity.AccountingCompanyId,
                            selectedAccountPayableLandingPageItem.Entity.Description, false, null, NavigationContext,
                            awaitingApprovalInvoiceType: AwaitingApprovalInvoiceTypeEnum.Agents,
                            invoiceApprovalStatus: new List<InvoiceApprovalStatus>
                            {
                                InvoiceApprovalStatus.Pending
                            }, isShowAllDepartment: IsShowAllDepartment);
                        _awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.Agents;
                        IsAgentsVisible = true;
                        CostApprovalOnRefreshComplete();
                        CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.AgentInvoicesTotal:
                        CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(
                            selectedAccountPayableLandingPageItem.Entity.AccountingCompanyId,
                            selectedAccountPayableLandingPageItem.Entity.Description, false, null, NavigationContext,
                            awaitingApprovalInvoiceType: AwaitingApprovalInvoiceTypeEnum.Agents,
                            isShowAllDepartment: IsShowAllDepartment);
                        _awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.Agents;
                        IsAgentsVisible = true;
                        CostApprovalOnRefreshComplete();
                        CostApprovalDetailNonPO.Refresh();
                        break;
                    // Any other flag, including the comparator flags, leaves
                    // CostApprovalDetailNonPO null while the selection properties already point at
                    // the clicked cell.
                    default:
                        break;
                }
            }
            else
            {
                // The detail view model was already cleaned up at the top of the method, so
                // closing only clears the selection.
                SelectedVessel = null;
                SelectedItemHeader = null;
            }
        }

        /// <summary>
        /// Attaches a callback that copies the detail list's count into ListTotalCount when its
        /// refresh finishes; CostApprovalDetailNonPO must be set before this is called. The
        /// callback reads the property when it runs, not when it is attached, so it skips the
        /// update if the property has been cleared by then, and counts the newer list if one has
        /// replaced it.
        /// </summary>
        private void CostApprovalOnRefreshComplete()
        {
            CostApprovalDetailNonPO.OnRefreshComplete = () =>
            {
                if (CostApprovalDetailNonPO != null)
                {
                    ListTotalCount = CostApprovalDetailNonPO.Count();
                }
            };
        }

        /// <summary>
        /// Command target for a voucher click. The parameter must be a non-blank string, and a
        /// company must have been selected through GetCostApprovalDetail; otherwise nothing loads.
        /// Being async void, the command returns before the lines arrive.
        /// </summary>
        private async void GetLineDetailsList(object voucher)
        {
            string voucherNumber = voucher as string;

            if (!string.IsNullOrWhiteSpace(voucherNumber) && !string.IsNullOrWhiteSpace(_accountingCompanyId))
            {
                await GetLineDetailsListAsync(_accountingCompanyId, voucherNumber);
            }
        }

        /// <summary>
        /// Loads the account lines of one voucher into LineDetailsList and marks the collection
        /// busy until the call ends. An empty or null result leaves the collection without new
        /// rows; only cancellation is caught.
        /// </summary>
        private async Task GetLineDetailsListAsync(string coyId, string voucherNumber)
        {
            // Created on first use; later vouchers call Cleanup on the same collection and reuse
            // it, so the view keeps its binding.
            if (LineDetailsList == null)
            {
                LineDetailsList = new SpecialisedObservableCollection<Lookup>();
            }
            else
            {
                LineDetailsList.Cleanup();
            }

            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            List<Lookup> result = null;

            // The finally block removes this marker on success, on cancellation and on any other
            // exception alike.
            LineDetailsList.AddIsBusy();

            try
            {
                if (!string.IsNullOrEmpty(coyId) && !string.IsNullOrEmpty(voucherNumber))
                {
                    result = await VMService.DataService.AccountsServiceCoreAPI.GetAccountInfoByVoucher(coyId, voucherNumber, token);
                }

                if (result != null && result.Any())
                {
                    // Rows are appended to the existing collection instead of replacing it.
                    LineDetailsList.AddRange(result);
                }
            }
            catch (OperationCanceledException) { }
            finally { LineDetailsList.RemoveIsBusy(); }

        }

        /// <summary>
        /// Replaces the comparator detail list for a clicked flag. The old list is cleaned up and
        /// dropped on every call, even when the new flag builds no list, and only InvoicesTotal and
        /// ComparatorDisputed build a new one. Nothing loads unless SelectedVessel and its entity
        /// are set, which GetItemDetail does just before calling this.
        /// </summary>
        private void GetDetailsGridList(OverviewLandingPageEnum selectedFlag)
        {
            if (ComparatorList != null)
            {
                ComparatorList.Cleanup();
                ComparatorList = null;
            }

            if (SelectedVessel != null && SelectedVessel.Entity != null)
            {
                var currency = SelectedVessel.Entity.CoyCurrency;

                switch (selectedFlag)
                {
                    // These two flags share one loader; GetComparatorList tells them apart by the
                    // status filter.
                    case OverviewLandingPageEnum.InvoicesTotal:
                    case OverviewLandingPageEnum.ComparatorDisputed:
                        GetComparatorList(selectedFlag);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Configures and refreshes the comparator search for the selected row's accounting
        /// company. ComparatorDisputed narrows it to the Pending, BeingComparated and Disputed
        /// statuses, while InvoicesTotal leaves the status list null.
        /// </summary>
        private void GetComparatorList(OverviewLandingPageEnum selectedFlag)
        {
            if (ComparatorList == null)
            {
                ComparatorList = new ComparatorSearchCollectionViewModel();
            }

            List<InvoiceComparatorStatus> comparatorStatus = null;

            if (selectedFlag == OverviewLandingPageEnum.ComparatorDisputed)
            {
                comparatorStatus = new List<InvoiceComparatorStatus>
                {
                    InvoiceComparatorStatus.Pending,
                    InvoiceComparatorStatus.BeingComparated,
                    InvoiceComparatorStatus.Disputed
                };
            }

            // The search always targets the clicked row's company as a vessel-scope request with
            // no office, whatever scope the side filter shows.
            ComparatorList.SearchRequest = new InvoiceSearchRequest
            {
                AccountingCompanyId = SelectedVessel.Entity.AccountingCompanyId,
                ComparatorStatus = comparatorStatus,
                OfficeIdentifier = null,
                UserMenuItemType = UserMenuItemType.Vessel
            };

            ComparatorList.Refresh();

            // When the refresh finishes, OnComparatorListComplete copies the row count into
            // ListTotalCount.
            ComparatorList.OnRefreshComplete = OnComparatorListComplete;
        }

        /// <summary>
        /// Opens invoice management for the side filter's selected vessel rather than for one row's
        /// company, so the vessel detail and voucher are both null. The parameter must be a boxed
        /// OverviewLandingPageEnum; null, any other type, or a missing cost approval permission
        /// does nothing.
        /// </summary>
        private void NavigateCostApprovalByTotal(object selectedOverviewFlag)
        {
            if (selectedOverviewFlag != null && selectedOverviewFlag.GetType().Equals(typeof(OverviewLandingPageEnum)))
            {
                var selectedFlag = (OverviewLandingPageEnum)selectedOverviewFlag;
                if (IsNavigateVesselCostApprovalVisible)
                {
                    var invoiceApprovalStatus = new List<InvoiceApprovalStatus>();
                    bool isAgedInvoices = false;

                    // Only the four cost approval flags are mapped; every other flag, Total
                    // included, navigates with an empty status list and no aged-invoice filter.
                    // For example, AgedInvoices gives an empty list with isAgedInvoices true.
                    switch (selectedFlag)
                    {
                        case OverviewLandingPageEnum.CostApprovalAwaitingApproval:
                            invoiceApprovalStatus.Add(InvoiceApprovalStatus.Awaiting);
                            break;
                        case OverviewLandingPageEnum.Pending:
                            invoiceApprovalStatus.Add(InvoiceApprovalStatus.Pending);
                            break;
                        case OverviewLandingPageEnum.CostApprovalDisputed:
                            invoiceApprovalStatus.Add(InvoiceApprovalStatus.Disputed);
                            break;
                        case OverviewLandingPageEnum.AgedInvoices:
                            isAgedInvoices = true;
                            break;
                        default:
                            break;
                    }
                    // The side filter's selected vessel list item takes the place of the invoice
                    // category that NavigateCostApprovalByVoucher passes in the last position.
                    VMService.ModuleNavigationService.Invoicing.InvoicingNavigateInvoiceManagement(
                        null, null,
                        invoiceApprovalStatus,
                        isAgedInvoices,
                        IsShowAllDepartment,
                        SideListFilter.Vessels.SelectedItem);
                }
            }
        }

        #endregion

        #region Navigation
        /// <summary>
        /// Target of the Invoice Search menu entry built in GetSearchActions.
        /// </summary>
        private void SearchInvoice()
        {
            VMService.ModuleNavigationService.Invoicing.InvoicingNavigateInvoiceSearch();
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Tears down the page: the cached commands and owned detail lists go first, then the side
        /// filter, the selected row and the comparator list are cleaned up and their fields nulled,
        /// and the base cleanup runs last. The grid collection is only dereferenced; Cleanup is not
        /// called on it.
        /// </summary>
        public override void Cleanup()
        {
            CommandsCleanUp();
            if (_sideListFilter != null)
            {
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }
            if (_vesselOrderItems != null)
            {
                _vesselOrderItems = null;
            }
            
            if (_selectedVessel != null)
            {
                _selectedVessel.Cleanup();
                _selectedVessel = null;
            }
            
            if (_comparatorList != null)
            {
                _comparatorList.Cleanup();
                _comparatorList = null;
            }
            
            base.Cleanup();
        }

        /// <summary>
        /// Nulls the cached commands, so later reads create new ones. The line details and the cost
        /// approval detail are emptied with Clear and then dropped.
        /// </summary>
        private void CommandsCleanUp()
        {
            _refreshCommand = null;
            _navigateVesselCommand = null;
            _navigateVesselCostApprovalCommand = null;
            _navigateCreditNoteCommand = null;
            _navigatePOComparatorCommand = null;
            _getItemDetailCommand = null;
            _navigateInvoiceOrderCommand = null;
            _getCostApprovalDetailCommand = null;
            _navigateCostApprovalByVoucherCommand = null;
            _navigateCostApprovalByTotalCommand = null;

            if (_lineDetailsList != null)
            {
                _lineDetailsList.Clear();
                _lineDetailsList = null;
            }

            if (_costApprovalDetailNonPO != null)
            {
                _costApprovalDetailNonPO.Clear();
                _costApprovalDetailNonPO = null;
            }
        }
        #endregion
    }
}

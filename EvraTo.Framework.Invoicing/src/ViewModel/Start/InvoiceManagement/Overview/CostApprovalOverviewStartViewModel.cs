/*
 * Builds the vessel cost approval landing page: a grid with one row per accounting company showing
 * invoice counts per category, plus a detail grid and navigation for a clicked count. LoadData
 * runs six service requests together. Each request writes its own list field, and a continuation
 * joins those lists by AccountingCompanyId onto the non-PO list to build the rows. The side
 * filter's callback, the refresh command and the all-department toggle all lead to LoadData, and
 * the filter's menu item type decides whether anything loads. Clicking a count stores the row, the
 * header text and the category flag, which later detail loads and voucher navigation read. Most
 * navigation commands are gated by permission flags that Refresh sets.
 */
using EvraTo.Framework.Invoicing.Model;
namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.Overview {
    using System;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Contracts;
    using EvraTo.Contracts.Custom.Accounts;
    using EvraTo.DataServices.Shared.Contracts.Accounts;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using EvraTo.Framework.Common.Module.ViewModel.Data.FinanceOverview;
    using EvraTo.Framework.Common.Module.ViewModel.VesselAccountingCompanyList;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.ViewModel.Menu;
    using static EvraTo.Framework.Invoicing.Model.Enumerations;

    /// <summary>
    /// Start View Model of Cost Approval Overview Page.
    /// </summary>
    public class CostApprovalOverviewStartViewModel : BaseNavigationViewModel {
        #region Fields

        /// <summary>
        /// Side filter whose selection drives every load. Refresh builds it with GetAllCompany as
        /// its callback, and its Filter.Filter.MenuItem is the scope sent with each overview
        /// request.
        /// </summary>
        private VesselAccountingCompanyStartItemsFilterViewModel _sideListFilter;
        private string _selectedItemDisplayText;
        /// <summary>
        /// Grid rows, one per entry of the non-PO overview. LoadData replaces the whole collection
        /// on each run rather than editing rows in place.
        /// </summary>
        private SpecialisedObservableCollection<AccountsPayableLandingPageItemWrapper> _vesselOrderItems;
        /// <summary>
        /// Non-PO overview from the CostApproval request. Its entries decide which companies get a
        /// row, and the other lists are only matched onto it.
        /// </summary>
        private System.Collections.Generic.List<APCostApprovalLandingPageResponseViewModel> _nonPOOverview;
        /// <summary>
        /// Commitment overview from the Commitment request. It is matched onto rows by
        /// AccountingCompanyId, with zero counts where a company has no entry.
        /// </summary>
        private System.Collections.Generic.List<APCostApprovalLandingPageResponseViewModel> _commitmentOverview;
        /// <summary>
        /// Agent advances overview from the AgentAdvances request, joined onto the rows the same
        /// way as the commitment list.
        /// </summary>
        private System.Collections.Generic.List<APCostApprovalLandingPageResponseViewModel> _agentAdvances;
        /// <summary>
        /// Agent invoice overview from the AgentInvoice request, joined onto the rows the same way
        /// as the commitment list.
        /// </summary>
        private System.Collections.Generic.List<APCostApprovalLandingPageResponseViewModel> _agentInvoices;
        /// <summary>
        /// Pending invoice counts per department for each company, supplying the accounts, crew,
        /// technical and quality assurance columns of a row.
        /// </summary>
        private System.Collections.Generic.List<APPendingInvCountDeptwiseLandingPageResponseViewModel> _pendingDeptWise;
        /// <summary>
        /// Comparator summary entries, supplying the comparator total and disputed columns of a
        /// row.
        /// </summary>
        private System.Collections.Generic.List<InvoiceComparatorSummaryItem> _comparatorInvoiceCount;
        /// <summary>
        /// Comparator detail list for the selected row. GetDetailsGridList cleans up and drops it
        /// on every cell click, and only the comparator categories build a new one.
        /// </summary>
        private ComparatorSearchCollectionViewModel _comparatorList;
        /// <summary>
        /// Row of the last clicked cell. Together with the header text it forms the key that
        /// GetItemDetail and GetCostApprovalDetail compare to tell a repeat click from a new one.
        /// </summary>
        private AccountsPayableLandingPageItemWrapper _selectedVessel;
        /// <summary>
        /// Category of the last clicked cell. NavigateCostApprovalByVoucher maps it to the invoice
        /// statuses it sends on.
        /// </summary>
        private OverviewLandingPageEnum? _selectedOverviewDetailFlags;
        /// <summary>
        /// Description of the clicked category, taken from the enum through
        /// EnumsHelper.GetDescription and compared as text in the repeat-click check.
        /// </summary>
        private string _selectedItemHeader;
        /// <summary>
        /// Number of items in whichever detail grid is open. GetItemDetail resets it to zero, and
        /// the refresh-complete callbacks of the comparator and cost approval details set it.
        /// </summary>
        private int _listTotalCount;
        /// <summary>
        /// Accounting company of the row last opened in GetCostApprovalDetail. GetLineDetailsList
        /// needs it and does nothing while it is blank.
        /// </summary>
        private string _accountingCompanyId;
        /// <summary>
        /// Account lines of one voucher. Once created, the same instance is reused across requests.
        /// </summary>
        private SpecialisedObservableCollection<Lookup> _lineDetailsList;
        /// <summary>
        /// Detail view model for the cost approval, commitment and agent categories. Each
        /// GetCostApprovalDetail call cleans up the old one before building a replacement.
        /// </summary>
        private CostApprovalOverviewNonPODetailViewModel _costApprovalDetailNonPO;
        /// <summary>
        /// Department scope sent with every cost approval overview request and passed on by each
        /// invoice management navigation.
        /// </summary>
        private bool _isShowAllDepartment;
        /// <summary>
        /// Permission flag set in Refresh. It gates navigation to vessel cost approval from a row
        /// and from the voucher and total links.
        /// </summary>
        private bool _isNavigateVesselCostApprovalVisible;
        /// <summary>
        /// Permission flag set in Refresh. It gates comparator navigation and the order lookup from
        /// a comparator row.
        /// </summary>
        private bool _isNavigateComparatorVisible;
        /// <summary>
        /// Permission flag set in Refresh. It gates the register invoice or credit note navigation.
        /// </summary>
        private bool _isNavigateCreateInvoiceVisible;
        /// <summary>
        /// Set once the module list shows a module named Vessel. It stays false when the list is
        /// null.
        /// </summary>
        private bool _isNavigateVesselDetailsVisible;
        /// <summary>
        /// Shows the agent columns of the detail grid. GetCostApprovalDetail sets it true only for
        /// agent advance and agent invoice categories.
        /// </summary>
        private bool _isAgentsVisible;
        /// <summary>
        /// Invoice type of the detail last opened by GetCostApprovalDetail. It keeps that value
        /// until another category is opened, and voucher navigation forwards it.
        /// </summary>
        private AwaitingApprovalInvoiceTypeEnum _awaitingApprovalInvoiceType;
        /// <summary>
        /// Search menu built on the first read of SearchActions.
        /// </summary>
        private MenuItem _searchActions;

        /// <summary>
        /// Each command field is created on the first read of its property.
        /// </summary>
        private RelayCommand<object> _getLineDetailsCommand;
        private RelayCommand _refreshCommand;
        private RelayCommand<AccountsPayableLandingPageItemWrapper> _navigateVesselCommand;
        private RelayCommand<AccountsPayableLandingPageItemWrapper> _navigateVesselCostApprovalCommand;
        private RelayCommand<AccountsPayableLandingPageItemWrapper> _navigateCreditNoteCommand;
        private RelayCommand<AccountsPayableLandingPageItemWrapper> _navigatePOComparatorCommand;
        private RelayCommand<object> _getItemDetailCommand;
        private RelayCommand<BaseScrollItem<ComparatorInvoiceSearchResponseViewModel>> _navigateInvoiceOrderCommand;
        private RelayCommand<object> _getCostApprovalDetailCommand;
        private RelayCommand<object> _navigateCostApprovalByVoucherCommand;
        private RelayCommand<object> _navigateCostApprovalByTotalCommand;
        #endregion

        #region Properties
        /// <summary>Gets or sets the value of SideListFilter property.</summary>
        public VesselAccountingCompanyStartItemsFilterViewModel SideListFilter {
            get { return _sideListFilter; }
            set { this.Set(() => this.SideListFilter, ref _sideListFilter, value); }
        }
        
        /// <summary>Gets or sets the value of SelectedItemDisplayText property.</summary>
        /// <remarks>Text displayed on top of the left filters.</remarks>
        public string SelectedItemDisplayText {
            get { return _selectedItemDisplayText; }
            set { this.Set(() => this.SelectedItemDisplayText, ref _selectedItemDisplayText, value); }
        }

        /// <summary>Gets or sets the value of VesselOrderItems property.</summary>
        public SpecialisedObservableCollection<AccountsPayableLandingPageItemWrapper> VesselOrderItems {
            get { return _vesselOrderItems; }
            set { this.Set(() => this.VesselOrderItems, ref _vesselOrderItems, value); }
        }

        /// <summary>Gets or sets the value of ComparatorList property.</summary>
        public ComparatorSearchCollectionViewModel ComparatorList {
            get { return _comparatorList; }
            set { this.Set(() => this.ComparatorList, ref _comparatorList, value); }
        }

        /// <summary>Gets or sets the value of SelectedVessel property.</summary>
        public AccountsPayableLandingPageItemWrapper SelectedVessel {
            get { return _selectedVessel; }
            set { this.Set(() => this.SelectedVessel, ref _selectedVessel, value); }
        }

        /// <summary>Gets or sets the value of SelectedOverviewDetailFlags property.</summary>
        public OverviewLandingPageEnum? SelectedOverviewDetailFlags {
            get { return _selectedOverviewDetailFlags; }
            set { this.Set(() => this.SelectedOverviewDetailFlags, ref _selectedOverviewDetailFlags, value); }
        }

        /// <summary>Gets or sets the value of SelectedItemHeader property.</summary>
        public string SelectedItemHeader {
            get { return _selectedItemHeader; }
            set { this.Set(() => this.SelectedItemHeader, ref _selectedItemHeader, value); }
        }
        
        /// <summary>Gets or sets the value of ListTotalCount property.</summary>
        public int ListTotalCount {
            get { return _listTotalCount; }
            set { this.Set(() => this.ListTotalCount, ref _listTotalCount, value); }
        }

        /// <summary>Gets or sets the value of LineDetailsList property.</summary>
        public SpecialisedObservableCollection<Lookup> LineDetailsList {
            get { return _lineDetailsList; }
            set { this.Set(() => this.LineDetailsList, ref _lineDetailsList, value); }
        }

        /// <summary>Gets or sets the value of CostApprovalDetailNonPO property.</summary>
        public CostApprovalOverviewNonPODetailViewModel CostApprovalDetailNonPO {
            get { return _costApprovalDetailNonPO; }
            set { this.Set(() => this.CostApprovalDetailNonPO, ref _costApprovalDetailNonPO, value); }
        }

        /// <summary>Gets or sets the value of IsShowAllDepartment property.</summary>
        public bool IsShowAllDepartment {
            get { return _isShowAllDepartment; }
            set {
                this.Set(() => this.IsShowAllDepartment, ref _isShowAllDepartment, value);
                // Reloads after the store, so the requests read the new flag. Every assignment
                // reloads the grid, even one that repeats the current value.
                LoadData();
            }
        }

        /// <summary>Gets or sets the value of IsNavigateVesselCostApprovalVisible property.</summary>
        public bool IsNavigateVesselCostApprovalVisible {
            get { return _isNavigateVesselCostApprovalVisible; }
            set { this.Set(() => this.IsNavigateVesselCostApprovalVisible, ref _isNavigateVesselCostApprovalVisible, value); }
        }

        /// <summary>Gets or sets the value of IsNavigateComparatorVisible property.</summary>
        public bool IsNavigateComparatorVisible {
            get { return _isNavigateComparatorVisible; }
            set { this.Set(() => this.IsNavigateComparatorVisible, ref _isNavigateComparatorVisible, value); }
        }

        /// <summary>Gets or sets the value of IsNavigateCreateInvoiceVisible property.</summary>
        public bool IsNavigateCreateInvoiceVisible {
            get { return _isNavigateCreateInvoiceVisible; }
            set { this.Set(() => this.IsNavigateCreateInvoiceVisible, ref _isNavigateCreateInvoiceVisible, value); }
        }

        /// <summary>Gets or sets the value of IsNavigateVesselDetailsVisible property.</summary>
        public bool IsNavigateVesselDetailsVisible {
            get { return _isNavigateVesselDetailsVisible; }
            set { this.Set(() => this.IsNavigateVesselDetailsVisible, ref _isNavigateVesselDetailsVisible, value); }
        }

        /// <summary>Gets or sets the value of IsAgentsVisible property.</summary>
        public bool IsAgentsVisible {
            get { return _isAgentsVisible; }
            set { this.Set(() => this.IsAgentsVisible, ref _isAgentsVisible, value); }
        }
        
        /// <summary>Gets the value of SearchActions property.</summary>
        public MenuItem SearchActions {
            // The menu is built once. The permission behind its single entry is read at first
            // access and not checked again afterwards.
            get { return _searchActions ?? (_searchActions = GetSearchActions()); }
        }

        /// <summary>Gets or sets the value of GetLineDetailsCommand property.</summary>
        public RelayCommand<object> GetLineDetailsCommand {
            get { return _getLineDetailsCommand ?? (_getLineDetailsCommand = new RelayCommand<object>(GetLineDetailsList)); }
        }

        /// <summary>Gets or sets the value of RefreshCommand property.</summary>
        public RelayCommand RefreshCommand {
            // Reloads the grid only; the filter and the permission flags stay as they are.
            get { return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshPageDetails)); }
        }

        /// <summary>Gets or sets the value of NavigateVesselCommand property.</summary>
        public RelayCommand<AccountsPayableLandingPageItemWrapper> NavigateVesselCommand {
            // Opens the vessel item for the row's Identifier.
            get { return _navigateVesselCommand ?? (_navigateVesselCommand = new RelayCommand<AccountsPayableLandingPageItemWrapper>(NavigateVessel)); }
        }

        /// <summary>Gets or sets the value of NavigateVesselCostApprovalCommand property.</summary>
        public RelayCommand<AccountsPayableLandingPageItemWrapper> NavigateVesselCostApprovalCommand {
            // Opens invoice management for the row's accounting company.
            get { return _navigateVesselCostApprovalCommand ?? (_navigateVesselCostApprovalCommand = new RelayCommand<AccountsPayableLandingPageItemWrapper>(NavigateVesselCostApproval)); }
        }

        /// <summary>Gets or sets the value of NavigateCreditNoteCommand property.</summary>
        public RelayCommand<AccountsPayableLandingPageItemWrapper> NavigateCreditNoteCommand {
            // Opens invoice registration; the row itself is only checked for null.
            get { return _navigateCreditNoteCommand ?? (_navigateCreditNoteCommand = new RelayCommand<AccountsPayableLandingPageItemWrapper>(NavigateCreditNote)); }
        }
        
        /// <summary>Gets or sets the value of NavigatePOComparatorCommand property.</summary>
        public RelayCommand<AccountsPayableLandingPageItemWrapper> NavigatePOComparatorCommand {
            // Opens the invoice comparator for the row's accounting company.
            get { return _navigatePOComparatorCommand ?? (_navigatePOComparatorCommand = new RelayCommand<AccountsPayableLandingPageItemWrapper>(NavigatePOComparator)); }
        }

        /// <summary>Gets or sets the value of GetItemDetailCommand property.</summary>
        public RelayCommand<object> GetItemDetailCommand {
            // Expects a two-item list: the category flag first, the row second.
            get { return _getItemDetailCommand ?? (_getItemDetailCommand = new RelayCommand<object>(GetItemDetail)); }
        }

        /// <summary>Gets or sets the value of NavigateInvoiceOrderCommand property.</summary>
        public RelayCommand<BaseScrollItem<ComparatorInvoiceSearchResponseViewModel>> NavigateInvoiceOrderCommand {
            // Looks up the purchase order behind a comparator row and opens it.
            get { return _navigateInvoiceOrderCommand ?? (_navigateInvoiceOrderCommand = new RelayCommand<BaseScrollItem<ComparatorInvoiceSearchResponseViewModel>>(NavigateInvoiceOrder)); }
        }

        /// <summary>Gets or sets the value of GetCostApprovalDetailCommand property.</summary>
        public RelayCommand<object> GetCostApprovalDetailCommand {
            // Takes the same two-item parameter as GetItemDetailCommand and builds the cost
            // approval detail grid.
            get { return _getCostApprovalDetailCommand ?? (_getCostApprovalDetailCommand = new RelayCommand<object>(GetCostApprovalDetail)); }
        }

        /// <summary>Gets or sets the value of NavigateCostApprovalByVoucherCommand property.</summary>
        public RelayCommand<object> NavigateCostApprovalByVoucherCommand {
            // Opens invoice management filtered to one voucher of the selected row.
            get { return _navigateCostApprovalByVoucherCommand ?? (_navigateCostApprovalByVoucherCommand = new RelayCommand<object>(NavigateCostApprovalByVoucher)); }
        }

        /// <summary>Gets or sets the value of NavigateCostApprovalByTotalCommand property.</summary>
        public RelayCommand<object> NavigateCostApprovalByTotalCommand {
            // Opens invoice management for the side filter selection with the statuses of one
            // category, independent of any row.
            get { return _navigateCostApprovalByTotalCommand ?? (_navigateCostApprovalByTotalCommand = new RelayCommand<object>(NavigateCostApprovalByTotal)); }
        }

        #endregion

        #region Constructors

        /// <summary>Initializes a new instance of the <see cref="CostApprovalOverviewStartViewModel" /> class.</summary>
        public CostApprovalOverviewStartViewModel() : base("Vessel Cost Approval Overview", "Vessel Cost Approval Overview", new ResourceIcon("InvoiceGeometry")) {

            // Only the designer builds sample state here. At run time the filter, the rows and the
            // flags are first built by Refresh.
            if (IsInDesignMode) {
                if (SideListFilter == null) {
                    // GetAllCompany becomes the filter's callback, so a selection in the side list
                    // reloads the grid.
                    SideListFilter = new VesselAccountingCompanyStartItemsFilterViewModel(NavigationContext, new EntityAccountingCompanyStartParameter(), GetAllCompany);
                    SideListFilter.IsVesselsOpen = false;
                    // VesselAccountingCompany is one of the menu item types LoadData accepts.
                    SideListFilter.Filter.Filter.MenuItem = new UserMenuItem() { UserMenuItemType = UserMenuItemType.VesselAccountingCompany };
                    // The caption starts as the name of the default menu type. GetAllCompany later
                    // replaces it with the chosen item's display text.
                    SelectedItemDisplayText = EnumsHelper.GetEnumNameFromKeyValue(typeof(UserMenuItemType), EnumsHelper.GetKeyValue(UserMenuItemType.VesselAccountingCompany));
                    VesselOrderItems = new SpecialisedObservableCollection<AccountsPayableLandingPageItemWrapper>();
                    // Empty lists give the designer something to read. At run time these fields
                    // stay null until their requests return data.
                    _nonPOOverview = new System.Collections.Generic.List<APCostApprovalLandingPageResponseViewModel>();
                    _pendingDeptWise = new System.Collections.Generic.List<APPendingInvCountDeptwiseLandingPageResponseViewModel>();
                    _comparatorInvoiceCount = new System.Collections.Generic.List<InvoiceComparatorSummaryItem>();
                }
            }
        }

        #endregion

        /// <summary>
        /// Called back by the side filter. The argument is not read; the scope comes from the
        /// filter's own menu item, and without one neither the caption nor the grid changes.
        /// </summary>
        private void GetAllCompany(EntityAccountingCompanyStartParameter menuItem) {
            if (SideListFilter?.Filter?.Filter?.MenuItem != null) {
                SelectedItemDisplayText = SideListFilter.Filter.Filter.MenuItem.DisplayText;
                LoadData();
            }
        }

        /// <summary>Checks if Vessel Details module is assigned.</summary>
        private async void CheckIfVesselDetailsModuleIsAssigned() {
            var token = GetCurrentCancellationToken();
            var ModuleList = await VMService.ModuleService.GetModules();

            if (ModuleList != null) {
                // Exact match on ModuleName against "Vessel". A null module list leaves the flag
                // as it was.
                IsNavigateVesselDetailsVisible = ModuleList.Any(x => x.ModuleName == "Vessel");
            }
        }

        #region Commands

        /// <summary>
        /// Rebuilds the rows for the current filter. Only eleven menu item types load data: vessel
        /// accounting company, vessel pool, operating unit, vessel type and manager, each alone or
        /// as a group, plus basket. Any other type, or a missing menu item, clears the grid. As an
        /// async void method, its callers start it without awaiting it.
        /// </summary>
        private async void LoadData() {
            if (this.SideListFilter?.Filter?.Filter?.MenuItem != null &&
                (this.SideListFilter.Filter.Filter.MenuItem.UserMenuItemType == UserMenuItemType.VesselAccountingCompany
                    || this.SideListFilter.Filter.Filter.MenuItem.UserMenuItemType == UserMenuItemType.VesselAccountingCompanyGroup
                    || this.SideListFilter.Filter.Filter.MenuItem.UserMenuItemType == UserMenuItemType.VesselPool
                    || this.SideListFilter.Filter.Filter.MenuItem.UserMenuItemType == UserMenuItemType.VesselPoolGroup 
                    || this.SideListFilter.Filter.Filter.MenuItem.UserMenuItemType == UserMenuItemType.OperatingUnit
                    || this.SideListFilter.Filter.Filter.MenuItem.UserMenuItemType == UserMenuItemType.OperatingUnitGroup
                    || this.SideListFilter.Filter.Filter.MenuItem.UserMenuItemType == UserMenuItemType.Basket
                    || this.SideListFilter.Filter.Filter.MenuItem.UserMenuItemType == UserMenuItemType.VesselType
                    || this.SideListFilter.Filter.Filter.MenuItem.UserMenuItemType == UserMenuItemType.VesselTypeGroup
                    || this.SideListFilter.Filter.Filter.MenuItem.UserMenuItemType == UserMenuItemType.Manager
                    || this.SideListFilter.Filter.Filter.MenuItem.UserMenuItemType == UserMenuItemType.ManagerGroup)) {
                // A collection must exist before the busy flag can be raised on it.
                if (VesselOrderItems == null) VesselOrderItems = new SpecialisedObservableCollection<AccountsPayableLandingPageItemWrapper>();
                VesselOrderItems.AddIsBusy();
                try {
                    // The six fetches run together. None returns a value; each writes its own
                    // field, and the continuation reads those fields only after all six finish.
                    // The collection it returns replaces VesselOrderItems.
                    VesselOrderItems = await Task.WhenAll(
                        GetNonPoAsync(),
                        GetPendingInvDeptWise(),
                        this.GetComparatorCountOverView(),
                        this.GetCommintmentCountAsync(),
                        GetAgentAdvancesCount(),
                        GetAgentInvoicesCount())
                    .ContinueWith(response => {
                        // Rows are built only when all six lists exist. If any is still null, for
                        // example because its first request returned null or was cancelled, the
                        // grid gets an empty collection.
                        if (_nonPOOverview != null &&
                        _pendingDeptWise != null &&
                        _comparatorInvoiceCount != null &&
                        _commitmentOverview != null &&
                        _agentAdvances != null &&
                        _agentInvoices != null) {
                            var result = new SpecialisedObservableCollection<AccountsPayableLandingPageItemWrapper>();
                            // Each non-PO entry yields one row, and the other five lists are
                            // matched by AccountingCompanyId with FirstOrDefault. So a company
                            // missing from the non-PO list gets no row, a duplicate uses its first
                            // entry, and a missing match gives zero counts. Each Select wraps the
                            // previous result in b, so b.b.b.b.b reaches the first match. Example:
                            // non-PO lists companies A and B, and commitment lists only A with 5
                            // invoices; row A shows a commitment total of 5 and row B shows 0.
                            result.AddRange(_nonPOOverview
                                .Select(detailOverview => new {
                                    detailOverview,
                                    pendingDeptWise = _pendingDeptWise.Where(x => x.AccountingCompanyId == detailOverview.AccountingCompanyId).FirstOrDefault()
                                })
                                .Select(b => new {
                                    b,
                                    comparatorInvoice = _comparatorInvoiceCount.Where(x => x.AccountingCompanyId == b.detailOverview.AccountingCompanyId).FirstOrDefault()
                                })
                                .Select(b => new {
                                    b,
                                    commitmentDetail = _commitmentOverview.Where(x => x.AccountingCompanyId == b.b.detailOverview.AccountingCompanyId).FirstOrDefault()
                                })
                                .Select(b => new {
                                    b,
                                    agentAdvanceDetail = _agentAdvances.Where(x => x.AccountingCompanyId == b.b.b.detailOverview.AccountingCompanyId).FirstOrDefault()
                                })
                                .Select(b => new {
                                    b,
                                    agentInvoiceDetail = _agentInvoices.Where(x => x.AccountingCompanyId == b.b.b.b.detailOverview.AccountingCompanyId).FirstOrDefault()
                                })
                                .Select(b => new AccountsPayableLandingPageItemWrapper(new AccountsPayableLandingPageItem() {
                                    Identifier = b.b.b.b.b.detailOverview.Identifier,
                                    AccountingCompanyId = b.b.b.b.b.detailOverview.AccountingCompanyId,
                                    Description = b.b.b.b.b.detailOverview.Description,
                                    CostApprovalTotalCount = b.b.b.b.b.detailOverview.TotalInvoices,
                                    CostApprovalPendingCount = b.b.b.b.b.detailOverview.TotalPendingInvoices,
                                    CostApprovalDisputedCount = b.b.b.b.b.detailOverview.TotalDisputedInvoices,
                                    CostApprovalAwaitingCount = b.b.b.b.b.detailOverview.TotalAwaitingApprovalInvoices,
                                    AgedInvoicesCount = b.b.b.b.b.detailOverview.ThreeMonthsOlderInvoiceCount,

                                    AccountsCount = b.b.b.b.b.pendingDeptWise != null ? b.b.b.b.b.pendingDeptWise.TotalPendingInvoiceAccounts : 0,
                                    CrewCount = b.b.b.b.b.pendingDeptWise != null ? b.b.b.b.b.pendingDeptWise.TotalPendingInvoiceCrew : 0,
                                    TechnicalCount = b.b.b.b.b.pendingDeptWise != null ? b.b.b.b.b.pendingDeptWise.TotalPendingInvoicesTechnical : 0,
                                    QualityAssuranceCount = b.b.b.b.b.pendingDeptWise != null ? b.b.b.b.b.pendingDeptWise.TotalPendingInvoicesQA : 0,

                                    ComparatorTotalCount = b.b.b.b.comparatorInvoice != null ? b.b.b.b.comparatorInvoice.InvoiceCount : 0,
                                    ComparatorDisputedCount = b.b.b.b.comparatorInvoice != null ? b.b.b.b.comparatorInvoice.DisputedInvoiceCount : 0,

                                    CommitmentTotalCount = b.b.b.commitmentDetail != null ? b.b.b.commitmentDetail.TotalInvoices : 0,
                                    CommitmentPendingCount = b.b.b.commitmentDetail != null ? b.b.b.commitmentDetail.TotalPendingInvoices : 0,
                                    CommitmentDisputedCount = b.b.b.commitmentDetail != null ? b.b.b.commitmentDetail.TotalDisputedInvoices : 0,
                                    CommitmentAwaitingCount = b.b.b.commitmentDetail != null ? b.b.b.commitmentDetail.TotalAwaitingApprovalInvoices : 0,
                                    CommitmentDraftCount = b.b.b.commitmentDetail != null ? b.b.b.commitmentDetail.DraftInvoiceCount : 0,

                                    AgentAdvancesTotalCount = b.b.agentAdvanceDetail != null ? b.b.agentAdvanceDetail.TotalInvoices : 0,
                                    AgentAdvancesPendingCount = b.b.agentAdvanceDetail != null ? b.b.agentAdvanceDetail.TotalPendingInvoices : 0,
                                    AgentAdvancesDisputedCount = b.b.agentAdvanceDetail != null ? b.b.agentAdvanceDetail.TotalDisputedInvoices : 0,
                                    AgentAdvancesAwaitingCount = b.b.agentAdvanceDetail != null ? b.b.agentAdvanceDetail.TotalAwaitingApprovalInvoices : 0,

                                    AgentInvoicesTotalCount = b.agentInvoiceDetail != null ? b.agentInvoiceDetail.TotalInvoices : 0,
                                    AgentInvoicesPendingCount = b.agentInvoiceDetail != null ? b.agentInvoiceDetail.TotalPendingInvoices : 0,
                                    AgentInvoicesDisputedCount = b.agentInvoiceDetail != null ? b.agentInvoiceDetail.TotalDisputedInvoices : 0,
                                    AgentInvoicesAwaitingCount = b.agentInvoiceDetail != null ? b.agentInvoiceDetail.TotalAwaitingApprovalInvoices : 0
                                }, NavigationContext)));
                            // The non-PO and commitment lists are emptied once copied into rows.
                            // The next LoadData fills them again when its requests return data.
                            _nonPOOverview.Clear();
                            _commitmentOverview.Clear();
                            return result;
                        } else
                            return new SpecialisedObservableCollection<AccountsPayableLandingPageItemWrapper>();
                    });
                } catch (Exception) { } finally {
                    VesselOrderItems.RemoveIsBusy();
                }
            } else {
                // An unsupported menu type leaves no grid collection at all rather than an empty
                // one.
                VesselOrderItems = null;
            }
        }

        #region Grid OverView
        /// <summary>Gets Commitment Overview</summary>
        private async Task GetCommintmentCountAsync() {
            // Cancellation is swallowed so Task.WhenAll in LoadData still completes, and the field
            // keeps whatever it held before.
            try {
                // The four cost approval overview requests differ only in
                // AwaitingApprovalInvoiceType; this one uses Commitment.
                System.Collections.Generic.List<APCostApprovalLandingPageResponse> result = await VMService.DataService.AccountsServiceCoreAPI.GetAPCostApprovalOverview(
                    new GetAPCostApprovalOverviewRequest() {
                        UserMenuItem = this.SideListFilter.Filter.Filter.MenuItem,
                        IsShowAllDepartment = this.IsShowAllDepartment,
                        AwaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.Commitment
                    }, this.CreateCurrentCancelationToken());
                // A null response also leaves the previous commitment list in place.
                if (result != null) {
                    _commitmentOverview = result.Select(x => new APCostApprovalLandingPageResponseViewModel(x, this.NavigationContext)).ToList();
                }

            } catch (OperationCanceledException) { }
        }

        /// <summary>Gets Agent Advances Overview</summary>
        private async Task GetAgentAdvancesCount() {
            // Same request as the commitment fetch, with the AgentAdvances type.
            try {
                System.Collections.Generic.List<APCostApprovalLandingPageResponse> result = await VMService.DataService.AccountsServiceCoreAPI.GetAPCostApprovalOverview(
                    new GetAPCostApprovalOverviewRequest() {
                        UserMenuItem = this.SideListFilter.Filter.Filter.MenuItem,
                        IsShowAllDepartment = this.IsShowAllDepartment,
                        AwaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.AgentAdvances
                    }, this.CreateCurrentCancelationToken());
                if (result != null) {
                    // Each response entry is wrapped in a view model carrying the navigation
                    // context.
                    _agentAdvances = result.Select(x => new APCostApprovalLandingPageResponseViewModel(x, this.NavigationContext)).ToList();
                }
            } catch (OperationCanceledException) { }
        }

        /// <summary>Gets Agent Invoices Overview</summary>
        private async Task GetAgentInvoicesCount() {
            // Same request as the commitment fetch, with the AgentInvoice type.
            try {
                System.Collections.Generic.List<APCostApprovalLandingPageResponse> result = await VMService.DataService.AccountsServiceCoreAPI.GetAPCostApprovalOverview(
                    new GetAPCostApprovalOverviewRequest() {
                        UserMenuItem = this.SideListFilter.Filter.Filter.MenuItem,
                        IsShowAllDepartment = this.IsShowAllDepartment,
                        AwaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.AgentInvoice
                    }, this.CreateCurrentCancelationToken());
                if (result != null) {
                    _agentInvoices = result.Select(x => new APCostApprovalLandingPageResponseViewModel(x, this.NavigationContext)).ToList();
                }
            } catch (OperationCanceledException) { }
        }

        /// <summary>Gets Non-Po Overview</summary>
        private async Task GetNonPoAsync() {
            try {
                // Uses the CostApproval type. This list drives the row set in LoadData.
                System.Collections.Generic.List<APCostApprovalLandingPageResponse> result = await VMService.DataService.AccountsServiceCoreAPI.GetAPCostApprovalOverview(
                    new GetAPCostApprovalOverviewRequest() {
                        UserMenuItem = this.SideListFilter.Filter.Filter.MenuItem,
                        IsShowAllDepartment = this.IsShowAllDepartment,
                        AwaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.CostApproval
                    }, this.CreateCurrentCancelationToken());
                if (result != null) {
                    _nonPOOverview = result.Select(x => new APCostApprovalLandingPageResponseViewModel(x, this.NavigationContext)).ToList();
                }
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>Gets Pending Invoice per Department Overview.</summary>
        private async Task GetPendingInvDeptWise() {
            try {
                // Only the menu item is sent, so the department toggle does not change these
                // counts.
                System.Collections.Generic.List<APPendingInvCountDeptwiseLandingPageResponse> result = await VMService.DataService.AccountsServiceCoreAPI.GetAPPendingInvCountDeptwise(SideListFilter.Filter.Filter.MenuItem, CreateCurrentCancelationToken());
                if (result != null) {
                    _pendingDeptWise = result.Select(x => new APPendingInvCountDeptwiseLandingPageResponseViewModel(x, NavigationContext)).ToList();
                }
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>Gets Comparator per Overview.</summary>
        private async Task GetComparatorCountOverView() {
            try {
                // The comparator summary also ignores the department toggle. Its list is kept as
                // returned, without wrapping.
                InvoiceComparatorSummary result = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceComparatorSummary(SideListFilter.Filter.Filter.MenuItem, CreateCurrentCancelationToken());
                if (result != null) {
                    // A null summary keeps the previous list. A summary with a null list sets the
                    // field to null, and LoadData then produces an empty grid.
                    _comparatorInvoiceCount = result.ComparatorSummaryList;
                }
            }
            catch (OperationCanceledException) { }
        }

        #endregion

        /// <summary>
        /// Refreshes page.
        /// </summary>
        private void RefreshPageDetails() {
            // Unlike Refresh, this keeps the filter selection and the permission flags and only
            // reloads the rows.
            LoadData();
        }

        /// <summary>
        /// Methods to do when comparator list is complete.
        /// </summary>
        private void OnComparatorListComplete() {
            // Registered as the comparator list's refresh-complete callback. It copies the number
            // of loaded comparator rows into the count.
            if (ComparatorList is not null) {
                this.ListTotalCount = ComparatorList.Count();
            }
        }

        /// <summary>Refreshes this view.</summary>
        /// ///
        /// <param name="parameter"> Parameter passed to the refresh.</param>
        protected override void Refresh(object parameter) {
            // Each refresh builds a new side filter, so the selection returns to the vessel
            // accounting company view.
            SideListFilter = new VesselAccountingCompanyStartItemsFilterViewModel(NavigationContext, new EntityAccountingCompanyStartParameter(), GetAllCompany);
            SideListFilter.IsVesselsOpen = false;
            SideListFilter.Filter.Filter.MenuItem = new UserMenuItem() { UserMenuItemType = UserMenuItemType.VesselAccountingCompany };
            // Loads the filter's vessel list.
            SideListFilter.Vessels.Initialise();
            SelectedItemDisplayText = EnumsHelper.GetEnumNameFromKeyValue(typeof(UserMenuItemType), EnumsHelper.GetKeyValue(UserMenuItemType.VesselAccountingCompany));
            // Starts loading without waiting. The permission flags below are set while the
            // requests are still running, and LoadData does not read them.
            LoadData();
            // Each flag is the Permission of an Invoicing security key looked up by its
            // identifier.
            IsNavigateComparatorVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "0FD9392D-5D13-4CF4-9C8F-D14A61B9044C").Permission;
            IsNavigateCreateInvoiceVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "C60AD8BA-82CA-456E-AAEF-FCF1213B971A").Permission;
            IsNavigateVesselCostApprovalVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "20A9E7CC-D278-42C3-AA0A-E3058A1874D8").Permission;
            // Runs without being awaited; the Vessel Details flag updates when the module list
            // arrives.
            CheckIfVesselDetailsModuleIsAssigned();
        }

        /// <summary>
        /// Gets the Search Actions that is used in this view.
        /// </summary>
        /// <returns>
        /// The <see cref="MenuItem"/>.
        /// </returns>
        private MenuItem GetSearchActions() {
            // Returns an empty menu when the user lacks the search permission, and otherwise a
            // menu with a single Invoice Search item.
            var result = new MenuItem();
            var items = new System.Collections.Generic.List<MenuItem>();

            if (VMService.ModuleService.GetSecurityKey("Invoicing", "753ABF25-523C-489F-9A3C-630470174A7A").Permission) {
                items.Add(new MenuItem("Invoice Search", "Invoice Search", "SearchGeometry", new RelayCommand(SearchInvoice)) { DisplaySize = DisplaySize.Small });
            }

            if (items.Any()) {
                result.Items.AddRange(items);
            }

            return result;
        }

        /// <summary>Performs the navigate vessel command.</summary>
        /// ///
        /// <param name="selectedItem"> The selected item.</param>
        private void NavigateVessel(AccountsPayableLandingPageItemWrapper selectedItem) {

            // Uses the row's Identifier, not its accounting company.
            if (selectedItem is not null && selectedItem.Entity is not null) {
                VMService.ModuleNavigationService.Vessel.VesselNavigateItem(selectedItem.Entity.Identifier, false, false);
            }
        }

        /// <summary>Performs the navigate to vessel cost approval.</summary>
        /// ///
        /// <param name="selectedItem"> The selected item.</param>
        private void NavigateVesselCostApproval(AccountsPayableLandingPageItemWrapper selectedItem) {
            // Needs a row with a non-blank accounting company, a side filter and the cost approval
            // permission; otherwise nothing happens.
            if (selectedItem is not null && selectedItem.Entity is not null && !String.IsNullOrWhiteSpace(selectedItem.Entity.AccountingCompanyId) && this.SideListFilter is not null && IsNavigateVesselCostApprovalVisible) {
                var selectedVessel = new ManagementVesselDetail {
                    AccountingCompanyId = selectedItem.Entity.AccountingCompanyId
                };
                // No voucher and no status list are passed, and aged invoices are off, so only the
                // company and the department scope narrow the target page.
                VMService.ModuleNavigationService.Invoicing.InvoicingNavigateInvoiceManagement(selectedVessel, null, null, false, this.IsShowAllDepartment);
            }
        }

        /// <summary>Performs the navigate credit note command.</summary>
        /// ///
        /// <param name="selectedItem"> The selected item.</param>
        private void NavigateCreditNote(AccountsPayableLandingPageItemWrapper selectedItem) {
            if (selectedItem is not null && selectedItem.Entity is not null && IsNavigateCreateInvoiceVisible) {
                // The row's values are not passed on. The register page opens with this page's
                // navigation context and a fixed title.
                VMService.ModuleNavigationService.Invoicing.InvoicingNavigateRegisterInvoice(this.NavigationContext, "Register Vessel Invoice / Credit Note", false);
            }
        }

        /// <summary>Performs the navigate po comparator command.</summary>
        /// ///
        /// <param name="selectedItem"> The selected item.</param>
        private void NavigatePOComparator(AccountsPayableLandingPageItemWrapper selectedItem) {
            if (selectedItem is not null && selectedItem.Entity is not null && !String.IsNullOrWhiteSpace(selectedItem.Entity.AccountingCompanyId) && IsNavigateComparatorVisible) {
                // The comparator opens scoped to the row's accounting company.
                VMService.ModuleNavigationService.Invoicing.NavigateInvoiceComparator(selectedItem.Entity.AccountingCompanyId);
            }
        }

        /// <summary>Navigates the invoice order in purchase side.</summary>
        /// <param name="selectedPurchaseOrderDetails">Service object of the selected Purchase Order Details.</param>
        private void NavigateInvoiceOrder(BaseScrollItem<ComparatorInvoiceSearchResponseViewModel> selectedPurchaseOrderDetails) {
            // The lookup task is stored but not awaited, so this command returns before the order
            // is found.
            if (IsNavigateComparatorVisible) {
                var t = NavigateOrderAsync(selectedPurchaseOrderDetails);
            }
        }

        /// <summary>Navigates the invoice order in purchase side.</summary>
        /// <param name="selectedInvoice">Service object of the selected Row Details.</param>
        private void NavigateCostApprovalByVoucher(object selectedInvoice) {
            // Reads the stored SelectedVessel rather than the argument, so a cell must have been
            // clicked first. The argument only supplies the voucher.
            if (SelectedVessel is not null && SelectedVessel.Entity is not null && IsNavigateVesselCostApprovalVisible) {
                var selectedVessel = new ManagementVesselDetail {
                    AccountingCompanyId = SelectedVessel.Entity.AccountingCompanyId
                };
                // Any argument that is not a NonPOOverviewCostApprovalViewModel with an entity
                // stops the navigation.
                var nonPOCostApprovalOverview = selectedInvoice as NonPOOverviewCostApprovalViewModel;

                if (nonPOCostApprovalOverview is not null && nonPOCostApprovalOverview.Entity is not null && this.SideListFilter is not null) {
                    var selectedStatus = new System.Collections.Generic.List<InvoiceApprovalStatus>();
                    var AgedInvoices = false;

                    // Maps the stored category to statuses. The awaiting, disputed and pending
                    // categories of all four invoice types each add one status, AgedInvoices sets
                    // the aged flag instead, and CommitmentDraft adds Draft. Total categories send
                    // an empty list. Example: CommitmentDisputed sends a list holding Disputed,
                    // with aged false.
                    if (this.SelectedOverviewDetailFlags is OverviewLandingPageEnum.CostApprovalAwaitingApproval ||
                            this.SelectedOverviewDetailFlags is OverviewLandingPageEnum.CommitmentAwaitingApproval ||
                            this.SelectedOverviewDetailFlags is OverviewLandingPageEnum.AgentAdvancesAwaiting ||
                            this.SelectedOverviewDetailFlags is OverviewLandingPageEnum.AgentInvoicesAwaiting) {
                        selectedStatus.Add(InvoiceApprovalStatus.AwaitingApproval);
                    } else if (this.SelectedOverviewDetailFlags is OverviewLandingPageEnum.CostApprovalDisputed ||
                                this.SelectedOverviewDetailFlags is OverviewLandingPageEnum.CommitmentDisputed ||
                                this.SelectedOverviewDetailFlags is OverviewLandingPageEnum.AgentAdvancesDisputed ||
                                this.SelectedOverviewDetailFlags is OverviewLandingPageEnum.AgentInvoicesDisputed) {
                        selectedStatus.Add(InvoiceApprovalStatus.Disputed);
                    } else if (this.SelectedOverviewDetailFlags is OverviewLandingPageEnum.Pending ||
                                this.SelectedOverviewDetailFlags is OverviewLandingPageEnum.CommitmentPending ||
                                this.SelectedOverviewDetailFlags is OverviewLandingPageEnum.AgentAdvancesPending ||
                                this.SelectedOverviewDetailFlags is OverviewLandingPageEnum.AgentInvoicesPending) {
                        selectedStatus.Add(InvoiceApprovalStatus.Pending);
                    } else if (this.SelectedOverviewDetailFlags is OverviewLandingPageEnum.AgedInvoices) {
                        AgedInvoices = true;
                    } else if (this.SelectedOverviewDetailFlags is OverviewLandingPageEnum.CommitmentDraft) {
                        selectedStatus.Add(InvoiceApprovalStatus.Draft);
                    }

                    // The invoice type comes from the last GetCostApprovalDetail call, not from
                    // the clicked category.
                    VMService.ModuleNavigationService.Invoicing.InvoicingNavigateInvoiceManagement(selectedVessel, nonPOCostApprovalOverview.Entity.InvoiceVoucherNumber, selectedStatus, AgedInvoices, this.IsShowAllDepartment, this._awaitingApprovalInvoiceType);
                }
            }
        }

        /// <summary>
        /// Navigates the purchase order to purchasing side.
        /// </summary>
        /// <param name="selectedPurchaseOrderDetails">Selected Purchase Order Details needed for validation.</param>
        private async Task NavigateOrderAsync(BaseScrollItem<ComparatorInvoiceSearchResponseViewModel> selectedPurchaseOrderDetails) {
            // Raises the page busy flag and replaces the current cancellation token before the
            // lookup.
            AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();

            EvraTo.Framework.Common.Model.Purchasing.PurchOrderDetails order = null;
            // A missing entity ends the method with no alert.
            if (selectedPurchaseOrderDetails?.Entity != null) {
                // Both the company and the order number must be present; otherwise order stays
                // null and the alert below is shown.
                if (!string.IsNullOrWhiteSpace(selectedPurchaseOrderDetails.Entity.AccountingCompanyId) && !string.IsNullOrWhiteSpace(selectedPurchaseOrderDetails.Entity.OrderNumber)) {
                    // To get order details
                    var req = new EvraTo.Framework.Common.Model.Purchasing.PurchOrderDetails {
                        CoyId = selectedPurchaseOrderDetails.Entity.AccountingCompanyId,
                        OrdOrderNo = selectedPurchaseOrderDetails.Entity.OrderNumber
                    };

                    try {
                        // A cancelled lookup also leaves order null and ends in the alert.
                        order = await VMService.DataService.PurchasingDataserviceAPI.GetPurchaseOrderDetails(req, cancelToken);
                    } catch (OperationCanceledException) { }
                }

                if (order != null) {
                    // Opens the order using the values returned by the service, not those sent.
                    VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(order.OrdOrderNo, order.CoyId);
                } else {
                    // Shown when the order was not found, when either key was blank, or when the
                    // lookup was cancelled.
                    VMService.DialogService.Alert("Order not found.");
                }
            }

            RemoveIsBusy();
        }

        /// <summary>Gets the item detail.</summary>
        /// <param name="selectedItem">The selected item.</param>
        private void GetItemDetail(object selectedItem) {

            // Resets the count so the previous detail grid's total does not show while the new
            // selection is handled.
            this.ListTotalCount = 0;
            // The parameter must be a List<object> holding the category flag at index 0 and the
            // row at index 1.
            var selectedValues = (System.Collections.Generic.List<object>)selectedItem;
            var type = (OverviewLandingPageEnum)selectedValues[0];
            if (selectedValues.Any()) {
                // A click on the same row and category as before clears the selection; any other
                // click selects the new pair. The row is compared by reference and the category by
                // its description text.
                if (SelectedVessel != (AccountsPayableLandingPageItemWrapper)selectedValues[1] || SelectedItemHeader != EnumsHelper.GetDescription(type)) {
                    // Clearing all three first means bindings see an empty selection before the
                    // new one, even when only one of the two keys changed.
                    SelectedVessel = null;
                    SelectedItemHeader = null;
                    SelectedOverviewDetailFlags = null;

                    SelectedVessel = (AccountsPayableLandingPageItemWrapper)selectedValues[1];
                    SelectedItemHeader = EnumsHelper.GetDescription(type);
                    SelectedOverviewDetailFlags = type;

                    // Only comparator categories build a detail list here; other categories just
                    // drop the old one.
                    GetDetailsGridList(type);
                } else {
                    // The category flag keeps its value.
                    this.SelectedVessel = null;
                    this.SelectedItemHeader = null;
                }
            }
        }

        /// <summary>Gets the selected Cost Approval detail.</summary>
        /// <param name="selectedItem">The selected item.</param>
        private void GetCostApprovalDetail(object selectedItem) {
            // The old detail is cleaned up and dropped on every call, including a repeat click
            // that only clears the selection.
            if (CostApprovalDetailNonPO is not null) {
                CostApprovalDetailNonPO.Cleanup();
                CostApprovalDetailNonPO = null;
            }

            // The same two-item list as GetItemDetail: the category flag, then the row.
            var selectedValues = (System.Collections.Generic.List<object>)selectedItem;

            // Same repeat-click check as GetItemDetail; a new pair opens a detail grid for that
            // pair.
            if (SelectedVessel != (AccountsPayableLandingPageItemWrapper)selectedValues[1] || SelectedItemHeader != EnumsHelper.GetDescription((OverviewLandingPageEnum)selectedValues[0])) {
                this.SelectedOverviewDetailFlags = (OverviewLandingPageEnum)selectedValues[0];
                this.SelectedVessel = (AccountsPayableLandingPageItemWrapper)selectedValues[1];
                this.SelectedItemHeader = EnumsHelper.GetDescription((OverviewLandingPageEnum)selectedValues[0]);
                AccountsPayableLandingPageItemWrapper selectedVessel = (AccountsPayableLandingPageItemWrapper)selectedValues[1];
                // Stored for GetLineDetailsList.
                this._accountingCompanyId = selectedVessel.Entity.AccountingCompanyId;
                // Agent columns stay hidden unless an agent category below shows them.
                this.IsAgentsVisible = false;
                // Each case builds the detail for the row's company with an invoice type and a
                // status list, stores that type, hooks the count callback, then refreshes. The
                // callback is attached before Refresh so it is in place when loading ends.
                // CostApprovalOnRefreshComplete must follow the assignment because it reads the
                // new detail. Example: CommitmentPending on row A builds a Commitment detail for A
                // filtered to Pending.
                switch (this.SelectedOverviewDetailFlags) {
                    case OverviewLandingPageEnum.CostApprovalTotal:
                        // Total categories pass a null status list and false for the aged flag.
                        this.CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(selectedVessel.Entity.AccountingCompanyId, selectedVessel.Entity.Description, false, null, NavigationContext, null, null, null, VesselEntityType.Vessel, AwaitingApprovalInvoiceTypeEnum.CostApproval, null, false, IsShowAllDepartment);
                        this._awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.CostApproval;
                        this.CostApprovalOnRefreshComplete();
                        this.CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.CostApprovalAwaitingApproval:
                        // Status-specific cases pass a one-item list matching the clicked column.
                        this.CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(selectedVessel.Entity.AccountingCompanyId, selectedVessel.Entity.Description, false, null, NavigationContext, null, null, null, VesselEntityType.Vessel, AwaitingApprovalInvoiceTypeEnum.CostApproval, new System.Collections.Generic.List<InvoiceApprovalStatus>() { InvoiceApprovalStatus.AwaitingApproval }, false, IsShowAllDepartment);
                        this._awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.CostApproval;
                        this.IsAgentsVisible = false;
                        this.CostApprovalOnRefreshComplete();
                        this.CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.Pending:
                        this.CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(selectedVessel.Entity.AccountingCompanyId, selectedVessel.Entity.Description, false, null, NavigationContext, null, null, null, VesselEntityType.Vessel, AwaitingApprovalInvoiceTypeEnum.CostApproval, new System.Collections.Generic.List<InvoiceApprovalStatus>() { InvoiceApprovalStatus.Pending }, false, IsShowAllDepartment);
                        this._awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.CostApproval;
                        this.CostApprovalOnRefreshComplete();
                        this.CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.CostApprovalDisputed:
                        this.CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(selectedVessel.Entity.AccountingCompanyId, selectedVessel.Entity.Description, false, null, NavigationContext, null, null, null, VesselEntityType.Vessel, AwaitingApprovalInvoiceTypeEnum.CostApproval, new System.Collections.Generic.List<InvoiceApprovalStatus>() { InvoiceApprovalStatus.Disputed }, false, IsShowAllDepartment);
                        this._awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.CostApproval;
                        this.CostApprovalOnRefreshComplete();
                        this.CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.AgedInvoices:
                        // AgedInvoices is the only case that passes true for the aged flag, with
                        // no status list.
                        this.CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(selectedVessel.Entity.AccountingCompanyId, selectedVessel.Entity.Description, false, null, NavigationContext, null, null, null, VesselEntityType.Vessel, AwaitingApprovalInvoiceTypeEnum.CostApproval, null, true, IsShowAllDepartment);
                        this._awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.CostApproval;
                        this.CostApprovalOnRefreshComplete();
                        this.CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.CommitmentTotal:
                        // Commitment cases use the Commitment invoice type.
                        this.CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(selectedVessel.Entity.AccountingCompanyId, selectedVessel.Entity.Description, false, null, NavigationContext, null, null, null, VesselEntityType.Vessel, AwaitingApprovalInvoiceTypeEnum.Commitment, null, false, IsShowAllDepartment);
                        this._awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.Commitment;
                        this.CostApprovalOnRefreshComplete();
                        this.CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.CommitmentAwaitingApproval:
                        this.CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(selectedVessel.Entity.AccountingCompanyId, selectedVessel.Entity.Description, false, null, NavigationContext, null, null, null, VesselEntityType.Vessel, AwaitingApprovalInvoiceTypeEnum.Commitment, new System.Collections.Generic.List<InvoiceApprovalStatus>() { InvoiceApprovalStatus.AwaitingApproval }, false, IsShowAllDepartment);
                        this._awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.Commitment;
                        this.CostApprovalOnRefreshComplete();
                        this.CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.CommitmentPending:
                        this.CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(selectedVessel.Entity.AccountingCompanyId, selectedVessel.Entity.Description, false, null, NavigationContext, null, null, null, VesselEntityType.Vessel, AwaitingApprovalInvoiceTypeEnum.Commitment, new System.Collections.Generic.List<InvoiceApprovalStatus>() { InvoiceApprovalStatus.Pending }, false, IsShowAllDepartment);
                        this._awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.Commitment;
                        this.CostApprovalOnRefreshComplete();
                        this.CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.CommitmentDisputed:
                        this.CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(selectedVessel.Entity.AccountingCompanyId, selectedVessel.Entity.Description, false, null, NavigationContext, null, null, null, VesselEntityType.Vessel, AwaitingApprovalInvoiceTypeEnum.Commitment, new System.Collections.Generic.List<InvoiceApprovalStatus>() { InvoiceApprovalStatus.Disputed }, false, IsShowAllDepartment);
                        this._awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.Commitment;
                        this.CostApprovalOnRefreshComplete();
                        this.CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.CommitmentDraft:
                        // The Draft status appears only among the commitment cases.
                        this.CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(selectedVessel.Entity.AccountingCompanyId, selectedVessel.Entity.Description, false, null, NavigationContext, null, null, null, VesselEntityType.Vessel, AwaitingApprovalInvoiceTypeEnum.Commitment, new System.Collections.Generic.List<InvoiceApprovalStatus>() { InvoiceApprovalStatus.Draft }, false, IsShowAllDepartment);
                        this._awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.Commitment;
                        this.CostApprovalOnRefreshComplete();
                        this.CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.AgentAdvancesTotal:
                        this.CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(selectedVessel.Entity.AccountingCompanyId, selectedVessel.Entity.Description, false, null, NavigationContext, null, null, null, VesselEntityType.Vessel, AwaitingApprovalInvoiceTypeEnum.AgentAdvances, null, false, IsShowAllDepartment);
                        this._awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.AgentAdvances;
                        // Agent advance and agent invoice categories show the agent columns.
                        this.IsAgentsVisible = true;
                        this.CostApprovalOnRefreshComplete();
                        this.CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.AgentAdvancesDisputed:
                        this.CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(selectedVessel.Entity.AccountingCompanyId, selectedVessel.Entity.Description, false, null, NavigationContext, null, null, null, VesselEntityType.Vessel, AwaitingApprovalInvoiceTypeEnum.AgentAdvances, new System.Collections.Generic.List<InvoiceApprovalStatus>() { InvoiceApprovalStatus.Disputed }, false, IsShowAllDepartment);
                        this._awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.AgentAdvances;
                        this.IsAgentsVisible = true;
                        this.CostApprovalOnRefreshComplete();
                        this.CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.AgentAdvancesPending:
                        this.CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(selectedVessel.Entity.AccountingCompanyId, selectedVessel.Entity.Description, false, null, NavigationContext, null, null, null, VesselEntityType.Vessel, AwaitingApprovalInvoiceTypeEnum.AgentAdvances, new System.Collections.Generic.List<InvoiceApprovalStatus>() { InvoiceApprovalStatus.Pending }, false, IsShowAllDepartment);
                        this._awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.AgentAdvances;
                        this.IsAgentsVisible = true;
                        this.CostApprovalOnRefreshComplete();
                        this.CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.AgentInvoicesAwaiting:
                        // Agent invoice cases use the AgentInvoice type.
                        this.CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(selectedVessel.Entity.AccountingCompanyId, selectedVessel.Entity.Description, false, null, NavigationContext, null, null, null, VesselEntityType.Vessel, AwaitingApprovalInvoiceTypeEnum.AgentInvoice, new System.Collections.Generic.List<InvoiceApprovalStatus>() { InvoiceApprovalStatus.AwaitingApproval }, false, IsShowAllDepartment);
                        this._awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.AgentInvoice;
                        this.IsAgentsVisible = true;
                        this.CostApprovalOnRefreshComplete();
                        this.CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.AgentAdvancesAwaiting:
                        this.CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(selectedVessel.Entity.AccountingCompanyId, selectedVessel.Entity.Description, false, null, NavigationContext, null, null, null, VesselEntityType.Vessel, AwaitingApprovalInvoiceTypeEnum.AgentAdvances, new System.Collections.Generic.List<InvoiceApprovalStatus>() { InvoiceApprovalStatus.AwaitingApproval }, false, IsShowAllDepartment);
                        this._awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.AgentAdvances;
                        this.IsAgentsVisible = true;
                        this.CostApprovalOnRefreshComplete();
                        this.CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.AgentInvoicesDisputed:
                        this.CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(selectedVessel.Entity.AccountingCompanyId, selectedVessel.Entity.Description, false, null, NavigationContext, null, null, null, VesselEntityType.Vessel, AwaitingApprovalInvoiceTypeEnum.AgentInvoice, new System.Collections.Generic.List<InvoiceApprovalStatus>() { InvoiceApprovalStatus.Disputed }, false, IsShowAllDepartment);
                        this._awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.AgentInvoice;
                        this.IsAgentsVisible = true;
                        this.CostApprovalOnRefreshComplete();
                        this.CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.AgentInvoicesPending:
                        this.CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(selectedVessel.Entity.AccountingCompanyId, selectedVessel.Entity.Description, false, null, NavigationContext, null, null, null, VesselEntityType.Vessel, AwaitingApprovalInvoiceTypeEnum.AgentInvoice, new System.Collections.Generic.List<InvoiceApprovalStatus>() { InvoiceApprovalStatus.Pending }, false, IsShowAllDepartment);
                        this._awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.AgentInvoice;
                        this.IsAgentsVisible = true;
                        this.CostApprovalOnRefreshComplete();
                        this.CostApprovalDetailNonPO.Refresh();
                        break;
                    case OverviewLandingPageEnum.AgentInvoicesTotal:
                        this.CostApprovalDetailNonPO = new CostApprovalOverviewNonPODetailViewModel(selectedVessel.Entity.AccountingCompanyId, selectedVessel.Entity.Description, false, null, NavigationContext, null, null, null, VesselEntityType.Vessel, AwaitingApprovalInvoiceTypeEnum.AgentInvoice, null, false, IsShowAllDepartment);
                        this._awaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.AgentInvoice;
                        this.IsAgentsVisible = true;
                        this.CostApprovalOnRefreshComplete();
                        this.CostApprovalDetailNonPO.Refresh();
                        break;
                    // Other categories, such as the comparator ones, leave no detail, since the
                    // old one was dropped above.
                    default:
                        break;
                }
            } else {
                // On a repeat click, clears the row and the header so the detail closes; the flag
                // keeps its value.
                this.SelectedVessel = null;
                this.SelectedItemHeader = null;
            }
        }

        private void CostApprovalOnRefreshComplete() {
            // The callback reads the CostApprovalDetailNonPO property when it runs, not the
            // instance it was attached to. The count therefore comes from the current detail, and
            // nothing is counted if the detail has been cleared.
            this.CostApprovalDetailNonPO.OnRefreshComplete = () => {
                if (this.CostApprovalDetailNonPO is not null) {
                    this.ListTotalCount = this.CostApprovalDetailNonPO.Count();
                }
            };
        }

        private async void GetLineDetailsList(object voucher) {
            // Only a non-blank string voucher is used, and only once a cost approval detail has
            // stored a company.
            var voucherNumber = voucher as string;
            if (!string.IsNullOrWhiteSpace(voucherNumber) && !string.IsNullOrWhiteSpace(_accountingCompanyId)) {
                await GetLineDetailsListAsync(this._accountingCompanyId, voucherNumber);
            }
        }

        private async Task GetLineDetailsListAsync(string coyId, string voucherNumber) {
            // The list is created once and later cleaned up in place, so the bound instance stays
            // the same.
            if (this.LineDetailsList == null) {
                this.LineDetailsList = new SpecialisedObservableCollection<Lookup>();
            } else {
                this.LineDetailsList.Cleanup();
            }

            // Replaces the current cancellation token before the request.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            System.Collections.Generic.List<Lookup> result = null;
            this.LineDetailsList.AddIsBusy();
            try {
                // Blank keys skip the request and leave the list empty.
                if (!string.IsNullOrEmpty(coyId) && !string.IsNullOrEmpty(voucherNumber)) {
                    result = await this.VMService.DataService.AccountsServiceCoreAPI.GetAccountInfoByVoucher(coyId, voucherNumber, token);
                }

                // A null or empty result leaves the list empty.
                if (result != null && result.Any()) {
                    this.LineDetailsList.AddRange(result);
                }
            } catch (OperationCanceledException) { } finally {
                // The busy flag is removed whether the request succeeds or is cancelled.
                this.LineDetailsList.RemoveIsBusy();
            }
        }

        private void GetDetailsGridList(OverviewLandingPageEnum selectedFlag) {
            // Every call drops the previous comparator list, whatever the category.
            if (ComparatorList is not null) {
                ComparatorList.Cleanup();
                ComparatorList = null;
            }

            // Without a selected row with an entity, nothing is loaded.
            if (SelectedVessel is not null && SelectedVessel.Entity is not null) {
                switch (selectedFlag) {
                    case OverviewLandingPageEnum.ComparatorTotal:
                    case OverviewLandingPageEnum.ComparatorDisputed:
                        this.GetComparatorList(selectedFlag);
                        break;
                    default:
                        break;
                }
            }

        }

        private void GetComparatorList(OverviewLandingPageEnum selectedFlag) {
            if (ComparatorList is null) {
                ComparatorList = new ComparatorSearchCollectionViewModel();
            }

            System.Collections.Generic.List<InvoiceComparatorStatus> status = null;
            // ComparatorTotal sends no status filter; ComparatorDisputed asks for three statuses:
            // Final, Initiated and Review.
            if (selectedFlag == OverviewLandingPageEnum.ComparatorDisputed) {
                status = new System.Collections.Generic.List<InvoiceComparatorStatus>() { InvoiceComparatorStatus.Final, InvoiceComparatorStatus.Initiated, InvoiceComparatorStatus.Review };
            }

            // The request is scoped to the selected row's company, with the menu item type fixed
            // to VesselPool and no office.
            ComparatorList.SearchRequest = new InvoiceSearchRequest() {
                AccountingCompanyId = this.SelectedVessel.Entity.AccountingCompanyId,
                ComparatorStatus = status,
                OfficeIdentifier = null,
                UserMenuItemType = UserMenuItemType.VesselPool
            };

            ComparatorList.Refresh();
            // When the search completes, OnComparatorListComplete copies its count into
            // ListTotalCount.
            ComparatorList.OnRefreshComplete = OnComparatorListComplete;
        }

        private void NavigateCostApprovalByTotal(object selectedOverviewFlag) {
            // Acts only on a boxed OverviewLandingPageEnum; an argument of any other type is
            // ignored.
            if (selectedOverviewFlag != null && selectedOverviewFlag.GetType().Equals(typeof(OverviewLandingPageEnum))) {
                var type = (OverviewLandingPageEnum)selectedOverviewFlag;
                if (IsNavigateVesselCostApprovalVisible) {

                    var selectedStatus = new System.Collections.Generic.List<InvoiceApprovalStatus>();
                    var AgedInvoices = false;

                    // Only the four cost approval categories are mapped. Any other category
                    // navigates with an empty status list and aged set to false.
                    switch (type) {
                        case OverviewLandingPageEnum.CostApprovalAwaitingApproval:
                            selectedStatus.Add(InvoiceApprovalStatus.AwaitingApproval);
                            break;
                        case OverviewLandingPageEnum.Pending:
                            selectedStatus.Add(InvoiceApprovalStatus.Pending);
                            break;
                        case OverviewLandingPageEnum.CostApprovalDisputed:
                            selectedStatus.Add(InvoiceApprovalStatus.Disputed);
                            break;
                        case OverviewLandingPageEnum.AgedInvoices:
                            AgedInvoices = true;
                            break;
                        default:
                            break;
                    }

                    // No vessel detail or voucher is passed. The target is scoped by the side
                    // filter's selected vessel item and always uses the CostApproval invoice type.
                    VMService.ModuleNavigationService.Invoicing.InvoicingNavigateInvoiceManagement(null, null, selectedStatus, AgedInvoices, this.IsShowAllDepartment, this.SideListFilter.Vessels.SelectedItem, AwaitingApprovalInvoiceTypeEnum.CostApproval);
                }
            }
        }

        /// <summary>
        /// Navigates to Invoice Search page.
        /// </summary>
        private void SearchInvoice() {
            // Opens invoice search with no filter passed.
            VMService.ModuleNavigationService.Invoicing.InvoicingNavigateInvoiceSearch();
        }

        #endregion

        #region Cleanup

        /// <summary>Cleans this object up.</summary>
        public override void Cleanup() {
            // Commands are released first, then each owned child is cleaned up and dropped, and
            // the base cleanup runs last.
            this.CommandsCleanUp();

            if (this._sideListFilter is not null) {
                this._sideListFilter.Cleanup();
                this._sideListFilter = null;
            }

            if (this._vesselOrderItems is not null) {
                // The rows are dropped without a cleanup call.
                this._vesselOrderItems = null;
            }

            if (this._selectedVessel is not null) {
                // The selected row is cleaned up as well as dropped.
                this._selectedVessel.Cleanup();
                this._selectedVessel = null;
            }

            if (this._comparatorList is not null) {
                this._comparatorList.Cleanup();
                this._comparatorList = null;
            }

            base.Cleanup();
        }

        /// <summary>Release all instances of RelayCommand.</summary>
        private void CommandsCleanUp() {
            // Clearing these fields lets each command property build a new command if it is read
            // again.
            this._refreshCommand = null;
            this._navigateVesselCommand = null;
            this._navigateVesselCostApprovalCommand = null;
            this._navigateCreditNoteCommand = null;
            this._navigatePOComparatorCommand = null;
            this._getItemDetailCommand = null;
            this._navigateInvoiceOrderCommand = null;
            this._getCostApprovalDetailCommand = null;
            this._navigateCostApprovalByVoucherCommand = null;
            this._navigateCostApprovalByTotalCommand = null;

            if (this._lineDetailsList is not null) {
                // The line details are cleared before the reference is released.
                this._lineDetailsList.Clear();
                this._lineDetailsList = null;
            }

            if (this._costApprovalDetailNonPO is not null) {
                // The cost approval detail is cleared before the reference is released.
                this._costApprovalDetailNonPO.Clear();
                this._costApprovalDetailNonPO = null;
            }
        }

        #endregion
    }
}

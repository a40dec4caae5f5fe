/*
 * Drives an invoicing overview screen. It loads a per-company non-PO summary, and when the user
 * picks a summary cell it fills one of three detail grids (non-PO invoices, comparator invoices or
 * unmatched invoices) for that company and shows that grid. Refresh loads the summary and reads
 * two security-key permissions, which gate the four grid-driven navigation commands into entity
 * invoice management and invoice registration. The selected company, the chosen landing-page flag,
 * _accountingCompanyId and _isShowAllDepartment are shared state: GetCostApprovalDetail and
 * NavigateToNonPODetails set them, and the detail loaders, the voucher line lookup and the
 * navigation filters read them later. Each detail collection writes its item count into
 * ListTotalCount through an OnRefreshComplete callback, and Cleanup releases the commands and
 * child collections before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.Invoicing.Model.Enumerations;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Module.ViewModel.EntityOverview;
using EvraTo.Framework.Invoicing.Model;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityOverview
{
    /// <summary>
    /// Relies on its base hierarchy for NavigationContext, VMService, IsInDesignMode, the Refresh
    /// hook and the cancellation-token helpers used below.
    /// </summary>
    public class EntityCostApprovalOverviewStartViewModel : BaseNavigationViewModel
    {
        #region Private Members

        /// <summary>
        /// Starts as true, so the first LoadData and every filter built before the user changes the
        /// setting carry true as their show-all-department flag.
        /// </summary>
        private bool _isShowAllDepartment = true;
        private string _selectedItemDisplayText;
        private EntityNonPOSummaryCollectionViewModel _nonPOSummaryData;
        private EntityCostApprovalSummaryResultViewModel _selectedEntityCompany;
        /// <summary>
        /// Holds the landing-page flag of the last detail selection. GetComparatorInvoiceList reads
        /// it to decide FetchDisputed, and NavigateCostApprovalByVoucher maps it to a filter
        /// status.
        /// </summary>
        private EntityOverviewLandingPageEnum? _selectedOverviewDetailFlags;
        private string _selectedItemHeader;
        private int _listTotalCount;
        /// <summary>
        /// Company id of the current detail selection. GetCostApprovalDetail and
        /// NavigateToNonPODetails write it; the comparator and unmatched loaders and
        /// GetLineDetailsList read it, and the line lookup does nothing while it is blank.
        /// </summary>
        private string _accountingCompanyId;
        private SpecialisedObservableCollection<Lookup> _lineDetailsList;
        private EntityNonPODetailCollectionViewModel _costApprovalDetailNonPO;
        private EntityComparatorInvoiceCollectionViewModel _comparatorInvoiceList;
        private EntityUnmatchedInvCollectionViewModel _unmatchedInvoicesList;
        /// <summary>
        /// The three grid flags are all cleared at the start of GetCostApprovalDetail, and at most
        /// one is set again, so the view shows no more than one detail grid at a time.
        /// </summary>
        private bool _isComparatorGrid;
        private bool _isUnmactedGrid;
        private bool _isInvoiceGrid;
        private bool _isNavigateCostApprovalVisible;
        private bool _isNavigateCreateInvoiceVisible;
        private SpecialisedObservableCollection<MenuItem> _viewActions;

        private RelayCommand<object> _getLineDetailsCommand;
        private RelayCommand _refreshCommand;
        private RelayCommand<EntityCostApprovalSummaryResultViewModel> _navigateCostApprovalCommand;
        private RelayCommand<EntityCostApprovalSummaryResultViewModel> _navigateCreditNoteCommand;
        private RelayCommand<object> _getCostApprovalDetailCommand;
        private RelayCommand<object> _navigateCostApprovalByVoucherCommand;
        private RelayCommand<object> _navigateCostApprovalByTotalCommand;
        private RelayCommand _viewInvoiceManagementCommand;

        #endregion

        #region Properties

        public string SelectedItemDisplayText
        {
            get { return _selectedItemDisplayText; }
            set { Set(() => SelectedItemDisplayText, ref _selectedItemDisplayText, value); }
        }

        public EntityNonPOSummaryCollectionViewModel NonPOSummaryData
        {
            get { return _nonPOSummaryData; }
            set { Set(() => NonPOSummaryData, ref _nonPOSummaryData, value); }
        }

        public EntityCostApprovalSummaryResultViewModel SelectedEntityCompany
        {
            get { return _selectedEntityCompany; }
            set { Set(() => SelectedEntityCompany, ref _selectedEntityCompany, value); }
        }

        public EntityOverviewLandingPageEnum? SelectedOverviewDetailFlags
        {
            get { return _selectedOverviewDetailFlags; }
            set { Set(() => SelectedOverviewDetailFlags, ref _selectedOverviewDetailFlags, value); }
        }

        public string SelectedItemHeader
        {
            get { return _selectedItemHeader; }
            set { Set(() => SelectedItemHeader, ref _selectedItemHeader, value); }
        }

        /// <summary>
        /// The item count of whichever detail collection last completed a refresh.
        /// GetCostApprovalDetail sets it back to 0 before a new selection loads.
        /// </summary>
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

        public EntityNonPODetailCollectionViewModel CostApprovalDetailNonPO
        {
            get { return _costApprovalDetailNonPO; }
            set { Set(() => CostApprovalDetailNonPO, ref _costApprovalDetailNonPO, value); }
        }

        public EntityComparatorInvoiceCollectionViewModel ComparatorInvoiceList
        {
            get { return _comparatorInvoiceList; }
            set { Set(() => ComparatorInvoiceList, ref _comparatorInvoiceList, value); }
        }

        public EntityUnmatchedInvCollectionViewModel UnmatchedInvoicesList
        {
            get { return _unmatchedInvoicesList; }
            set { Set(() => UnmatchedInvoicesList, ref _unmatchedInvoicesList, value); }
        }

        public bool IsComparatorGrid
        {
            get { return _isComparatorGrid; }
            set { Set(() => IsComparatorGrid, ref _isComparatorGrid, value); }
        }

        public bool IsUnmactedGrid
        {
            get { return _isUnmactedGrid; }
            set { Set(() => IsUnmactedGrid, ref _isUnmactedGrid, value); }
        }

        public bool IsInvoiceGrid
        {
            get { return _isInvoiceGrid; }
            set { Set(() => IsInvoiceGrid, ref _isInvoiceGrid, value); }
        }

        public bool IsShowAllDepartment
        {
            get
            {
                return _isShowAllDepartment;
            }
            // Every assignment rebuilds the summary through LoadData, so the new flag reaches the
            // summary collection at once. Later detail filters read the field directly.
            set
            {
                Set(() => IsShowAllDepartment, ref _isShowAllDepartment, value);
                LoadData();
            }
        }

        public bool IsNavigateCostApprovalVisible
        {
            get { return _isNavigateCostApprovalVisible; }
            set { Set(() => IsNavigateCostApprovalVisible, ref _isNavigateCostApprovalVisible, value); }
        }
        public bool IsNavigateCreateInvoiceVisible
        {
            get { return _isNavigateCreateInvoiceVisible; }
            set { Set(() => IsNavigateCreateInvoiceVisible, ref _isNavigateCreateInvoiceVisible, value); }
        }

        /// <summary>
        /// Created on first access from GetAllActions. It is rebuilt on the next access after
        /// CommandsCleanUp sets the field back to null.
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> ViewActions => _viewActions ?? (_viewActions = new SpecialisedObservableCollection<MenuItem>(GetAllActions()));

        public RelayCommand<object> GetLineDetailsCommand => _getLineDetailsCommand ?? (_getLineDetailsCommand = new RelayCommand<object>(GetLineDetailsList));
        
        public RelayCommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshPageDetails));

        /// <summary>
        /// Command used to NavigateCostApproval
        /// </summary>
        public RelayCommand<EntityCostApprovalSummaryResultViewModel> NavigateCostApprovalCommand => _navigateCostApprovalCommand ?? (_navigateCostApprovalCommand = new RelayCommand<EntityCostApprovalSummaryResultViewModel>(NavigateCostApproval));

        /// <summary>
        /// Command used to NavigateCreditNote
        /// </summary>
        public RelayCommand<EntityCostApprovalSummaryResultViewModel> NavigateCreditNoteCommand => _navigateCreditNoteCommand ?? (_navigateCreditNoteCommand = new RelayCommand<EntityCostApprovalSummaryResultViewModel>(NavigateCreditNote));

        public RelayCommand<object> GetCostApprovalDetailCommand => _getCostApprovalDetailCommand ?? (_getCostApprovalDetailCommand = new RelayCommand<object>(GetCostApprovalDetail));

        public RelayCommand<object> NavigateCostApprovalByVoucherCommand => _navigateCostApprovalByVoucherCommand ?? (_navigateCostApprovalByVoucherCommand = new RelayCommand<object>(NavigateCostApprovalByVoucher));

        public RelayCommand<object> NavigateCostApprovalByTotalCommand => _navigateCostApprovalByTotalCommand ?? (_navigateCostApprovalByTotalCommand = new RelayCommand<object>(NavigateCostApprovalByTotal));


        /// <summary>
        /// The can-execute check always returns true, so this menu command is never disabled.
        /// </summary>
        public RelayCommand ViewInvoiceManagementCommand => _viewInvoiceManagementCommand ?? (_viewInvoiceManagementCommand = new RelayCommand(GetInvoiceManagement, CanGetInvoiceManagement));

        #endregion

        #region Constructor
        /// <summary>
        /// Passes the header texts and the icon resource key to the navigation base.
        /// </summary>
        public EntityCostApprovalOverviewStartViewModel()
            : base("Overview", "Overview", new ResourceIcon("InvoiceGeometry"))
        {
            // special designer stuff if we are in design mode
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Creates a new summary collection on each call instead of refreshing the old one. This
        /// way the current show-all-department value and the NavigateToNonPODetails callback are
        /// handed to it afresh before Refresh starts the load.
        /// </summary>
        private void LoadData()
        {
            NonPOSummaryData = new EntityNonPOSummaryCollectionViewModel(NavigationContext, _isShowAllDepartment, NavigateToNonPODetails);
            NonPOSummaryData.Refresh();
        }

        /// <summary>
        /// Builds the single menu entry for the view, bound to ViewInvoiceManagementCommand.
        /// </summary>
        private List<MenuItem> GetAllActions()
        {
            var actions = new List<MenuItem>();

            actions.Add(new MenuItem
            {
                Command = ViewInvoiceManagementCommand,
                Label = "Cost Approval",
                ToolTip = "Cost Approval",
                Icon = "InvoiceManagementGeometry",
                DisplaySize = DisplaySize.SmallIcon
            });

            return actions;
        }

        private bool CanGetInvoiceManagement()
        {
            return true;
        }

        private void GetInvoiceManagement()
        {
            // Passes null, so invoice management opens with no filter or invoice-type parameters.
            // Unlike the grid navigations, this call is not gated by a permission.
            VMService.ModuleNavigationService.Invoicing.InvoicingNavigateEntityInvoiceManagement(null);
        }

        /// <summary>
        /// Used both as the summary collection's callback and by GetCostApprovalDetail. It replaces
        /// the non-PO detail collection with one filtered by the given summary's company and
        /// status, and then hooks the item count.
        /// </summary>
        private void NavigateToNonPODetails(EntityCostApprovalSummaryResultViewModel invoiceSummary, EntityInvoiceApprovalStatus? status)
        {
            if (CostApprovalDetailNonPO != null)
            {
                CostApprovalDetailNonPO.Reset();
            }
            // Cleared first so that a summary without a company id leaves no earlier id behind.
            // GetLineDetailsList then refuses lookups until a company is chosen again.
            _accountingCompanyId = null;
            var filter = new EntityAccountingCompanyPreviewViewModel();
            // With a company id, the detail list is built in Edit mode for that company. Without
            // one (or with no summary) the else branch builds a View-mode list whose filter names
            // no company.
            if (invoiceSummary != null && !string.IsNullOrWhiteSpace(invoiceSummary.AccountingCompanyId))
            {
                if (invoiceSummary != null)
                {
                    if (!string.IsNullOrWhiteSpace(invoiceSummary.AccountingCompanyId))
                    {
                        _accountingCompanyId = invoiceSummary.AccountingCompanyId;
                    }
                    filter.EntityCompanyName = invoiceSummary.AccountingCompanyName;
                }
                filter.AccountingCompanyId = _accountingCompanyId;
                // A null status falls back to All. For example, the call from the
                // CostApprovalTotal case passes All explicitly, while a callback passing null gets
                // the same result.
                filter.Status = status != null ? (EntityInvoiceApprovalStatus)status : EntityInvoiceApprovalStatus.All;
                filter.IsShowAllDepartment = _isShowAllDepartment;
                filter.AwaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.All;
                filter.UserMenuItemType = UserMenuItemType.Edit;

                // The new collection also gets the show-all-department flag directly, besides the
                // copy inside the filter.
                CostApprovalDetailNonPO = new EntityNonPODetailCollectionViewModel(NavigationContext, filter);
                CostApprovalDetailNonPO.IsShowAllDepartment = _isShowAllDepartment;
                CostApprovalDetailNonPO.Refresh();
            }
            else
            {
                // Same filter as above, except that the company is null and the menu type is View.
                filter.AccountingCompanyId = null;
                filter.Status = status != null ? (EntityInvoiceApprovalStatus)status : EntityInvoiceApprovalStatus.All;
                filter.IsShowAllDepartment = _isShowAllDepartment;
                filter.AwaitingApprovalInvoiceType = AwaitingApprovalInvoiceTypeEnum.All;
                filter.UserMenuItemType = UserMenuItemType.View;

                CostApprovalDetailNonPO = new EntityNonPODetailCollectionViewModel(NavigationContext, filter);
                CostApprovalDetailNonPO.IsShowAllDepartment = _isShowAllDepartment;
                CostApprovalDetailNonPO.Refresh();
            }
            // Must run after CostApprovalDetailNonPO has been replaced, because it attaches the
            // count handler to the current instance.
            CostApprovalOnRefreshComplete();
        }

        private void RefreshPageDetails()
        {
            LoadData();
        }

        /// <summary>
        /// Sets the header text and reloads the summary. Then it reads the two permissions that the
        /// navigation commands check before acting.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            SelectedItemDisplayText = "Assigned";
            LoadData();
            // This permission gates NavigateCreditNote. The next one gates NavigateCostApproval,
            // NavigateCostApprovalByVoucher and NavigateCostApprovalByTotal.
            IsNavigateCreateInvoiceVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "DC2E07AC-5437-4696-8C98-7B4D3EB7FB5C").Permission;
            IsNavigateCostApprovalVisible = VMService.ModuleService.GetSecurityKey("Invoicing", "BE8A7858-6EB9-43F7-9ABF-1BB3FBFE65DE").Permission;
        }

        /// <summary>
        /// Opens invoice management for the selected summary row's company in Edit mode with status
        /// All. It does nothing without a non-blank company id or without permission.
        /// </summary>
        private void NavigateCostApproval(EntityCostApprovalSummaryResultViewModel selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null && !string.IsNullOrWhiteSpace(selectedItem.Entity.AccountingCompanyId) && IsNavigateCostApprovalVisible)
            {
                var filter = new EntityAccountingCompanyPreviewViewModel();
                filter.IsShowAllDepartment = _isShowAllDepartment;
                filter.Status = EntityInvoiceApprovalStatus.All;
                filter.AccountingCompanyId = selectedItem.Entity.AccountingCompanyId;
                filter.EntityCompanyName = selectedItem.Entity.AccountingCompanyName;
                filter.UserMenuItemType = UserMenuItemType.Edit;
                // The target receives the filter and the invoice type under these two string keys.
                // The voucher and total navigations below use the same keys.
                var parameter = new Dictionary<string, object> {
                        {"EntityAccountingCompanyPreview", filter},
                { "AwaitingApprovalInvoiceType", AwaitingApprovalInvoiceTypeEnum.All}
                    };

                VMService.ModuleNavigationService.Invoicing.InvoicingNavigateEntityInvoiceManagement(parameter);
            }
        }

        private void NavigateCreditNote(EntityCostApprovalSummaryResultViewModel selectedItem)
        {
            // Only checks the selection and the permission. The selected item is not passed on:
            // the register screen gets the navigation context, a title and null.
            if (selectedItem != null && selectedItem.Entity != null&&IsNavigateCreateInvoiceVisible)
            {
                VMService.ModuleNavigationService.Invoicing.EntityInvoicingNavigateRegisterInvoice(NavigationContext, "Register Entity Invoice / Credit Note", null);
            }
        }

        private void NavigateCostApprovalByVoucher(object selectedInvoice)
        {
            // Requires a company picked through GetCostApprovalDetail. The clicked invoice itself
            // must be an EntityNonPOInvoiceForApprovalViewModel with an Entity, or nothing
            // happens.
            if (SelectedEntityCompany != null && SelectedEntityCompany.Entity != null && IsNavigateCostApprovalVisible)
            {
                var invoice = selectedInvoice as EntityNonPOInvoiceForApprovalViewModel;
                if (invoice != null && invoice.Entity != null)
                {
                    var filter = new EntityAccountingCompanyPreviewViewModel();
                    // Maps the current landing-page flag to a status. For example, AgedInvoices
                    // gives Aged, while CostApprovalTotal, the comparator flags and null fall to
                    // All.
                    switch (SelectedOverviewDetailFlags)
                    {
                        case EntityOverviewLandingPageEnum.CostApprovalAwaitingApproval:
                            filter.Status = EntityInvoiceApprovalStatus.AwaitingApproval;
                            break;
                        case EntityOverviewLandingPageEnum.CostApprovalDisputed:
                            filter.Status = EntityInvoiceApprovalStatus.Disputed;
                            break;
                        case EntityOverviewLandingPageEnum.Pending:
                            filter.Status = EntityInvoiceApprovalStatus.Pending;
                            break;
                        case EntityOverviewLandingPageEnum.AgedInvoices:
                            filter.Status = EntityInvoiceApprovalStatus.Aged;
                            break;
                        default:
                            filter.Status = EntityInvoiceApprovalStatus.All;
                            break;
                    }
                    filter.VoucherNumber = invoice.Entity.InvoiceVoucherNumber;
                    filter.IsShowAllDepartment = _isShowAllDepartment;
                    filter.IsNavigatedFromOtherPage = true;
                    // The company and its name come from the clicked invoice, not from
                    // SelectedEntityCompany. The voucher number narrows the target to that
                    // invoice.
                    filter.AccountingCompanyId = invoice.AccountingCompanyId;
                    filter.EntityCompanyName = invoice.AccountingCompanyName;
                    filter.UserMenuItemType = UserMenuItemType.Edit;
                    var parameter = new Dictionary<string, object> {
                        {"EntityAccountingCompanyPreview", filter},
                        { "AwaitingApprovalInvoiceType", AwaitingApprovalInvoiceTypeEnum.All}
                    };

                    VMService.ModuleNavigationService.Invoicing.InvoicingNavigateEntityInvoiceManagement(parameter);
                }
            }
        }

        /// <summary>
        /// Handles a click on a summary cell. Clicking the same company and header again clears the
        /// selection, so a second click toggles the detail panel off.
        /// </summary>
        private void GetCostApprovalDetail(object selectedItem)
        {
            IsComparatorGrid = false;
            IsInvoiceGrid = false;
            IsUnmactedGrid = false;
            ListTotalCount = 0;
            // Expects a List of objects with the landing-page flag at index 0 and the company
            // summary (with a non-null Entity) at index 1. Any other shape throws at these casts.
            var parameters = (List<object>)selectedItem;
            // Compares the clicked company with the current selection, and the flag's description
            // with the current header. Example: company A with Pending is shown, and the user
            // clicks A / Pending again; both match, so the else branch clears the selection and,
            // since the flags were already reset, no grid is shown.
            if (SelectedEntityCompany != (EntityCostApprovalSummaryResultViewModel)parameters[1] || SelectedItemHeader != ((EntityOverviewLandingPageEnum)parameters[0]).GetDescription())
            {
                SelectedOverviewDetailFlags = (EntityOverviewLandingPageEnum)parameters[0];
                SelectedEntityCompany = (EntityCostApprovalSummaryResultViewModel)parameters[1];
                SelectedItemHeader = ((EntityOverviewLandingPageEnum)parameters[0]).GetDescription();
                var entityCompany = (EntityCostApprovalSummaryResultViewModel)parameters[1];
                // Set from Entity here, but NavigateToNonPODetails overwrites it from the
                // summary's own AccountingCompanyId for the cost-approval cases.
                _accountingCompanyId = entityCompany.Entity.AccountingCompanyId;
                // Each cost-approval flag maps to a status for the non-PO list, the comparator
                // flags load the comparator list, and ComparatorUnmatched loads the unmatched
                // list. Any other flag loads nothing and shows no grid.
                switch (SelectedOverviewDetailFlags)
                {
                    case EntityOverviewLandingPageEnum.CostApprovalTotal:
                        NavigateToNonPODetails(entityCompany, EntityInvoiceApprovalStatus.All);
                        IsInvoiceGrid = true;
                        break;
                    case EntityOverviewLandingPageEnum.CostApprovalAwaitingApproval:
                        NavigateToNonPODetails(entityCompany, EntityInvoiceApprovalStatus.AwaitingApproval);
                        IsInvoiceGrid = true;
                        break;
                    case EntityOverviewLandingPageEnum.Pending:
                        NavigateToNonPODetails(entityCompany, EntityInvoiceApprovalStatus.Pending);
                        IsInvoiceGrid = true;
                        break;
                    case EntityOverviewLandingPageEnum.CostApprovalDisputed:
                        NavigateToNonPODetails(entityCompany, EntityInvoiceApprovalStatus.Disputed);
                        IsInvoiceGrid = true;
                        break;
                    case EntityOverviewLandingPageEnum.AgedInvoices:
                        NavigateToNonPODetails(entityCompany, EntityInvoiceApprovalStatus.Aged);
                        IsInvoiceGrid = true;
                        break;
                    case EntityOverviewLandingPageEnum.ComparatorTotal:
                        // Not awaited, so on first creation the grid flag below is set while the
                        // purchasing-module access check is still pending.
                        GetComparatorInvoiceList();
                        IsComparatorGrid = true;
                        break;
                    case EntityOverviewLandingPageEnum.ComparatorDisputed:
                        GetComparatorInvoiceList();
                        IsComparatorGrid = true;
                        break;
                    case EntityOverviewLandingPageEnum.ComparatorUnmatched:
                        GetUnmatchedInvoicesList();
                        IsUnmactedGrid = true;
                        break;
                }
            }
            else
            {
                // SelectedOverviewDetailFlags keeps its last value here, so
                // NavigateCostApprovalByVoucher still maps a status from it while
                // SelectedEntityCompany is null. That method only acts when a company is selected.
                SelectedEntityCompany = null;
                SelectedItemHeader = null;
            }
        }

        /// <summary>
        /// Reuses the unmatched collection after a Reset, or creates it on first use. It then loads
        /// it for the current company and reports the count.
        /// </summary>
        private void GetUnmatchedInvoicesList()
        {
            if (UnmatchedInvoicesList != null)
            {
                UnmatchedInvoicesList.Reset();
            }
            else
            {
                UnmatchedInvoicesList = new EntityUnmatchedInvCollectionViewModel(NavigationContext, false, false);
            }
            // Only the company id is set on the request, so the list depends on
            // _accountingCompanyId being assigned before this call.
            UnmatchedInvoicesList.InvoiceListRequest = new EntityComparatorInvoiceListRequest
            {
                AccountingCompanyId = _accountingCompanyId,
            };
            UnmatchedInvoicesList.Refresh();
            // The handler checks for null because Cleanup can null the collection before a pending
            // refresh completes.
            UnmatchedInvoicesList.OnRefreshComplete = () =>
            {
                if (UnmatchedInvoicesList != null)
                {
                    ListTotalCount = UnmatchedInvoicesList.Count();
                }
            };
        }

        /// <summary>
        /// Creates the comparator collection once and checks purchasing-module access only at that
        /// point. Later calls just Reset it before applying the new request.
        /// </summary>
        private async Task GetComparatorInvoiceList()
        {
            if (ComparatorInvoiceList != null)
            {
                ComparatorInvoiceList.Reset();
            }
            else
            {
                ComparatorInvoiceList = new EntityComparatorInvoiceCollectionViewModel(NavigationContext);
                await ComparatorInvoiceList.HasAccessToPurchasingModule();
            }

            // FetchDisputed is true only for ComparatorDisputed. ComparatorTotal therefore sends
            // false with the same company id.
            ComparatorInvoiceList.SetSearchRequest(new LandingEntityComparatorInvoiceRequest
            {
                AccountingCompanyId = _accountingCompanyId,
                FetchDisputed = SelectedOverviewDetailFlags == EntityOverviewLandingPageEnum.ComparatorDisputed
            });
            ComparatorInvoiceList.Refresh();
            ComparatorInvoiceList.OnRefreshComplete = () =>
            {
                if (ComparatorInvoiceList != null)
                {
                    ListTotalCount = ComparatorInvoiceList.Count();
                }
            };
        }

        // ReSharper disable once FunctionComplexityOverflow
        private void CostApprovalOnRefreshComplete()
        {
            // Replaces any earlier handler on the current non-PO collection. The null check covers
            // a completion that arrives after CommandsCleanUp has nulled the field.
            CostApprovalDetailNonPO.OnRefreshComplete = () =>
            {
                if (CostApprovalDetailNonPO != null)
                {
                    ListTotalCount = CostApprovalDetailNonPO.Count();
                }
            };
        }

        /// <summary>
        /// Command entry point for a voucher row. It needs a non-blank voucher string and a company
        /// chosen earlier, otherwise it returns without loading anything.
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
        /// Empties or creates the line list, starts a new cancellable lookup by company and
        /// voucher, and shows a busy state on the list while the lookup runs.
        /// </summary>
        private async Task GetLineDetailsListAsync(string coyId, string voucherNumber)
        {
            if (LineDetailsList == null)
            {
                LineDetailsList = new SpecialisedObservableCollection<Lookup>();
            }
            else
            {
                LineDetailsList.Cleanup();
            }
            // The current token is released and a new one created, and only the new one is passed
            // to the service call.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            List<Lookup> result = null;

            // Busy is added before the try, and the finally removes it. The indicator is therefore
            // cleared on success, on cancellation and on any other exception.
            LineDetailsList.AddIsBusy();

            // A cancelled lookup is swallowed and leaves the list empty. Other exceptions continue
            // out of this method after the finally block.
            try
            {
                if (!string.IsNullOrEmpty(coyId) && !string.IsNullOrEmpty(voucherNumber))
                {

                    result = await VMService.DataService.AccountsServiceCoreAPI.GetAccountInfoByVoucher(coyId, voucherNumber, token);

                }
                // A null or empty result adds nothing, so the list stays empty after the earlier
                // cleanup.
                if (result != null && result.Any())
                {
                    LineDetailsList.AddRange(result);
                }
            }
            catch (System.OperationCanceledException)
            {
                // loading collection was cancelled
            }
            finally
            {
                // remove the isbusy indicator
                LineDetailsList.RemoveIsBusy();

            }

        }

        /// <summary>
        /// Opens invoice management across all companies, filtered only by the status of the
        /// clicked total.
        /// </summary>
        private void NavigateCostApprovalByTotal(Object selectedOverviewFlag)
        {
            // The parameter must be a boxed EntityOverviewLandingPageEnum of exactly that type. A
            // null, an int or a string does nothing.
            if (selectedOverviewFlag != null && selectedOverviewFlag.GetType().Equals(typeof(EntityOverviewLandingPageEnum)))
            {
                var overviewFlag = (EntityOverviewLandingPageEnum)selectedOverviewFlag;
                if (IsNavigateCostApprovalVisible)
                {
                    var filter = new EntityAccountingCompanyPreviewViewModel();
                    // Flags not listed here, such as the comparator flags, leave Status at the
                    // value the new filter starts with.
                    switch (overviewFlag)
                    {
                        case EntityOverviewLandingPageEnum.CostApprovalAwaitingApproval:
                            filter.Status = EntityInvoiceApprovalStatus.AwaitingApproval;
                            break;
                        case EntityOverviewLandingPageEnum.Pending:
                            filter.Status = EntityInvoiceApprovalStatus.Pending;
                            break;
                        case EntityOverviewLandingPageEnum.CostApprovalDisputed:
                            filter.Status = EntityInvoiceApprovalStatus.Disputed;
                            break;
                        case EntityOverviewLandingPageEnum.CostApprovalTotal:
                            filter.Status = EntityInvoiceApprovalStatus.All;
                            break;
                        case EntityOverviewLandingPageEnum.AgedInvoices:
                            filter.Status = EntityInvoiceApprovalStatus.Aged;
                            break;
                    }
                    // Company and voucher are both null, so the filter names neither. It is marked
                    // as coming from another page, like the voucher navigation.
                    filter.VoucherNumber = null;
                    filter.IsShowAllDepartment = _isShowAllDepartment;
                    filter.IsNavigatedFromOtherPage = true;
                    filter.AccountingCompanyId = null;
                    var parameter = new Dictionary<string, object> {
                        {"EntityAccountingCompanyPreview", filter},
                        { "AwaitingApprovalInvoiceType", AwaitingApprovalInvoiceTypeEnum.All}
                    };

                    VMService.ModuleNavigationService.Invoicing.InvoicingNavigateEntityInvoiceManagement(parameter);
                }
            }
        }
        #endregion

        /// <summary>
        /// Releases the commands and owned collections, and then the selected company, before the
        /// base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            CommandsCleanUp();
            // Goes through the property setter, so the view is told the comparator list is gone.
            // The fields cleared below are set directly and raise no change notification.
            if (ComparatorInvoiceList != null)
            {
                ComparatorInvoiceList.Cleanup();
                ComparatorInvoiceList = null;
            }
            if (_unmatchedInvoicesList != null)
            {
                _unmatchedInvoicesList.Cleanup();
                _unmatchedInvoicesList = null;
            }
            if (_selectedEntityCompany != null)
            {
                _selectedEntityCompany.Cleanup();
                _selectedEntityCompany = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// Drops the cached commands so their properties build new instances on the next access. It
        /// also empties and releases the line list, the non-PO detail list and the menu actions.
        /// </summary>
        private void CommandsCleanUp()
        {
            _refreshCommand = null;
            _navigateCostApprovalCommand = null;
            _navigateCreditNoteCommand = null;
            _getCostApprovalDetailCommand = null;
            _navigateCostApprovalByVoucherCommand = null;
            _navigateCostApprovalByTotalCommand = null;
            // Cleared before being dropped, so a view still bound to the old instance sees it
            // become empty.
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
            if (_viewActions != null)
            {
                _viewActions.Clear();
                _viewActions = null;
            }
        }
    }
}

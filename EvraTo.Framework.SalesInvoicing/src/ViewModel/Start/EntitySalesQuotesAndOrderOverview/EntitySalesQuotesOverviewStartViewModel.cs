/*
 * Builds an overview page that shows, for each accounting company, counts of sales quotes and
 * orders by status next to counts of invoices by status, and lets the user open the matching
 * detail list for one status. Refresh rebuilds the side filter and company lookup, reads the
 * current user id and then starts two count collections. Their callbacks merge rows into
 * SalesQuotesInvCollection, one wrapper per company id where both sides match. Choosing a company
 * in the lookup or the side tree calls ExecuteRefresh, which re-queries both counts for that id.
 * Clicking a status cell either loads a detail list whose completion sets ListTotalCount, or
 * clears the selection; Cleanup unhooks events and releases every child view model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;

using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.EntityFilters;
using EvraTo.Framework.Common.Module.ViewModel.EntityNavigationTree;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesQuotesAndOrderOverview
{
    /// <summary>
    /// Navigation page titled "Overview" that owns the two count collections, the merged
    /// per-company rows, the two detail lists and the side filter; all of them are replaced on
    /// Refresh and released in Cleanup.
    /// </summary>
    public class EntitySalesQuotesOverviewStartViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Filled by LoadUserDataAsync and copied into every dashboard request as UserId; it stays
        /// unchanged if no current user is returned or the lookup is cancelled.
        /// </summary>
        private string _userId = null;

        /// <summary>
        /// Holds the description of the status last opened; the detail handlers compare it with the
        /// clicked status so that a second click on the same cell clears the selection.
        /// </summary>
        private string _selectedItemHeader = null;
        public string SelectedItemHeader
        {
            get => _selectedItemHeader;
            set => Set(() => SelectedItemHeader, ref _selectedItemHeader, value);
        }

        /// <summary>
        /// Label for the current company scope: the enum name for UserMenuItemType.Yours after
        /// Refresh, "Name - Id" after a lookup choice, or the tree item's Name after a side-tree
        /// choice.
        /// </summary>
        private string _selectedItemDisplayText = null;
        public string SelectedItemDisplayText
        {
            get => _selectedItemDisplayText;
            set => Set(() => SelectedItemDisplayText, ref _selectedItemDisplayText, value);
        }

        /// <summary>
        /// Set from the module security permission in Refresh and checked again in
        /// NavigateCreateQuotation, so hiding the button also blocks the command.
        /// </summary>
        private bool _isNavigateCreateQuotationVisible;
        public bool IsNavigateCreateQuotationVisible
        {
            get => _isNavigateCreateQuotationVisible;
            set => Set(() => IsNavigateCreateQuotationVisible, ref _isNavigateCreateQuotationVisible, value);
        }

        /// <summary>
        /// Row count of the detail list loaded last; reset to 0 at the start of each drill-in and
        /// set by OnQuotesOrdersListComplete or OnInvoicesListComplete.
        /// </summary>
        private int _listTotalCount;
        public int ListTotalCount
        {
            get => _listTotalCount;
            set => Set(() => ListTotalCount, ref _listTotalCount, value);
        }

        //ENTITY FILTER
        private UserMenuItem _menuItem;

        //QUOTE/ORD DETAIL LIST
        private SalesQuotesOrdersDetailsCollectionViewModel _quotesOrdersList = null;
        /// <summary>
        /// Detail rows for one quote/order status of one company; GetQuotesOrdersList cleans up and
        /// replaces it on every drill-in.
        /// </summary>
        public SalesQuotesOrdersDetailsCollectionViewModel QuotesOrdersList
        {
            get => _quotesOrdersList;
            set => Set(() => QuotesOrdersList, ref _quotesOrdersList, value);
        }

        //INVOICE DETAIL LIST
        private SalesInvoiceDetailCollectionViewModel _invoicesList = null;
        /// <summary>
        /// Detail rows for one invoice status of one company; GetInvoicesList cleans up and
        /// replaces it on every drill-in.
        /// </summary>
        public SalesInvoiceDetailCollectionViewModel InvoicesList
        {
            get => _invoicesList;
            set => Set(() => InvoicesList, ref _invoicesList, value);
        }

        private SalesQuotesOrdersInvoicesWrapperViewModel _selectedCoy = null;
        /// <summary>
        /// The merged row whose status cell was clicked; its SalesQuoteOrder or SalesInvResponse
        /// supplies the company id for the detail request, and it is compared by reference to
        /// detect a repeat click.
        /// </summary>
        public SalesQuotesOrdersInvoicesWrapperViewModel SelectedCoy
        {
            get => _selectedCoy;
            set => Set(() => SelectedCoy, ref _selectedCoy, value);
        }

        private SalesQuotesAndOrdersCountCollectionViewModel _salesQuoteOrderCollection;
        /// <summary>
        /// Source of quote/order status counts; LoadData passes AddQuoteOrderToCollection as its
        /// callback, and ExecuteRefresh narrows its request to one company id.
        /// </summary>
        public SalesQuotesAndOrdersCountCollectionViewModel SalesQuoteOrderCollection
        {
            get => _salesQuoteOrderCollection;
            set => Set(() => SalesQuoteOrderCollection, ref _salesQuoteOrderCollection, value);
        }

        private SalesInvoiceCountCollectionViewModel _salesInvoiceCollection;
        /// <summary>
        /// Source of invoice status counts; LoadData passes AddInvoiceToCollection as its callback,
        /// and ExecuteRefresh narrows its request to one company id.
        /// </summary>
        public SalesInvoiceCountCollectionViewModel SalesInvoiceCollection
        {
            get => _salesInvoiceCollection;
            set => Set(() => SalesInvoiceCollection, ref _salesInvoiceCollection, value);
        }

        //COMBINE 
        private SpecialisedObservableCollection<SalesQuotesOrdersInvoicesWrapperViewModel> _salesQuotesInvCollection = null;
        /// <summary>
        /// Merged grid rows: a wrapper gains both a quote/order count and an invoice count when the
        /// second callback finds a wrapper from the first with the same company id.
        /// </summary>
        public SpecialisedObservableCollection<SalesQuotesOrdersInvoicesWrapperViewModel> SalesQuotesInvCollection
        {
            get => _salesQuotesInvCollection;
            set => Set(() => SalesQuotesInvCollection, ref _salesQuotesInvCollection, value);
        }

        private EntitySideNavigationTreeViewModel _sideListFilter;
        /// <summary>
        /// Recreated on every Refresh; its EntityCompany tree raises
        /// OnEntityCompanySelectionChanged and its AccountingCompanyLookup calls EntityCoyChanged.
        /// </summary>
        public EntitySideNavigationTreeViewModel SideListFilter
        {
            get => _sideListFilter;
            set => Set(() => SideListFilter, ref _sideListFilter, value);
        }

        private EntitySalesOrderStatus? _selectedQuoteOrderStatus = null;
        /// <summary>
        /// Set only by GetQuoteOrderItemDetail; GetInvoiceItemDetail clears it, so at most one of
        /// the two status selections is non-null.
        /// </summary>
        public EntitySalesOrderStatus? SelectedQuoteOrderStatus
        {
            get => _selectedQuoteOrderStatus;
            set => Set(() => SelectedQuoteOrderStatus, ref _selectedQuoteOrderStatus, value);
        }

        private SalesInvoiceStatus? _selectedInvoiceStatus = null;
        /// <summary>
        /// Set only by GetInvoiceItemDetail; GetQuoteOrderItemDetail clears it, so at most one of
        /// the two status selections is non-null.
        /// </summary>
        public SalesInvoiceStatus? SelectedInvoiceStatus
        {
            get => _selectedInvoiceStatus;
            set => Set(() => SelectedInvoiceStatus, ref _selectedInvoiceStatus, value);
        }

        private RelayCommand<SalesQuotesOrdersInvoicesWrapperViewModel> _navigateCreateQuotationCommand;
        /// <summary>
        /// Commands are created lazily on first access; Cleanup nulls the backing fields, so a
        /// later access builds a new command.
        /// </summary>
        public RelayCommand<SalesQuotesOrdersInvoicesWrapperViewModel> NavigateCreateQuotationCommand => _navigateCreateQuotationCommand ?? (_navigateCreateQuotationCommand = new RelayCommand<SalesQuotesOrdersInvoicesWrapperViewModel>(NavigateCreateQuotation));

        private RelayCommand<SalesQuotesOrdersInvoicesWrapperViewModel> _navigateSalesQuotationCommand;
        public RelayCommand<SalesQuotesOrdersInvoicesWrapperViewModel> NavigateSalesQuotationCommand => _navigateSalesQuotationCommand ?? (_navigateSalesQuotationCommand = new RelayCommand<SalesQuotesOrdersInvoicesWrapperViewModel>(NavigateSalesQuotation));

        private RelayCommand<object> _quotesOrdersDetailCommand;
        /// <summary>
        /// Expects a List&lt;object&gt; holding the status enum at index 0 and the merged row
        /// wrapper at index 1.
        /// </summary>
        public RelayCommand<object> QuotesOrdersDetailCommand => _quotesOrdersDetailCommand ?? (_quotesOrdersDetailCommand = new RelayCommand<object>(GetQuoteOrderItemDetail));

        private RelayCommand<object> _invoicesDetailCommand;
        public RelayCommand<object> InvoicesDetailCommand => _invoicesDetailCommand ?? (_invoicesDetailCommand = new RelayCommand<object>(GetInvoiceItemDetail));

        private RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshPageDetails));

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand => _searchCommand ?? (_searchCommand = new RelayCommand(SalesOrderSearch));

        /// <summary>
        /// Passes the page title, header and icon resource key to the navigation base.
        /// </summary>
        public EntitySalesQuotesOverviewStartViewModel()
            : base("Overview", "Overview", new ResourceIcon("EntitySalesOrderGeometry"))
        {
            if (IsInDesignMode)
            {
            }
        }

        #region Protected
        /// <summary>
        /// The order of steps matters: the merged collection is created before LoadData so the
        /// count callbacks have a target (they skip when it is null), and the user id is awaited
        /// first so both requests carry it. LoadData is async void and not awaited, so base.Refresh
        /// runs once loading has started, not after it finishes.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            IsNavigateCreateQuotationVisible = false;

            SideListFilter = new EntitySideNavigationTreeViewModel(NavigationContext);
            if (SideListFilter != null)
            {
                // The lookup is built with EntityCoyChanged as its selection callback, and the
                // side filter is refreshed only after the lookup has been attached.
                SideListFilter.AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, EntityCoyChanged);
                SideListFilter.Refresh(null);
                SideListFilter.IsEntityCompanyOpen = false;
                if (SideListFilter.EntityCompany != null)
                {
                    // The handler is attached before the preset below. Cleanup detaches it from
                    // the same EntityCompany instance.
                    SideListFilter.EntityCompany.ValueChanged += OnEntityCompanySelectionChanged;
                    // Presets the tree to an "EntityYours" item whose Identifier is not set here;
                    // OnEntityCompanySelectionChanged ignores items without an Identifier, so this
                    // item cannot start a company refresh through that handler.
                    SideListFilter.EntityCompany.SetSelectedWithoutRaise(new FilterItemTree<UserMenuItem>(NavigationContext, null, null, null, null, new UserMenuItem() { UserMenuItemType = UserMenuItemType.EntityYours }, false));
                }
            }

            _menuItem = new UserMenuItem() { UserMenuItemType = UserMenuItemType.EntityYours };
            SelectedItemDisplayText = EnumsHelper.GetEnumNameFromKeyValue(typeof(UserMenuItemType), EnumsHelper.GetKeyValue(UserMenuItemType.Yours));
            // The create-quotation button follows the Permission of a fixed SalesInvoicing
            // security key.
            IsNavigateCreateQuotationVisible = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "724BA8DD-8E58-457A-9114-316DB4CC7652").Permission;

            SalesQuotesInvCollection = new SpecialisedObservableCollection<SalesQuotesOrdersInvoicesWrapperViewModel>();

            await LoadUserDataAsync();

            LoadData();

            base.Refresh(parameter);
        }
        #endregion

        #region Load Data
        /// <summary>
        /// Releases the current cancellation token and raises the busy counter before the call; the
        /// finally block lowers the counter again even on cancellation, so busy state stays
        /// balanced. Cancellation is swallowed and leaves _userId as it was, while other exceptions
        /// reach Refresh.
        /// </summary>
        private async Task LoadUserDataAsync()
        {
            ReleaseCurrentCancelationToken();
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
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Builds both count requests with IsShowAll set and no company id, drops any open detail
        /// lists, then creates, subscribes and refreshes the two count collections. Each collection
        /// reports its rows through the callback passed to its constructor.
        /// </summary>
        private async void LoadData()
        {
            var quoteReq = new DashboardSalesQuoteDetailsRequest
            {
                UserId = _userId,
                IsShowAll = true
            };

            var invReq = new DashboardSalesQuoteInvDetRequest
            {
                UserId = _userId,
                IsShowAll = true
            };

            CleanupCollection();

            SalesQuoteOrderCollection = new SalesQuotesAndOrdersCountCollectionViewModel(NavigationContext, quoteReq, AddQuoteOrderToCollection);
            SalesInvoiceCollection = new SalesInvoiceCountCollectionViewModel(NavigationContext, invReq, AddInvoiceToCollection);

            if (SalesQuoteOrderCollection != null)
            {
                SalesQuoteOrderCollection.OnRefreshComplete += OnCollectionRefreshComplete;
                SalesQuoteOrderCollection.Refresh();
            }
            if (SalesInvoiceCollection != null)
            {
                SalesInvoiceCollection.OnRefreshComplete += OnCollectionRefreshComplete;
                SalesInvoiceCollection.Refresh();
            }
        }
        /// <summary>
        /// Callback from the company lookup. With a valid company, for example name "Main" and id
        /// "M01", the label becomes "Main - M01", the side-tree item is deselected so only the
        /// lookup shows as chosen, and both counts reload for "M01". A null company or a blank id
        /// clears the lookup selection instead.
        /// </summary>
        private void EntityCoyChanged(AccountingCompanyPreviewViewModel accountingCompany)
        {
            if (accountingCompany != null && !string.IsNullOrWhiteSpace(accountingCompany.AccountingCompanyId))
            {
                SelectedItemDisplayText = accountingCompany.AccountingCompanyName + " - " + accountingCompany.AccountingCompanyId;
                _menuItem = new UserMenuItem() { UserMenuItemType = UserMenuItemType.CompanyName, Identifier = accountingCompany.AccountingCompanyId };

                if (SideListFilter != null && SideListFilter.EntityCompany != null && SideListFilter.EntityCompany.SelectedItem != null)
                {
                    SideListFilter.EntityCompany.SelectedItem.IsSelected = false;
                }

                ExecuteRefresh(accountingCompany.AccountingCompanyId);
            }
            else
            {
                if (SideListFilter != null && SideListFilter.AccountingCompanyLookup != null)
                {
                    SideListFilter.AccountingCompanyLookup.SelectedItem = null;
                }
            }
        }
        /// <summary>
        /// Handles a selection in the side tree: only a BaseFilterItem&lt;UserMenuItem&gt; whose
        /// entity has a non-blank Identifier updates the label and menu item and reloads the counts
        /// for that identifier; any other item is ignored.
        /// </summary>
        private void OnEntityCompanySelectionChanged(object sender, EventArgs<IFilterItem> selectedEntity)
        {
            if (selectedEntity != null && selectedEntity.Data != null)
            {
                if (selectedEntity.Data is BaseFilterItem<UserMenuItem> filterItem)
                {
                    if (filterItem.Entity != null && !string.IsNullOrWhiteSpace(filterItem.Entity.Identifier))
                    {
                        SelectedItemDisplayText = filterItem.Name;
                        _menuItem = SideListFilter != null && SideListFilter.EntityCompany != null ? SideListFilter.EntityCompany.SelectedValue : null;

                        ExecuteRefresh(filterItem.Entity.Identifier);
                    }
                }
            }
        }

        /// <summary>
        /// For each quote/order count row, it looks for a wrapper that already holds invoice data
        /// with the same company id and attaches the row there; otherwise it appends a new wrapper.
        /// If invoices for "C01" arrived first, the "C01" quote row joins that wrapper, while a
        /// "C02" quote row with no invoice wrapper gets its own. A null or empty list adds nothing.
        /// </summary>
        private void AddQuoteOrderToCollection(List<SalesQuoteOrderStatusCountResponse> quoteList)
        {
            if (SalesQuotesInvCollection != null && quoteList != null)
            {
                foreach (var item in quoteList)
                {
                    SalesQuotesOrdersInvoicesWrapperViewModel existData = SalesQuotesInvCollection.Where(x => x.SalesInvResponse != null && x.SalesInvResponse.AccountingCompanyId == item.AccountingCompanyId).FirstOrDefault();

                    if (existData != null)
                    {
                        existData.SalesQuoteOrder = new SalesQuoteOrderStatusCountResponseViewModel(item, NavigationContext);
                    }
                    else
                    {
                        SalesQuotesInvCollection.Add(new SalesQuotesOrdersInvoicesWrapperViewModel()
                        {
                            SalesQuoteOrder = new SalesQuoteOrderStatusCountResponseViewModel(item, NavigationContext)
                        });
                    }
                }
            }
        }
        /// <summary>
        /// Mirror of AddQuoteOrderToCollection: each invoice count row joins a wrapper that already
        /// holds quote/order data for the same company id, or becomes a new wrapper.
        /// </summary>
        private void AddInvoiceToCollection(List<SalesQuoteOrderInvStatusCountResponse> invoiceList)
        {
            if (SalesQuotesInvCollection != null && invoiceList != null)
            {
                foreach (var item in invoiceList)
                {
                    SalesQuotesOrdersInvoicesWrapperViewModel existData = SalesQuotesInvCollection.Where(x => x.SalesQuoteOrder != null && x.SalesQuoteOrder.AccountingCompanyId == item.AccountingCompanyId).FirstOrDefault();

                    if (existData != null)
                    {
                        existData.SalesInvResponse = new SalesQuoteOrderInvStatusCountResponseViewModel(item, NavigationContext);
                    }
                    else
                    {
                        SalesQuotesInvCollection.Add(new SalesQuotesOrdersInvoicesWrapperViewModel()
                        {
                            SalesInvResponse = new SalesQuoteOrderInvStatusCountResponseViewModel(item, NavigationContext)
                        });
                    }
                }
            }
        }
        private void OnCollectionRefreshComplete()
        {
        }
        #endregion

        #region Event
        /// <summary>
        /// Toggles the quote/order drill-in. It first clears the invoice status and the count, then
        /// opens the list if the clicked row or status differs from the current selection. Clicking
        /// the same cell twice, for example "C01" then "C01" for one status, clears SelectedCoy,
        /// the header and the status.
        /// </summary>
        private void GetQuoteOrderItemDetail(object selectedItem)
        {
            SelectedInvoiceStatus = null;
            ListTotalCount = 0;

            var selectedData = (List<Object>)selectedItem;
            EntitySalesOrderStatus selectedFlag = (EntitySalesOrderStatus)selectedData[0];

            if (selectedData.Any())
            {
                // The row is compared by reference and the status by its description text; a
                // change in either one opens a new list.
                if (SelectedCoy != ((SalesQuotesOrdersInvoicesWrapperViewModel)selectedData[1]) || SelectedItemHeader != selectedFlag.GetDescription())
                {
                    SelectedCoy = (SalesQuotesOrdersInvoicesWrapperViewModel)selectedData[1];
                    SelectedItemHeader = selectedFlag.GetDescription();
                    SelectedQuoteOrderStatus = selectedFlag;

                    GetQuotesOrdersList(selectedFlag);
                }
                else
                {
                    SelectedCoy = null;
                    SelectedItemHeader = null;
                    SelectedQuoteOrderStatus = null;
                }
            }

        }
        /// <summary>
        /// Same toggle as GetQuoteOrderItemDetail for invoice statuses: it clears the quote/order
        /// status, compares the row and the description, and either loads the invoice list or
        /// clears the selection.
        /// </summary>
        private void GetInvoiceItemDetail(object selectedItem)
        {
            SelectedQuoteOrderStatus = null;
            ListTotalCount = 0;

            var selectedData = (List<Object>)selectedItem;
            SalesInvoiceStatus selectedFlag = (SalesInvoiceStatus)selectedData[0];

            if (selectedData.Any())
            {
                if (SelectedCoy != ((SalesQuotesOrdersInvoicesWrapperViewModel)selectedData[1]) || SelectedItemHeader != selectedFlag.GetDescription())
                {
                    SelectedCoy = (SalesQuotesOrdersInvoicesWrapperViewModel)selectedData[1];
                    SelectedItemHeader = selectedFlag.GetDescription();
                    SelectedInvoiceStatus = selectedFlag;

                    GetInvoicesList(selectedFlag);
                }
                else
                {
                    SelectedCoy = null;
                    SelectedItemHeader = null;
                    SelectedInvoiceStatus = null;
                }
            }

        }
        /// <summary>
        /// Requires SelectedCoy.SalesQuoteOrder to be set, since its company id scopes the request;
        /// the status is sent as its key value. The previous list is cleaned up before it is
        /// replaced.
        /// </summary>
        private void GetQuotesOrdersList(EntitySalesOrderStatus selectedFlag)
        {
            if (QuotesOrdersList != null)
            {
                QuotesOrdersList.Cleanup();
                QuotesOrdersList = null;
            }

            QuotesOrdersList = new SalesQuotesOrdersDetailsCollectionViewModel(NavigationContext);
            QuotesOrdersList.SearchRequest = new DashboardSalesQuoteDetailsRequest
            {
                CoyId = SelectedCoy.SalesQuoteOrder.AccountingCompanyId,
                StatusId = selectedFlag.GetKeyValue(),
                IsShowAll = true,
                UserId = _userId
            };
            QuotesOrdersList.Refresh();
            // Assigned with "=", so it replaces any earlier completion delegate on this new
            // instance rather than adding to it.
            QuotesOrdersList.OnRefreshComplete = OnQuotesOrdersListComplete;
        }
        /// <summary>
        /// Requires SelectedCoy.SalesInvResponse to be set; unlike the quote/order path, the status
        /// enum itself is placed in the request. The previous list is cleaned up before it is
        /// replaced.
        /// </summary>
        private void GetInvoicesList(SalesInvoiceStatus selectedFlag)
        {
            if (InvoicesList != null)
            {
                InvoicesList.Cleanup();
                InvoicesList = null;
            }

            InvoicesList = new SalesInvoiceDetailCollectionViewModel(NavigationContext);
            InvoicesList.SearchRequest = new DashboardSalesQuoteInvDetRequest
            {
                CoyId = SelectedCoy.SalesInvResponse.AccountingCompanyId,
                StatusId = selectedFlag,
                IsShowAll = true,
                UserId = _userId
            };
            InvoicesList.Refresh();
            InvoicesList.OnRefreshComplete = OnInvoicesListComplete;
        }
        /// <summary>
        /// Counts the loaded detail rows; the null check covers a list that was released by
        /// CleanupCollection or Cleanup.
        /// </summary>
        private void OnQuotesOrdersListComplete()
        {
            if (QuotesOrdersList != null)
            {
                ListTotalCount = QuotesOrdersList.Count();
            }
        }
        private void OnInvoicesListComplete()
        {
            if (InvoicesList != null)
            {
                ListTotalCount = InvoicesList.Count();
            }
        }
        #endregion

        #region Navigation
        /// <summary>
        /// Opens quotation creation only for a row with quote/order data, a non-blank company id
        /// and the permission; RefreshPageDetails is passed as the callback, so the whole page
        /// reloads afterwards.
        /// </summary>
        private void NavigateCreateQuotation(SalesQuotesOrdersInvoicesWrapperViewModel selectedItem)
        {
            if (selectedItem != null && selectedItem.SalesQuoteOrder != null && !string.IsNullOrWhiteSpace(selectedItem.SalesQuoteOrder.AccountingCompanyId) && IsNavigateCreateQuotationVisible)
            {
                VMService.ModuleNavigationService.SalesInvoicing.OpenCreateEntityQuotation(null, RefreshPageDetails, null);
            }
        }

        /// <summary>
        /// Opens the quotes and orders page with its filter preset to the row's company id; rows
        /// that only hold invoice data are ignored.
        /// </summary>
        private void NavigateSalesQuotation(SalesQuotesOrdersInvoicesWrapperViewModel selectedItem)
        {
            if (selectedItem == null || selectedItem.SalesQuoteOrder == null)
            {
                return;
            }
            EntitySalesOrdersStartParameter parameter = new EntitySalesOrdersStartParameter();
            parameter.Filter.AccountingCompanyId = selectedItem.SalesQuoteOrder.AccountingCompanyId;
            VMService.ModuleNavigationService.SalesInvoicing.NavigateToSalesQuotesAndOrder(parameter);

        }

        /// <summary>
        /// Navigation service call for the sales order invoice search, used by SearchCommand.
        /// </summary>
        private void SalesOrderSearch()
        {
            VMService.ModuleNavigationService.SalesInvoicing.SalesOrderNavigateInvoiceSearch();
        }
        #endregion

        #region Refresh

        /// <summary>
        /// Runs a full Refresh, which rebuilds the side filter, reloads the user and recreates both
        /// count collections; used by RefreshCommand and after quotation creation.
        /// </summary>
        private async void RefreshPageDetails()
        {
            Refresh(null);
        }

        /// <summary>
        /// Clears the merged rows first so the callbacks rebuild them only for the chosen company,
        /// then points each count request at coyId before refreshing it. It needs
        /// SalesQuotesInvCollection to exist, which Refresh ensures.
        /// </summary>
        private async void ExecuteRefresh(string coyId)
        {
            SalesQuotesInvCollection.Clear();

            if (SalesQuoteOrderCollection != null)
            {
                SalesQuoteOrderCollection.UpdateRequest(coyId);
                SalesQuoteOrderCollection.Refresh();
            }
            if (SalesInvoiceCollection != null)
            {
                SalesInvoiceCollection.UpdateRequest(coyId);
                SalesInvoiceCollection.Refresh();
            }
        }
        #endregion
        #region Cleanup
        /// <summary>
        /// Releases both detail lists and both status selections; SelectedCoy and
        /// SelectedItemHeader are left as they are.
        /// </summary>
        private void CleanupCollection()
        {
            if (QuotesOrdersList != null)
            {
                QuotesOrdersList.Cleanup();
                QuotesOrdersList = null;
            }
            if (InvoicesList != null)
            {
                InvoicesList.Cleanup();
                InvoicesList = null;
            }

            SelectedQuoteOrderStatus = null;
            SelectedInvoiceStatus = null;
        }
        /// <summary>
        /// Each count collection is unsubscribed before its Cleanup so a released collection cannot
        /// call back into this page. Some fields are cleared directly without change notification,
        /// others through their setters. Command fields are nulled so they are rebuilt lazily, and
        /// base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (SalesQuoteOrderCollection != null)
            {
                SalesQuoteOrderCollection.OnRefreshComplete -= OnCollectionRefreshComplete;
                SalesQuoteOrderCollection.Cleanup();
                SalesQuoteOrderCollection = null;
            }
            if (SalesInvoiceCollection != null)
            {
                SalesInvoiceCollection.OnRefreshComplete -= OnCollectionRefreshComplete;
                SalesInvoiceCollection.Cleanup();
                SalesInvoiceCollection = null;
            }

            if (SalesQuotesInvCollection != null)
            {
                SalesQuotesInvCollection.Clear();
                SalesQuotesInvCollection.Cleanup();
                SalesQuotesInvCollection = null;
            }
            if (QuotesOrdersList != null)
            {
                QuotesOrdersList.Cleanup();
                QuotesOrdersList = null;
            }

            if (InvoicesList != null)
            {
                InvoicesList.Cleanup();
                InvoicesList = null;
            }
            if (_sideListFilter != null)
            {
                if (_sideListFilter.EntityCompany != null)
                {
                    _sideListFilter.EntityCompany.ValueChanged -= OnEntityCompanySelectionChanged;
                }
                _sideListFilter.Cleanup();
                _sideListFilter = null;
            }

            _selectedCoy = null;
            _selectedItemHeader = null;
            _selectedItemDisplayText = null;

            SelectedQuoteOrderStatus = null;
            SelectedInvoiceStatus = null;

            IsNavigateCreateQuotationVisible = false;
            ListTotalCount = 0;
            _userId = null;
            _menuItem = null;
            _searchCommand = null;
            _refreshCommand = null;

            _navigateCreateQuotationCommand = null;
            _navigateSalesQuotationCommand = null;

            _quotesOrdersDetailCommand = null;
            _invoicesDetailCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}

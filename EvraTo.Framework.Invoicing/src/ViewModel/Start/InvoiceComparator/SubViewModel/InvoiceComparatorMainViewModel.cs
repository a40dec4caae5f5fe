/*
 * Drives an invoice comparator screen: a side panel of vessel filters and a vessel lookup, a
 * detail pane, and three ribbon menus. Initialise builds the side panel and subscribes to it, and
 * Refresh takes navigation input, either an accounting company id string or an
 * InvoiceComparatorFilter. Both paths end in RefreshSummaryView, which picks the detail pane for
 * the selected tree item: the list view for invoice summaries or pending-authorisation mode, and
 * the summary view otherwise. The navigation filter and a pending invoice id are one-shot state:
 * RefreshSummaryView clears them after the detail view refreshes, so later refreshes follow the
 * side panel alone. Menu items for search and the pending toggle appear only when the matching
 * security key grants permission.
 */
namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceComparator.SubViewModel
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
    using EvraTo.Framework.Common.Module.ViewModel.Filters;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
    using EvraTo.Framework.Common.ModuleNavigation.Invoicing;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.ViewModel.Menu;
    using EvraTo.Framework.Resource.Module;
    using EvraTo.Framework.Common.NavigationArguments;

    public class InvoiceComparatorMainViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Both commands are built on first read of their property and then reused; Cleanup nulls
        /// the fields, so a read after Cleanup builds new commands.
        /// </summary>
        private RelayCommand _disputedInvoiceCommand;

        private RelayCommand _purchasingInvoiceCommand;

        public RelayCommand PurchasingInvoiceCommand
        {
            get
            {
                return _purchasingInvoiceCommand ?? (_purchasingInvoiceCommand = new RelayCommand(PurchasingInvoices));
            }
        }

        public RelayCommand DisputedInvoiceCommand
        {
            get
            {
                return _disputedInvoiceCommand ?? (_disputedInvoiceCommand = new RelayCommand(DisputedInvoices));
            }
        }

        /// <summary>
        /// Taken from a navigation filter in Refresh and handed to the list view once in
        /// RefreshSummaryView, which then clears it, so it applies to a single refresh.
        /// </summary>
        private string _selectedComparatorInvoiceId;

        #region Properties

        private InvoiceComparatorSideViewModel _sideView;
        /// <summary>
        /// The list page to display.
        /// </summary>
        public InvoiceComparatorSideViewModel SideView
        {
            get
            {
                return _sideView;
            }
            set
            {
                Set<InvoiceComparatorSideViewModel>(() => this.SideView, ref this._sideView, value);
            }
        }

        /// <summary>
        /// The three menus are built on first read and cached until Cleanup. Reading Actions also
        /// sets _authorisedPending, so the toggle only tracks ShowAuthorisationPendingInvoiceOnly
        /// once Actions has been read.
        /// </summary>
        private MenuItem _searchActions;
        public MenuItem SearchActions
        {
            get
            {
                return _searchActions ?? (_searchActions = GetSearchActions());
            }
        }

        private MenuItem _actions;
        public MenuItem Actions
        {
            get
            {
                return _actions ?? (_actions = GetActions());
            }
        }

        private MenuItem _analyticsActions;
        public MenuItem AnalyticsActions
        {
            get
            {
                return _analyticsActions ?? (_analyticsActions = GetAnalyticsActions());
            }
        }

        /// <summary>
        /// Kept across refreshes so its aged and disputed request flags can still be read when
        /// RefreshSummaryView switches to the list view.
        /// </summary>
        private ComparatorSummaryViewModel _comparatorSummaryView;

        private InvoiceComparatorListViewModel _invoiceComparatorList;

        /// <summary>
        /// Set from a navigation filter, only when the pending-authorisation key also grants
        /// permission, or flipped by the toggle button. When true, the list view shows pending
        /// invoices with the aged and disputed filters off.
        /// </summary>
        private bool _showAuthorisationPendingInvoiceOnly;
        public bool ShowAuthorisationPendingInvoiceOnly
        {
            get
            {
                return _showAuthorisationPendingInvoiceOnly;
            }
            set
            {
                Set<bool>(() => this.ShowAuthorisationPendingInvoiceOnly, ref this._showAuthorisationPendingInvoiceOnly, value);
            }
        }

        private DetailViewModel _detailView;
        public DetailViewModel DetailView
        {
            get
            {
                return _detailView;
            }
            set
            {
                Set<DetailViewModel>(() => this.DetailView, ref this._detailView, value);
            }
        }

        /// <summary>
        /// Null until Actions has been read, and stays null when the user lacks the
        /// pending-authorisation permission.
        /// </summary>
        private MenuItemToggleButton _authorisedPending;

        /// <summary>
        /// Navigation filter from Refresh. RefreshSummaryView nulls it after refreshing the detail
        /// view, so its vessel and pending settings apply only to the first refresh after
        /// navigation.
        /// </summary>
        private InvoiceComparatorFilter _invoiceComparatorFilter;

        #endregion

        #region Constructors

        public InvoiceComparatorMainViewModel()
            : base("Invoice Comparator", "Invoice Comparator", new ResourceIcon("InvoiceComparatorGeometry"))
        {
            // In the designer there is no navigation context, so a bare summary view is shown to
            // give the detail pane content.
            if (IsInDesignMode)
            {
                _comparatorSummaryView = new ComparatorSummaryViewModel();
                DetailView = this._comparatorSummaryView;
            }
        }

        protected override void Initialise()
        {
            // The null check keeps repeated Initialise calls from creating a second side panel and
            // subscribing the handlers twice.
            if (SideView == null)
            {
                this.SideView = new InvoiceComparatorSideViewModel(this.NavigationContext);

                // The vessel tree loads on its own. Its Initialised event is where a navigation
                // filter can be applied or a default tree item chosen.
                this.SideView.VesselFilter.Initialised += VesselFilter_Initialised;

                this.SideView.ApplyFilterAction += this.RefreshSummaryView;

                this.SideView.IsVesselsOpen = true;
            }
        }

        /// <summary>
        /// A filter that names a vessel, is not in pending-only mode and carries no invoice id
        /// selects that vessel in the lookup, built from the filter's company, id and name.
        /// Otherwise the overview item is chosen as the default and the detail pane is refreshed.
        /// </summary>
        private void VesselFilter_Initialised(object sender, EventArgs e)
        {
            if (SideView != null && SideView.VesselFilter != null && SideView.VesselLookup != null &&
                _invoiceComparatorFilter != null && !_invoiceComparatorFilter.ShowAuthorisationPendingInvoiceOnly && string.IsNullOrEmpty(_invoiceComparatorFilter.ComparatorInvoiceId))
            {
                SideView.VesselLookup.SelectedItem = new BaseScrollItem<VesselLookupWrapper>(
                    new VesselLookupWrapper(
                        new ManagementVesselDetail()
                        {
                            AccountingCompanyId = _invoiceComparatorFilter.AccountingCompanyId,
                            VesselId = _invoiceComparatorFilter.VesselId,
                            VesselName = _invoiceComparatorFilter.VesselName
                        }));
            }
            else
            {
                if (SideView.VesselFilter != null && SideView.VesselFilter.SelectedItem == null)
                {
                    // When nothing is selected yet, the first VesselOverview item becomes the
                    // default, so RefreshSummaryView has a tree item to work from.
                    FilterItemTree<UserMenuItem> vesselOverview = SideView.VesselFilter.Where(x => x.Entity.UserMenuItemType == UserMenuItemType.VesselOverview)?.FirstOrDefault();
                    if (vesselOverview != null)
                        vesselOverview.IsSelected = true;
                }

                this.RefreshSummaryView();
            }
        }

        /// <summary>
        /// A string parameter is treated as an accounting company id and leaves
        /// _invoiceComparatorFilter unchanged. Any other parameter is cast to
        /// InvoiceComparatorFilter, so null clears the filter and an object of another type throws.
        /// </summary>
        protected async override void Refresh(object parameter)
        {
            if (parameter is string)
            {
                this.SideView.VesselLookup.SelectedItem = await GetVesselFromAccoutingCompany((string)parameter);
            }
            else
            {
                _invoiceComparatorFilter = (InvoiceComparatorFilter)parameter;
            }

            // The branches are checked in order: an invoice id wins over pending-only mode, which
            // wins over a plain vessel selection. If the vessel tree is not initialised yet, the
            // last branch is skipped and VesselFilter_Initialised applies the filter later.
            if (_invoiceComparatorFilter != null && !string.IsNullOrEmpty(_invoiceComparatorFilter.ComparatorInvoiceId) && SideView != null && SideView.VesselLookup != null)
            {
                _selectedComparatorInvoiceId = _invoiceComparatorFilter.ComparatorInvoiceId;
                // The filter carries a company id, so the vessel is resolved through the lookup
                // service, which yields the first vessel found for that company.
                var acc = await GetVesselFromAccoutingCompany(_invoiceComparatorFilter.AccountingCompanyId);
                this.SideView.VesselLookup.SelectedItem = acc;
            }
            else if (_invoiceComparatorFilter != null && _invoiceComparatorFilter.ShowAuthorisationPendingInvoiceOnly)
            {
                // Pending-only mode needs no vessel, so the detail pane is refreshed at once.
                // RefreshSummaryView then moves the tree to the overview item.
                this.RefreshSummaryView();
            }
            else if (SideView != null && SideView.VesselFilter != null && SideView.VesselFilter.IsInitialised &&
                SideView.VesselLookup != null &&
                _invoiceComparatorFilter != null && !_invoiceComparatorFilter.ShowAuthorisationPendingInvoiceOnly)
            {
                SideView.VesselLookup.SelectedItem = new BaseScrollItem<VesselLookupWrapper>(
                    new VesselLookupWrapper(
                        new ManagementVesselDetail()
                        {
                            AccountingCompanyId = _invoiceComparatorFilter.AccountingCompanyId,
                            VesselId = _invoiceComparatorFilter.VesselId,
                            VesselName = _invoiceComparatorFilter.VesselName
                        }));
            }
        }

        /// <summary>
        /// Both analysis entries go into a single large "Analysis" drop-down, which is the only
        /// item of the returned menu.
        /// </summary>
        private MenuItem GetAnalyticsActions()
        {
            var analyticsActionList = new MenuItem();
            MenuItemDropDownButton analysisAction = null;

            var listOfActions =
                new List<MenuItem>
                    {
                        new MenuItem("Invoice Comparator", "Invoice Comparator", null, this.DisputedInvoiceCommand, null)
                    };

            listOfActions.Add(
                new MenuItem("Purchasing Invoice Analysis", "Purchasing Invoice Analysis", null, this.PurchasingInvoiceCommand, null));

            analysisAction = new MenuItemDropDownButton(
                                           "Analysis",
                                           "ReportGeometry",
                                           listOfActions.ToArray())
            {
                DisplaySize = DisplaySize.Large,
                EllipseSize = 18
            };

            analyticsActionList.Items.Add(analysisAction);

            return analyticsActionList;
        }

        private void PurchasingInvoices()
        {
            VMService.ModuleNavigationService.Invoicing.NavigatePurchasingInvoiceAnalysisView();
        }

        private void OrderAnalysis()
        {
            VMService.ModuleNavigationService.Invoicing.NavigateInvoiceComparatorAnalysisView();
        }

        private void DisputedInvoices()
        {
            VMService.ModuleNavigationService.Invoicing.NavigateDisputedIncoicesView();
        }

        /// <summary>
        /// Always returns a non-null scroll item. When the call is cancelled or finds no vessel,
        /// the wrapper is built around a null vessel detail.
        /// </summary>
        private async Task<BaseScrollItem<VesselLookupWrapper>> GetVesselFromAccoutingCompany(string accoutingCompanyId)
        {
            ManagementVesselFilter vesselFilter = new ManagementVesselFilter()
            {
                AccountingCompanyId = accoutingCompanyId
            };

            CancellationToken token = this.CreateCurrentCancelationToken();
            this.AddIsBusy();

            List<ManagementVesselDetail> items = null;
            try
            {
                // Cancellation is swallowed. RemoveIsBusy runs in every case so the busy counter
                // stays balanced.
                items = await this.VMService.DataService.VesselServiceCoreAPI.GetManagementVesselLookup(vesselFilter, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Here items is null after a cancellation, so FirstOrDefault is skipped and the
            // wrapper receives null.
            BaseScrollItem<VesselLookupWrapper> item = new BaseScrollItem<VesselLookupWrapper>
            {
                Entity = new VesselLookupWrapper(items?.FirstOrDefault())
            };

            return item;
        }

        /// <summary>
        /// Returns an empty menu item, never null, when the search permission is denied, so
        /// bindings always have an object to read.
        /// </summary>
        private MenuItem GetSearchActions()
        {
            MenuItem searchSubMenu = new MenuItem();

            List<MenuItem> actions = new List<MenuItem>();

            if (VMService.ModuleService.GetSecurityKey("Invoicing", "753ABF25-523C-489F-9A3C-630470174A7A").Permission)
            {
                actions.Add(new MenuItem(
                                   "Invoice Search",
                                   "Invoice Search",
                                   "SearchGeometry",
                                   new RelayCommand(SearchInvoice))
                {
                    DisplaySize = DisplaySize.Large,
                });
            }

            if (actions.Any())
            {
                #region Bind SearchSubMenu

                searchSubMenu.Items.AddRange(actions);

                #endregion Bind SearchSubMenu
            }

            return searchSubMenu;
        }

        private void SearchInvoice()
        {
            VMService.ModuleNavigationService.Invoicing.InvoicingNavigateInvoiceSearch();
        }

        /// <summary>
        /// Does nothing until a tree item with an entity is selected and the vessel tree reports
        /// itself initialised. Event handlers can call it early, so this guard matters.
        /// </summary>
        private void RefreshSummaryView()
        {
            if (this.SideView != null && this.SideView.SelectedTreeItem != null && SideView.SelectedTreeItem.Entity != null && this.SideView.VesselFilter.IsInitialised)
            {
                // With a navigation filter, the pending flag is the filter's request ANDed with
                // the permission. Without one, an existing true flag survives only while the
                // overview item is selected: picking a VesselInvoiceSummary item turns it off.
                if (_invoiceComparatorFilter != null)
                {
                    this.ShowAuthorisationPendingInvoiceOnly = _invoiceComparatorFilter.ShowAuthorisationPendingInvoiceOnly
                        && this.VMService.ModuleService.GetSecurityKey("Invoicing", "8BAE1B1A-C5BA-4BBB-9E2F-77E865F9D3BC").Permission;

                    if (ShowAuthorisationPendingInvoiceOnly)
                    {
                        // This moves the tree to the overview item and replaces
                        // SideView.SelectedTreeItem, so the code below reads the overview entity.
                        GetAuthorisationPendingInvoices();
                    }
                }
                else
                {
                    this.ShowAuthorisationPendingInvoiceOnly = this.ShowAuthorisationPendingInvoiceOnly
                        && this.SideView.SelectedTreeItem.Entity.UserMenuItemType == UserMenuItemType.VesselOverview;
                }

                // Keeps the ribbon toggle in step when the flag changes from navigation or from a
                // tree selection rather than from a click.
                if (_authorisedPending != null)
                {
                    this._authorisedPending.IsChecked = this.ShowAuthorisationPendingInvoiceOnly;
                }


                // The list view is used in pending mode or for a vessel invoice summary item.
                // Every other item type falls back to the summary view.
                if (this.ShowAuthorisationPendingInvoiceOnly || SideView.SelectedTreeItem.Entity.UserMenuItemType == UserMenuItemType.VesselInvoiceSummary)
                {
                    if (this._invoiceComparatorList == null)
                    {
                        this._invoiceComparatorList = new InvoiceComparatorListViewModel(this.NavigationContext);
                    }

                    this._invoiceComparatorList.InvoiceComparatorList.VesselId = SideView.SelectedTreeItem.Entity.Identifier;
                    this._invoiceComparatorList.InvoiceComparatorList.DisplayText = SideView.SelectedTreeItem.Entity.DisplayText;
                    // The company id is read from the "CoyId" entry of OtherIdentifiers and is
                    // null when the item has no other identifiers.
                    this._invoiceComparatorList.InvoiceComparatorList.AccountingCompanyId = this.SideView.SelectedTreeItem.Entity.OtherIdentifiers != null && this.SideView.SelectedTreeItem.Entity.OtherIdentifiers.Any() ? (string)this.SideView.SelectedTreeItem.Entity.OtherIdentifiers["CoyId"] : null;

                    // The summary view's aged and disputed flags are one-shot requests. For
                    // example, a summary flag of true is copied to the list view as true and reset
                    // to false on the summary, so the next switch without a new request shows all
                    // invoices.
                    if (this._comparatorSummaryView != null)
                    {
                        if (this._comparatorSummaryView.ShowAgedInvoiceOnly)
                        {
                            this._invoiceComparatorList.ShowAgedInvoiceOnly = true;
                            this._comparatorSummaryView.ShowAgedInvoiceOnly = false;
                        }
                        else
                        {
                            _invoiceComparatorList.ShowAgedInvoiceOnly = false;
                        }

                        if (this._comparatorSummaryView.ShowDisputedInvoiceOnly)
                        {
                            this._invoiceComparatorList.ShowDisputedInvoiceOnly = true;
                            this._comparatorSummaryView.ShowDisputedInvoiceOnly = false;
                        }
                        else
                        {
                            _invoiceComparatorList.ShowDisputedInvoiceOnly = false;
                        }
                    }

                    // Pending mode overrides any aged or disputed request made on the summary
                    // view.
                    if (this.ShowAuthorisationPendingInvoiceOnly)
                    {
                        this._invoiceComparatorList.ShowAgedInvoiceOnly = false;
                        this._invoiceComparatorList.ShowDisputedInvoiceOnly = false;
                    }

                    this._invoiceComparatorList.ShowAuthorisationPendingInvoiceOnly = this.ShowAuthorisationPendingInvoiceOnly;
                    this.DetailView = this._invoiceComparatorList;
                }
                else
                {
                    if (this._comparatorSummaryView == null)
                    {
                        this._comparatorSummaryView = new ComparatorSummaryViewModel(this.NavigationContext);
                    }

                    this.DetailView = this._comparatorSummaryView;
                }

                if (this.DetailView != null)
                {
                    if (DetailView is InvoiceComparatorListViewModel)
                    {
                        (DetailView as InvoiceComparatorListViewModel).ComparatorInvoiceId = _selectedComparatorInvoiceId;
                        // Cleared after handing over, so later refreshes do not jump to the same
                        // invoice again.
                        _selectedComparatorInvoiceId = null;
                    }
                    // The refresh uses the side panel's current tree item. Dropping the navigation
                    // filter afterwards lets later refreshes follow user choices.
                    this.DetailView.Refresh(SideView.SelectedTreeItem);

                    if (this._invoiceComparatorFilter != null)
                    {
                        this._invoiceComparatorFilter = null;
                    }
                }


            }
        }

        /// <summary>
        /// Works only once the vessel tree has items. It selects the overview item, clears any
        /// single-vessel lookup selection, and copies the tree's selection into SelectedTreeItem so
        /// RefreshSummaryView sees the overview.
        /// </summary>
        private void GetAuthorisationPendingInvoices()
        {
            if (SideView.VesselFilter != null && SideView.VesselFilter.Any())
            {
                SideView.VesselFilter.SelectFilterByMenuItem(new UserMenuItem() { UserMenuItemType = UserMenuItemType.VesselOverview });

                if (SideView.VesselLookup.SelectedItem != null)
                {
                    SideView.VesselLookup.SelectedItem = null;
                }

                SideView.SelectedTreeItem = (VesselFilterItem)SideView.VesselFilter.SelectedItem;
            }
        }

        private MenuItem GetActions()
        {
            MenuItem actionSubMenu = new MenuItem();

            List<MenuItem> actions = new List<MenuItem>();

            if (VMService.ModuleService.GetSecurityKey("Invoicing", "8BAE1B1A-C5BA-4BBB-9E2F-77E865F9D3BC").Permission)
            {
                // The toggle starts in the current pending state. RefreshSummaryView updates
                // IsChecked whenever the flag changes from other sources.
                this._authorisedPending = new MenuItemToggleButton(
                                   "Authorisation Pending",
                                   "AuthorisationPendingGeometry",
                                   new RelayCommand(this.SwtichAuthorisationPendingInvoices))
                {
                    IsChecked = this.ShowAuthorisationPendingInvoiceOnly
                };

                actions.Add(this._authorisedPending);

            }

            if (actions.Any())
            {
                #region Bind ActionSubMenu

                actionSubMenu.Items.AddRange(actions);

                #endregion Bind ActionSubMenu
            }

            return actionSubMenu;
        }

        /// <summary>
        /// Turning pending mode on first moves the tree to the overview item. Otherwise
        /// RefreshSummaryView, with no navigation filter, would reset the flag on any other item
        /// type. Turning it off just refreshes with the current item.
        /// </summary>
        private void SwtichAuthorisationPendingInvoices()
        {
            this.ShowAuthorisationPendingInvoiceOnly = !this.ShowAuthorisationPendingInvoiceOnly;

            if (this.ShowAuthorisationPendingInvoiceOnly)
            {
                GetAuthorisationPendingInvoices();
            }

            this.RefreshSummaryView();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Child views are cleaned and released first. The side panel's refresh handler is removed
        /// before it is cleaned, and base.Cleanup runs last, after every field owned here has been
        /// released.
        /// </summary>
        public override void Cleanup()
        {
            if (this._comparatorSummaryView != null)
            {
                this._comparatorSummaryView.Cleanup();
                this._comparatorSummaryView = null;
            }

            if (this._invoiceComparatorList != null)
            {
                this._invoiceComparatorList.Cleanup();
                this._invoiceComparatorList = null;
            }

            if (this.SideView != null)
            {
                this.SideView.ApplyFilterAction -= this.RefreshSummaryView;

                this.SideView.Cleanup();
                this.SideView = null;
            }

            if (this.DetailView != null)
            {
                this.DetailView.Cleanup();
                this.DetailView = null;
            }

            if (this._searchActions != null)
            {
                this._searchActions.Cleanup();
                this._searchActions = null;
            }

            if (this._analyticsActions != null)
            {
                this._analyticsActions.Cleanup();
                this._analyticsActions = null;
            }

            if (this._actions != null)
            {
                _actions.Cleanup();
                this._actions = null;
            }

            if (this._authorisedPending != null)
            {
                this._authorisedPending = null;
            }

            if (this._invoiceComparatorFilter != null)
            {
                this._invoiceComparatorFilter = null;
            }

            this._purchasingInvoiceCommand = null;
            this._disputedInvoiceCommand = null;

            base.Cleanup();
        }

        #endregion

    }
}

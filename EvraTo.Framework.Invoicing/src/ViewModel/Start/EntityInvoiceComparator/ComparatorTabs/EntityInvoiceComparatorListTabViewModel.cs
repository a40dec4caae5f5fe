/*
 * Picks and refreshes the detail view shown in the pending comparator tab. When the
 * authorisation-pending flag is on, or the selected tree item's menu type is InvoiceComparator, it
 * builds a fresh comparator list for the selected company. Otherwise it shows a summary view that
 * is created once and reused. RefreshSummaryView is the entry point: it takes the side view and an
 * optional filter, copies one-shot aged and disputed requests from the summary onto the list,
 * hands any pending item id to the list, and refreshes the chosen view with the selected tree
 * item.
 */
using System.Linq;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.EntityFilters;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ModuleNavigation.Invoicing;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator.ComparatorTabs
{
    /// <summary>
    /// Represents the tab item for invoice comparator tab to handle list modes. 
    /// </summary>
    public class EntityInvoiceComparatorListTabViewModel : TabItemViewModel<EntityCompanyFilterItem>
    {

        /// <summary>
        /// Id of an item to select in the next comparator list; RefreshSummaryView moves it into
        /// the list's EicId and then clears it, so it applies to one list refresh only.
        /// </summary>
        public string EicIdForItemSelection;
        #region "Properties"

        /// <summary>
        /// Holds whichever child is on screen, either _invoiceComparatorList or
        /// _comparatorSummaryView, and raises change notification through Set when reassigned.
        /// </summary>
        private DetailViewModel _detailView;
        public DetailViewModel DetailView
        {
            get => _detailView;
            set => Set(() => DetailView, ref _detailView, value);
        }

        /// <summary>
        /// Set directly from a filter or narrowed in RefreshSummaryView, and then copied to the
        /// toggle button and to the list.
        /// </summary>
        private bool _showAuthorisationPendingInvoiceOnly;
        public bool ShowAuthorisationPendingInvoiceOnly
        {
            get => _showAuthorisationPendingInvoiceOnly;
            set => Set(() => ShowAuthorisationPendingInvoiceOnly, ref _showAuthorisationPendingInvoiceOnly, value);
        }

        /// <summary>
        /// Its ShowAgedInvoiceOnly and ShowDisputedInvoiceOnly flags act as one-shot requests that
        /// the next list refresh reads and resets.
        /// </summary>
        private EntityComparatorSummaryViewModel _comparatorSummaryView;
        /// <summary>
        /// Replaced by a new instance on every refresh that shows the list.
        /// </summary>
        private EntityInvoiceComparatorListViewModel _invoiceComparatorList;
        /// <summary>
        /// IsChecked is kept equal to ShowAuthorisationPendingInvoiceOnly; while this field is null
        /// that sync is skipped.
        /// </summary>
        private MenuItemToggleButton _authorisedPending;



        #endregion
        /// <summary>
        /// Constructor method for tab model class.
        /// </summary>
        public EntityInvoiceComparatorListTabViewModel(INavigationContext context, bool isSelected)
            : base(context, "PENDING", isSelected)
        {
        }

        /// <summary>
        /// Constructor method for design-time mock data.
        /// </summary>
        public EntityInvoiceComparatorListTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "PENDING", false)
        {

        }

        /// <summary>
        /// Does nothing when EntityCompany is null or empty; otherwise it selects the
        /// authorise-invoices menu item, clears the lookup selection, and assigns SelectedTreeItem
        /// so the side view reloads with that filter.
        /// </summary>
        private void GetAuthorisationPendingInvoices(EntityInvoiceComparatorSideViewModel sideView)
        {
            if (sideView.EntityCompany != null && sideView.EntityCompany.Any())
            {
                sideView.EntityCompany.SelectFilterByMenuItem(new UserMenuItem { UserMenuItemType = UserMenuItemType.AuthoriseInvoices });
                if (sideView.AccountingCompanyLookup.SelectedItem != null)
                    sideView.AccountingCompanyLookup.SelectedItem = null;

                //Refreshes the list view both orders list and data grid with filters from sideview Lookup
                sideView.SelectedTreeItem = (EntityCompanyFilterItem)(object)sideView.EntityCompany.SelectedItem;
            }
        }

        public void RefreshSummaryView(EntityInvoiceComparatorSideViewModel sideView, EntityInvoiceComparatorFilter invoiceComparatorFilter)
        {
            // Every check must pass, including an initialised company filter; otherwise the whole
            // refresh is skipped and DetailView is left as it was.
            if (sideView != null && sideView.SelectedTreeItem != null && sideView.SelectedTreeItem.Entity != null && sideView.EntityCompany.IsInitialised)
            {
                if (invoiceComparatorFilter != null)
                {
                    // A supplied filter always overrides the current flag.
                    ShowAuthorisationPendingInvoiceOnly = invoiceComparatorFilter.ShowAuthorisationPendingInvoiceOnly;
                    if (ShowAuthorisationPendingInvoiceOnly)
                    {
                        GetAuthorisationPendingInvoices(sideView);
                    }
                }
                else
                {
                    // Without a filter the flag only survives if the selected item is itself
                    // AuthoriseInvoices; for example, a true flag with an InvoiceComparator item
                    // becomes false.
                    ShowAuthorisationPendingInvoiceOnly = ShowAuthorisationPendingInvoiceOnly && sideView.SelectedTreeItem.Entity.UserMenuItemType == UserMenuItemType.AuthoriseInvoices;

                }

                if (_authorisedPending != null)
                    _authorisedPending.IsChecked = ShowAuthorisationPendingInvoiceOnly;

                // List branch versus summary branch; an AuthoriseInvoices item with the flag off
                // falls through to the summary.
                if (ShowAuthorisationPendingInvoiceOnly || sideView.SelectedTreeItem.Entity.UserMenuItemType == UserMenuItemType.InvoiceComparator)
                {
                    if (_invoiceComparatorList != null)
                    {
                        // The previous list is cleaned up, so each refresh starts from a new
                        // instance with no carried-over state.
                        _invoiceComparatorList.Cleanup();
                        _invoiceComparatorList = null;
                    }

                    if (_invoiceComparatorList == null)
                    {
                        _invoiceComparatorList = new EntityInvoiceComparatorListViewModel(NavigationContext);
                    }

                    //CompanyId
                    _invoiceComparatorList.InvoiceComparatorList.AccountingCompanyId = sideView.SelectedTreeItem.Entity.Identifier;


                    // If the summary view has never been created, the list keeps its default aged
                    // and disputed flags.
                    if (_comparatorSummaryView != null)
                    {
                        //to set the graph filter as ShowAging/ShowDisputed was clicked


                        if (_comparatorSummaryView.ShowAgedInvoiceOnly)
                        {
                            _invoiceComparatorList.ShowAgedInvoiceOnly = true;
                            // Reset after copying so the request applies to this one refresh only.
                            _comparatorSummaryView.ShowAgedInvoiceOnly = false;
                        }
                        else
                        {
                            _invoiceComparatorList.ShowAgedInvoiceOnly = false;
                        }

                        if (_comparatorSummaryView.ShowDisputedInvoiceOnly)
                        {
                            _invoiceComparatorList.ShowDisputedInvoiceOnly = true;
                            _comparatorSummaryView.ShowDisputedInvoiceOnly = false;
                        }
                        else
                        {
                            _invoiceComparatorList.ShowDisputedInvoiceOnly = false;
                        }
                    }

                    // Authorisation-pending mode overrides both graph filters.
                    if (ShowAuthorisationPendingInvoiceOnly)
                    {
                        _invoiceComparatorList.ShowAgedInvoiceOnly = false;
                        _invoiceComparatorList.ShowDisputedInvoiceOnly = false;
                    }

                    _invoiceComparatorList.ShowAuthorisationPendingInvoiceOnly = ShowAuthorisationPendingInvoiceOnly;

                    DetailView = _invoiceComparatorList;
                }
                else
                {
                    // Created on first need and kept for later refreshes, unlike the list.
                    if (_comparatorSummaryView == null)
                    {
                        _comparatorSummaryView = new EntityComparatorSummaryViewModel(NavigationContext);
                    }

                    DetailView = _comparatorSummaryView;
                }


                if (DetailView != null)
                {
                    // Only the list takes the pending id; while the summary is shown,
                    // EicIdForItemSelection is kept for a later list refresh.
                    if (DetailView is EntityInvoiceComparatorListViewModel)
                    {
                        (DetailView as EntityInvoiceComparatorListViewModel).EicId = EicIdForItemSelection;
                        EicIdForItemSelection = null;
                    }
                    DetailView.Refresh(sideView.SelectedTreeItem);

                    if (invoiceComparatorFilter != null)
                        invoiceComparatorFilter = null;
                }
            }
        }

        public override void Refresh(EntityCompanyFilterItem parameter)
        {
            base.Refresh(parameter);
        }

        /// <summary>
        /// Cleans up and nulls the list, the summary, the current detail view and the toggle, then
        /// runs the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_invoiceComparatorList != null)
            {
                _invoiceComparatorList.Cleanup();
                _invoiceComparatorList = null;
            }

            if (_comparatorSummaryView != null)
            {
                _comparatorSummaryView.Cleanup();
                _comparatorSummaryView = null;
            }

            if (_detailView != null)
            {
                _detailView.Cleanup();
                _detailView = null;
            }

            if (_authorisedPending != null)
            {
                _authorisedPending.Cleanup();
                _authorisedPending = null;
            }

            base.Cleanup();
        }
    }
}

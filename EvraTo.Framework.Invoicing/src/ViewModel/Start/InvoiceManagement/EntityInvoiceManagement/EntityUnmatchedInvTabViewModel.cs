/*
 * Swaps the tab's detail pane between an unmatched-invoice summary and an unmatched-invoice list,
 * based on the filter item passed to Refresh. Both child view models are created on first use and
 * reused on later refreshes. Before the list is shown, it is given an accounting company id and an
 * aged-only flag that is passed over once from the summary. The chosen detail is refreshed before
 * the base tab, and Cleanup releases both children.
 */
using System;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.EntityFilters;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement
{
    public class EntityUnmatchedInvTabViewModel : TabItemViewModel<EntityCompanyFilterItem>
    {
        /// <summary>
        /// Set by the caller before Refresh; the next refresh that shows the list passes it to the
        /// list's UmiId and then clears this field.
        /// </summary>
        public string UmiIdForItemSelection;
        /// <summary>
        /// Read only when the tab was built with isFromComparator true; a non-empty value then
        /// forces the list view whatever the menu item type.
        /// </summary>
        public string AccountingCompanyId;
        private Boolean _isFromComparator;
        private EntityUnmatchedInvSummaryViewModel _unmatchedInvSummaryView;
        private EntityUnmatchedInvListViewModel _unmatchedInvList;
        private DetailViewModel _detailView;
        /// <summary>
        /// Set raises a change notification, so the bound view switches panes when Refresh assigns
        /// a different child.
        /// </summary>
        public DetailViewModel DetailView
        {
            get { return _detailView; }
            set { Set(() => DetailView, ref _detailView, value); }
        }

        /// <summary>
        /// The comparator flag also picks the tab title: "UNMATCHED" when true, "UNMATCHED (PO)"
        /// otherwise.
        /// </summary>
        public EntityUnmatchedInvTabViewModel(INavigationContext context, bool isFromComparator)
            : base(context, isFromComparator ? "UNMATCHED" : "UNMATCHED (PO)")
        {
            _isFromComparator = isFromComparator;
        }

        /// <summary>
        /// Design-time constructor; _isFromComparator stays false, so only the menu item type can
        /// select the list.
        /// </summary>
        public EntityUnmatchedInvTabViewModel()
            : base(NavigationContext.DesignContext(), "UNMATCHED (PO)")
        {
        }

        public override void Refresh(EntityCompanyFilterItem parameter)
        {
            // Example: a comparator tab with AccountingCompanyId "A1" shows the list for any menu
            // item type; a null parameter always falls to the summary.
            if (parameter != null &&
                (parameter.Entity.UserMenuItemType == UserMenuItemType.UnmatchedPoInvoices ||
                (_isFromComparator && (!string.IsNullOrEmpty(AccountingCompanyId)))))
            {
                if (_unmatchedInvList == null)
                {
                    _unmatchedInvList = new EntityUnmatchedInvListViewModel(NavigationContext);
                }
                if (_unmatchedInvList != null && _unmatchedInvList.UnmatchedInvoicesList != null)
                {
                    // A comparator company id takes precedence; otherwise the entity identifier is
                    // used, and a blank or whitespace identifier becomes null.
                    if (_isFromComparator && (!string.IsNullOrEmpty(AccountingCompanyId)))
                    {
                        _unmatchedInvList.UnmatchedInvoicesList.AccountingCompanyId = AccountingCompanyId;
                    }
                    else
                        _unmatchedInvList.UnmatchedInvoicesList.AccountingCompanyId = !string.IsNullOrWhiteSpace(parameter.Entity.Identifier) ? parameter.Entity.Identifier : null;

                    // Copying the flag and then resetting it on the summary makes it apply once,
                    // so later refreshes do not copy it to the list again.
                    if (_unmatchedInvSummaryView != null && _unmatchedInvSummaryView.ShowUnmatchedAgedInvoicesOnly)
                    {
                        _unmatchedInvList.UnmatchedInvoicesList.ShowAgedInvoiceOnly = _unmatchedInvSummaryView.ShowUnmatchedAgedInvoicesOnly;
                        _unmatchedInvSummaryView.ShowUnmatchedAgedInvoicesOnly = false;
                    }
                }
                DetailView = _unmatchedInvList;
            }
            else
            {
                if (_unmatchedInvSummaryView == null)
                {
                    _unmatchedInvSummaryView = new EntityUnmatchedInvSummaryViewModel(NavigationContext);
                }
                DetailView = _unmatchedInvSummaryView;
            }
            if (DetailView is EntityUnmatchedInvListViewModel)
            {
                (DetailView as EntityUnmatchedInvListViewModel).UmiId = UmiIdForItemSelection;
                UmiIdForItemSelection = null;
            }
            if (DetailView != null)
            {
                // Children refresh before base.Refresh, so the detail content is updated before
                // the tab's own refresh runs.
                DetailView.Refresh(parameter);
                if (DetailView is EntityUnmatchedInvListViewModel)
                {
                    (DetailView as EntityUnmatchedInvListViewModel).UnmatchedInvoicesList.SetSelectedItemById(UmiIdForItemSelection);
                }
                
            }
            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            // Each child is cleaned up and its field nulled, so a later Refresh builds fresh
            // instances.
            if (_unmatchedInvSummaryView != null)
            {
                _unmatchedInvSummaryView.Cleanup();
                _unmatchedInvSummaryView = null;
            }
            if (_unmatchedInvList != null)
            {
                _unmatchedInvList.Cleanup();
                _unmatchedInvList = null;
            }
            if (_detailView != null)
            {
                _detailView.Cleanup();
                _detailView = null;
            }
            base.Cleanup();
        }
    }
}

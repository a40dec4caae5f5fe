/*
 * Shows a summary of unmatched entity invoices for the company tree item passed to Refresh, and
 * lets the user drill into one accounting company from it. Refresh stores the tree item and starts
 * a background load. The load copies the item's menu entry, clears the old summary, swaps the
 * cancellation token and asks the accounts service for the summary. It always ends by setting
 * UnmatchedInvSummary to a filled view model, or to an empty one when nothing came back. The two
 * link commands share the stored tree item: each records whether only aged invoices are wanted,
 * then selects the company's child node.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.EntityFilters;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator
{
    public class EntityUnmatchedInvSummaryViewModel : DetailViewModel
    {
        /// <summary>
        /// Set by Refresh and used by both link handlers to select a child node; Cleanup releases
        /// it.
        /// </summary>
        private EntityCompanyFilterItem _selectedTreeItem;
        /// <summary>
        /// Set to false by the all-invoices link and to true by the aged-invoices link before the
        /// child node is selected.
        /// </summary>
        private bool _showUnmatchedAgedInvoicesOnly;
        private EntityInvoiceComparatorSummaryViewModel _unmatchedInvSummary;
        private RelayCommand<EntityInvoiceComparatorSummaryItem> _viewUnmatchedInvoicesLinkCommand;
        private RelayCommand<EntityInvoiceComparatorSummaryItem> _viewUnmatchedAgedInvLinkCommand;

        public bool ShowUnmatchedAgedInvoicesOnly
        {
            get { return _showUnmatchedAgedInvoicesOnly; }
            set { Set(() => ShowUnmatchedAgedInvoicesOnly, ref _showUnmatchedAgedInvoicesOnly, value); }
        }

        public EntityInvoiceComparatorSummaryViewModel UnmatchedInvSummary
        {
            get { return _unmatchedInvSummary; }
            set { Set(() => UnmatchedInvSummary, ref _unmatchedInvSummary, value); }
        }

        public RelayCommand<EntityInvoiceComparatorSummaryItem> ViewUnmatchedInvoicesLinkCommand
        {
            get
            {
                // Created on first read and kept until Cleanup sets the field back to null.
                return _viewUnmatchedInvoicesLinkCommand ?? (_viewUnmatchedInvoicesLinkCommand = new RelayCommand<EntityInvoiceComparatorSummaryItem>(ShowUnmatchedInvoices));
            }
        }

        public RelayCommand<EntityInvoiceComparatorSummaryItem> ViewUnmatchedAgedInvLinkCommand
        {
            get
            {
                return _viewUnmatchedAgedInvLinkCommand ?? (_viewUnmatchedAgedInvLinkCommand = new RelayCommand<EntityInvoiceComparatorSummaryItem>(ShowUnmatchedAgedInvoices));
            }
        }

        public EntityUnmatchedInvSummaryViewModel(INavigationContext context) : base(context)
        {
        }

        public override void Initialise()
        {
            // Starts with an empty summary so the view has a non-null object before the first
            // Refresh.
            UnmatchedInvSummary = new EntityInvoiceComparatorSummaryViewModel(NavigationContext);
        }

        public override void Refresh(object parameter)
        {
            // A parameter that is not an EntityCompanyFilterItem leaves the field null, so no load
            // starts.
            _selectedTreeItem = parameter as EntityCompanyFilterItem;
            if (_selectedTreeItem != null)
            {
                // The task is not awaited, so the base refresh runs before the summary arrives,
                // and load errors are handled and logged inside the load itself.
                Task summaryTask = GetEntityInvoiceComparatorSummary(_selectedTreeItem.Entity);
            }
            base.Refresh(parameter);
        }

        private void ShowUnmatchedInvoices(EntityInvoiceComparatorSummaryItem selectedItem)
        {
            // Rows with no invoices, for example an InvoiceCount of 0, are ignored, so the link
            // does nothing.
            if (selectedItem != null && selectedItem.InvoiceCount > 0)
            {
                _showUnmatchedAgedInvoicesOnly = false;
                AddIsBusy();
                // The company id of the clicked row chooses which child of the stored tree item is
                // selected.
                _selectedTreeItem.SetChildItemSelected(selectedItem.AccountingCompanyId);
                RemoveIsBusy();
            }
        }

        private void ShowUnmatchedAgedInvoices(EntityInvoiceComparatorSummaryItem selectedItem)
        {
            if (selectedItem != null && selectedItem.InvoiceCount > 0)
            {
                // This differs from ShowUnmatchedInvoices only in this flag, which marks the
                // selection as aged-only.
                _showUnmatchedAgedInvoicesOnly = true;
                AddIsBusy();
                _selectedTreeItem.SetChildItemSelected(selectedItem.AccountingCompanyId);
                RemoveIsBusy();
            }
        }

        private async Task GetEntityInvoiceComparatorSummary(UserMenuItem selectedMenuItem)
        {
            if (selectedMenuItem != null)
            {
                //create copy in order not to overwrite the base object
                UserMenuItem selectedMenu = new UserMenuItem();
                selectedMenu.DisplayText = selectedMenuItem.DisplayText;
                selectedMenu.UserMenuItemType = selectedMenuItem.UserMenuItemType;
                selectedMenu.HasChildren = selectedMenuItem.HasChildren;
                // The copy carries no Identifier. Children is the same collection reference as the
                // source item's, not a copy of its entries.
                selectedMenu.Identifier = null;
                selectedMenu.Children = selectedMenuItem.Children;

                //empty unmatched data
                CleanComparatorInvoiceSummary();
                
                // The previous token is released and a new one is created, and the service call
                // gets the new one.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                EntityInvoiceComparatorSummary summary = null;
                AddIsBusy();

                try
                {
                    // A cancellation is ignored and any other failure is traced. In both cases
                    // summary stays null and the empty-summary branch below runs.
                    summary = await VMService.DataService.AccountsServiceCoreAPI.GetEntityUnmatchedInvoiceSummary(selectedMenu, token);
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.TraceError("Entity unmatched invoice summary load failed: " + ex);
                }

                finally
                {
                    // The busy count is lowered whether the call succeeds, is cancelled or fails,
                    // matching the AddIsBusy above.
                    RemoveIsBusy();
                }

                if (summary != null)
                {
                    UnmatchedInvSummary = new EntityInvoiceComparatorSummaryViewModel(summary, NavigationContext);
                }
                else
                {
                    // When no summary is available, this empty view model replaces the null left
                    // by CleanComparatorInvoiceSummary.
                    UnmatchedInvSummary = new EntityInvoiceComparatorSummaryViewModel(NavigationContext);
                }
            }
        }

        private void CleanComparatorInvoiceSummary()
        {
            if (UnmatchedInvSummary != null)
            {
                UnmatchedInvSummary.Cleanup();
                // Nulling the property after its Cleanup keeps the released summary from being
                // used while the new one loads.
                UnmatchedInvSummary = null;
            }
        }

        /// <summary>
        /// Releases the tree item and the summary, drops both cached commands so they are rebuilt
        /// on next access, and then runs the base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedTreeItem != null)
            {
                _selectedTreeItem.Cleanup();
                _selectedTreeItem = null;
            }

            if (_unmatchedInvSummary != null)
            {
                _unmatchedInvSummary.Cleanup();
                _unmatchedInvSummary = null;
            }

            _viewUnmatchedInvoicesLinkCommand = null;
            _viewUnmatchedAgedInvLinkCommand = null;

            base.Cleanup();
        }
    }
}

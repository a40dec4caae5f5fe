/*
 * Loads and shows an invoice comparison summary for a company chosen in a filter tree, and turns
 * clicks on summary rows into a selection in that tree. Refresh receives the tree item, keeps it,
 * and starts an asynchronous fetch that replaces ComparatorInvoiceSummary when the fetch finishes.
 * Each row command checks a count on the clicked item, sets the disputed and aged flags where
 * relevant, and asks the kept tree item to select the child for the row's AccountingCompanyId.
 * Refresh must run before any row command, because every command uses the tree item it stored.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel.EntityFilters;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator
{
    /// <summary>
    /// Detail pane whose data is driven by the tree item passed to Refresh and whose row commands
    /// select children in that same tree.
    /// </summary>
    public class EntityComparatorSummaryViewModel : DetailViewModel
    {
        private EntityInvoiceComparatorSummaryViewModel _comparatorInvoiceSummary;
        private EntityInvoiceComparatorSummaryItem _selectedComparator;
        private bool _canShowAuthorisePendingInvoices;
        private bool _showDisputedInvoiceOnly;
        private bool _showAgedInvoiceOnly;
        /// <summary>
        /// Tree item from the last Refresh and the target of every row command; it stays null until
        /// Refresh receives an EntityCompanyFilterItem, or in design mode.
        /// </summary>
        private EntityCompanyFilterItem _selectedTreeItem;
        private RelayCommand _viewEntityInvoicesCommand;
        private RelayCommand<EntityInvoiceComparatorSummaryItem> _viewEntityInvoicesLinkCommand;
        private RelayCommand<EntityInvoiceComparatorSummaryItem> _viewDisputedInvoicesCommand;
        private RelayCommand<EntityInvoiceComparatorSummaryItem> _viewAgedInvoicesCommand;
        private RelayCommand<EntityInvoiceComparatorSummaryItem> _viewPOLevel1InvoiceCommand;
        private RelayCommand<EntityInvoiceComparatorSummaryItem> _viewPOLevel2InvoiceCommand;
        private RelayCommand<EntityInvoiceComparatorSummaryItem> _viewPOLevel3InvoiceCommand;
        private RelayCommand<EntityInvoiceComparatorSummaryItem> _viewPOLevel4InvoiceCommand;
        private RelayCommand<EntityInvoiceComparatorSummaryItem> _viewPOLevel5InvoiceCommand;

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
        /// Set by ShowDisputedInvoices and cleared by ShowEntityInvoices and ShowAgedInvoices;
        /// those methods write the backing field, so no change notification is raised.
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
        /// Uses SelectedComparator rather than a command parameter, and does nothing when no row is
        /// selected or the selected row has zero invoices.
        /// </summary>
        public RelayCommand ViewEntityInvoicesCommand
        {
            get
            {
                // Each command is built on first access and cached; Cleanup clears the cache, so a
                // later access builds a new command.
                return _viewEntityInvoicesCommand ?? (_viewEntityInvoicesCommand = new RelayCommand(
                           () =>
                           {
                               if (SelectedComparator != null && SelectedComparator.InvoiceCount > 0)
                               {
                                   _selectedTreeItem.SetChildItemSelected(SelectedComparator.AccountingCompanyId);

                               }
                           }));
            }
        }

        /// <summary>
        /// Same as ViewEntityInvoicesCommand, but takes the row as the command parameter and also
        /// clears both filter flags before selecting.
        /// </summary>
        public RelayCommand<EntityInvoiceComparatorSummaryItem> ViewEntityInvoicesLinkCommand
        {
            get { return _viewEntityInvoicesLinkCommand ?? (_viewEntityInvoicesLinkCommand = new RelayCommand<EntityInvoiceComparatorSummaryItem>(ShowEntityInvoices)); }
        }

        public RelayCommand<EntityInvoiceComparatorSummaryItem> ViewDisputedInvoicesCommand
        {
            get { return _viewDisputedInvoicesCommand ?? (_viewDisputedInvoicesCommand = new RelayCommand<EntityInvoiceComparatorSummaryItem>(ShowDisputedInvoices)); }
        }

        public RelayCommand<EntityInvoiceComparatorSummaryItem> ViewAgedInvoicesCommand
        {
            get { return _viewAgedInvoicesCommand ?? (_viewAgedInvoicesCommand = new RelayCommand<EntityInvoiceComparatorSummaryItem>(ShowAgedInvoices)); }
        }

        public RelayCommand<EntityInvoiceComparatorSummaryItem> ViewPOLevel1InvoiceCommand
        {
            get { return _viewPOLevel1InvoiceCommand ?? (_viewPOLevel1InvoiceCommand = new RelayCommand<EntityInvoiceComparatorSummaryItem>(ShowPOLevel1Invoices)); }
        }

        public RelayCommand<EntityInvoiceComparatorSummaryItem> ViewPOLevel2InvoiceCommand
        {
            get { return _viewPOLevel2InvoiceCommand ?? (_viewPOLevel2InvoiceCommand = new RelayCommand<EntityInvoiceComparatorSummaryItem>(ShowPOLevel2Invoices)); }
        }

        public RelayCommand<EntityInvoiceComparatorSummaryItem> ViewPOLevel3InvoiceCommand
        {
            get { return _viewPOLevel3InvoiceCommand ?? (_viewPOLevel3InvoiceCommand = new RelayCommand<EntityInvoiceComparatorSummaryItem>(ShowPOLevel3Invoices)); }
        }

        public RelayCommand<EntityInvoiceComparatorSummaryItem> ViewPOLevel4InvoiceCommand
        {
            get { return _viewPOLevel4InvoiceCommand ?? (_viewPOLevel4InvoiceCommand = new RelayCommand<EntityInvoiceComparatorSummaryItem>(ShowPOLevel4Invoices)); }
        }

        public RelayCommand<EntityInvoiceComparatorSummaryItem> ViewPOLevel5InvoiceCommand
        {
            get { return _viewPOLevel5InvoiceCommand ?? (_viewPOLevel5InvoiceCommand = new RelayCommand<EntityInvoiceComparatorSummaryItem>(ShowPOLevel5Invoices)); }
        }

        /// <summary>
        /// Runtime constructor; Initialise gives bindings an empty summary before any Refresh.
        /// </summary>
        public EntityComparatorSummaryViewModel(INavigationContext context) : base(context)
        {
            Initialise();
        }

        /// <summary>
        /// Parameterless constructor for the designer; outside design mode it leaves
        /// ComparatorInvoiceSummary and the tree item unset.
        /// </summary>
        public EntityComparatorSummaryViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Initialise();
                // Placeholder tree item so the designer has something to bind against; no fetch
                // runs for it.
                _selectedTreeItem = new EntityCompanyFilterItem(NavigationContext, null, new UserMenuItem { DisplayText = "Responsibilities" }, false);
            }
        }

        public override void Initialise()
        {
            ComparatorInvoiceSummary = new EntityInvoiceComparatorSummaryViewModel(NavigationContext);
        }

        public override void Refresh(Object parameter)
        {
            // A parameter of any other type, or null, sets the stored tree item to null and starts
            // no fetch, which leaves the previous summary on screen.
            _selectedTreeItem = parameter as EntityCompanyFilterItem;
            if (_selectedTreeItem != null)
            {
                // The task is not awaited, so Refresh returns at once and the summary is replaced
                // later on completion.
                var task = GetEntityInvoiceComparatorSummary(_selectedTreeItem.Entity);
            }
        }

        /// <summary>
        /// Fetches the summary for a copy of the menu item and swaps in a new summary view model; a
        /// null item does nothing.
        /// </summary>
        private async Task GetEntityInvoiceComparatorSummary(UserMenuItem selectedMenuItem)
        {
            if (selectedMenuItem != null)
            {
                //We will break circular reference if we remain Entity object here.
                UserMenuItem menuItem = new UserMenuItem();
                menuItem.DisplayText = selectedMenuItem.DisplayText;
                menuItem.UserMenuItemType = selectedMenuItem.UserMenuItemType;
                menuItem.HasChildren = selectedMenuItem.HasChildren;
                // The copy carries the display text, type, child flag and children, but its
                // Identifier is left null.
                menuItem.Identifier = null;
                menuItem.Children = selectedMenuItem.Children;
                // The old summary is cleaned and set to null before the request, so
                // ComparatorInvoiceSummary stays null while the fetch is running.
                CleanComparatorInvoiceSummary();
                // Releases the previous request's token before a new one is created; this is meant
                // to cancel an older in-flight fetch when Refresh runs again quickly.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                EntityInvoiceComparatorSummary summary = null;

                // The busy counter is raised here and lowered in finally, so every exit path keeps
                // it balanced.
                AddIsBusy();
                try
                {
                    // Exceptions other than OperationCanceledException are not caught, so they
                    // fault the returned task and the summary is not replaced.
                    summary = await VMService.DataService.AccountsServiceCoreAPI.GetEntityInvoiceComparatorSummary(menuItem, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A cancelled or empty result leaves summary null and produces an empty summary
                // view model, so the binding never stays null after a fetch completes normally.
                if (summary != null)
                {
                    ComparatorInvoiceSummary = new EntityInvoiceComparatorSummaryViewModel(summary, NavigationContext);
                }
                else
                {
                    ComparatorInvoiceSummary = new EntityInvoiceComparatorSummaryViewModel(NavigationContext);
                }
            }
        }

        /// <summary>
        /// Shows all invoices for the row: both filter flags are cleared, then the row's company is
        /// selected in the tree.
        /// </summary>
        private void ShowEntityInvoices(EntityInvoiceComparatorSummaryItem selectedItem)
        {
            // Rows with zero invoices do nothing, for example InvoiceCount 0 with
            // DisputedInvoiceCount 2.
            if (selectedItem != null && selectedItem.InvoiceCount > 0)
            {

                _showAgedInvoiceOnly = false;
                _showDisputedInvoiceOnly = false;

                // The busy counter is raised and lowered around the synchronous selection call; it
                // is balanced only if SetChildItemSelected returns normally.
                AddIsBusy();
                _selectedTreeItem.SetChildItemSelected(selectedItem.AccountingCompanyId);
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Requires at least one disputed invoice, turns on only the disputed flag, and then
        /// selects the row's company.
        /// </summary>
        private void ShowDisputedInvoices(EntityInvoiceComparatorSummaryItem selectedItem)
        {
            if (selectedItem != null && selectedItem.DisputedInvoiceCount > 0)
            {
                _showAgedInvoiceOnly = false;
                _showDisputedInvoiceOnly = true;

                AddIsBusy();
                _selectedTreeItem.SetChildItemSelected(selectedItem.AccountingCompanyId);
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Turns on only the aged flag and clears the disputed flag before selecting the row's
        /// company.
        /// </summary>
        private void ShowAgedInvoices(EntityInvoiceComparatorSummaryItem selectedItem)
        {
            if (selectedItem != null && selectedItem.DisputedInvoiceCount > 0)
            {
                _showAgedInvoiceOnly = true;
                _showDisputedInvoiceOnly = false;

                AddIsBusy();
                _selectedTreeItem.SetChildItemSelected(selectedItem.AccountingCompanyId);
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// The PO level commands check only their own count and do not change either filter flag,
        /// so flags set by an earlier disputed or aged click stay in effect.
        /// </summary>
        private void ShowPOLevel1Invoices(EntityInvoiceComparatorSummaryItem selectedItem)
        {
            if (selectedItem != null && selectedItem.PoLevel1Count > 0)
            {
                AddIsBusy();
                _selectedTreeItem.SetChildItemSelected(selectedItem.AccountingCompanyId);
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Same as level 1 except that PoLevel2Count is the guard.
        /// </summary>
        private void ShowPOLevel2Invoices(EntityInvoiceComparatorSummaryItem selectedItem)
        {
            if (selectedItem != null && selectedItem.PoLevel2Count > 0)
            {
                AddIsBusy();
                _selectedTreeItem.SetChildItemSelected(selectedItem.AccountingCompanyId);
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Same as level 1 except that PoLevel3Count is the guard.
        /// </summary>
        private void ShowPOLevel3Invoices(EntityInvoiceComparatorSummaryItem selectedItem)
        {
            if (selectedItem != null && selectedItem.PoLevel3Count > 0)
            {
                AddIsBusy();
                _selectedTreeItem.SetChildItemSelected(selectedItem.AccountingCompanyId);
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Same as level 1 except that PoLevel4Count is the guard.
        /// </summary>
        private void ShowPOLevel4Invoices(EntityInvoiceComparatorSummaryItem selectedItem)
        {
            if (selectedItem != null && selectedItem.PoLevel4Count > 0)
            {
                AddIsBusy();
                _selectedTreeItem.SetChildItemSelected(selectedItem.AccountingCompanyId);
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Same as level 1 except that PoLevel5Count is the guard.
        /// </summary>
        private void ShowPOLevel5Invoices(EntityInvoiceComparatorSummaryItem selectedItem)
        {
            if (selectedItem != null && selectedItem.PoLevel5Count > 0)
            {
                AddIsBusy();
                _selectedTreeItem.SetChildItemSelected(selectedItem.AccountingCompanyId);
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Tears down the summary and the tree item, drops the cached commands, and calls
        /// base.Cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            CleanComparatorInvoiceSummary();

            if (_selectedComparator != null)
            {
                _selectedComparator = null;
            }

            if (_selectedTreeItem != null)
            {
                // The tree item given to Refresh is cleaned here, so this view model takes
                // ownership of it at teardown.
                _selectedTreeItem.Cleanup();
                _selectedTreeItem = null;
            }

            _viewEntityInvoicesCommand = null;
            _viewEntityInvoicesLinkCommand = null;
            _viewDisputedInvoicesCommand = null;
            _viewAgedInvoicesCommand = null;
            _viewPOLevel1InvoiceCommand = null;
            _viewPOLevel2InvoiceCommand = null;
            _viewPOLevel3InvoiceCommand = null;
            _viewPOLevel4InvoiceCommand = null;
            _viewPOLevel5InvoiceCommand = null;

            base.Cleanup();
        }

        /// <summary>
        /// Calls Cleanup on the current summary before dropping it; both the fetch path and Cleanup
        /// use this, and it does nothing when the summary is already null.
        /// </summary>
        private void CleanComparatorInvoiceSummary()
        {
            if (ComparatorInvoiceSummary != null)
            {
                ComparatorInvoiceSummary.Cleanup();
                ComparatorInvoiceSummary = null;
            }
        }
    }
}

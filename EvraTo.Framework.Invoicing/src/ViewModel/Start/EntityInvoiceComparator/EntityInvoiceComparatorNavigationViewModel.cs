/*
 * Drives the invoice comparator screen: it builds two tabs (a comparator list and an
 * unmatched-invoice list) and a side filter panel, then keeps the tabs in step with whatever the
 * panel or an incoming navigation parameter selects. RefreshAsync turns a parameter into a stored
 * filter, a tab row to preselect, or an accounting company to look up. The panel's
 * ApplyFilterAction, its entity-company Initialised event and messenger messages under the
 * "Invoice Comparator" token all funnel into RefreshSummaryView. Initialise has to run before
 * RefreshAsync, since the refresh reads the tab fields and SideView that it creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.EntityFilters;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Invoicing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoiceManagement;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator
{
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator.ComparatorTabs;
    using EvraTo.Framework.Common.Module.Patterns;
    public class EntityInvoiceComparatorNavigationViewModel : BaseNavigationViewModel
    {
        private object _parameter;
        /// <summary>
        /// Last filter received through RefreshAsync; dictionary and string parameters leave it
        /// untouched, so a filter from an earlier refresh keeps steering the pending-only and
        /// lookup-seeding checks.
        /// </summary>
        private EntityInvoiceComparatorFilter _invoiceComparatorFilter;
        private EntityInvoiceComparatorSideViewModel _sideView;
        private MenuItem _actions;
        /// <summary>
        /// Both tab fields stay null in design mode, where InitialiseItems builds tab instances
        /// that are not stored, so RefreshSummaryView does nothing there.
        /// </summary>
        private EntityInvoiceComparatorListTabViewModel _entityInvoiceComparatorListTabViewModel;
        private EntityUnmatchedInvTabViewModel _entityUnmatchedInvTabViewModel;
        private INavigationChildCollection _items;


        public EntityInvoiceComparatorSideViewModel SideView { get => _sideView; set => Set(() => SideView, ref _sideView, value); }
        /// <summary>
        /// Built on first read and cached until Cleanup disposes it.
        /// </summary>
        public MenuItem Actions => _actions ?? (_actions = GetActions());
        public INavigationChildCollection Items { get => _items; set => Set(() => Items, ref _items, value); }

        public EntityInvoiceComparatorNavigationViewModel() : base("Invoice Comparator", "Invoice Comparator", new ResourceIcon("InvoiceComparatorGeometry"))
        {
            // This registration stays with the messenger until Cleanup unregisters it with the
            // same token and handler.
            Messenger.Default.Register<EntityInvoiceComparatorFilter>(this, "Invoice Comparator", RefreshDetail);
        }

        protected override void Initialise()
        {
            // Tabs are rebuilt on every Initialise call, but the side panel is created only when
            // SideView is null, so its handlers below are attached once and are not doubled.
            InitialiseItems();
            if (SideView == null)
            {
                SideView = new EntityInvoiceComparatorSideViewModel(NavigationContext);
                SideView.EntityCompany.Initialised += EntityCompanyFilter_Initialised;
                SideView.ApplyFilterAction += RefreshSummaryView;
                // Opening the panel makes the side view call EntityCompany.Initialise when the
                // tree is not yet initialised.
                SideView.IsEntityCompanyOpen = true;
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            _parameter = parameter;
            // Three parameter shapes are handled: a string dictionary whose optional keys
            // preselect rows or a company, a bare string taken as an accounting company id, or
            // anything else cast to a filter (null clears the stored filter; any other type throws
            // InvalidCastException).
            if (parameter is Dictionary<string, string>)
            {
                Dictionary<string, string> param = parameter as Dictionary<string, string>;

                if (param.ContainsKey("EicId"))
                {
                    _entityInvoiceComparatorListTabViewModel.EicIdForItemSelection = param["EicId"];
                    _entityInvoiceComparatorListTabViewModel.IsSelected = true;
                }
                if (param.ContainsKey("UmiId"))
                {
                    _entityUnmatchedInvTabViewModel.UmiIdForItemSelection = param["UmiId"];
                    _entityUnmatchedInvTabViewModel.IsSelected = true;
                }
                if (param.ContainsKey("CoyId"))
                {
                    var coyId = param["CoyId"];
                    // A blank id or a cancelled lookup yields null, which clears the lookup
                    // selection.
                    var accCompany = await GetAccoutingCompanyDetails(coyId);
                    SideView.AccountingCompanyLookup.SelectedItem = accCompany;
                }
            }
            else if (parameter is string)
            {
                var accCompany = await GetAccoutingCompanyDetails((string)parameter);
                SideView.AccountingCompanyLookup.SelectedItem = accCompany;
                // The null-conditional leaves the unmatched tab's company id null when no company
                // was found.
                _entityUnmatchedInvTabViewModel.AccountingCompanyId = accCompany?.AccountingCompanyId;
            }
            else
            {
                _invoiceComparatorFilter = (EntityInvoiceComparatorFilter)parameter;
            }

            // Pending-only filters skip company seeding and refresh at once. Otherwise the lookup
            // is seeded from the filter only if the entity-company tree is already initialised;
            // when it is not, EntityCompanyFilter_Initialised does the same seeding once the tree
            // is ready, so either order ends in the same selection.
            if (_invoiceComparatorFilter != null && _invoiceComparatorFilter.ShowAuthorisationPendingInvoiceOnly)
            {
                RefreshSummaryView();
            }
            else if(SideView != null && SideView.EntityCompany != null && SideView.EntityCompany.IsInitialised && SideView.AccountingCompanyLookup != null && _invoiceComparatorFilter!=null &&!_invoiceComparatorFilter.ShowAuthorisationPendingInvoiceOnly)
            {
                // The preview is built from the filter's id and name alone, with no service call.
                SideView.AccountingCompanyLookup.SelectedItem = new AccountingCompanyPreviewViewModel(
                                                    new DataServices.Shared.Contracts.Accounts.AccountingCompanyPreview()
                                                    {
                                                        AccountingCompanyId = _invoiceComparatorFilter.AccountingCompanyId,
                                                        AccountingCompanyName= _invoiceComparatorFilter.AccountingCompanyName
                                                    }, NavigationContext);
            }
        }        

        /// <summary>
        /// Refreshes the list tab from the panel and the stored filter first. Then, once the tree
        /// holds entries, it passes the lookup's company id (null when nothing is picked) to the
        /// unmatched tab and refreshes the whole tab collection with the tree's current selection.
        /// </summary>
        private void RefreshSummaryView()
        {
            // Null in design mode and after Cleanup, which turns the whole refresh into a no-op.
            if (_entityInvoiceComparatorListTabViewModel != null)
            {
                _entityInvoiceComparatorListTabViewModel.RefreshSummaryView(SideView, _invoiceComparatorFilter);

                if (Items != null && SideView.EntityCompany != null && SideView.EntityCompany.Any())
                {
                    _entityUnmatchedInvTabViewModel.AccountingCompanyId = (SideView.AccountingCompanyLookup == null || SideView.AccountingCompanyLookup.SelectedItem == null) ? null : SideView.AccountingCompanyLookup.SelectedItem.AccountingCompanyId;
                    Items.Refresh((EntityCompanyFilterItem)SideView.EntityCompany.SelectedItem);
                }
            }
        }

        private void InitialiseItems()
        {
            // Design-time tabs use parameterless constructors and are not kept in the fields.
            if (IsInDesignMode)
            {
                Items = new TabCollectionViewModel(NavigationContext,
                    new EntityInvoiceComparatorListTabViewModel() { IsSelected = true },
                    new EntityUnmatchedInvTabViewModel());
            }
            else
            {
                _entityInvoiceComparatorListTabViewModel = new EntityInvoiceComparatorListTabViewModel(NavigationContext, isSelected: true);
                _entityUnmatchedInvTabViewModel = new EntityUnmatchedInvTabViewModel(NavigationContext, isFromComparator: true);
                Items = new TabCollectionViewModel(NavigationContext,
                    _entityInvoiceComparatorListTabViewModel, _entityUnmatchedInvTabViewModel);
            }
        }

        private void EntityCompanyFilter_Initialised(object sender, EventArgs eventArgs)
        {
            // Covers the case where a filter arrived before the tree was ready by seeding the
            // lookup from it. With no filter, or with a pending-only one, it just refreshes.
            if (SideView != null && SideView.EntityCompany != null && SideView.EntityCompany != null && _invoiceComparatorFilter != null && !_invoiceComparatorFilter.ShowAuthorisationPendingInvoiceOnly)
            {
                SideView.AccountingCompanyLookup.SelectedItem = new AccountingCompanyPreviewViewModel(
                                                            new DataServices.Shared.Contracts.Accounts.AccountingCompanyPreview()
                                                            {
                                                                AccountingCompanyId = _invoiceComparatorFilter.AccountingCompanyId,
                                                                AccountingCompanyName = _invoiceComparatorFilter.AccountingCompanyName
                                                            }, NavigationContext);
            }
            else
            {
                RefreshSummaryView();
            }
        }

        /// <summary>
        /// Returns null without a service call when the id is null or whitespace. Each call
        /// releases the current cancellation token and creates a new one for this request. A
        /// cancellation is swallowed and gives null, while other exceptions propagate after the
        /// busy counter is released in finally.
        /// </summary>
        private async Task<AccountingCompanyPreviewViewModel> GetAccoutingCompanyDetails(string parameter)
        {
            AccountingCompanyPreviewViewModel response = null;
            if (!string.IsNullOrWhiteSpace(parameter))
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                AccountingCompanyPreview company = null;

                AddIsBusy();
                try
                {
                    company = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyByCoyId(
                                                new GetAccountingCompanyByCoyIdRequest { AccountingCompanyId = parameter, IsCalledFromAP = false },
                                                token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
                if (company != null)
                {
                    response = new AccountingCompanyPreviewViewModel(company, NavigationContext);
                }
            }
            return response;
        }
        /// <summary>
        /// Produces a menu item with no children, because the list it adds is empty.
        /// </summary>
        private MenuItem GetActions()
        {
            MenuItem response = new MenuItem();
            var items = new List<MenuItem>();
            response.Items.AddRange(items);

            return response;
        }
        /// <summary>
        /// The message payload is ignored; the refresh uses the filter stored by RefreshAsync.
        /// </summary>
        private void RefreshDetail(EntityInvoiceComparatorFilter parameter)
        {
            RefreshSummaryView();
        }
        /// <summary>
        /// Handlers are detached before the side panel is cleaned up, so its later events no longer
        /// call into this instance. The messenger registration is removed with the same token and
        /// handler used in the constructor, and base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_sideView != null)
            {
                _sideView.EntityCompany.Initialised -= EntityCompanyFilter_Initialised;
                _sideView.ApplyFilterAction -= RefreshSummaryView;
                _sideView.Cleanup();
                _sideView = null;
            }
            if (_actions != null) { _actions.Cleanup(); _actions = null; }
            if (_invoiceComparatorFilter != null) { _invoiceComparatorFilter.Cleanup(); _invoiceComparatorFilter = null; }
            if (_entityUnmatchedInvTabViewModel != null){_entityUnmatchedInvTabViewModel.Cleanup();_entityUnmatchedInvTabViewModel = null;}
            if (_items != null){_items.Cleanup();_items = null;}
            if (_entityInvoiceComparatorListTabViewModel != null) { _entityInvoiceComparatorListTabViewModel.Cleanup(); _entityInvoiceComparatorListTabViewModel = null; }
            _parameter = null;
            Messenger.Default.Unregister<EntityInvoiceComparatorFilter>(this, "Invoice Comparator", RefreshDetail);
            base.Cleanup();
        }
    }
}

/*
 * Loads pages of grouped sales invoice rows from the finance API, filtered by the current search
 * criteria, and lets the user open the invoice list for one group. GetItems overrides the base
 * collection's page loader: it sends the criteria entity with the requested page number and a
 * fixed page size of 500, then wraps each returned record in a detail view model. Changing the
 * selection re-checks the "View" menu command, which is enabled only when exactly one row is
 * selected. Both that command and the per-row count command go through NavigateToInvoiceList,
 * which builds a fresh invoice request and opens the dialog. Cleanup releases the criteria, the
 * menu and the cached commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Ledger.ViewModel.Data;

namespace EvraTo.Framework.Ledger.ViewModel.Start.VesselSalesLedgerConsolidated
{
    /// <summary>
    /// Represents the grouped items in Sales Invoices
    /// </summary>
    public class SalesGroupedInvoiceConsolidatedCollectionViewModel : BaseScrollCollection<SalesGroupedInvoiceConsolidatedDetailViewModel>
    {
        /// <summary>
        /// May be null; GetItems then returns an empty result, and NavigateToInvoiceList copies no
        /// filter fields.
        /// </summary>
        private SalesGroupedInvoiceConsolidatedSearchRequestViewModel _searchRequest;
        private List<MenuItem> _contextMenu;
        private RelayCommand _displayInvoiceListCommand;
        private RelayCommand<SalesGroupedInvoiceConsolidatedDetailViewModel> _displayInvoiceListOnCountCommand;

        /// <summary>
        /// Represents the grouped item grid search criteria
        /// </summary>
        public SalesGroupedInvoiceConsolidatedSearchRequestViewModel SearchRequest
        {
            get { return _searchRequest; }
            set { Set(() => SearchRequest, ref _searchRequest, value); }
        }

        /// <summary>
        /// Represents the context menu items
        /// </summary>
        public List<MenuItem> ContextMenu
        {
            get { return _contextMenu; }
            set { Set(() => ContextMenu, ref _contextMenu, value); }
        }

        /// <summary>
        /// Gets relay command for display invoice list
        /// </summary>
        public RelayCommand DisplayInvoiceListCommand
        {
            // Created on first read and then cached. CanShowInvoiceList gates it, and
            // RaiseCommandChanges can refresh it only after it exists.
            get { return _displayInvoiceListCommand ?? (_displayInvoiceListCommand = new RelayCommand(ShowInvoiceList, CanShowInvoiceList)); }
        }

        /// <summary>
        /// Gets relay command for display invoice list with water mark on top of the grid
        /// </summary>
        public RelayCommand<SalesGroupedInvoiceConsolidatedDetailViewModel> DisplayInvoiceListOnCountCommand
        {
            // Has no can-execute predicate, so it stays enabled. The row passed as the parameter
            // chooses the group, whatever the current selection is.
            get { return _displayInvoiceListOnCountCommand ?? (_displayInvoiceListOnCountCommand = new RelayCommand<SalesGroupedInvoiceConsolidatedDetailViewModel>(ShowInvoiceListOnCount)); }
        }

        /// <summary>
        /// Initializes an instance of <see cref="SalesGroupedInvoiceConsolidatedCollectionViewModel"/>
        /// </summary>
        /// <param name="context">The navigation context</param>
        public SalesGroupedInvoiceConsolidatedCollectionViewModel(INavigationContext context)
            : base(context, false)
        {
            AutoPage = true;

            ContextMenu = new List<MenuItem>();

            // Reading DisplayInvoiceListCommand here creates the cached command, so from
            // construction onward RaiseCommandChanges has a command to refresh.
            ContextMenu.Add(new MenuItem { Label = "View", Command = DisplayInvoiceListCommand, Icon = "ViewGeometry" });
        }

        /// <summary>
        /// Method override to Get grouped items from API based on main grid filtering criteria
        /// </summary>
        /// <param name="request">The paged filtering criteria</param>
        /// <param name="token">The cancellation token</param>
        /// <returns>A scrollable collection of <see cref="SalesGroupedInvoiceConsolidatedDetailViewModel"/></returns>
        protected override async Task<ScrollResult<List<SalesGroupedInvoiceConsolidatedDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (SearchRequest != null)
            {
                PagedResponse<List<SalesGroupedInvoiceConsolidatedDetail>> result = null;

                // Only the page number comes from the caller's request; the page size is always
                // 500, whatever request.PageSize holds.
                var searchGroupedRequest = new SalesGroupedInvoiceConsolidatedPagedRequest()
                {
                    SalesGroupedInvoiceConsolidatedSearchRequest = SearchRequest.Entity,
                    PagedRequest = new PagedRequest
                    {
                        PageNumber = request.PageNumber,
                        PageSize = 500
                    }
                };

                // A cancelled call is swallowed, so result stays null and the method falls through
                // to the empty result instead of throwing.
                try
                {
                    result = await VMService.DataService.SSFinanceAPI.GetSalesGroupedInvoiceConsolidatedDetails(searchGroupedRequest, token);
                }
                catch (OperationCanceledException)
                {
                }

                // A null response, a null Result or an empty list all give EmptyResult. Otherwise
                // the paging totals come from the response, not from the request sent.
                if (result?.Result != null && result.Result.Any())
                {

                    var accountList = result.Result.Select(x => new SalesGroupedInvoiceConsolidatedDetailViewModel(x, this.NavigationContext)).ToList();

                    return new ScrollResult<List<SalesGroupedInvoiceConsolidatedDetailViewModel>>(accountList, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }

            return ScrollResult<List<SalesGroupedInvoiceConsolidatedDetailViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Method override to raise events dependent on selected item changes
        /// </summary>
        /// <param name="items"></param>
        protected override void OnSelectedItemsChanged(IEnumerable<SalesGroupedInvoiceConsolidatedDetailViewModel> items)
        {
            // CanShowInvoiceList depends on how many rows are selected, so the View command's
            // enabled state must be re-evaluated on each selection change.
            RaiseCommandChanges();

            base.OnSelectedItemsChanged(items);
        }

        /// <summary>
        /// Gets the invoice list based on selected group with water mark
        /// </summary>
        public void ShowInvoiceListOnCount(SalesGroupedInvoiceConsolidatedDetailViewModel selectedGroup)
        {
            NavigateToInvoiceList(selectedGroup);
        }

        /// <summary>
        /// Determines whether its possible to list invoice command
        /// </summary>
        /// <returns>Boolean determining invoice command</returns>
        public bool CanShowInvoiceList()
        {
            // For example, no selected rows or two selected rows both return false and disable
            // View; only a single row enables it.
            return SelectedItems != null && SelectedItems.Count == 1;
        }

        /// <summary>
        /// Gets the invoice list based on selected group
        /// </summary>
        public void ShowInvoiceList()
        {
            // Passes null, so NavigateToInvoiceList falls back to SelectedItem for the currency,
            // customer and customer type.
            NavigateToInvoiceList(null);
        }

        /// <summary>
        /// Navigate to invoice list of the selected grouped Item
        /// </summary>
        /// <param name="selectedGroup">Selected grouped item</param>
        public void NavigateToInvoiceList(SalesGroupedInvoiceConsolidatedDetailViewModel selectedGroup)
        {
            // A new request object is built, so the dialog never receives the grid's own criteria
            // entity; the filter fields are copied across one by one.
            var invoiceRequest = new SalesGroupedInvoiceConsolidatedSearchRequest();

            if (SearchRequest != null && SearchRequest.Entity != null)
            {
                invoiceRequest.StatusCategory = SearchRequest.Entity.StatusCategory;
                invoiceRequest.AccountingCompanyId = SearchRequest.Entity.AccountingCompanyId;
                invoiceRequest.AccountCode = SearchRequest.Entity.AccountCode;
                invoiceRequest.AsAtDate = SearchRequest.Entity.AsAtDate;
                invoiceRequest.FromDate = SearchRequest.Entity.FromDate;
                invoiceRequest.ToDate = SearchRequest.Entity.ToDate;
                invoiceRequest.ReceiptCurrencyId = SearchRequest.Entity.ReceiptCurrencyId;
                invoiceRequest.ReceiptBankAccount = SearchRequest.Entity.ReceiptBankAccount;
                invoiceRequest.InvAmountFrom = SearchRequest.Entity.InvAmountFrom;
                invoiceRequest.InvAmountTo = SearchRequest.Entity.InvAmountTo;
                invoiceRequest.InvoiceNumber = SearchRequest.Entity.InvoiceNumber;
                invoiceRequest.FunctionalCurrency = SearchRequest.Entity.FunctionalCurrency;
            }

            // An explicitly passed row takes priority over SelectedItem. If neither is set, no
            // group fields are copied.
            if (selectedGroup != null)
            {
                invoiceRequest.CurrencyId = selectedGroup.CurrencyID;
                invoiceRequest.CustomerId = selectedGroup.CustomerId;
                invoiceRequest.CustomerType = selectedGroup.CustomerType;
            }
            else if (SelectedItem != null)
            {
                invoiceRequest.CurrencyId = SelectedItem.CurrencyID;
                invoiceRequest.CustomerId = SelectedItem.CustomerId;
                invoiceRequest.CustomerType = SelectedItem.CustomerType;
            }

            // Navigation happens only when a customer id has been set and is not blank; otherwise
            // the method returns silently and opens no dialog.
            if (!string.IsNullOrWhiteSpace(invoiceRequest.CustomerId))
            {
                var para = new Dictionary<string, object>();
                // The request is handed to the dialog under this key name.
                para.Add("GroupInvoiceRequest", invoiceRequest);

                this.VMService.ModuleNavigationService.Ledger.SalesLedgerConsolidatedInvListDailogView(this.NavigationContext, para);
            }
        }

        private void RaiseCommandChanges()
        {
            // The field stays null until DisplayInvoiceListCommand is first read, so there is
            // nothing to refresh before that.
            if (_displayInvoiceListCommand != null)
            {
                _displayInvoiceListCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Method override to do the cleanup
        /// </summary>
        public override void Cleanup()
        {
            // The criteria view model is cleaned up before the reference is dropped, so its own
            // resources are released too.
            if (_searchRequest != null)
            {
                _searchRequest.Cleanup();
                _searchRequest = null;
            }
            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }
            // Only the cached commands are dropped here; reading either property again would
            // create a new command.
            _displayInvoiceListCommand = null;
            _displayInvoiceListOnCountCommand = null;
            // Base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }
    }
}

/*
 * Loads purchase-ledger invoice groups, each holding one supplier's invoices in one currency, as
 * scrollable rows, and opens the invoice-list dialog for a chosen group. As in the sibling invoice
 * list, GetItems stores the page in the owner-supplied SearchRequest and GetDetailsAsync fetches
 * it from the finance API while the busy indicator is up. To open a group, the code copies the
 * current filters into a new request, narrowed to the group's supplier and currency. It then
 * passes that request, together with the functional currency, to the dialog in a keyed dictionary.
 * Two commands lead there: a toolbar-style one that acts on the single selected row, and a row
 * command that takes its row as the parameter.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class VesPurchaseLedgerGroupedInvConsCollectionViewModel : BaseScrollCollection<VesPurchaseLedgerGroupedInvConsWrapperViewModel>
    {
        /// <summary>
        /// This value is set by the constructor and used only as the "BaseCurrency" entry handed to
        /// the invoice-list dialog.
        /// </summary>
        private string _functionalCurrency;

        public VesPurchaseLedgerGroupedInvConsSearchResquest SearchRequest { get; set; }

        private RelayCommand _displayInvoicesListCommand;
        public RelayCommand DisplayInvoicesListCommand
        {
            get
            {
                return _displayInvoicesListCommand
                    ?? (_displayInvoicesListCommand = new RelayCommand(DisplayInvoiceList, CanDisplayInvoiceList));
            }
        }

        private RelayCommand<VesPurchaseLedgerGroupedInvConsWrapperViewModel> _invoicesListCommand;
        public RelayCommand<VesPurchaseLedgerGroupedInvConsWrapperViewModel> InvoicesListCommand
        {
            get
            {
                return _invoicesListCommand
                    ?? (_invoicesListCommand = new RelayCommand<VesPurchaseLedgerGroupedInvConsWrapperViewModel>(InvoiceList));
            }
        }

        public VesPurchaseLedgerGroupedInvConsCollectionViewModel(INavigationContext context, string functionalCurrency)
            : base(context, false)
        {
            AutoPage = true;
            _functionalCurrency = functionalCurrency;
        }

        protected override async Task<ScrollResult<List<VesPurchaseLedgerGroupedInvConsWrapperViewModel>>> GetItems(PagedRequest request, System.Threading.CancellationToken token)
        {
            if (SearchRequest != null)
            {
                // The paging is stored on the shared request because GetDetailsAsync sends
                // SearchRequest as a whole. While SearchRequest is null, every page is empty.
                SearchRequest.PagedRequest = request;

                var details = await GetDetailsAsync();

                // A null response (from a swallowed cancellation) and an empty list both give
                // EmptyResult.
                if (details != null && details.Result != null && details.Result.Any())
                {
                    var vms = details.Result.Select(x => new VesPurchaseLedgerGroupedInvConsWrapperViewModel(x, NavigationContext)).ToList();

                    return new ScrollResult<List<VesPurchaseLedgerGroupedInvConsWrapperViewModel>>(vms, details.TotalPages, details.TotalRecords, details.PageSize, details.PageNumber);
                }
            }

            return ScrollResult<List<VesPurchaseLedgerGroupedInvConsWrapperViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemsChanged(IEnumerable<VesPurchaseLedgerGroupedInvConsWrapperViewModel> items)
        {
            // This collection reacts to multi-selection changes, so the single-row check in
            // CanDisplayInvoiceList is re-run whenever the selected set changes.
            RaiseCommandChanges();
            base.OnSelectedItemsChanged(items);
        }

        private async Task<PagedResponse<List<VesPurchaseLedgerGroupedInvConsDetailResponse>>> GetDetailsAsync()
        {
            PagedResponse<List<VesPurchaseLedgerGroupedInvConsDetailResponse>> result = null;

            // The busy indicator is released in finally. Cancellation yields null, and any other
            // exception propagates after the release.
            this.AddIsBusy();

            try
            {
                result = await VMService.DataService.SSFinanceAPI.GetVesPurLedgerGroupedInvoiceConsDetails(SearchRequest, this.GetCurrentCancellationToken());
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            return result;
        }

        private bool CanDisplayInvoiceList()
        {
            // Exactly one row must be selected. For example, with two rows selected the command is
            // disabled even though SelectedItem still holds one of them.
            if (SelectedItem != null && SelectedItems != null && SelectedItems.Count == 1)
                return true;

            return false;
        }

        private void DisplayInvoiceList()
        {
            OpenInvoiceListPopUp(SelectedItem);
        }

        private void OpenInvoiceListPopUp(VesPurchaseLedgerGroupedInvConsWrapperViewModel seletedGroup)
        {
            // This reads SearchRequest without a null check, so it relies on SearchRequest being
            // set, as it is when the rows came from GetItems.
            if (seletedGroup != null && seletedGroup.Entity != null)
            {
                // A new request is built so the dialog's own paging writes never touch this
                // collection's SearchRequest. Only SupplierId and InvoiceCurrency come from the
                // chosen group. AccountCode is normalised so that a blank or whitespace-only code
                // becomes null rather than being sent as a filter.
                var request = new VesPurchaseLedgerGroupedInvConsSearchResquest
                {
                    AccountingCompanyId = SearchRequest.AccountingCompanyId,
                    StatusCategory = SearchRequest.StatusCategory,
                    AsAtDate = SearchRequest.AsAtDate,
                    FromEffectiveDate = SearchRequest.FromEffectiveDate,
                    ToEffectiveDate = SearchRequest.ToEffectiveDate,
                    InvoiceFromDate = SearchRequest.InvoiceFromDate,
                    InvoiceToDate = SearchRequest.InvoiceToDate,
                    InvPayDueDate = SearchRequest.InvPayDueDate,
                    InvTotalFrom = SearchRequest.InvTotalFrom,
                    InvTotalTo = SearchRequest.InvTotalTo,
                    AccountCode = !string.IsNullOrWhiteSpace(SearchRequest.AccountCode) ? SearchRequest.AccountCode : null,
                    SupplierName = SearchRequest.SupplierName,
                    SupplierId = seletedGroup.SupplierId,
                    InvoiceCurrency = seletedGroup.CurrencyID,
                    InvoiceNumber = SearchRequest.InvoiceNumber,
                    IsFetchSingleCoy = SearchRequest.IsFetchSingleCoy
                };
                // The values travel under these string keys, so renaming a key changes what the
                // receiving side finds.
                var dic = new Dictionary<string, object>
                    {
                        { "BaseCurrency", _functionalCurrency },
                        { "GroupInvoiceRequest", request }
                    };

                VMService.ModuleNavigationService.Ledger.VesPurchaseLedgerConsInvoiceListDialogView(NavigationContext, dic);
            }
        }

        private void InvoiceList(VesPurchaseLedgerGroupedInvConsWrapperViewModel item)
        {
            // The row command skips the selection-count check, so it works on whichever row
            // invoked it.
            OpenInvoiceListPopUp(item);
        }

        private void RaiseCommandChanges()
        {
            // Only the parameterless command has a CanExecute to refresh. The row command has
            // none.
            if (_displayInvoicesListCommand != null)
            {
                _displayInvoicesListCommand.RaiseCanExecuteChanged();
            }
        }

        public override void Cleanup()
        {
            if (SearchRequest != null)
                SearchRequest = null;

            // Clearing the fields lets the lazy getters rebuild the commands if they are read
            // after cleanup.
            _displayInvoicesListCommand = null;
            _invoicesListCommand = null;

            base.Cleanup();
        }
    }
}

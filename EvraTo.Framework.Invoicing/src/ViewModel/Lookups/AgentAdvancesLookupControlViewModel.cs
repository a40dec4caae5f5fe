/*
 * Searches agent advance invoices for a lookup control and hands the invoice the user picks to a
 * caller-supplied callback. GetItems calls the accounts service only when the shared search
 * request has an accounting company and a supplier and the typed text is not blank. It writes the
 * text and the voucher numbers already selected into that request before each call. Lookup opens
 * the full lookup view with the same request and exclusions and routes its selection through
 * SelectedItemChanged. UpdateSelectedInvoiceList must be kept current by the owner so that chosen
 * advances are left out of later results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Lookups
{
    public class AgentAdvancesLookupControlViewModel : BaseLookupViewModel<InvoiceHeaderViewModel>
    {
        /// <summary>
        /// Caller's request object, kept by reference and changed in place by GetItems
        /// (InvoiceNumber, ExcludeAdvances), so the caller sees those edits too.
        /// </summary>
        private InvoiceLookupRequest _searchRequest;
        /// <summary>
        /// Set only through UpdateSelectedInvoiceList; its voucher numbers are excluded from search
        /// results and passed on to the lookup view.
        /// </summary>
        private SpecialisedObservableCollection<InvoiceHeaderViewModel> _selectedInvoiceList;
        private Action<InvoiceHeaderViewModel> _advanceDialogSelection;
        public string CurrencyId { get; set; }


        public AgentAdvancesLookupControlViewModel(INavigationContext navigationContext, Action<InvoiceHeaderViewModel> selectionAction, InvoiceLookupRequest searchRequest, string currencyId, Action<InvoiceHeaderViewModel> advanceDialogSelection) : base(navigationContext, selectionAction, false)
        {
            // Turns the lookup on so CanLookup can let Lookup open the full view.
            AllowLookup = true;
            _searchRequest = searchRequest;
            CurrencyId = currencyId;
            _advanceDialogSelection = advanceDialogSelection;
        }

        protected override void Lookup()
        {
            if (CanLookup())
            {
                // Sends null rather than an empty list when nothing has been selected yet.
                VMService.ModuleNavigationService.Invoicing.AgentAdvancesLookupView(NavigationContext, CurrencyId, new Action<object>(SelectedItemChanged), _searchRequest, _selectedInvoiceList != null && _selectedInvoiceList.Any() ? _selectedInvoiceList.Select(x => x.VoucherNumber).ToList() : null);
            }
        }

        protected override async Task<ScrollResult<List<InvoiceHeaderViewModel>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            if (_searchRequest != null && !string.IsNullOrEmpty(_searchRequest.AccountingCompanyId) && !string.IsNullOrEmpty(_searchRequest.SupplierId))
            {
                if (!string.IsNullOrWhiteSpace(searchText)) // only call the service if there is a search entry in the combo box
                {
                    PagedResponse<List<EvraTo.DataServices.Shared.Contracts.Accounts.InvoiceHeader>> items = null;
                    // The typed text replaces InvoiceNumber on every search, so the request always
                    // reflects the latest entry.
                    _searchRequest.InvoiceNumber = searchText;
                    // ExcludeAdvances is set from the current selection, or cleared when there is
                    // none.
                    if (_selectedInvoiceList != null && _selectedInvoiceList.Any())
                    {
                        _searchRequest.ExcludeAdvances = _selectedInvoiceList.Select(x => x.VoucherNumber).ToList();
                    }
                    else
                    {
                        _searchRequest.ExcludeAdvances = null;
                    }
                    // Paired with RemoveIsBusy in the finally block, so the busy count drops even
                    // if the call throws or is cancelled.
                    AddIsBusy();
                    try
                    {
                        items = await VMService.DataService.AccountsServiceCoreAPI.GetAgentAdvanceInvoices(new CorePagedRequest<InvoiceLookupRequest>(request, _searchRequest), token);

                    }
                    catch (OperationCanceledException)
                    {
                        //do nothing
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // Cancellation is swallowed and leaves items null, which falls through to the
                    // empty result below.
                    if (items != null && items.Result != null)
                    {
                        List<InvoiceHeaderViewModel> vms = items.Result.Select(x => new InvoiceHeaderViewModel(x, NavigationContext)).ToList();
                        // Paging figures are copied from the service response unchanged.
                        return new ScrollResult<List<InvoiceHeaderViewModel>>(vms, items.TotalPages, items.TotalRecords, items.PageSize, items.PageNumber);
                    }
                }
            }
            // Reached when the company or supplier is missing, the text is blank, the call was
            // cancelled, or the response has no result.
            return ScrollResult<List<InvoiceHeaderViewModel>>.EmptyResult();
        }

        public void SelectedItemChanged(object obj)
        {
            if (obj != null)
            {
                // Any non-null object that is not an InvoiceHeaderViewModel makes this cast throw.
                InvoiceHeaderViewModel advancePaymentList = (InvoiceHeaderViewModel)obj;
                if (_advanceDialogSelection != null)
                {
                    _advanceDialogSelection(advancePaymentList);
                }
            }
        }

        public void UpdateSelectedInvoiceList(SpecialisedObservableCollection<InvoiceHeaderViewModel> selectedInvoices)
        {
            // Keeps the caller's collection itself, so later changes to it affect the next
            // search's exclusions.
            _selectedInvoiceList = selectedInvoices;
        }

        public override void Cleanup()
        {
            if (_searchRequest != null)
            {
                _searchRequest = null;

            }

            if (_selectedInvoiceList != null)
            {
                // This cleans up and clears the collection passed in through
                // UpdateSelectedInvoiceList, which the caller may also hold.
                _selectedInvoiceList.Cleanup();
                _selectedInvoiceList.Clear();
                _selectedInvoiceList = null;
            }

            if (_advanceDialogSelection != null)
            {
                _advanceDialogSelection = null;
            }
            base.Cleanup();
        }
    }
}

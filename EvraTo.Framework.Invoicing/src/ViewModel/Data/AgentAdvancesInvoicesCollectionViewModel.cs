/*
 * Supplies pages of agent advance invoice headers to a scrolling list and passes each selection
 * change to a caller-supplied callback. The constructor keeps the lookup request and adds any
 * already selected vouchers to it as exclusions. GetItems sends that request with each page
 * request to the accounts service and wraps every returned header in an InvoiceHeaderViewModel.
 * Cleanup drops the request, so any later GetItems call returns an empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Data
{
    /// <summary>
    /// View model for Agent Advances invoices collection with pagination support
    /// </summary>
    public class AgentAdvancesInvoicesCollectionViewModel : BaseScrollCollection<InvoiceHeaderViewModel>
    {
        private InvoiceLookupRequest _searchRequest;
        private readonly Action<InvoiceHeaderViewModel> _onSelectionChange;

        public AgentAdvancesInvoicesCollectionViewModel(INavigationContext context, Action<InvoiceHeaderViewModel> selectionAction, InvoiceLookupRequest searchRequest, List<string> selectedVouchersList) : base(context, false)
        {
            _searchRequest = searchRequest;
            _onSelectionChange = selectionAction;
            // Only a non-empty list replaces ExcludeAdvances, and a null or empty one keeps the
            // request's existing value. The change is made on the caller's own request object.
            if (selectedVouchersList != null && selectedVouchersList.Any())
            {
                _searchRequest.ExcludeAdvances = selectedVouchersList;
            }
        }

        protected override async Task<ScrollResult<List<InvoiceHeaderViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Without a request or an accounting company id, no service call is made and an empty
            // page is returned.
            if (_searchRequest != null && !string.IsNullOrEmpty(_searchRequest.AccountingCompanyId))
            {
                EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.DataServices.Shared.Contracts.Accounts.InvoiceHeader>> items = null;
                // A cancelled load is swallowed and leaves items null, so the method returns an
                // empty result instead of throwing.
                try
                {
                    items = await VMService.DataService.AccountsServiceCoreAPI.GetAgentAdvanceInvoices(new CorePagedRequest<InvoiceLookupRequest>(request, _searchRequest), token);
                }
                catch (OperationCanceledException)
                {
                }

                if (items?.Result != null)
                {
                    var vms = items.Result.Select(x => new InvoiceHeaderViewModel(x, NavigationContext)).ToList();
                    // Paging totals and position come straight from the service response.
                    return new ScrollResult<List<InvoiceHeaderViewModel>>(vms, items.TotalPages, items.TotalRecords, items.PageSize, items.PageNumber);
                }
            }
            return ScrollResult<List<InvoiceHeaderViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if (_onSelectionChange != null)
            {
                // The callback runs before the base class handles the change.
                _onSelectionChange.Invoke(SelectedItem);
            }

            base.OnSelectedItemChanged();
        }

        public override void Cleanup()
        {
            if (_searchRequest != null)
            {
                _searchRequest = null;
            }

            base.Cleanup();
        }
    }
}

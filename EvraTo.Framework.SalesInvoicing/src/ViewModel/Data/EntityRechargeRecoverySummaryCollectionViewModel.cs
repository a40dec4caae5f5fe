/*
 * Supplies pages of recharge recovery summary rows for a scrolling list. GetItems copies the
 * company and invoice ids fixed at construction, plus the current paging details, into one reused
 * request and calls the finance service. It then wraps each result as a row view model and keeps
 * every returned row. The service's page and record totals pass through unchanged. Selection
 * changes go to the caller's optional callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public class EntityRechargeRecoverySummaryCollectionViewModel : BaseScrollCollection<EntityRechargeRecoverySummaryResultViewModel>
    {
        private string _coyId;
        private Action _onSelectedItemChanged;
        /// <summary>
        /// Shared across pages; its ids and paging fields are rewritten before every service call.
        /// </summary>
        private EntRechargeRecoverySummeryPagedRequest _entRechargeRecoverySummeryRequest;
        private string _invoiceCoyId;
        private string _invoiceCmpId;

        public EntityRechargeRecoverySummaryCollectionViewModel(string coyId, string invoiceCoyId ,string invoiceCmpId, Action onSelectedItemChanged)
        : base(false)
        {
            if (_entRechargeRecoverySummeryRequest == null)
            {
                _entRechargeRecoverySummeryRequest = new EntRechargeRecoverySummeryPagedRequest();
            }

            _coyId = coyId;
            _invoiceCoyId = invoiceCoyId;
            _invoiceCmpId = invoiceCmpId;
            _onSelectedItemChanged = onSelectedItemChanged;

            AutoPage = true;
        }

        protected async override Task<ScrollResult<List<EntityRechargeRecoverySummaryResultViewModel>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            // A null paging request or a blank company id skips the service and yields an empty
            // page.
            if (request != null && !string.IsNullOrWhiteSpace(_coyId))
            {
                DataServices.Shared.PagedResponse<List<EntityRechargeRecoverySummaryResult>> data = null;

                try
                {
                    _entRechargeRecoverySummeryRequest.CoyId = _coyId;
                    _entRechargeRecoverySummeryRequest.InvoiceCoyId = _invoiceCoyId;
                    _entRechargeRecoverySummeryRequest.InvoiceCmpId = _invoiceCmpId;

                    _entRechargeRecoverySummeryRequest.PagedRequest = request;

                    data = await VMService.DataService.SSFinanceAPI.GetEntRechargeRecoverySummary(_entRechargeRecoverySummeryRequest, token);
                }
                catch (OperationCanceledException)
                {
                    
                }

                if (data != null && data.Result != null)
                {
                    var vms = data.Result.Select(x => new EntityRechargeRecoverySummaryResultViewModel(NavigationContext, x)).ToList();

                    return new ScrollResult<List<EntityRechargeRecoverySummaryResultViewModel>>(vms,
                        data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }

                return ScrollResult<List<EntityRechargeRecoverySummaryResultViewModel>>.EmptyResult();
            }

            return ScrollResult<List<EntityRechargeRecoverySummaryResultViewModel>>.EmptyResult();
        }

        /// <summary>
        /// The callback receives no selection details, so the caller reads the selection itself.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if(_onSelectedItemChanged != null)
            {
                _onSelectedItemChanged();
            }
        }

        public override void Cleanup()
        {
            _entRechargeRecoverySummeryRequest = null;
            // Automatic paging is turned off before base cleanup runs, after the shared request
            // has been dropped.
            AutoPage = false;
            base.Cleanup();
        }
    }

}

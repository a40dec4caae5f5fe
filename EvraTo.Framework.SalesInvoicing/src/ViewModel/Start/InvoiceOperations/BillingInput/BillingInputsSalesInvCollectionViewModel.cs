/*
 * Loads, page by page, summary rows of sales invoices for a company into a scrolling list. Each
 * page comes from a paged finance-service summary query, and each result becomes a row view model.
 * When the set of selected rows changes, a callback passed in by the owner runs so it can react.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.BillingInput
{
    public class BillingInputsSalesInvCollectionViewModel : BaseScrollCollection<BillInputsSalesInvResponseViewModel>
    {
        private Action _salesInvoiceSelectionChanged;
        private RNRAndHOBSummaryRequest _rnrSummaryRequest;
        private string _accountingCompanyId { get; set; }
        public RNRAndHOBSummaryRequest RnrSummaryRequest
        {
            get { return _rnrSummaryRequest; }
            set { Set(() => RnrSummaryRequest, ref _rnrSummaryRequest, value); }
        }

        public BillingInputsSalesInvCollectionViewModel(INavigationContext context,RNRAndHOBSummaryRequest rnrSummaryRequest,Action onSalesInvoiceSelectionChanged)
            : base(context, false)
        {
            // Lets the base collection fetch further pages automatically.
            AutoPage = true;
            _salesInvoiceSelectionChanged = onSalesInvoiceSelectionChanged;
            _rnrSummaryRequest = rnrSummaryRequest;
        }

        protected override async Task<ScrollResult<List<BillInputsSalesInvResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Only CoyId is required; without it, or without a request, no call is made and an
            // empty page is returned.
            if (RnrSummaryRequest != null && RnrSummaryRequest.CoyId != null)
            {
                // The shared request object is updated to carry the page being fetched.
                RnrSummaryRequest.PagedRequest = request;
                try
                {
                    var data = await VMService.DataService.SSFinanceAPI.GetRNRAndHOBSummaryPaged(RnrSummaryRequest, token);
                    if (data != null && data.Result != null)
                    {
                        var vms = data.Result.Select(item => new BillInputsSalesInvResponseViewModel(item, NavigationContext)).ToList();
                        return new ScrollResult<List<BillInputsSalesInvResponseViewModel>>(
                            vms.ToList(), data.TotalPages, data.TotalRecords,
                            data.PageSize, data.PageNumber);
                    }
                }
                catch (OperationCanceledException)
                {
                }
            }
            return ScrollResult<List<BillInputsSalesInvResponseViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemsChanged(IEnumerable<BillInputsSalesInvResponseViewModel> items)
        {
            if (_salesInvoiceSelectionChanged != null)
            {
                // The owner's callback runs before the base selection handling.
                _salesInvoiceSelectionChanged();
            }
            base.OnSelectedItemsChanged(items);
        }
        public override void Cleanup()
        {
            // The callback is released before base cleanup, so later selection changes no longer
            // reach the owner.
            _salesInvoiceSelectionChanged = null;
            base.Cleanup();
        }
    }
}

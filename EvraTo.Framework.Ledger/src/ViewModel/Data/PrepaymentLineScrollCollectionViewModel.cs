/*
 * Loads a company's prepayment lines page by page for a scrolling list and passes the user's
 * selection to one handler. The base scroll collection calls GetItems with a paged request.
 * GetItems builds a filter from the company id, voucher-generated flag and date range stored at
 * construction. It then fetches one page from the accounts service and wraps each line in a view
 * model. Selecting an item forwards it through RaiseSelectedItemsChanged, and Cleanup clears that
 * handler.
 */
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EntityPrepaymentLineDetailResponse = EvraTo.Contracts.Custom.Accounts.EntityPrepaymentLineDetailResponse;


namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class PrepaymentLineScrollCollectionViewModel : BaseScrollCollection<EntityPrepaymentDocumentWrapperViewModel>
    {
        #region Events
        /// <summary>
        /// A plain delegate rather than an event, so assigning it replaces any earlier handler
        /// instead of adding one.
        /// </summary>
        public Action<EntityPrepaymentLineDetailResponseViewModel> RaiseSelectedItemsChanged;
        #endregion

        #region Variables

        private string _coyId;
        private bool _isGenerated;
        private DateTime? _fromDate;
        private DateTime? _toDate;

        #endregion

        #region Constructor
        public PrepaymentLineScrollCollectionViewModel(INavigationContext context
            , string coyId, bool isGenerated, DateTime? fromDate, DateTime? toDate) : base(context, false)
        {
            _coyId = coyId;
            _isGenerated = isGenerated;
            _fromDate = fromDate;
            _toDate = toDate;

        }
        #endregion

        protected override async Task<ScrollResult<List<EntityPrepaymentDocumentWrapperViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<EntityPrepaymentLineDetailResponse>> result = null;

            // The time of day is dropped, so 14:30 on a day becomes midnight of that day. A
            // missing bound becomes DateTime.MinValue or DateTime.MaxValue, which leaves that side
            // of the range open.
            DateTime fromDate = _fromDate != null ? new DateTime(_fromDate.Value.Year, _fromDate.Value.Month, _fromDate.Value.Day) : DateTime.MinValue;
            DateTime toDate = _toDate != null ? new DateTime(_toDate.Value.Year, _toDate.Value.Month, _toDate.Value.Day) : DateTime.MaxValue;
            EntityPrepaymentLineDetailRequest prepaymentRequest = new EntityPrepaymentLineDetailRequest()
            {
                CoyId=_coyId,
                IsVoucherGenerated=_isGenerated,
                FromDate=fromDate,
                ToDate=toDate
            };

            // A blank company id skips the service call, which leaves result null, so an empty
            // page is returned.
            if (!string.IsNullOrWhiteSpace(_coyId))
            {

                // A cancelled request is swallowed and also ends in the empty result rather than
                // an exception.
                try
                {
                    result = await VMService.DataService.AccountsServiceCoreAPI.GetEntityPrepaymentsPaged(new  Common.Model.Common.CorePagedRequest< EntityPrepaymentLineDetailRequest>(request,prepaymentRequest), token);
                }
                catch (OperationCanceledException) { }

            }

            if (result != null && result.Result != null && result.Result.Any())
            {
                var data = result.Result.Select(x => new EntityPrepaymentDocumentWrapperViewModel(NavigationContext, x)).ToList();

                // The total pages, record count, page size and page number are taken from the
                // service response, not from the request.
                return new ScrollResult<List<EntityPrepaymentDocumentWrapperViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<EntityPrepaymentDocumentWrapperViewModel>>.EmptyResult();
        }


        protected override void OnSelectedItemChanged()
        {
            // Clearing the selection does not notify the handler; only non-null items are passed
            // on.
            if (SelectedItem != null)
            {
                RaiseSelectedItemsChanged?.Invoke(SelectedItem);

            }
          
        }
        public override void Cleanup()
        {
            // Dropping the handler means this view model no longer holds or calls it once cleanup
            // has run.
            RaiseSelectedItemsChanged = null;
            base.Cleanup();
        }
    }
}

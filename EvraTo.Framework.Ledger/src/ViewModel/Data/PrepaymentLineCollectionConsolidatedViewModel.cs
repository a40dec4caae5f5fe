/*
 * Loads consolidated prepayment lines from the finance service one page at a time, wrapping each
 * returned line for display. The base scroll collection calls GetItems for every page it needs.
 * The company id and voucher-generated flag are set only in the constructor, so showing a
 * different company or flag needs a new instance. Selecting a row forwards it to whatever handler
 * the owner assigned, and Cleanup clears that handler before the base teardown.
 */
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    /// <summary>
    /// Paged list of one accounting company's consolidated prepayment lines, either those still
    /// waiting for a voucher or those already generated.
    /// </summary>
    public class PrepaymentLineCollectionConsolidatedViewModel : BaseScrollCollection<ConsolidatedPrepaymentDocumentWrapperViewModel>
    {
        #region Events
        /// <summary>
        /// This is a public delegate field rather than an event, so the owner assigns the handler
        /// directly and Cleanup can simply null it.
        /// </summary>
        public Action<ConsolidatedPrepaymentLineDetailResponseViewModel> RaiseSelectedItemsChanged;
        #endregion

        #region Variables

        private string _coyId;
        private bool _isGenerated;

        #endregion

        #region Constructor
        public PrepaymentLineCollectionConsolidatedViewModel(INavigationContext context, string coyId, bool isGenerated) : base(context, false)
        {
            _coyId = coyId;
            _isGenerated = isGenerated;
        }
        #endregion

        protected override async Task<ScrollResult<List<ConsolidatedPrepaymentDocumentWrapperViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // This stays null unless the service call completes, which sends skipped and cancelled
            // loads to the empty result below.
            PagedResponse<List<ConsolidatedPrepaymentLineDetailResponse>> result = null;

            // The date range stays open on both sides; the consolidated tab has no date filter.
            EntityPrepaymentLineDetailRequest prepaymentRequest = new EntityPrepaymentLineDetailRequest()
            {
                CoyId = _coyId,
                IsVoucherGenerated = _isGenerated,
                FromDate = DateTime.MinValue,
                ToDate = DateTime.MaxValue
            };

            // A blank company id skips the service call, so the page comes back empty.
            if (!string.IsNullOrWhiteSpace(_coyId))
            {
                // Only cancellation is swallowed here, so a cancelled load yields an empty page.
                // Any other exception from the service propagates to the caller.
                try
                {
                    result = await VMService.DataService.SSFinanceAPI.GetConsolidatedPrepaymentsPaged(new Common.Model.Common.CorePagedRequest<EntityPrepaymentLineDetailRequest>(request, prepaymentRequest), token);
                }
                catch (OperationCanceledException) { }
            }

            if (result != null && result.Result != null && result.Result.Any())
            {
                var data = result.Result.Select(x => new ConsolidatedPrepaymentDocumentWrapperViewModel(NavigationContext, x)).ToList();

                return new ScrollResult<List<ConsolidatedPrepaymentDocumentWrapperViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }

            return ScrollResult<List<ConsolidatedPrepaymentDocumentWrapperViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            // Only a non-null row is passed on to the owner.
            if (SelectedItem != null)
            {
                RaiseSelectedItemsChanged?.Invoke(SelectedItem);
            }
        }

        public override void Cleanup()
        {
            // Clearing the handler drops this instance's reference to the owner's callback, so
            // later selection changes call nothing.
            RaiseSelectedItemsChanged = null;
            base.Cleanup();
        }
    }
}

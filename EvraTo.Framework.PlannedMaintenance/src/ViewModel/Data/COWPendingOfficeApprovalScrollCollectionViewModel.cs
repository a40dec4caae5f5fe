/*
 * Supplies pages of work items pending office approval to a scrolling list, using the filter given
 * through SetRequest together with the paging details passed in by the base scroll collection.
 * AutoPage is switched on in the constructor, and the base class calls GetItems for each page. A
 * change of selection first invokes an external callback and then the base handling. Cleanup
 * clears both the callback and the stored filter.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.DataServices.Shared.Contracts;
using System.Collections.Generic;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Common;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class COWPendingOfficeApprovalScrollCollectionViewModel : BaseScrollCollection<WorkPlannedDetailResponseViewModel>
    {
        #region Declaration
        /// <summary>
        /// Optional hook run on every selection change; it is set to null during Cleanup.
        /// </summary>
        public Action RaiseExternalChanges;
        /// <summary>
        /// The filter sent with every page request, so SetRequest should be called before pages are
        /// loaded.
        /// </summary>
        private COWPendingApprovalsRequest _request;
        #endregion
        #region Constructor
        public COWPendingOfficeApprovalScrollCollectionViewModel(INavigationContext context) : base(context, false)
        {
            AutoPage = true;
        }
        #endregion
        #region Functions
        protected async override Task<ScrollResult<List<WorkPlannedDetailResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            AddIsBusy();
            var response = default(EvraTo.DataServices.Shared.PagedResponse<List<Framework.Common.Model.Marine.WorkPlanning.WorkPlannedDetailResponse>>);
            // Combines the paging request from the base class with the stored filter into the
            // single argument that the listing call expects.
            var corePagedRequest = new CorePagedRequest<COWPendingApprovalsRequest>(request, _request);
            try
            {
                response = await VMService
                                .DataService
                                .VesselPMSService
                                .GetCOWPendingOfficeApprovalListing(corePagedRequest, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Kept in finally so the busy count stays balanced even when the call is cancelled
                // or throws.
                RemoveIsBusy();
            }

            // A cancelled call or a missing result falls through to the empty result below rather
            // than returning null.
            if (response?.Result != null)
            {
                var data = response
                    .Result.Select(x => new WorkPlannedDetailResponseViewModel(x, NavigationContext, x.VesId))
                    .ToList();
                // The sort by VesId applies only to the rows of this page, not across pages: a
                // page with vessel ids 7, 3, 7 is returned as 3, 7, 7, while the next page is
                // sorted separately. The paging totals are passed through unchanged from the
                // response.
                return new ScrollResult<List<WorkPlannedDetailResponseViewModel>>(
                    data.OrderBy(x => x.VesId).ToList(),
                    response.TotalPages,
                    response.TotalRecords,
                    response.PageSize,
                    response.PageNumber);
            }
            return ScrollResult<List<WorkPlannedDetailResponseViewModel>>.EmptyResult();
        }
        protected override void OnSelectedItemChanged()
        {
            // The external callback runs before the base selection handling.
            this.RaiseExternalChanges?.Invoke();
            base.OnSelectedItemChanged();
        }
        public void SetRequest(COWPendingApprovalsRequest request)
        {
            _request = request;
        }
        public override void Cleanup()
        {
            RaiseExternalChanges = null;
            _request = null;
            base.Cleanup();
        }
        #endregion
    }
}

/*
 * Loads the pending permit approval detail rows for one request as soon as the collection is
 * built, and wraps each row in a view model that carries the current user's authority detail. The
 * constructor starts the load without awaiting it, so the collection starts empty and fills when
 * the data service call returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class COWPendingPermitApprovalDetailCollection : SpecialisedObservableCollection<COWPendingPermitApprovalDetailResponseViewModel>
    {
        #region Declaration
        private COWPendingPermitApprovalDetailRequest _request;
        private WorkPlanningCurrentUserDetail _userAuthorityDetail;
        #endregion
        #region Constructor
        public COWPendingPermitApprovalDetailCollection(INavigationContext context, COWPendingPermitApprovalDetailRequest request, WorkPlanningCurrentUserDetail userAuthorityDetail) : base(context)
        {
            this._request = request;
            this._userAuthorityDetail = userAuthorityDetail;
            // Not awaited, so construction returns before any rows arrive and callers must not
            // expect items yet.
            GetCOWPendingPermitApprovalDetailAsync();
        }
        #endregion
        #region Functions
        private async Task GetCOWPendingPermitApprovalDetailAsync()
        {
            List<COWPendingPermitApprovalDetailResponse> response = null;

            // The current token is released before a new one is taken, so this call runs under its
            // own token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                response = await VMService
                            .DataService
                            .VesselPMSService
                            .GetCOWPendingPermitApprovalDetail(
                                this._request,
                                token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs in finally so the busy count added above is taken off again whether the
                // call completes, is cancelled or throws.
                RemoveIsBusy();
            }
            // A cancelled call leaves response null and an empty list adds nothing, so in both
            // cases the collection stays unchanged.
            if (response != null && response.Any())
            {
                // Each row is stamped with the vessel id from the request, because the row view
                // model does not take it from its constructor arguments.
                AddRange(response.Select(x => new COWPendingPermitApprovalDetailResponseViewModel(x, NavigationContext, false, this._userAuthorityDetail)
                {
                    VesselId = this._request.VesselId
                }));
            }
        }
        #endregion
    }
}

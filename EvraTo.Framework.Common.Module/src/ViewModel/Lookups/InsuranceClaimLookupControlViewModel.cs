/*
 * Backs an insurance-claim lookup field for one vessel. Typed search text is sent with the vessel
 * id as a claim-number filter to the vessel service's paged linked-claim query, and each returned
 * claim is wrapped in a view model for the scrolling result list. The lookup button opens the full
 * insurance-claim lookup screen instead, passing it the vessel id and a callback that sets
 * SelectedItem when a claim comes back. Both paths read the vessel id from one field, so changing
 * VesselId affects the next query and the next lookup.
 */
using EvraTo.Contracts.Custom.Insurance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Resources.Common.General;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EvraTo.Framework.Common.Model.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{

    public class InsuranceClaimLookupControlViewModel : BaseLookupViewModel<LinkedInsuranceClaimResponseViewModel>
    {
        #region Declaration

        private string _vesselId;

        #endregion Declaration

        #region Constructor


        public InsuranceClaimLookupControlViewModel(
            INavigationContext context,
            string vesselId,
            Action<LinkedInsuranceClaimResponseViewModel> selectionAction)
            : base(context, selectionAction)
        {
            // Lookup is switched on here, but Lookup() still checks CanLookup() before it
            // navigates.
            AllowLookup = true;
            _vesselId = vesselId;
        }

        #endregion Constructor

        protected override async System.Threading.Tasks.Task<ScrollResult<List<LinkedInsuranceClaimResponseViewModel>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            PagedResponse<List<LinkedInsuranceClaimResponse>> result = null;
            var searchRequest = new LinkedInsuranceClaimRequest()
            {
                VesselId = _vesselId,
                ClaimNumber = searchText
            };

            if (searchRequest != null)
            {
                // The busy counter is raised only around the service call and lowered in finally,
                // so it is cleared whether the call succeeds, is cancelled or throws.
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.VesselServiceCoreAPI.GetLinkedInsuranceClaimsPaged(new CorePagedRequest<LinkedInsuranceClaimRequest>(request, searchRequest), token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                // Cancellation leaves result null and falls through to the empty result, as does a
                // response with no Result; otherwise the paging figures are copied from the
                // response unchanged.
                if (result != null && result.Result != null)
                {
                    List<LinkedInsuranceClaimResponseViewModel> data = result.Result.Select(x => new LinkedInsuranceClaimResponseViewModel(x, NavigationContext)).ToList();
                    return new ScrollResult<List<LinkedInsuranceClaimResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }
            return ScrollResult<List<LinkedInsuranceClaimResponseViewModel>>.EmptyResult();
        }

        #region LookupLogic
        protected override void Lookup()
        {

            if (CanLookup())
            {
                VMService.ModuleNavigationService.Common.NavigateToInsuranceClaimLookup(NavigationContext, _vesselId, SelectedItemChanged);
            }
        }

        private void SelectedItemChanged(object selectedClaim)
        {

            // Only a LinkedInsuranceClaimResponseViewModel updates the selection; null or any
            // other object is ignored.
            if (selectedClaim is LinkedInsuranceClaimResponseViewModel vmClaim)
            {
                SelectedItem = vmClaim;
            }
        }

        #endregion LookupLogic

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }
    }
}

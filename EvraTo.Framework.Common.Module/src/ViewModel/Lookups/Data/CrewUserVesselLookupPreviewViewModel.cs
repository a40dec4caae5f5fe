/*
 * Loads pages of vessel details for a lookup list from the crewing data service, sending the
 * current VesselFilter with each paged request. GetItems has no guard, so it calls the service
 * even when VesselFilter is null. Records are wrapped directly in BaseScrollItem, with no item
 * view model. The response's paging figures are passed on in the ScrollResult. Selection changes
 * are forwarded to OnSelectedItemChange.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;

using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class CrewUserVesselLookupPreviewViewModel : BaseScrollCollection<BaseScrollItem<VesselDetails>>
    {
        public CrewUserVesselLookupPreviewViewModel(VesselSearchItem vesselFilter)
        {
            _vesselFilter = vesselFilter;
        }

        #region Properties

        private VesselSearchItem _vesselFilter;
        public VesselSearchItem VesselFilter
        {
            get { return _vesselFilter; }
            // Public setter, so the filter can be replaced between page loads; the next GetItems
            // call sends the new value.
            set { _vesselFilter = value; }
        }
        public Action OnSelectedItemChange;
        #endregion

        #region Method

        protected async override Task<ScrollResult<List<BaseScrollItem<VesselDetails>>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            // The service call receives the token returned by CreateCurrentCancelationToken, not
            // the token parameter of this method.
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            AddIsBusy();

            PagedResponse<List<VesselDetails>> pagedResponse = null;
            try
            {
                pagedResponse = await VMService.DataService.CrewingDataserviceAPI.GetUserVesselsLookup(new CorePagedRequest<VesselSearchItem>(request, VesselFilter), cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs whether the call succeeds, is cancelled or throws, so each AddIsBusy here
                // is matched by one RemoveIsBusy.
                RemoveIsBusy();
            }

            // A cancelled call leaves pagedResponse null and produces the empty result.
            if (pagedResponse != null && pagedResponse.Result != null)
            {
                List<BaseScrollItem<VesselDetails>> result =
                    pagedResponse.Result.Select(x => new BaseScrollItem<VesselDetails>(x)).ToList();

                return new ScrollResult<List<BaseScrollItem<VesselDetails>>>
                (
                    result,
                    pagedResponse.TotalPages,
                    pagedResponse.TotalRecords,
                    pagedResponse.PageSize,
                    pagedResponse.PageNumber
                );
            }

            return ScrollResult<List<BaseScrollItem<VesselDetails>>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange();
            }
        }

        public override void Cleanup()
        {
            if (VesselFilter != null)
            {
                VesselFilter = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}

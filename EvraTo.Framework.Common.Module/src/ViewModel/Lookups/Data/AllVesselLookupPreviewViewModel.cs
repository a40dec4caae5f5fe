using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{

    /// <summary>
    /// Class used to display a list of vessels based in a filter
    /// </summary>
    public class AllVesselLookupPreviewViewModel : BaseScrollCollection<BaseScrollItem<VesselDetails>>
    {
        public AllVesselLookupPreviewViewModel(VesselSearchItem vesselFilter)
        {
            _vesselFilter = vesselFilter;
        }

        /// <summary>
        /// Gets the vessel filter.
        /// </summary>
        /// <value>The vessel filter.</value>
        public VesselSearchItem VesselFilter
        {
            get { return _vesselFilter; }
            set { _vesselFilter = value; }
        }
        private VesselSearchItem _vesselFilter;

        /// <summary>
        /// The on selected item change
        /// </summary>
        public Action OnSelectedItemChange;

        /// <summary>
        /// Gets a page of the vessels matching the vessel filter.
        /// </summary>
        /// <param name="request">The paging request.</param>
        /// <param name="token">The token.</param>
        /// <returns>The page of vessels, or an empty result when none are returned.</returns>
        protected override async Task<ScrollResult<List<BaseScrollItem<VesselDetails>>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // The token passed in is not used here; the request runs under the token from
            // CreateCurrentCancelationToken instead.
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            PagedResponse<List<VesselDetails>> data = await VMService.DataService.CrewingDataserviceAPI.GetVesselLookupPaged(new CorePagedRequest<VesselSearchItem>(request, VesselFilter), cancelToken);

            // When the service returns no result, the list gets an empty page rather than an
            // error.
            if (data.Result != null)
            {
                List<BaseScrollItem<VesselDetails>> vms = data.Result
                            .Select(x => new BaseScrollItem<VesselDetails>(x)).ToList();

                // Paging figures are passed through as the service reports them.
                return new ScrollResult<List<BaseScrollItem<VesselDetails>>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            return ScrollResult<List<BaseScrollItem<VesselDetails>>>.EmptyResult();

        }

        protected override void OnSelectedItemChanged()
        {
            // Listeners are told after the base class has changed the selection; with none
            // attached, nothing happens.
            OnSelectedItemChange?.Invoke();
        }

        public override void Cleanup()
        {
            // Dropping the filter lets it be released along with this list; the base cleanup still
            // runs afterwards.
            if (VesselFilter != null)
                VesselFilter = null;
            base.Cleanup();
        }
    }
}

/*
 * Provides the paged result list for the advanced vessel search and loads it from the HOB group
 * vessel service. It uses a filter object that its owner passes in and changes before each
 * refresh. Each load copies the current paging into that filter and wraps every returned vessel in
 * a scroll item. Selection changes are passed on through a single callback.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using EvraTo.Framework.Common.Model.CrewHOB;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class CrewHOBGroupVesselLookupPreviewViewModel : BaseScrollCollection<BaseScrollItem<HOBGroupVesselSearchResponse>>
    {
        /// <summary>
        /// Holds the request supplied by the owner, which the owner keeps and fills. The private
        /// setter means only this class can replace it, and Cleanup does so by setting it to null.
        /// </summary>
        private HOBGroupVesselSearchRequest _vesselFilter;

        public HOBGroupVesselSearchRequest VesselFilter
        {
            get
            {
                return _vesselFilter;
            }
            private set
            {
                _vesselFilter = value;
            }
        }

        /// <summary>
        /// Invoked each time the selected row changes, and left unset unless the owner assigns a
        /// handler.
        /// </summary>
        public Action OnSelectedItemChange;

        /// <summary>
        /// The vessels matching the given filter, which the owner keeps and fills.
        /// </summary>
        public CrewHOBGroupVesselLookupPreviewViewModel(HOBGroupVesselSearchRequest vesselFilter)
        {
            _vesselFilter = vesselFilter;
        }
        /// <summary>
        /// Forces a page size of 1000 and writes the paging into the shared filter, so the owner's
        /// request object also carries the last page that was loaded.
        /// </summary>
        protected override async Task<ScrollResult<List<BaseScrollItem<HOBGroupVesselSearchResponse>>>> GetItems(PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<HOBGroupVesselSearchResponse>> response = null;
            request.PageSize = 1000;
            VesselFilter.PageSize = request.PageSize;
            VesselFilter.PageNumber = request.PageNumber; 
            AddIsBusy();
            try
            {
                // To load the BaseScrollItem entity
                if (VesselFilter != null)
                {
                    response = await VMService.DataService.CrewHOBService.GetHOBGroupVesselsLookup(VesselFilter, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled call, a missing filter or a null result gives an empty scroll result.
            if ((response != null && response.Result != null))
            {
                var result = response.Result.Select(x => new BaseScrollItem<HOBGroupVesselSearchResponse>(x)).ToList();

                return new ScrollResult<List<BaseScrollItem<HOBGroupVesselSearchResponse>>>(result, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);

            }
            return ScrollResult<List<BaseScrollItem<HOBGroupVesselSearchResponse>>>.EmptyResult();
        }

        /// <summary>
        /// Does nothing when no handler is assigned.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
                OnSelectedItemChange();
        }
        /// <summary>
        /// Drops the shared filter and the selection handler, so this list no longer references its
        /// owner's request or callback after cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselFilter != null)
            {
                VesselFilter = null;
            }
            OnSelectedItemChange = null;
            base.Cleanup();
        }
    }
}

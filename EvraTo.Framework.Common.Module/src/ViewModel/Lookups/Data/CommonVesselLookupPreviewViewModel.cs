/*
 * Runs a vessel lookup search and exposes the whole result as a single page of a scrollable
 * collection. The filter comes from the constructor or VesselFilter. It is sent only when it has a
 * vessel name or an accounting company id; otherwise the list stays empty. Each
 * ManagementVesselDetail is wrapped in a VesselLookupWrapper and then in a scroll item. Cleanup
 * drops the filter and the callback before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class CommonVesselLookupPreviewViewModel : BaseScrollCollection<BaseScrollItem<VesselLookupWrapper>>
    {
        public CommonVesselLookupPreviewViewModel(VesselLookupSearchRequest vesselFilter)
        {
            _vesselFilter = vesselFilter;
        }

        private VesselLookupSearchRequest _vesselFilter;
        public VesselLookupSearchRequest VesselFilter { get { return _vesselFilter; } set { _vesselFilter = value; } }
        public Action OnSelectedItemChange;
        protected override async Task<ScrollResult<List<BaseScrollItem<VesselLookupWrapper>>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            AddIsBusy();
            List<ManagementVesselDetail> items = null;
            try
            {
                // Either field on its own is enough. A filter with both blank skips the call and
                // leads to the empty result.
                if (_vesselFilter != null && (!string.IsNullOrEmpty(_vesselFilter.VesselName) || !string.IsNullOrEmpty(_vesselFilter.AccountingCompanyId)))
                {
                       // The paging request is not passed on; the search returns every match in
                       // one call.
                       items = await VMService.DataService.SSMarineAPI.GetVesselLookupSearch(_vesselFilter, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (items != null && items.Any())
            {
                // The paging data is built here as one page holding every item, so 25 matches give
                // TotalPages 1 and TotalRecords 25. PageNumber is not set here.
                var data = new PagedResponse<List<BaseScrollItem<VesselLookupWrapper>>>()
                {
                    Result = items.Select(x => new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(x))).ToList(),
                    TotalPages = 1,
                    TotalRecords = items.Count(),
                    PageSize = 1
                };

                return new ScrollResult<List<BaseScrollItem<VesselLookupWrapper>>>(data.Result, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            return ScrollResult<List<BaseScrollItem<VesselLookupWrapper>>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange();
            }
        }

        /// <summary>
        /// Clearing the callback releases its subscriber and stops further notifications after
        /// cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _vesselFilter = null;
            OnSelectedItemChange = null;
            base.Cleanup();
        }
    }
}

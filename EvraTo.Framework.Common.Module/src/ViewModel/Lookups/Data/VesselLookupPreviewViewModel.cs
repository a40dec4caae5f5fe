/*
 * Runs a single-page vessel lookup for a scroll list. GetItems queries GetManagementVesselLookup
 * with the filter given at construction, but only when the filter has a vessel name or an
 * accounting company id. Each result is wrapped in a VesselLookupWrapper inside a BaseScrollItem
 * and reported as one page. Otherwise, or on cancellation, an empty result is returned. Selection
 * changes go to the OnSelectedItemChange callback. Cleanup drops the filter and the callback
 * before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public partial class VesselLookupPreviewViewModel : BaseScrollCollection<BaseScrollItem<VesselLookupWrapper>>
    {
        /// <summary>
        /// The filter is kept by reference and exposed as VesselFilter, so changes callers make to
        /// it apply at the next GetItems.
        /// </summary>
        public VesselLookupPreviewViewModel(ManagementVesselFilter vesselFilter)
        {
            _vesselFilter = vesselFilter;
        }

        // =====  Private  =====
        ManagementVesselFilter _vesselFilter;

        public ManagementVesselFilter   VesselFilter    { get { return _vesselFilter; } }
        public Action                   OnSelectedItemChange;
                
        protected override async Task<ScrollResult<List<BaseScrollItem<VesselLookupWrapper>>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // For example, a blank VesselName with a null AccountingCompanyId makes no service
            // call and returns EmptyResult.
            if (_vesselFilter != null && (!string.IsNullOrEmpty(_vesselFilter.VesselName) || !string.IsNullOrEmpty(_vesselFilter.AccountingCompanyId)))
            {
                try
                {
                    AddIsBusy();
                    List<ManagementVesselDetail> items = await VMService.DataService.VesselServiceCoreAPI.GetManagementVesselLookup(_vesselFilter, token);
                    
                    // Busy is removed in the finally block, so a null list, a cancellation or any
                    // other exception still clears it.
                    if (items != null)
                    {
                        // The whole list is reported as one page with TotalPages 1 and PageSize 1.
                        // PageNumber is never set, so whatever a new PagedResponse holds is passed
                        // on.
                        PagedResponse<List<BaseScrollItem<VesselLookupWrapper>>> data = new PagedResponse<List<BaseScrollItem<VesselLookupWrapper>>>();
                        data.Result =  items.Select(x => new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(x))).ToList();
                        data.TotalPages = 1;
                        data.TotalRecords = items.Count();
                        data.PageSize = 1;

                        return new ScrollResult<List<BaseScrollItem<VesselLookupWrapper>>>(data.Result, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                
            }

            // This is reached when the filter fails the check, when the service returns null, or
            // after a swallowed cancellation. Other exceptions propagate after the finally block.
            return ScrollResult<List<BaseScrollItem<VesselLookupWrapper>>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            OnSelectedItemChange?.Invoke();
        }

        /// <summary>
        /// The callback is nulled before base.Cleanup, so no selection change raised during the
        /// base cleanup reaches it.
        /// </summary>
        public override void Cleanup()
        {
            _vesselFilter = null;
            OnSelectedItemChange = null;
            base.Cleanup();
        }
    }
}

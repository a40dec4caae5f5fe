/*
 * Drives a vessel lookup control backed by the office inspection service. GetItems sends the
 * search text, wraps each returned vessel in a VesselLookupWrapper and hands the whole list back
 * as one page. Owners can also preset the selection in two ways. By id, the vessel's details are
 * fetched directly. By name, the same search GetItems runs is used and its first hit is taken.
 * Each service call is bracketed by AddIsBusy and RemoveIsBusy, and a cancellation ends in an
 * empty result or an unchanged selection.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Messaging;

using EvraTo.DataServices.Shared;
namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class MotoMocoVesselLookupConotrolViewModel : BaseLookupViewModel<BaseScrollItem<VesselLookupWrapper>>
    {
        public MotoMocoVesselLookupConotrolViewModel(INavigationContext navigationContext, System.Action<BaseScrollItem<VesselLookupWrapper>> selectionAction = null)
            : base(navigationContext, selectionAction)
        {
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<VesselLookupWrapper>>>> GetItems(PagedRequest request, string searchText,System.Threading.CancellationToken token)
        {
            // Blank or whitespace text returns empty at once, with no service call and no busy
            // state.
            if (string.IsNullOrWhiteSpace(searchText))
            {
                return ScrollResult<List<BaseScrollItem<VesselLookupWrapper>>>.EmptyResult();
            }

            try
            {
                AddIsBusy();
                var items = await VMService.DataService.OfficeInspectionService.GetMotoMocoVesselLookup(searchText, token);
                // Busy is released once, in the finally block, whether the call succeeds, is
                // cancelled or fails.

                if (items != null)
                {
                    // The service returns a plain list, so it is packed as a single page holding
                    // every match. PageNumber is left at its default value.
                    var data = new PagedResponse<List<BaseScrollItem<VesselLookupWrapper>>>()
                    {
                        Result = items.Select(x => new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(x))).ToList(),
                        TotalPages = 1,
                        TotalRecords = items.Count,
                        PageSize = 1
                    };
                    return new ScrollResult<List<BaseScrollItem<VesselLookupWrapper>>>(data.Result, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // This is reached when the search is cancelled or when the service returns null.
            return ScrollResult<List<BaseScrollItem<VesselLookupWrapper>>>.EmptyResult();
        }

        protected override void Lookup()
        {
            if (CanLookup())
            {
            }
        }

        //To set the Id of the Default Vessel Selection
        public async Task UpdateSelectionFromId(string id)
        {
            // The id path does not go through GetItems. The vessel's details are fetched and
            // wrapped with the navigation context, and a cancelled or null fetch keeps the current
            // selection.
            VesselDetails vessel = null;
            AddIsBusy();
            try
            {
                vessel = await VMService.DataService.OfficeInspectionService.GetVesselLightById(id);
            }
            catch (System.OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (vessel != null)
            {
                SelectedItem = new BaseScrollItem<VesselLookupWrapper>()
                {
                    Entity = new VesselLookupWrapper(vessel, NavigationContext)
                };
            }
        }

        /// <summary>
        /// The name is run through GetItems with a fresh PagedRequest, and the first match, in the
        /// order the service returns them, becomes the selection. An empty name or no match leaves
        /// SelectedItem unchanged.
        /// </summary>
        public async Task UpdateSelectionFromName(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                var search = await GetItems(new PagedRequest(), name, GetCurrentCancellationToken());
                if (search != null && search.Result.Any())
                {
                    SelectedItem = search.Result.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Accepts any object and ignores values that are not vessel scroll items, so a null or
        /// foreign value leaves SelectedItem as it is.
        /// </summary>
        private void SelectedItemChanged(object selectedVessel)
        {
            var selectedGridVesselItem = selectedVessel as BaseScrollItem<VesselLookupWrapper>;
            if (selectedGridVesselItem != null)
            {
                SelectedItem = selectedGridVesselItem;
            }
        }
    }
}

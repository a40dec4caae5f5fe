/*
 * Backs a component picker for a requisition. Search text is sent with the vessel id to the
 * procurement service's order-component lookup, and each returned ComponentDetail is wrapped as a
 * scroll item, keeping the service's paging figures. Lookup opens the advanced component lookup
 * instead, and its choice comes back through SelectedItemChanged into SelectedItem. The vessel id
 * is fixed at construction and the filter starts as ComponentName; neither has a setter here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using static EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.Enumerations;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class RequisitionComponentLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<ComponentDetail>>
    {
        private ComponentFilter? _selectedFilter;

        public ComponentFilter? SelectedFilter
        {
            get { return _selectedFilter; }
        }

        private string _vesselId;

        public string VesselId
        {
            get { return _vesselId; }
        }


        /// <summary>
        /// The selection action goes to the base lookup; the base's default-selection option is
        /// passed as false here. A null componentDetails leaves the picker with no item selected.
        /// </summary>
        public RequisitionComponentLookupControlViewModel(INavigationContext context, 
            string vesselId,
            ComponentDetail componentDetails,
            Action<BaseScrollItem<ComponentDetail>> selectionAction)
            : base(context, selectionAction, false)
        {
            _vesselId = vesselId;
            AllowLookup = true;
            if (componentDetails != null)
            {
                // Written to the field, as the other pickers do, so the caller's own component is
                // not handed back to its selection action while it builds the picker.
                _selectedItem = new BaseScrollItem<ComponentDetail>(componentDetails);
            }
            _selectedFilter = ComponentFilter.ComponentName;
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<ComponentDetail>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // The search runs only when the trimmed text is longer than 2 characters, a filter is
            // set and the vessel id is not blank. For example, " ab " trims to "ab" (length 2) and
            // returns the empty result without calling the service, while "abc" searches. Any
            // other case falls through to the empty result.
            if (!string.IsNullOrEmpty(searchText) &&
                searchText.Trim().Length > 2 &&
                SelectedFilter != null && 
                !string.IsNullOrWhiteSpace(VesselId))
            {
                SearchComponentRequest currentComponentRequest = new SearchComponentRequest();
                currentComponentRequest.VesselId = VesselId;

                if(SelectedFilter != null)
                {
                    if (SelectedFilter == ComponentFilter.ComponentName)
                    {
                        currentComponentRequest.ComponentName = searchText ?? "";
                    }
                    if (SelectedFilter == ComponentFilter.PartMakerReference)
                    {
                        currentComponentRequest.MakerReferenceNumber = searchText ?? "";
                    }
                    if (SelectedFilter == ComponentFilter.PartName)
                    {
                        currentComponentRequest.PartName = searchText ?? "";
                    }
                }

                // The request that is actually sent carries the vessel id and the untrimmed search
                // text as ComponentName, with an empty string in place of null.
                ComponentSearchRequest requestComponent = new ComponentSearchRequest()
                {
                    VesId = VesselId,
                    ComponentName = searchText?? ""
                };
                var data = await VMService.DataService.ProcurementServiceAPI.GetComponentsForOrderLookup(requestComponent, request, token);
                // A null response or a null Result list produces the empty result rather than an
                // error. Otherwise the page count, totals, page size and page number are copied
                // from the service response.
                if (data != null && data.Result != null)
                {
                    var vms = data.Result.Select(x => new BaseScrollItem<ComponentDetail>(x)).ToList();
                    return new ScrollResult<List<BaseScrollItem<ComponentDetail>>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }
            return ScrollResult<List<BaseScrollItem<ComponentDetail>>>.EmptyResult();
        }

        protected override void Lookup()
        {
            // Code search is off and the search-by-type dropdown is on. The callback passed in
            // lets the advanced lookup hand its chosen component back to this picker.
            ComponentLookupNavigationParameter componentLookupNavigationParameter = new ComponentLookupNavigationParameter()
            {
                VesselId = VesselId,
                SearchByComponentCode = false,
                EnableSearchByTypeDropdown = true,
                OnSelectedComponentChange = SelectedItemChanged,
            };
            VMService.ModuleNavigationService.Common
                .NavigateToComponentAdvanceLookup(NavigationContext, componentLookupNavigationParameter);
        }

        /// <summary>
        /// A null selection is ignored, so the previous item stays. A non-null one is set through
        /// the SelectedItem property, unlike the constructor, which writes the field directly.
        /// </summary>
        private void SelectedItemChanged(ComponentDetail selectedComponent)
        {
            if (selectedComponent != null)
            {
                SelectedItem = new BaseScrollItem<ComponentDetail>(selectedComponent);
            }
        }
    }
}

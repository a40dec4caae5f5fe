/*
 * Backs a vessel lookup that searches the user's vessels by name, with a flag for filtering TPA
 * vessels, and can also open a separate crewing user vessel lookup view. That view starts from the
 * current selection's vessel name or, if there is none, from the typed text. The vessel it returns
 * becomes SelectedItem. Both constructors enable the lookup, turn off automatic selection of a
 * single result and set the restricted search character count to 2. Only the second constructor
 * sets the TPA flag.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class CrewUserVesselLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<VesselDetails>>
    {
        /// <summary>
        /// False unless given to the second constructor. It is sent with each search and also
        /// passed to the lookup view.
        /// </summary>
        private bool _isFilterTPAUser;
        public CrewUserVesselLookupControlViewModel(INavigationContext context, System.Action<BaseScrollItem<VesselDetails>> selectionAction) : base(context, selectionAction)
        {
            AllowLookup = true;
            CanSelectSingleResultByDefault = false;
            RestrictedSearchCharacterCount = 2;
        }

        public CrewUserVesselLookupControlViewModel(INavigationContext context, System.Action<BaseScrollItem<VesselDetails>> selectionAction, bool isFilterTpaUser) : base(context, selectionAction)
        {
            AllowLookup = true;
            _isFilterTPAUser = isFilterTpaUser;
            CanSelectSingleResultByDefault = false;
            RestrictedSearchCharacterCount = 2;
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<VesselDetails>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            var vesselSearchItem = new VesselSearchItem();
            // Trim is called directly on searchText, so searchText must not be null here.
            vesselSearchItem.VesName = searchText.Trim();  //Added trim option to fix search based on vesselno for LCY-439257
            vesselSearchItem.IsFilterTPAVessels = _isFilterTPAUser;
            // The token parameter is not used; the service gets a token from
            // CreateCurrentCancelationToken.
            var cancelToken = CreateCurrentCancelationToken();
            PagedResponse<List<VesselDetails>> response = await VMService.DataService.CrewingDataserviceAPI.GetUserVesselsLookup(new CorePagedRequest<VesselSearchItem>(request, vesselSearchItem), cancelToken);

            if (response != null && response.Result != null)
            {
                var viewModels = response.Result.Select(x => new BaseScrollItem<VesselDetails>(x)).ToList();
                return new ScrollResult<List<BaseScrollItem<VesselDetails>>>(viewModels, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }
            else
            {
                return ScrollResult<List<BaseScrollItem<VesselDetails>>>.EmptyResult();
            }
        }

        protected override void Lookup()
        {
            // The navigation runs only when CanLookup allows it, but base.Lookup is called either
            // way.
            if (CanLookup())
            {
                // For example, with a vessel selected its VesselName seeds the view; with nothing
                // selected, the text typed so far does.
                var initialSearchText = SelectedItem != null && SelectedItem.Entity != null ? SelectedItem.Entity.VesselName : CurrentTextSearch;
                VMService.ModuleNavigationService.Common.CrewingUserVesselLookupViewNavigate(NavigationContext, initialSearchText, (selectedVessel) => SelectedItemChanged(selectedVessel), _isFilterTPAUser);
            }

            base.Lookup();
        }

        private void SelectedItemChanged(object selectedVessel)
        {
            // The callback hands back an object, so it is cast. A null result keeps the current
            // selection, and an object of any other type makes the cast throw.
            var _selectedVessel = (BaseScrollItem<VesselDetails>)selectedVessel;

            if (_selectedVessel != null)
            {
                 SelectedItem = _selectedVessel;
            }
        }
    }
}

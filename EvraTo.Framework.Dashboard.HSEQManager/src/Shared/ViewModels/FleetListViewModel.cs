/*
 * Loads the fleets the user can choose from, keeps the chosen one, and raises change notifications
 * on both through Set.
 */
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;


namespace EvraTo.Framework.Dashboard.HSEQManager.Shared.ViewModels
{
    public class FleetListViewModel : BaseViewModel
    {
        private List<UserFleet> _fleetOptions;

        public List<UserFleet> FleetOptions
        {
            get { return _fleetOptions; }
            set { Set<List<UserFleet>>(ref _fleetOptions, value); }
        }

        private UserFleet _selectedFleetOption;
        public UserFleet SelectedFleetOption
        {
            get { return _selectedFleetOption; }
            set { Set<UserFleet>(ref _selectedFleetOption, value); }
        }

        public async Task LoadVesselOptions()
        {
            try
            {
                // The filter string is passed unchanged to the service. If the service returns
                // null or the call throws, the empty catch leaves FleetOptions as it was.
                List<UserFleet> fleets = await VMService.DataService.VesselServiceCoreAPI.GetUserFleetsForDashboard("O,F,U,C");
                // OrderByDescending re-sorts the whole list by FltType, and because LINQ sorting
                // is stable, fleets with the same FltType keep their FltDesc order.
                if (fleets != null)
                    FleetOptions = fleets.OrderBy(x => x.FltDesc).OrderByDescending(x => x.FltType).ToList();
            }
            catch (Exception)
            { }                    

        }


    }
}

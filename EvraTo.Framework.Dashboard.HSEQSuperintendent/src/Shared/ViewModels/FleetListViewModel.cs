/*
 * Loads the fleets offered to the dashboard user and exposes them, along with the chosen fleet, as
 * properties that raise change notifications.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels
{
    public class FleetListViewModel : BaseViewModel
    {
        #region Members
        private List<UserFleet> _fleetOptions;
        private UserFleet _selectedFleetOption;
        #endregion

        #region Properties
        public List<UserFleet> FleetOptions { get => _fleetOptions; set => Set(ref _fleetOptions, value, nameof(FleetOptions)); }
        public UserFleet SelectedFleetOption { get => _selectedFleetOption; set => Set(ref _selectedFleetOption, value, nameof(SelectedFleetOption)); }
        #endregion

        #region Methods
        /// <summary>
        /// Any load failure is swallowed, and FleetOptions keeps its previous value.
        /// </summary>
        public async Task LoadVesselOptions()
        {
            try
            {
                var fleets = await VMService.DataService.VesselServiceCoreAPI.GetUserFleetsForDashboard("O,F,U");
                // A null result leaves FleetOptions as it was. LINQ sorting is stable, so sorting
                // by FltDesc and then by FltType descending groups the fleets by type, highest
                // first. Within each type they stay in FltDesc order. For example, type 2 fleets B
                // and A come out as A, B, ahead of all type 1 fleets.
                if (fleets != null)
                    FleetOptions = fleets.OrderBy(x => x.FltDesc).OrderByDescending(x=>x.FltType).ToList();
            }
            catch (Exception)
            {

            }
            
            if (this.FleetOptions == null)
                return;


        }
        #endregion
    }
}

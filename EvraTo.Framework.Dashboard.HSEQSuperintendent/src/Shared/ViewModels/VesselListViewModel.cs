/*
 * Loads the vessels available to the current user into a selection list and can prepend an
 * all-vessels entry. LoadVesselOptions fetches the list from the dashboard data service and stops
 * if it is null. Otherwise it inserts the extra entry at position 0 when asked.
 * SelectedVesselOption is left for the view to set.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.ViewModels
{
    public class VesselListViewModel : BaseViewModel
    {
        #region Constants
        /// <summary>
        /// Id given to the all-vessels entry, public so other code can recognise that entry.
        /// </summary>
        public const string AllVesselsId = "";
        private const string AllVesselsName = "All Vessels";
        #endregion

        #region Members
        private List<Sdcontracts.DtoClasses.VesselResponsibilityService> _vesselOptions;

        private Sdcontracts.DtoClasses.VesselResponsibilityService _selectedVesselOption;
        #endregion

        #region Properties
        public List<Sdcontracts.DtoClasses.VesselResponsibilityService> VesselOptions { get => _vesselOptions; set => Set(ref _vesselOptions, value, nameof(VesselOptions)); }
        public Sdcontracts.DtoClasses.VesselResponsibilityService SelectedVesselOption { get => _selectedVesselOption; set => Set(ref _selectedVesselOption, value, nameof(SelectedVesselOption)); }
        #endregion

        #region Methods
        public async Task LoadVesselOptions( bool allVessels = true)
        {
            VesselOptions = await VMService.DataService.SuperintendentDashboardService.GetVesselsForUser();

            if (this.VesselOptions == null)
                return;

            // The entry is inserted after VesselOptions has been assigned, so the insertion itself
            // raises no change notification for the list.
            if(allVessels)
            {
                var allVessel = new Sdcontracts.DtoClasses.VesselResponsibilityService
                {
                    VesselName = AllVesselsName,
                    VesselId = AllVesselsId
                };
                this.VesselOptions.Insert(0, allVessel);
            }
        }
        #endregion
    }
}

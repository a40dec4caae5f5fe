/*
 * Holds the vessels the user can choose from and the current choice. LoadVesselOptions replaces
 * VesselOptions with the service result. Unless allVessels is false, it also puts an all-vessels
 * entry at the front.
 */
using Sdcontracts;
using Sdcontracts.DtoClasses;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Dashboard.TechnicalDirector.Shared.Events;
using CommonServiceLocator;
using System.Windows;

namespace EvraTo.Framework.Dashboard.TechnicalDirector.Shared.ViewModels
{
    public class VesselListViewModel : BaseViewModel
    {
        public const string AllVesselsId = "";
        private const string AllVesselsName = "All Vessels";
        private List<VesselResponsibilityService> _vesselOptions;
        private VesselResponsibilityService _selectedVesselOption;

        public List<VesselResponsibilityService> VesselOptions
        {
            get
            {
                return _vesselOptions;
            }
            set
            {
                Set<List<VesselResponsibilityService>>(ref _vesselOptions, value, "VesselOptions");
            }
        }
        public VesselResponsibilityService SelectedVesselOption
        {
            get
            {
                return _selectedVesselOption;
            }
            set
            {
                Set(ref _selectedVesselOption, value, "SelectedVesselOption");
            }
        }

        public async Task LoadVesselOptions(bool allVessels = true)
        {
            // VesselOptions is assigned before the null check, so a null result leaves the list
            // null with no all-vessels entry. TileViewModel treats that as a finished load without
            // options.
            VesselOptions = await VMService.DataService.SuperintendentDashboardService.GetVesselsForUser();                

            if (VesselOptions == null) return;

            if (allVessels)
            {
                var allVessel = new VesselResponsibilityService() { VesselName = AllVesselsName, VesselId = AllVesselsId };
                // Inserts into the returned list in place. TileViewModel selects index 0 after
                // loading, so this entry becomes the initial selection.
                VesselOptions.Insert(0, allVessel);
            }
        }
    }
}

/*
 * Bindable vessel picker for tiles. It loads the current user's vessels from the superintendent
 * dashboard service and, when asked, adds an all-vessels entry at the front. Both the list and the
 * chosen option raise change notification.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sdcontracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.TechnicalManager.Shared.ViewModels
{
    public class VesselListViewModel : BaseViewModel
    {
        public const string AllVesselsId = "";
        const string AllVesselsName = "All Vessels";

        private List<VesselResponsibilityService> _vesselOptions;
        private VesselResponsibilityService _selectedVesselOption;

        public List<VesselResponsibilityService> VesselOptions
        {
            get { return _vesselOptions; }
            set { Set(ref _vesselOptions, value, "VesselOptions"); }
        }

        public VesselResponsibilityService SelectedVesselOption
        {
            get { return _selectedVesselOption; }
            set { Set(ref _selectedVesselOption, value, "SelectedVesselOption"); }
        }

        public async Task LoadVesselOptions(bool allVessels = true)
        {
            // Assigning the property raises notification once, before the entry is inserted. The
            // later insertion into the same list raises none.
            VesselOptions = await VMService.DataService.SuperintendentDashboardService.GetVesselsForUser();
            // A null result is kept as it is, and no all-vessels entry is added.
            if (VesselOptions == null) return;

            if (allVessels)
            {
                var allVessel = new VesselResponsibilityService { VesselName = AllVesselsName, VesselId = AllVesselsId };
                // Index 0 makes it the first option, which TileViewModel selects by default.
                VesselOptions.Insert(0, allVessel);
            }
        }
    }
}

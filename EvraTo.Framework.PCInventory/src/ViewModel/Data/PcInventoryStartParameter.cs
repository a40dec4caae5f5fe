/*
 * Carries the state a PC inventory view starts with: the selected job, the selected vessel menu
 * item, whether a vessel was clicked or the view was opened from the vessel dashboard, an optional
 * inventory status filter and an automatic scan switch. These properties store their values
 * through the base class Set helper. PciId, SearchText and IsAllDeviceSelected are plain
 * auto-properties that bypass it.
 */
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
namespace EvraTo.Framework.PCInventory.ViewModel.Data
{
    public class PcInventoryStartParameter : BaseViewModel
    {
        private string _selectedJobId;
        public string SelectedJobId
        {

            get { return _selectedJobId; }

            set
            {
                // Set receives the property expression, the backing field by reference and the new
                // value, and this same pattern repeats for each property below.
                Set(() => SelectedJobId, ref _selectedJobId, value);

            }
        }
        private UserMenuItem _selectedVessel;

        public UserMenuItem SelectedVessel
        {

            get { return _selectedVessel; }

            set
            {
                Set(() => SelectedVessel, ref _selectedVessel, value);

            }
        }
        private bool isVesselClicked;

        public bool IsVesselclicked
        {

            get { return isVesselClicked; }

            set
            {
                Set(() => IsVesselclicked, ref isVesselClicked, value);

            }
        }
        private bool _isFromVesselDashboard;

        public bool IsFromVesselDashboard
        {

            get { return _isFromVesselDashboard; }

            set
            {
                Set(() => IsFromVesselDashboard, ref _isFromVesselDashboard, value);

            }
        }
        /// <summary>
        /// Nullable so that no status can be chosen, which is distinct from any InventoryStatus
        /// value.
        /// </summary>
        private InventoryStatus? _selectedInventoryStatus;

        public InventoryStatus? SelectedInventoryStatus
        {

            get { return _selectedInventoryStatus; }

            set
            {
                Set(() => SelectedInventoryStatus, ref _selectedInventoryStatus, value);

            }
        }
        private bool _autoScan;
        public bool AutoScan
        {
            get { return _autoScan; }
            set
            {
                Set(() => AutoScan, ref _autoScan, value);
            }
        }
        /// <summary>
        /// Auto-properties: assigning these does not go through Set, unlike the properties above.
        /// </summary>
        public string PciId { get; set; }
        public string SearchText { get; set; }
        /// <summary>
        /// Nullable, so null is a third state besides all selected and not all selected.
        /// </summary>
        public bool? IsAllDeviceSelected { get; set; }



    }
}

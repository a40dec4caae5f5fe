/*
 * Shows the summary tab for one PC inventory record. Refresh takes the selected summary, starts an
 * asynchronous load of the full details from the vessel service, and sets the device flags
 * directly from the summary without waiting for that load. When the details arrive,
 * SetSoftwareDriveDetails empties the drive, physical drive and software collections and refills
 * them from the loaded entity, with software sorted by file name. Four relay commands flip
 * IsPhysicalDrive and IsWindowsUpdate. Cleanup releases the details view model and the drive and
 * software collections, and the parameterless constructor fills SoftwareList with sample rows for
 * the designer.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PcInventory;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.VesselDetails;

namespace EvraTo.Framework.PCInventory.ViewModel.Start.Overview
{
    public class OverviewViewModel : TabItemViewModel<PcInventorySummaryViewModel>
    {
        #region Private Members
        /// <summary>
        /// Replaced by a new wrapper on each successful load; its Entity is the source that
        /// SetSoftwareDriveDetails copies into the collections below.
        /// </summary>
        private PcInventoryDetailsViewModel _inventory;
        /// <summary>
        /// The collections are created once and refilled in place with Clear and AddRange rather
        /// than replaced, so a view bound to them keeps the same instance across loads.
        /// </summary>
        private SpecialisedObservableCollection<PcInventoryDriveDetails> _drivesList;
        private SpecialisedObservableCollection<PhysicalDriveDetails> _physicalDrivesList;
        private SpecialisedObservableCollection<PcInventorySoftwareDetails> _softwareList;
        /// <summary>
        /// Changed only by the four select and unselect commands; both start false.
        /// </summary>
        private bool _isPhysicalDrive;
        private bool _isWindowsUpdate;
        /// <summary>
        /// True when the summary's DeviceType is exactly "Desktop" or is null, empty or whitespace.
        /// </summary>
        private bool _isDeviceDesktop;
        private string _deviceType;
        private RelayCommand _driveSelectCommand;
        private RelayCommand _softwareSelectCommand;
        private RelayCommand _driveUnSelectCommand;
        private RelayCommand _softwareUnSelectCommand;
        #endregion

        #region Properties
        public PcInventoryDetailsViewModel Inventory
        {
            get => _inventory;
            set => Set(() => Inventory, ref _inventory, value);
        }
        public SpecialisedObservableCollection<PcInventoryDriveDetails> DrivesList
        {
            get => _drivesList;
            set => Set(() => DrivesList, ref _drivesList, value);
        }
        public SpecialisedObservableCollection<PhysicalDriveDetails> PhysicalDrivesList
        {
            get => _physicalDrivesList;
            set => Set(() => PhysicalDrivesList, ref _physicalDrivesList, value);
        }
        public SpecialisedObservableCollection<PcInventorySoftwareDetails> SoftwareList
        {
            get => _softwareList;
            set => Set(() => SoftwareList, ref _softwareList, value);
        }
        public bool IsPhysicalDrive
        {
            get => _isPhysicalDrive;
            set => Set(() => IsPhysicalDrive, ref _isPhysicalDrive, value);
        }
        public bool IsWindowsUpdate
        {
            get => _isWindowsUpdate;
            set => Set(() => IsWindowsUpdate, ref _isWindowsUpdate, value);
        }
        public bool IsDeviceDesktop
        {
            get => _isDeviceDesktop;
            set => Set(() => IsDeviceDesktop, ref _isDeviceDesktop, value);
        }
        public string DeviceType
        {
            get => _deviceType;
            set => Set(() => DeviceType, ref _deviceType, value);
        }
        /// <summary>
        /// Each command is created on first read and cached in its field, so every later read
        /// returns the same instance.
        /// </summary>
        public RelayCommand DriveSelectCommand => _driveSelectCommand ?? (_driveSelectCommand = new RelayCommand(DriveSelected));
        public RelayCommand SoftwareSelectCommand => _softwareSelectCommand ?? (_softwareSelectCommand = new RelayCommand(SoftwareSelected));
        public RelayCommand DriveUnSelectCommand => _driveUnSelectCommand ?? (_driveUnSelectCommand = new RelayCommand(DriveUnSelected));
        public RelayCommand SoftwareUnSelectCommand => _softwareUnSelectCommand ?? (_softwareUnSelectCommand = new RelayCommand(SoftwareUnSelected));
        #endregion

        /// <summary>
        /// Creates all three collections empty so the first load can AddRange into them straight
        /// away.
        /// </summary>
        public OverviewViewModel(INavigationContext context) : base(context,"SUMMARY", true,true)
        {
            DrivesList = new SpecialisedObservableCollection<PcInventoryDriveDetails>();
            PhysicalDrivesList = new SpecialisedObservableCollection<PhysicalDriveDetails>();
             SoftwareList = new SpecialisedObservableCollection<PcInventorySoftwareDetails>();
        }

        /// <summary>
        /// Designer-only constructor: only SoftwareList gets sample rows, and DrivesList and
        /// PhysicalDrivesList stay null.
        /// </summary>
        public OverviewViewModel() : base(NavigationContext.DesignContext(), "", true)
        {
            var swList = new SpecialisedObservableCollection<PcInventorySoftwareDetails>
            {
                new PcInventorySoftwareDetails { FileName = "ABBYY Lingvo x6", Version = "16.089", Vendor = "ABBYY Software", ProductName = "0A5D06F7 -529" },
                new PcInventorySoftwareDetails { FileName = "ADMIRALTY Digital Publications", Version = "18.1.0.57", Vendor = "UK Hydrographic Office", ProductName = "12C247A6-238" },
                new PcInventorySoftwareDetails { FileName = "ADMIRALTY\u00A0 e-NP Reader", Version = "1.3.1530", Vendor = "UKHO", ProductName = "5FDF7E94-238" },
                new PcInventorySoftwareDetails { FileName = "Adobe Acrobat XI Pro", Version = "11.0.22", Vendor = "Adobe Systems Incorporation", ProductName = "Adobe AIR" },
                new PcInventorySoftwareDetails { FileName = "Adobe Premiere Pro CC 2018", Version = "12.0.1", Vendor = "Adobe Systems Incorporation", ProductName = "Adobe Flash" },
                new PcInventorySoftwareDetails { FileName = "Adobe Reader 9.3", Version = "9.3.0", Vendor = "Adobe Systems Inc.", ProductName = "Adobe Flash" },
                new PcInventorySoftwareDetails { FileName = "Apple Application Support (32 - bit)", Version = "6.6", Vendor = "Adobe Systems Inc.", ProductName = "Adobe Flash" },
                new PcInventorySoftwareDetails { FileName = "Apple Software Update", Version = "2.6.0.1", Vendor = "Adobe Systems Inc.", ProductName = "Adobe Flash" },
                new PcInventorySoftwareDetails { FileName = "Apple Software Update", Version = "2.6.0.1", Vendor = "Adobe Systems Inc.", ProductName = "Adobe Flash" },
                new PcInventorySoftwareDetails { FileName = "Apple Software Update", Version = "2.6.0.1", Vendor = "Adobe Systems Inc.", ProductName = "Adobe Flash" },
                new PcInventorySoftwareDetails { FileName = "Apple Software Update", Version = "2.6.0.1", Vendor = "Adobe Systems Inc.", ProductName = "Adobe Flash" },
                new PcInventorySoftwareDetails { FileName = "Apple Software Update", Version = "2.6.0.1", Vendor = "Adobe Systems Inc.", ProductName = "Adobe Flash" },
                new PcInventorySoftwareDetails { FileName = "Apple Software Update", Version = "2.6.0.1", Vendor = "Adobe Systems Inc.", ProductName = "Adobe Flash" },
                new PcInventorySoftwareDetails { FileName = "Apple Software Update", Version = "2.6.0.1", Vendor = "Adobe Systems Inc.", ProductName = "Adobe Flash" },
                new PcInventorySoftwareDetails { FileName = "Apple Software Update", Version = "2.6.0.1", Vendor = "Adobe Systems Inc.", ProductName = "Adobe Flash" },
                new PcInventorySoftwareDetails { FileName = "Apple Software Update", Version = "2.6.0.1", Vendor = "Adobe Systems Inc.", ProductName = "Adobe Flash" },
                new PcInventorySoftwareDetails { FileName = "Apple Software Update", Version = "2.6.0.1", Vendor = "Adobe Systems Inc.", ProductName = "Adobe Flash" },
                new PcInventorySoftwareDetails { FileName = "Apple Software Update", Version = "2.6.0.1", Vendor = "Adobe Systems Inc.", ProductName = "Adobe Flash" }
            };

            SoftwareList = swList;
        }


        /// <summary>
        /// With a null parameter or a blank PciId nothing is loaded and the current data and flags
        /// stay as they are; base.Refresh runs in every case.
        /// </summary>
        public override void Refresh(PcInventorySummaryViewModel parameter)
        {
            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.PciId))
            {
                var cancelToken = GetCurrentCancellationToken();
                // The load is started but not awaited, so Refresh returns before the details
                // arrive and the flags below are set first.
                var task1 = GetInventoryDetails(parameter, cancelToken);
                // The comparison is case-sensitive: "Desktop", null or "" give true, while
                // "desktop" or "Laptop" give false.
                IsDeviceDesktop = (parameter.DeviceType == "Desktop" || string.IsNullOrWhiteSpace(parameter.DeviceType));
                DeviceType = parameter.DeviceType;
            }
            base.Refresh(parameter);
        }

        /// <summary>
        /// Awaits the service call for the summary's vessel and PC ids; a cancellation is swallowed
        /// and leaves the result null, so the UI is not updated for a cancelled request.
        /// </summary>
        private async Task GetInventoryDetails(PcInventorySummaryViewModel parameter, CancellationToken cancelToken)
        {
            PcInventoryDetails pcInventoryDetails = null;
            // The busy mark is added before the call and removed in finally, so it is cleared
            // whether the call succeeds, is cancelled or throws.
            AddIsBusy();
            try
            {
             
                pcInventoryDetails = await VMService.DataService.VesselServiceCoreAPI
                    .GetPcInventoryDetails(new GetPcInventoryDetailsRequest { vesId = parameter.VesId, PcId = parameter.PciId }, cancelToken);

            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A null result, whether from cancellation or from the service, leaves the previous
            // Inventory and lists in place.
            if (pcInventoryDetails != null)
            {
                Inventory = new PcInventoryDetailsViewModel(pcInventoryDetails, NavigationContext, false);
                // Without an Entity the lists are not rebuilt and keep the previous record's rows.
                if (Inventory != null && Inventory.Entity != null)
                {

                    SetSoftwareDriveDetails();
                }

            }

        }

        /// <summary>
        /// The unselect commands set their flag to true and the select commands set it to false.
        /// </summary>
        private void DriveUnSelected()
        {
            IsPhysicalDrive = true;
        }
        private void SoftwareUnSelected()
        {
            IsWindowsUpdate = true;
        }
        private void DriveSelected()
        {
            IsPhysicalDrive = false;
        }
        private void SoftwareSelected()
        {
            IsWindowsUpdate = false;
        }

        /// <summary>
        /// Expects Inventory and Inventory.Entity to be non-null, which the caller checks first.
        /// Each list is cleared before refilling so a second load replaces rows instead of
        /// appending, and a null or empty source list leaves its target empty.
        /// </summary>
        private void SetSoftwareDriveDetails()
        {
            if (DrivesList != null && DrivesList.Any())
                DrivesList.Clear();
            if (PhysicalDrivesList != null && PhysicalDrivesList.Any())
                PhysicalDrivesList.Clear();
            if (SoftwareList != null && SoftwareList.Any())
                SoftwareList.Clear();
            if (Inventory.Entity.DriveDetails != null && Inventory.Entity.DriveDetails.Any())
            {

                DrivesList.AddRange(Inventory.Entity.DriveDetails);
            }

            if (Inventory.Entity.PhysicalDriveDetails != null && Inventory.Entity.PhysicalDriveDetails.Any())
            {

                PhysicalDrivesList.AddRange(Inventory.Entity.PhysicalDriveDetails);
            }

            if (Inventory.Entity.SoftwareDetails != null && Inventory.Entity.SoftwareDetails.Any())
            {

                // OrderBy uses the default string comparer, so for example "Adobe Reader 9.3"
                // comes before "Apple Software Update" and entries with a null FileName come
                // first.
                SoftwareList.AddRange(Inventory.Entity.SoftwareDetails.OrderBy(x=>x.FileName));
            }
        }

        /// <summary>
        /// Inventory is cleaned up before its reference is dropped, and base.Cleanup runs last
        /// after the local state is released.
        /// </summary>
        public override void Cleanup()
        {
            if (Inventory != null)
            {
                Inventory.Cleanup();
                Inventory = null;
            }

            if (DrivesList != null)
            {
                DrivesList.Clear();
                DrivesList = null;
            }
            if (SoftwareList != null)
            {
                SoftwareList.Clear();
                SoftwareList = null;
            }
            base.Cleanup();
        }
    }
}

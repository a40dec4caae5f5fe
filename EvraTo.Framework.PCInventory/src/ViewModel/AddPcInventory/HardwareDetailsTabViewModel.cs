/*
 * Tab view model for the hardware section of a PC inventory entry, titled "HARDWARE" in the base
 * tab class. It keeps two collections, one of logical drives and one of physical drives. Each is
 * built with RaiseExternaChanges as its callback, so edits in either can reach the ExternalChanges
 * subscriber. Refresh fills both collections from a live scan of this machine when the inventory
 * is marked as scanned, and otherwise from the drive records stored on the inventory's entity.
 * Cleanup tears down the inventory and both collections before the base cleanup.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Contracts.Custom.PcInventory;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.PCInventory.ViewModel.Data;
using System.IO;
using System.Management;
using EvraTo.Framework.Common.Module.ViewModelBase.PCInventory;

namespace EvraTo.Framework.PCInventory.ViewModel.AddPcInventory
{
    public class HardwareDetailsTabViewModel : TabItemViewModel<PcInventoryDetailsViewModel>
    {


        #region Public Actions

        /// <summary>
        /// Invoked only through RaiseExternaChanges; set to null in Cleanup.
        /// </summary>
        public System.Action ExternalChanges;

        #endregion

        #region Fields

        private PcInventoryDetailsViewModel _inventory;
        private PcInventoryDrivesCollectionViewModel _drivesList;

        private PhysicalDrivesCollectionModel _physicalDrivesList;

        public PcInventoryDetailsViewModel Inventory
        {
            get { return _inventory; }
            set { Set(() => Inventory, ref _inventory, value); }
        }

        public PcInventoryDrivesCollectionViewModel DrivesList
        {
            get { return _drivesList; }
            set { Set(() => DrivesList, ref _drivesList, value); }
        }

        public PhysicalDrivesCollectionModel PhysicalDrivesList
        {
            get { return _physicalDrivesList; }
            set { Set(() => PhysicalDrivesList, ref _physicalDrivesList, value); }
        }

        #endregion

        #region Constructor

        public HardwareDetailsTabViewModel(INavigationContext context, PcInventoryDetailsViewModel InventoryDetail)
                  : base(context, "HARDWARE", true, false)
        {
            // Both collections get the same callback, so a change in either one goes through the
            // checks in RaiseExternaChanges.
            DrivesList = new PcInventoryDrivesCollectionViewModel(NavigationContext, RaiseExternaChanges);
            PhysicalDrivesList = new PhysicalDrivesCollectionModel(NavigationContext, RaiseExternaChanges);
        }

        /// <summary>
        /// Forwards a collection change to ExternalChanges only when a subscriber exists, Inventory
        /// is set and IsPcScanned is false. For a scanned PC, or before the first Refresh, the
        /// change is dropped.
        /// </summary>
        private void RaiseExternaChanges()
        {
            if (ExternalChanges != null)
            {
                if (Inventory != null)
                {
                    if (Inventory.IsPcScanned == false)
                    {
                        ExternalChanges();
                    }
                }
            }
        }

        #endregion




        #region Methods

        public override void Refresh(PcInventoryDetailsViewModel parameter)
        {
            if (parameter != null)
            {
                Inventory = parameter;
                Inventory.IsNet = true;
                Inventory.SetStartMarkDirty();

                if (Inventory.IsPcScanned == true)
                {
                    // The returned task is not awaited, so Refresh returns before the scan
                    // finishes and the drive lists fill in afterwards.
                    GetDriveDetails();
                }
                else
                {
                    // Existing items are cleaned up before being removed. Both lists are then
                    // rebuilt with one view model per stored record, and a null Entity or null
                    // record list leaves that list empty.
                    if (DrivesList != null && DrivesList.Any())
                    {
                        DrivesList.CleanupItems();
                        DrivesList.Clear();
                    }
                    if (PhysicalDrivesList != null && PhysicalDrivesList.Any())
                    {
                        PhysicalDrivesList.CleanupItems();
                        PhysicalDrivesList.Clear();
                    }


                    if (Inventory.Entity != null && Inventory.Entity.DriveDetails != null)
                    {
                        foreach (var item in Inventory.Entity.DriveDetails)
                        {
                            DrivesList.Add(new PcInventoryDriveDetailsViewModel(item, this.NavigationContext));
                        }
                    }

                    if (Inventory.Entity != null && Inventory.Entity.PhysicalDriveDetails != null)
                    {
                        foreach (var item in Inventory.Entity.PhysicalDriveDetails)
                        {
                            PhysicalDrivesList.Add(new PhysicalDriveDetailsViewModel(item, this.NavigationContext));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears both lists, then reads the logical drives and the WMI Win32_DiskDrive class on
        /// background tasks, one after the other. A failure in either read is logged without an
        /// alert and leaves its result null, so the matching list stays empty while the other is
        /// still filled. Items are added after the awaits, on the caller's synchronization context
        /// when one was captured.
        /// </summary>
        private async Task GetDriveDetails()
        {
            if (PhysicalDrivesList != null && PhysicalDrivesList.Any())
            {
                PhysicalDrivesList.Clear();
            }

            if (DrivesList != null && DrivesList.Any())
            {
                DrivesList.CleanupItems();
                DrivesList.Clear();
            }

            DriveInfo[] driveInfoList = null;
            ManagementObjectCollection physicalDrivesList = null;

            await Task.Run(() =>
            {
                try
                {
                    driveInfoList = DriveInfo.GetDrives();
                }
                catch (Exception ex)
                {
                    VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                }
            });

            await Task.Run(() =>
            {
                try
                {
                    WqlObjectQuery wqlObjectQuery = new WqlObjectQuery("SELECT * FROM Win32_DiskDrive");
                    ManagementObjectSearcher managementObjectSearcher = new ManagementObjectSearcher(wqlObjectQuery);
                    physicalDrivesList = managementObjectSearcher.Get();
                }
                catch (Exception ex)
                {
                    VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                }
            });

            try
            {
                // An exception while building entries stops the loop and is logged; drives added
                // before it stay in the list.
                if (driveInfoList != null && driveInfoList.Any())
                {
                    foreach (DriveInfo driveInfo in driveInfoList)
                    {
                        if (driveInfo != null)
                        {
                            // Only fixed drives are listed; removable, network, optical and other
                            // drive types are skipped.
                            if (driveInfo.DriveType == DriveType.Fixed)
                            {
                                // Sizes are stored as strings in gigabytes with at most two
                                // decimals and trailing zeros dropped, using the current culture's
                                // separator. For example, 1610612736 bytes gives 1.5 and
                                // 500107862016 bytes gives 465.76.
                                DrivesList.Add(new PcInventoryDriveDetailsViewModel(new PcInventoryDriveDetails
                                {
                                    DriveLetter = driveInfo.Name,
                                    Size = string.Format("{0:0.##}", BytesToGb(driveInfo.TotalSize)).ToString(),
                                    FreeSpace = string.Format("{0:0.##}", BytesToGb(driveInfo.AvailableFreeSpace)).ToString(),
                                    Type = driveInfo.DriveType.ToString()
                                }, this.NavigationContext));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
            }

            try
            {
                // As with logical drives, an exception stops the loop, is logged, and keeps the
                // entries already added.
                if (physicalDrivesList != null)
                {
                    foreach (ManagementObject drive in physicalDrivesList)
                    {
                        // Caption fills DriveLetter. Any property that cannot be read comes back
                        // null from GetPropertyValue, and the string cast passes that null
                        // through.
                        PhysicalDrivesList.Add(new PhysicalDriveDetailsViewModel(new PhysicalDriveDetails
                        {
                            DriveLetter = (string)GetPropertyValue(drive, "Caption"),
                            Manufacturer = (string)GetPropertyValue(drive, "Manufacturer"),
                            Description = (string)GetPropertyValue(drive, "Description"),
                        }, this.NavigationContext));

                    }
                }
            }
            catch (Exception ex)
            {
                VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
            }


        }

        /// <summary>
        /// Wraps the WMI property read so that a ManagementException yields null and is logged with
        /// the property name instead of ending the loop over drives; other exception types reach
        /// the caller's catch.
        /// </summary>
        public Object GetPropertyValue(ManagementObject wmiObj, String propertyName)
        {
            Object Result;
            try
            {
                Result = wmiObj.GetPropertyValue(propertyName);
            }
            catch (ManagementException e)
            {
                Result = null;
                this.VMService.LoggerService.ErrorWithoutAlert(e.Message + "\nProperty Name : " + propertyName, e);
            }
            return (Result);
        }
        /// <summary>
        /// Converts bytes to binary gigabytes by dividing by 1024 three times in floating point. So
        /// 1073741824 gives 1.0, and small values keep their fraction rather than truncating to
        /// zero.
        /// </summary>
        public double BytesToGb(long bytes)
        {
            return bytes / 1024.0 / 1024.0 / 1024.0;
        }
        /// <summary>
        /// Replaces the inventory and both collections with new empty instances; the new
        /// collections are wired to RaiseExternaChanges just as in the constructor.
        /// </summary>
        public void ClearTabDetails()
        {
            Inventory = new PcInventoryDetailsViewModel();
            DrivesList = new PcInventoryDrivesCollectionViewModel(NavigationContext, RaiseExternaChanges);
            PhysicalDrivesList = new PhysicalDrivesCollectionModel(NavigationContext, RaiseExternaChanges);

        }

        #endregion


        /// <summary>
        /// Cleanup function to cleanup opened resources that needs to be cleared on exit here.
        /// </summary>
        public override void Cleanup()
        {
            // Each member is cleaned up before its reference is dropped, and ExternalChanges is
            // detached before the base cleanup runs.
            if (_inventory != null)
            {
                _inventory.Cleanup();
                _inventory = null;
            }
            if (DrivesList != null)
            {
                DrivesList.Cleanup();
                DrivesList = null;
            }
            if (PhysicalDrivesList != null)
            {
                PhysicalDrivesList.Cleanup();
                PhysicalDrivesList = null;
            }
            ExternalChanges = null;
            base.Cleanup();
        }
    }
}

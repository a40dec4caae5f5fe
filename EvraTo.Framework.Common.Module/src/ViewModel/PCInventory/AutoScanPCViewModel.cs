/*
 * Runs a PC inventory dialog. The user confirms or enters the PC's location, and a background scan
 * then gathers hardware, OS, software, drive, network and update data through WMI and the .NET
 * network APIs and saves it through the vessel service API. RefreshAsync takes the
 * PcInventoryDetails passed in, picks the first-scan or re-scan header, stamps the audit time and
 * loads the antivirus lookup list into _antivirusSoftwareDetail. Save validates the location and
 * checks the registry inventory id against the record's PciId. It then starts the scan on a
 * BackgroundWorker and closes the dialog straight away, so the scan goes on mutating the same
 * PcInventoryDetails object afterwards. After a save that reports affected records, the returned
 * PciId is written to the registry and a success alert is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.PcInventory;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.PCInventory
{
    public partial class AutoScanPCViewModel : BaseNavigationViewModel
    {
        private bool _canClose;
        /// <summary>
        /// Antivirus lookup entries loaded by RefreshAsync. The scan uses them only as a fallback
        /// to tag installed software as antivirus when the Security Center query tagged nothing, so
        /// it is null if Save runs before the lookup finishes.
        /// </summary>
        private List<Lookup> _antivirusSoftwareDetail;
        /// <summary>
        /// Inventory id read from the registry by Save. It keeps its value from an earlier Save if
        /// a later registry read throws.
        /// </summary>
        private string _pcInventoryId;
        private string _headerMessage;
        private string _pcLocation;
        private PcInventoryDetails _pcInventoryDetail;
        private RelayCommand _saveCommand;
        public string HeaderMessage
        {
            get { return _headerMessage; }
            set { Set(() => HeaderMessage, ref _headerMessage, value); }
        }
        public string PcLocation
        {
            get { return _pcLocation; }
            set { Set(() => PcLocation, ref _pcLocation, value); }
        }
        public PcInventoryDetails PcInventoryDetail
        {
            get { return _pcInventoryDetail; }
            set { Set(() => PcInventoryDetail, ref _pcInventoryDetail, value); }
        }
        public RelayCommand SaveCommand
        {
            // The command is created lazily on first access. Cleanup nulls the field, so a later
            // access builds a new command.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save)); }
        }
        public AutoScanPCViewModel()
            : base("Alert", "Alert", default(BaseIconViewModel))
        {
            // Sample data so the designer can render the dialog. The same validation rule is still
            // registered below.
            if (IsInDesignMode)
            {
                PcInventoryDetail = new PcInventoryDetails() { Location = "Location12" };
                HeaderMessage = "This PC needs to be scanned, please enter its location and then click save.\nWhile the scan is running you can continue to use ShipSure but please don't close ShipSure until it is complete.";
            }

            // Registers the non-blank location rule that Validate checks in Save.
            CreateValidation();
        }
        public override async Task RefreshAsync(object parameter)
        {
            // A parameter that is not a PcInventoryDetails leaves the property null and skips the
            // rest, so no antivirus lookup is loaded.
            PcInventoryDetail = parameter as PcInventoryDetails;
            if (PcInventoryDetail != null)
            {
                // An empty PciId means the PC has no saved inventory record yet, so the first-scan
                // wording is used. Otherwise the re-scan wording asks the user to review the
                // existing location.
                if (string.IsNullOrWhiteSpace(PcInventoryDetail.PciId))
                {
                    HeaderMessage = "This PC needs to be scanned, please enter its location and then click save.\nWhile the scan is running you can continue to use ShipSure but please don't close ShipSure until it is complete.";
                }
                else
                {
                 HeaderMessage = "This PC needs to be re-scanned, please review its location.\nUpdate this location if required and then click save.\nWhile the scan is running you can continue to use ShipSure but please don't close ShipSure until it is complete.";
                }
                // The editable location is copied into PcLocation and written back to the record
                // only in Save, so closing without saving leaves Location unchanged.
                PcLocation = PcInventoryDetail.Location;
                // Rebuilds the current time from its parts so the sub-second portion is dropped,
                // giving the audit time whole-second precision.
                PcInventoryDetail.AuditDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
                // Releases any previous token before creating a new one, so only the latest
                // refresh owns the current cancellation token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                await GetAntivirusSoftwareDetails(token);
            }
        }

        public override bool CanClose()
        {
            // The base navigation logic asks this before closing. It stays false until Save
            // succeeds, so the dialog cannot be closed without a valid save.
            return _canClose;
        }

        private void Save()
        {
            // Validate runs the location rule from CreateValidation. A blank or whitespace
            // location stops the save here.
            if (Validate())
            {
                if (PcInventoryDetail != null)
                {
                    try
                    {
                        // A registry read failure is only logged. The comparison below then uses
                        // whatever _pcInventoryId already held.
                        _pcInventoryId = SharedFunctions.GetInventoryIdFromRegistry();
                    }
                    catch (Exception ex)
                    {                        
                        VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                    }
                    // Blocks the scan only when both ids are present and differ. If either is
                    // empty, for example on a first scan with no registry value, the scan
                    // proceeds.
                    if(!string.IsNullOrWhiteSpace(_pcInventoryId) && !string.IsNullOrWhiteSpace(PcInventoryDetail.PciId) && !_pcInventoryId.Equals(PcInventoryDetail.PciId))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot scan as the current entry doesn't match with the PC identification stored in the registry.");
                        return;
                    }
                    // Location is copied back before the scan starts, because the background save
                    // sends this same object.
                    PcInventoryDetail.Location = PcLocation;
                    // Starts the scan without awaiting it. The dialog closes right after, while
                    // the scan and the save run in the background.
                    AutoScanPCDetail(PcInventoryDetail);
                    // Must be set before CloseAfterSave, since CanClose returns this flag and a
                    // false value would keep the dialog open.
                    _canClose = true;
                    CloseAfterSave();
                }
            }
        }
        private void AutoScanPCDetail(PcInventoryDetails detail)
        {
            // A new worker is created per Save and disposed in its completed handler.
            BackgroundWorker bgWorker = new BackgroundWorker();
            bgWorker.DoWork += new DoWorkEventHandler(BackgroundWorker_DoWork);
            bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorker_RunWorkerCompleted);
            // The detail object is passed as the worker argument and read back in
            // BackgroundWorker_DoWork.
            bgWorker.RunWorkerAsync(detail);
        }

        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs eventArgs)
        {
            (sender as BackgroundWorker)?.Dispose();
        }

        /// <summary>
        /// Declared async void, so the DoWork handler hands control back to the worker at its first
        /// incomplete await, and the rest of AutoScanPCDetailAsync continues as its own
        /// asynchronous work.
        /// </summary>
        private async void BackgroundWorker_DoWork(object sender, DoWorkEventArgs eventArgs)
        {
            PcInventoryDetails parameters = null;
            // Only a non-null PcInventoryDetails argument starts a scan. Anything else leaves the
            // handler with nothing to do.
            if(eventArgs != null && eventArgs.Argument != null && eventArgs.Argument is PcInventoryDetails)
            {
                parameters = eventArgs.Argument as PcInventoryDetails;
            }
            if(parameters != null)
            {
                await AutoScanPCDetailAsync(parameters);
            }          
        }

        private void CreateValidation()
        {
            // Returning null means valid. Any blank or whitespace location yields the error text
            // shown to the user.
            AddPropertyValidation(() => PcLocation, () => string.IsNullOrWhiteSpace(PcLocation) ? "Location cannot be blank." : null);                      
        }
        
        /// <summary>
        /// Fills the detail in stages: machine data, installed software with antivirus tagging,
        /// fixed and physical drives, then a save. Each stage has its own try/catch, so a failure
        /// in one stage is logged and later stages still run with whatever was collected.
        /// </summary>
        private async Task AutoScanPCDetailAsync(PcInventoryDetails detail)
        {
            try
            {
                // The WMI and network queries in GetPCDetails run on a thread-pool thread. They
                // write straight into the same detail object.
                await Task.Run(() =>
                {
                    GetPCDetails(detail);
                });

                //WRITING SOFTWARE DETAILS
                if (detail.SoftwareDetails != null && detail.SoftwareDetails.Any())
                {
                    // Existing lists are cleared and reused rather than replaced, so each scan
                    // reports only what it finds now.
                    detail.SoftwareDetails.Clear();
                }
                else if (detail.SoftwareDetails == null)
                {
                    detail.SoftwareDetails = new List<PcInventorySoftwareDetails>();
                }

                ManagementObjectCollection mosoftwareList = null;
                ManagementObjectCollection antiVirusList = null;

                List<PcInventorySoftwareDetails> antiVirusDetail = new List<PcInventorySoftwareDetails>();

                // Each WMI query runs in its own Task.Run, one after another. A query failure is
                // logged and leaves its collection null, which the processing below treats as no
                // results.
                await Task.Run(() =>
                {
                    //WRITING ALL PROGRAMS LIST
                    ManagementObjectSearcher mosoftware = new ManagementObjectSearcher("SELECT * FROM Win32_Product");
                    try
                    {
                        mosoftwareList = mosoftware.Get();
                    }
                    catch (Exception ex)
                    {
                        VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                    }                    
                });

                await Task.Run(() =>
                {
                    // Queries the Security Center namespace on the local machine, named by its
                    // machine name, for registered antivirus products.
                    ManagementObjectSearcher antiVirus = new ManagementObjectSearcher("\\\\" + Environment.MachineName + "\\root\\SecurityCenter2", "Select * from AntivirusProduct");
                    try
                    {
                        antiVirusList = antiVirus.Get();
                    }
                    catch (Exception ex)
                    {
                        VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                    }                    
                });
                
                // A single try covers the product loop and both antivirus passes. An exception,
                // such as an install date in an unexpected format, ends all three and keeps only
                // the entries added before it.
                try
                {
                    if (mosoftwareList != null)
                    {
                        foreach (ManagementObject mo in mosoftwareList)
                        {
                            // InstallState stays 0 when the property is missing or not numeric, so
                            // such products are skipped.
                            int installState = 0;
                            if (GetPropertyValue(mo, "InstallState") != null)
                            {
                                // Only products whose InstallState parses to 5 and that have a
                                // non-blank name are recorded.
                                Int32.TryParse(GetPropertyValue(mo, "InstallState").ToString(), out installState);
                            }
                            if(!string.IsNullOrWhiteSpace((string)GetPropertyValue(mo, "Name")) && installState == 5)
                            {
                                // InstallDate must be exactly eight digits in year-month-day order
                                // for ParseExact. A missing value gives default(DateTime), and any
                                // other format throws.
                                var softwares = new PcInventorySoftwareDetails
                                {
                                    FileName = (string)GetPropertyValue(mo, "Name"),
                                    Vendor = (string)GetPropertyValue(mo, "Vendor"),
                                    Version = (string)GetPropertyValue(mo, "Version"),
                                    Description = (string)GetPropertyValue(mo, "Description"),
                                    InstalledDate = (GetPropertyValue(mo, "InstallDate") != null ? DateTime.ParseExact(GetPropertyValue(mo, "InstallDate").ToString(), "yyyyMMdd", CultureInfo.InvariantCulture) : default(DateTime))
                                };
                                // The version reported by Win32_Product is overwritten below for
                                // the desktop product, using the running module's DesktopVersion
                                // when that is non-blank.
                                detail.SoftwareDetails.Add(softwares);
                            }
                        }

                        // Updating the desktop version
                        string desktopVersion = ServiceLocator.Current.GetInstance<IModuleService>().DesktopVersion;
                        // Only the first entry with that exact product name is updated.
                        if(!string.IsNullOrWhiteSpace(desktopVersion) && detail.SoftwareDetails.Any(x => x.FileName == "ShipSure 2.0 - Desktop"))
                        {
                            detail.SoftwareDetails.FirstOrDefault(x => x.FileName == "ShipSure 2.0 - Desktop").Version = desktopVersion;
                        }
                    }
                    if (antiVirusList != null)
                    {
                        // Each Security Center product becomes a temporary entry holding only its
                        // display name and timestamp. The timestamp is kept as the raw string in
                        // UpdatedDate.
                        foreach (ManagementObject searchResult in antiVirusList)
                        {
                            var antiVirus = new PcInventorySoftwareDetails
                            {
                                FileName = (string)GetPropertyValue(searchResult, "displayName"),
                                UpdatedDate = (string)GetPropertyValue(searchResult, "timestamp")
                            };
                            antiVirusDetail.Add(antiVirus);
                        }
                    }
                    // Both passes need at least one installed product. If the product query found
                    // none, antivirus products are not added to the list at all.
                    if (antiVirusDetail != null && antiVirusDetail.Any() && detail != null && detail.SoftwareDetails != null && detail.SoftwareDetails.Any())
                    {
                        foreach (var item in antiVirusDetail)
                        {
                            // Matches when the antivirus display name contains an installed
                            // product name. For example, "Alpha Guard Pro" matches an installed
                            // "Alpha Guard", and only the first such product is tagged and given
                            // the timestamp. A null display name throws here and ends the block.
                            var searchSoftware = detail.SoftwareDetails.FirstOrDefault(x => item.FileName.Contains(x.FileName));
                            if(searchSoftware != null)
                            {
                                searchSoftware.Type = SoftwareType.Antivirus.GetKeyValue();
                                searchSoftware.UpdatedDate = item.UpdatedDate;
                            }
                        }
                        // This second pass runs after all tagging, so it adds only antivirus
                        // products that matched no installed product. The display name doubles as
                        // the description.
                        foreach (var item in antiVirusDetail)
                        {
                            var searchSoftware = detail.SoftwareDetails.FirstOrDefault(x => item.FileName.Contains(x.FileName));
                            if (searchSoftware == null)
                            {
                                detail.SoftwareDetails.Add(new PcInventorySoftwareDetails() { FileName = item.FileName, Description = item.FileName, UpdatedDate = item.UpdatedDate, Type = SoftwareType.Antivirus.GetKeyValue() });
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
                    // Fallback tagging runs only when no entry is already typed as antivirus. It
                    // uses the lookup loaded in RefreshAsync.
                    if (_antivirusSoftwareDetail != null && _antivirusSoftwareDetail.Any() && detail.SoftwareDetails != null && !detail.SoftwareDetails.Any(x => x.Type == SoftwareType.Antivirus.GetKeyValue()))
                    {
                        foreach (var antivirusDetail in _antivirusSoftwareDetail)
                        {
                            // The direction is reversed from the Security Center match. Here the
                            // installed name must contain the lookup's Description, and every
                            // matching product is tagged, not just the first.
                            var softwareDetail = detail.SoftwareDetails.Where(x => x.FileName.Contains(antivirusDetail.Description)).ToList();
                            if(softwareDetail != null && softwareDetail.Any())
                            {
                                foreach (var details in softwareDetail)
                                {
                                    details.Type = SoftwareType.Antivirus.GetKeyValue();
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                }

                //WRITING DRIVE DETAILS
                if (detail.DriveDetails != null && detail.DriveDetails.Any())
                {
                    detail.DriveDetails.Clear();
                }
                else if (detail.DriveDetails == null)
                {
                    detail.DriveDetails = new List<PcInventoryDriveDetails>();
                }

                // Physical drive details are cleared or created the same way as the logical drive
                // list.
                if (detail.PhysicalDriveDetails != null && detail.PhysicalDriveDetails.Any())
                {
                    detail.PhysicalDriveDetails.Clear();
                }
                else if (detail.PhysicalDriveDetails == null)
                {
                    detail.PhysicalDriveDetails = new List<PhysicalDriveDetails>();
                }

                DriveInfo[] driveInfoList = null;
                ManagementObjectCollection physicalDrivesList = null;

                await Task.Run(() =>
                {
                    //WRITING LOGICAL DRIVE LIST
                    try
                    {
                        // DriveInfo.GetDrives lists every logical drive. Only fixed drives are
                        // kept when the list is processed below.
                        driveInfoList = DriveInfo.GetDrives();
                    }
                    catch (Exception ex)
                    {
                        VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                    }                    
                });

                await Task.Run(() =>
                {
                    //WRITING PHYSICAL DRIVE LIST
                    try
                    {
                        ObjectQuery query = new WqlObjectQuery("SELECT * FROM Win32_DiskDrive");
                        ManagementObjectSearcher searcher = new ManagementObjectSearcher(query);
                        physicalDrivesList = searcher.Get();
                    }
                    catch (Exception ex)
                    {
                        VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                    }
                });
               
                try
                {
                    // One try covers all drives, so an exception on one drive, for example a size
                    // read that fails, stops the remaining drives as well.
                    if (driveInfoList != null && driveInfoList.Any())
                    {
                        foreach (DriveInfo driveInfo in driveInfoList)
                        {
                            if (driveInfo != null && driveInfo.DriveType == DriveType.Fixed)
                            {
                                // Sizes are bytes turned into binary gigabytes with up to two
                                // decimals. For example, 256060514304 bytes is 238.474... and is
                                // stored as "238.47", using the current culture's decimal
                                // separator.
                                detail.DriveDetails.Add(new PcInventoryDriveDetails { DriveLetter = driveInfo.Name, Size = string.Format("{0:0.##}", ConvertBytesToGb(driveInfo.TotalSize)).ToString(), FreeSpace = string.Format("{0:0.##}", ConvertBytesToGb(driveInfo.AvailableFreeSpace)).ToString(), Type = driveInfo.DriveType.ToString() });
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
                    if (physicalDrivesList != null)
                    {
                        foreach (ManagementObject drive in physicalDrivesList)
                        {
                            // Each Win32_DiskDrive entry is recorded with its caption stored as
                            // DriveLetter, plus manufacturer and description.
                            detail.PhysicalDriveDetails.Add(new PhysicalDriveDetails
                            {
                                DriveLetter = (string)GetPropertyValue(drive, "Caption"),
                                Manufacturer = (string)GetPropertyValue(drive, "Manufacturer"),
                                Description = (string)GetPropertyValue(drive, "Description")
                            });
                        }
                    }
                }
                catch (Exception ex)
                {
                    VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                }
                // The current token is replaced so the save call gets a fresh token, independent
                // of the one created in RefreshAsync.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                try
                {
                    if(detail != null)
                    {
                        // Every auto scan is saved with the Desktop device type.
                        detail.DeviceTypeId = PcInventoryDeviceType.Desktop.GetKeyValue();
                        var response = await VMService.DataService.VesselServiceCoreAPI.SavePcInventoryDetails(detail, true, token);
                        // Success needs more than zero affected records. A null response or zero
                        // records ends the scan silently with no alert.
                        if (response != null && response.RecordsAffected.GetValueOrDefault() > 0)
                        {
                            if (response.Result != null && !string.IsNullOrWhiteSpace(response.Result.PciId))
                            {                              
                                try
                                {
                                    // Storing the returned id lets the next Save compare it
                                    // against the record's PciId. A registry write failure is only
                                    // logged, and the success alert still shows.
                                    SharedFunctions.WritePCInventoryIdIntoRegistry(response.Result.PciId);
                                }
                                catch(Exception ex)
                                {
                                    VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                                }                                
                            }
                           
                            VMService.DialogService.AlertOnUI(MessageType.Success, "PC scanned successfully.");
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                }
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
            }
        }
        /// <summary>
        /// Fills machine, OS, BIOS, memory, CPU, network, display, input and update fields on the
        /// detail. Each query sits in its own try/catch, so one failing query leaves only its
        /// fields unset.
        /// </summary>
        private void GetPCDetails(PcInventoryDetails InventoryDetail)
        {
            try
            {
                ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from Win32_ComputerSystem");
                try
                {
                    // Only the first computer system instance is read, and the loop breaks after
                    // it.
                    foreach (ManagementObject queryObj in searcher.Get())
                    {
                        InventoryDetail.Name = (string)GetPropertyValue(queryObj, "Name");
                        InventoryDetail.Manufact = (string)GetPropertyValue(queryObj, "Manufacturer");
                        InventoryDetail.Model = (string)GetPropertyValue(queryObj, "Model");
                        break;
                    }
                }
                catch (Exception ex)
                {
                    VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                }

                try
                {
                    ManagementObjectSearcher searcher1 = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");
                    // The OS caption is taken from the first instance only. The later OS query
                    // reads version, product id and architecture and keeps the last instance's
                    // values.
                    foreach (ManagementObject queryObj in searcher1.Get())
                    {
                        InventoryDetail.Os = (string)GetPropertyValue(queryObj, "Caption");
                        break;
                    }
                }
                catch (Exception ex)
                {
                    VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                }
                ManagementClass mc = new ManagementClass("Win32_BIOS");
                ManagementObjectCollection moc_1 = null;
                try
                {
                    moc_1 = mc.GetInstances();
                    // SerNo is reset to empty and then built by appending every BIOS instance's
                    // serial number.
                    InventoryDetail.SerNo = "";
                    if (moc_1 != null)
                    {
                        String biosReleaseDate = null;
                        foreach (ManagementObject queryObj in moc_1)
                        {
                            InventoryDetail.SerNo += (string)GetPropertyValue(queryObj, "SerialNumber");
                            InventoryDetail.BiosVers = (string)GetPropertyValue(queryObj, "SMBIOSBIOSVersion");
                            biosReleaseDate = (string)GetPropertyValue(queryObj, "ReleaseDate");
                            if (!string.IsNullOrWhiteSpace(biosReleaseDate))
                            {
                                // The BIOS release date comes from WMI in DMTF datetime format,
                                // and ManagementDateTimeConverter turns it into a DateTime. With
                                // several instances, the last non-blank one wins.
                                InventoryDetail.InstalledDate = ManagementDateTimeConverter.ToDateTime(biosReleaseDate);
                            }
                        }
                        if (!string.IsNullOrWhiteSpace(InventoryDetail.SerNo))
                        {
                            // Caps the serial number at 50 characters, so a 60-character
                            // concatenation keeps its first 50.
                            InventoryDetail.SerNo = InventoryDetail.SerNo.Length > 50 ? InventoryDetail.SerNo.Remove(50) : InventoryDetail.SerNo;
                        }
                    }
                }
                catch (Exception ex)
                {
                    VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                }

                ObjectQuery Qry = new ObjectQuery("SELECT * FROM Win32_OperatingSystem");
                searcher = new ManagementObjectSearcher(Qry);
                ManagementObjectCollection moc_2 = null;
                try
                {
                    moc_2 = searcher.Get();
                    if (moc_2 != null)
                    {
                        foreach (ManagementObject queryObj in moc_2)
                        {
                            InventoryDetail.OsVers = (string)GetPropertyValue(queryObj, "Version");
                            InventoryDetail.OsProdId = (string)GetPropertyValue(queryObj, "SerialNumber");
                            InventoryDetail.SystemType = (string)GetPropertyValue(queryObj, "OSArchitecture");
                        }
                    }
                }
                catch (Exception ex)
                {
                    VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                }
                ManagementScope scope = new ManagementScope();
                // Sums the Capacity of every installed memory module.
                ObjectQuery objectQuery = new ObjectQuery("SELECT Capacity FROM Win32_PhysicalMemory");
                ManagementObjectSearcher objectSearcher = new ManagementObjectSearcher(scope, objectQuery);
                ManagementObjectCollection objectCollection = null;
                try
                {
                    objectCollection = objectSearcher.Get();
                }
                catch (Exception ex)
                {
                    VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                }

                long memSize = 0;
                if (objectCollection != null)
                {
                    try
                    {
                        foreach (ManagementObject memory in objectCollection)
                        {
                            long capacity = 0;
                            // A module with no Capacity value makes ToString throw. The catch
                            // below then logs it and leaves Ram unset.
                            var result = Int64.TryParse(GetPropertyValue(memory, "Capacity").ToString(), out capacity);
                            if (result)
                            {
                                memSize += capacity;
                            }
                        }
                        if (memSize > 0)
                        {
                            // Divides bytes down to whole mebibytes. The line below divides again
                            // to whole gibibytes with integer division. For example, 8589934592
                            // bytes becomes 8192 and then "8", while 3.5 GiB is stored as "3".
                            memSize = (((memSize / 1024) / 1024));
                        }
                        else
                        {
                            memSize = 0;
                        }
                        InventoryDetail.Ram = (memSize / 1024).ToString();
                    }
                    catch (Exception ex)
                    {
                        VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                    }
                }

                //processor name
                ManagementClass mc1 = new ManagementClass("win32_processor");
                ManagementObjectCollection moc_4 = null;
                try
                {
                    moc_4 = mc1.GetInstances();
                    if (moc_4 != null)
                    {
                        foreach (ManagementObject queryObj in moc_4)
                        {
                            string name = (string)GetPropertyValue(queryObj, "Name");
                            if (!string.IsNullOrWhiteSpace(name))
                            {
                                // Turns textual trademark marks into symbols, so "(R)" becomes "®"
                                // and "(TM)" becomes "™". It then collapses four spaces, and then
                                // two spaces, into one and trims. With several processors, the
                                // last non-blank name is kept.
                                InventoryDetail.Cpu = name.Replace("(TM)", "™").Replace("(tm)", "™").Replace("(R)", "®").Replace("(r)", "®").Replace("(C)", "©").Replace("(c)", "©").Replace("    ", " ").Replace("  ", " ").Trim();                                
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                }
              
                ManagementObjectSearcher mosearcher = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapter");
                // Works as a flag. It is set to 1 once a NetEnabled adapter is found, so the outer
                // loop stops at that first adapter.
                int netEnableCount = 0;
                ManagementObjectCollection moc_5 = null;
                try
                {
                    moc_5 = mosearcher.Get();
                    if (moc_5 != null)
                    {
                        foreach (ManagementObject mo in moc_5)
                        {
                            PropertyDataCollection properties = mo.Properties;
                            if (properties != null)
                            {
                                foreach (PropertyData property in properties)
                                {
                                    // Only an adapter whose NetEnabled value is true supplies the
                                    // MAC address. A null MACAddress on that adapter throws and is
                                    // logged by the catch.
                                    if (property.Name != null && property.Name.ToString() == "NetEnabled" && property.Value != null && (bool)property.Value == true)
                                    {
                                        InventoryDetail.NetMac = mo["MACAddress"].ToString();
                                        netEnableCount = 1;
                                        break;
                                    }
                                }
                                if (netEnableCount == 1)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                }

                // The signed-in Windows user name is recorded without any WMI query.
                InventoryDetail.NetUser = Environment.UserName;

                if (NetworkInterface.GetIsNetworkAvailable())
                {
                    List<IPAddress> ipv4Addresses = new List<IPAddress>();
                    try
                    {
                        // Takes the first IPv4 unicast address of any interface typed as Ethernet.
                        // Operational status is not checked, so an adapter that is down can still
                        // supply the address.
                        ipv4Addresses = NetworkInterface.GetAllNetworkInterfaces()
                        .Where(x => x.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                        .Select(i => i.GetIPProperties().UnicastAddresses)
                        .SelectMany(u => u)
                        .Where(u => u.Address.AddressFamily == AddressFamily.InterNetwork)
                        .Select(i => i.Address)
                        .ToList();
                        if (ipv4Addresses != null && ipv4Addresses.Any())
                        {
                            InventoryDetail.NetIp = ipv4Addresses.FirstOrDefault().ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                    }                    
                }

                ManagementObjectSearcher mSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_DisplayConfiguration");
                ManagementObjectCollection moc_6 = null;
                try
                {
                    moc_6 = mSearcher.Get();
                    if (moc_6 != null)
                    {
                        foreach (ManagementObject moDevice in moc_6)
                        {
                            foreach (PropertyData prop in moDevice.Properties)
                            {
                                if (prop.Name == "Description")
                                {
                                    // Every configuration instance overwrites DisplAdapt, so the
                                    // last Description read is kept. A null Description throws and
                                    // is logged.
                                    InventoryDetail.DisplAdapt = prop.Value.ToString().Trim();
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                }

                mSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_DesktopMonitor");
                ManagementObjectCollection moc_7 = null;
                try
                {
                    moc_7 = mSearcher.Get();
                    if (moc_7 != null)
                    {
                        foreach (ManagementObject moDevice in moc_7)
                        {
                            foreach (PropertyData prop in moDevice.Properties)
                            {
                                if (prop.Name == "Name")
                                {
                                    // As with the display adapter, the last monitor Name read is
                                    // stored.
                                    InventoryDetail.Monitor = prop.Value.ToString().Trim();
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                }

                mSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_Keyboard");
                ManagementObjectCollection moc_8 = null;
                try
                {
                    moc_8 = mSearcher.Get();
                    if (moc_8 != null)
                    {
                        foreach (ManagementObject moDevice in moc_8)
                        {
                            foreach (PropertyData prop in moDevice.Properties)
                            {
                                if (prop.Name == "Name")
                                {
                                    InventoryDetail.Keyboard = prop.Value.ToString().Trim();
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
                    var osVersion = System.Environment.OSVersion;
                    // ServicePack is stored only when the OS reports a non-blank string. Otherwise
                    // OsServPack keeps its prior value.
                    if (osVersion != null && !string.IsNullOrWhiteSpace(osVersion.ServicePack) && InventoryDetail != null)
                    {
                        InventoryDetail.OsServPack = osVersion.ServicePack;
                    }
                }
                catch (Exception ex)
                {
                    VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                }

                //Default Gateway
                IPAddress gateway = null;
                try
                {
                    // The gateway is the first non-null gateway address on an interface that is up
                    // and not loopback.
                    gateway = NetworkInterface.GetAllNetworkInterfaces().Where(n => n.OperationalStatus == OperationalStatus.Up).Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback).SelectMany(n => n.GetIPProperties().GatewayAddresses).Select(g => g.Address).Where(a => a != null).FirstOrDefault();
                    if (gateway != null)
                    {
                        InventoryDetail.DefaultGateway = gateway.ToString();
                    }
                }
                catch (Exception ex)
                {
                    VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                }
                // Subnet Mask
                NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
                bool isSubnetMask = false;
                try
                {
                    // No filter is applied on interface type or status here. The first interface
                    // in enumeration order with an IPv4 unicast address supplies the mask, and
                    // isSubnetMask stops both loops.
                    if (networkInterfaces != null && networkInterfaces.Any())
                    {
                        foreach (NetworkInterface adapter in networkInterfaces)
                        {
                            foreach (UnicastIPAddressInformation uniCast in adapter.GetIPProperties().UnicastAddresses)
                            {
                                if (uniCast.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                                {
                                    InventoryDetail.SubnetMask = uniCast.IPv4Mask.ToString();
                                    isSubnetMask = true;                                    
                                    break;
                                }
                            }
                            if(isSubnetMask)
                            {
                                break;
                            }
                        }
                        // NetName takes the first non-blank DNS suffix from a fresh interface
                        // list.
                        var networkInterfacesForDnsInfo = NetworkInterface.GetAllNetworkInterfaces();
                        if (networkInterfacesForDnsInfo != null)
                        {
                            foreach (NetworkInterface adapter in networkInterfacesForDnsInfo)
                            {
                                IPInterfaceProperties adapterProperties = adapter.GetIPProperties();
                                if (adapterProperties != null && !string.IsNullOrWhiteSpace(adapterProperties.DnsSuffix))
                                {
                                    InventoryDetail.NetName = adapterProperties.DnsSuffix;
                                    break;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                }
                // When no interface has a DNS suffix, NetName falls back to the computer system's
                // Workgroup value, which can be null.
                if (string.IsNullOrWhiteSpace(InventoryDetail.NetName))
                {
                    ManagementObjectSearcher searcher3 = new ManagementObjectSearcher("SELECT * FROM Win32_ComputerSystem");
                    if (searcher3 != null)
                    {
                        try
                        {
                            foreach (ManagementObject queryObj in searcher3.Get())
                            {
                                InventoryDetail.NetName = (string)GetPropertyValue(queryObj, "Workgroup");
                            }
                        }
                        catch (Exception ex)
                        {
                            VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                        }
                    }
                }
                
                // Replaced on every scan, so the update list holds only this scan's results.
                InventoryDetail.CriticalUpdates = new List<PcInventoryCriticalUpdate>();
                ManagementObjectSearcher windowsUpdateHistory = new ManagementObjectSearcher("SELECT ServicePackInEffect,Caption,Status,InstalledOn,HotFixID,Description  FROM Win32_QuickFixEngineering");
                ManagementObjectCollection moUpdateHistory = null;
                try
                {
                    moUpdateHistory = windowsUpdateHistory.Get();
                    if (moUpdateHistory != null)
                    {
                        foreach (ManagementObject queryObj in moUpdateHistory)
                        {
                            var criticalUpdate = new PcInventoryCriticalUpdate();
                            criticalUpdate.Description = (string)GetPropertyValue(queryObj, "Description");
                            criticalUpdate.HotFixId = (string)GetPropertyValue(queryObj, "HotFixID");
                            // InstalledOn must be month/day/year without leading zeros being
                            // required. A missing value gives default(DateTime), and any other
                            // format throws and ends the update loop, keeping only the updates
                            // added before it.
                            criticalUpdate.InstalledOn = (GetPropertyValue(queryObj, "InstalledOn") != null ? DateTime.ParseExact(GetPropertyValue(queryObj, "InstalledOn").ToString(), "M/d/yyyy", System.Globalization.CultureInfo.InvariantCulture) : default(DateTime));
                            criticalUpdate.Status = (string)GetPropertyValue(queryObj, "Status");
                            criticalUpdate.Caption = (string)GetPropertyValue(queryObj, "Caption");
                            criticalUpdate.ServicePackInEffect = (string)GetPropertyValue(queryObj, "ServicePackInEffect");
                            InventoryDetail.CriticalUpdates.Add(criticalUpdate);
                        }
                    }
                }
                catch (Exception ex)
                {
                    VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                }               
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Returns the property value, or null when WMI raises a ManagementException. Other
        /// exception types propagate to the caller's catch, as does an InvalidCastException from
        /// the callers' string casts when a property is not a string.
        /// </summary>
        public object GetPropertyValue(ManagementObject wmiObj, string propertyName)
        {
            object retval;
            try
            {
                retval = wmiObj.GetPropertyValue(propertyName);
            }
            catch (ManagementException ex)
            {
                retval = null;
                VMService.LoggerService.ErrorWithoutAlert(ex.Message + "\nProperty Name : " + propertyName, ex);
            }
            return retval;
        }

        public double ConvertBytesToGb(long bytes)
        {
            // Divides by 1024 three times in floating point, so 1073741824 bytes gives 1.0 and
            // 1610612736 bytes gives 1.5.
            return bytes / 1024d / 1024d / 1024d;
        }

        private async Task GetAntivirusSoftwareDetails(CancellationToken token)
        {
            // Paired with RemoveIsBusy in the finally block, so the busy indicator is cleared even
            // when the lookup call throws or is cancelled.
            AddIsBusy();
            try
            {
                // Cancellation is swallowed and leaves _antivirusSoftwareDetail at its previous
                // value. Other exceptions propagate to RefreshAsync's caller after the busy state
                // is removed.
                _antivirusSoftwareDetail = await VMService.DataService.VesselServiceCoreAPI.GetPCInventoryAntivirusSoftwares(VesselAttributeLookup.Antivirus, token);                             
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        public override void Cleanup()
        {
            // Dropping the detail and the command lets a reused view model start clean.
            // SaveCommand rebuilds its command on next access.
            if (_pcInventoryDetail != null)
            {
                _pcInventoryDetail = null;
            }
            _saveCommand = null;            
            base.Cleanup();
        }
    }
}

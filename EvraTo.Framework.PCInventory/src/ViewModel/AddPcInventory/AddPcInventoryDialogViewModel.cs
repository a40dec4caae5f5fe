/*
 * Drives a dialog that creates or edits one PC inventory record for a vessel. The record can be
 * filled from the server, from an imported XML file, or from a live scan of the running Windows
 * machine through WMI and the .NET network interface APIs. Refresh reads the navigation parameter,
 * loads the vessel header and, when editing, the stored record, and then builds four tab view
 * models. All four tabs share the single InventoryDetail instance and are refreshed with it. Save
 * is enabled in auto-scan mode or when the navigation context is dirty. Saving copies the tab
 * lists back into the entity, sends it to the service, stores the returned id in the registry, and
 * then closes the dialog and broadcasts a refresh message.
 */
#region Using Directives
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using EvraTo.Contracts.Custom.PcInventory;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PCInventory;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PCInventory.ViewModel.Data;
#endregion

namespace EvraTo.Framework.PCInventory.ViewModel.AddPcInventory
{
    /// <summary>
    /// Dialog view model built on the navigation base class. It relies on that base for Title,
    /// NavigationContext, ID, cancellation tokens and the AddIsBusy/RemoveIsBusy pairs that wrap
    /// every awaited call here.
    /// </summary>
    public class AddPcInventoryDialogViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        /// <summary>
        /// Set by Refresh from the navigation parameter and cleared by Cleanup. A blank PciId means
        /// a new record. It also supplies the vessel id to every service call, and it is the
        /// payload of the refresh message sent after a successful save.
        /// </summary>
        private PCInventoryNavParameter _pcInventoryParameter;

        /// <summary>
        /// The four tab view models are kept in fields as well as in TabItems. SetInventoryDetail
        /// reads the drive and software lists from them, and ClearTabRecord and Cleanup address
        /// each one directly. InitialiseTabs replaces all four together.
        /// </summary>
        private GeneralDetailsTabViewModel _generalTab;
        private HardwareDetailsTabViewModel _hardwareTab;
        private SoftwareDetailsTabViewModel _softwareTab;
        private WindowsUpdateTabViewModel _windowsUpdateTab;
        /// <summary>
        /// Antivirus lookup values passed into the software tab. Only the non-auto-scan branch of
        /// Refresh loads them, so tabs built by ScanPc in auto-scan mode receive whatever value is
        /// current, possibly null.
        /// </summary>
        private List<Lookup> _antivirusSoftwareDetail;
        /// <summary>
        /// PC identifier last read from the registry by ScanThisPc or ScanPc. It keeps its previous
        /// value when the registry read throws, because the exception is only logged.
        /// </summary>
        private string _pcInventoryId;
        #endregion

        #region Observable
        /// <summary>
        /// Refresh sets this to true and ScanPc sets it to false; nothing else in this class
        /// changes it. InventoryDetail.IsInViewMode is always assigned its negation, so a scanned
        /// record is shown read-only.
        /// </summary>
        private bool _areDetailsEditable;
        public bool AreDetailsEditable
        {
            get
            {
                return _areDetailsEditable;
            }
            set
            {
                Set(() => AreDetailsEditable, ref _areDetailsEditable, value);
            }
        }

        /// <summary>
        /// Collection holding the four tabs in a fixed order: general, hardware, software, windows
        /// updates. It stays null until InventoryDetail exists and InitialiseTabs has run.
        /// </summary>
        private TabCollectionViewModel _tabItems;
        public TabCollectionViewModel TabItems
        {
            get
            {
                return _tabItems;
            }
            set
            {
                Set(() => TabItems, ref _tabItems, value);
            }
        }

        /// <summary>
        /// The single record view model edited by the dialog and shared by every tab. Refresh,
        /// FetchPCInventoryData, ImportPcInventory or ScanPc may replace it. After any replacement
        /// the tabs must be refreshed with the new instance, or they keep showing the old one.
        /// </summary>
        private PcInventoryDetailsViewModel _inventoryDetail;
        public PcInventoryDetailsViewModel InventoryDetail
        {
            get
            {
                return _inventoryDetail;
            }
            set { Set(() => InventoryDetail, ref _inventoryDetail, value); }
        }

        /// <summary>
        /// Vessel summary shown in the dialog header. GetVesselHeaderDetail creates it lazily and
        /// reuses it on later refreshes.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }
        #endregion

        #region Commands

        private RelayCommand _importCommand;
        public RelayCommand ImportCommand
        {
            get
            {
                // Created on first access. Its can-execute check is the module permission in
                // CanImportPcInventory.
                return _importCommand ?? (_importCommand = new RelayCommand(ImportPcInventory, CanImportPcInventory));
            }
        }

        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created on first access. RaiseCommandChanges only re-queries CanSave once this
                // field is non-null, so before the view binds the command nothing is raised.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        private RelayCommand _scanThisPcCommand;
        public RelayCommand ScanThisPcCommand
        {
            get
            {
                // Has no can-execute predicate, so the scan action is always offered.
                return _scanThisPcCommand ?? (_scanThisPcCommand = new RelayCommand(ScanThisPc));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Passes empty names and no extra argument to the base. The visible title is assigned
        /// later, in Refresh.
        /// </summary>
        public AddPcInventoryDialogViewModel() : base("", "", null)
        {

        }
        #endregion

        #region Overridden Methods
        /// <summary>
        /// Refresh data.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            // Every refresh starts editable. A later scan flips this to false.
            AreDetailsEditable = true;
            // Any other parameter type leaves the field null, and the whole refresh then does
            // nothing.
            _pcInventoryParameter = parameter as PCInventoryNavParameter;
            if (_pcInventoryParameter != null)
            {
                // A blank or whitespace PciId selects "Add PC Inventory"; a PciId such as "42"
                // selects "Edit PC Inventory". ScanPc may later switch an add title to edit.
                Title = (!string.IsNullOrWhiteSpace(_pcInventoryParameter.PciId)) ? "Edit PC Inventory" : "Add PC Inventory";
                // The current token is released before a new one is created. The record fetch and
                // the antivirus lookup below therefore share one token for this refresh; the
                // vessel header load receives none.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                // In auto-scan mode only the header is loaded before scanning. The record fetch,
                // the antivirus lookup and the explicit tab setup are skipped, because ScanPc
                // creates the record and builds the tabs itself.
                if (_pcInventoryParameter.AutoScan)
                {
                    await Task.WhenAll(GetVesselHeaderDetail(_pcInventoryParameter.VesselId));
                    // ScanThisPc starts the scan without awaiting it, so Refresh finishes while
                    // the scan is still running.
                    ScanThisPc();
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(_pcInventoryParameter.PciId))
                    {
                        // When editing, the header and the stored record load concurrently. Both
                        // must finish before the antivirus lookup and the tab setup.
                        await Task.WhenAll(GetVesselHeaderDetail(_pcInventoryParameter.VesselId),
                                     FetchPCInventoryData(_pcInventoryParameter, token));
                    }
                    else
                    {
                        await GetVesselHeaderDetail(_pcInventoryParameter.VesselId);
                        // A new record gets the vessel id and the current time as its audit date.
                        // Every other field starts at the view model's defaults.
                        InventoryDetail = new PcInventoryDetailsViewModel(new PcInventoryDetails() { VesId = _pcInventoryParameter.VesselId, AuditDate = DateTime.Now }, NavigationContext, false);
                    }
                    await GetAntivirusSoftwareDetails(token);
                    // Nothing else runs here when no record was produced, for example when the
                    // fetch returned nothing or was cancelled on a first load. The dialog then has
                    // no tabs.
                    if (InventoryDetail == null)
                    {
                        return;
                    }
                    // AreDetailsEditable is true here, so the record opens in edit mode.
                    InventoryDetail.IsInViewMode = !AreDetailsEditable;
                    // Each property change on the record re-evaluates Save through
                    // RaiseCommandChanges.
                    InventoryDetail.PropertyChanged += InventoryDetail_PropertyChanged;
                    // Tabs are built only after the antivirus lookup has finished, because the
                    // software tab constructor takes that list.
                    InitialiseTabs();
                    if (TabItems != null)
                    {
                        foreach (TabItemViewModel item in TabItems)
                        {
                            item.Refresh(InventoryDetail);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Re-queries Save's can-execute state. The tabs call it through ExternalChanges and the
        /// record calls it on each property change. It does nothing while IsPcScanned is true,
        /// which holds for the whole time ScanPc is writing scanned values.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (InventoryDetail != null && !InventoryDetail.IsPcScanned && _saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanImportPcInventory()
        {
            // Permission comes from the module security service for the PCInventory module and the
            // fixed key given here. The import button is enabled only when that key grants
            // permission.
            return VMService.ModuleService.GetSecurityKey("PCInventory", "405FC0D8-67FF-46D8-8E1E-6CF60AFCCB48").Permission;
        }

        private void ImportPcInventory()
        {
            // Import needs the vessel id from the navigation parameter, so it is skipped before
            // Refresh and after Cleanup.
            if (_pcInventoryParameter == null)
            {
                return;
            }
            // Shows the XML open dialog described by GetDialogParameters. The callback receives
            // the nullable dialog result and the chosen file details.
            VMService.DialogService.OpenFileDialog(GetDialogParameters(), (b, result) =>
            {
                // Only a confirmed dialog with at least one selected file continues. Multiselect
                // is off, so result.FileName is that single file.
                if (b == true && result.FileNames != null && result.FileNames.Any())
                {
                    XmlDocument xmlDocument = new XmlDocument();
                    // With no resolver, Load does not fetch external DTDs or entities that the
                    // file refers to.
                    xmlDocument.XmlResolver = null;
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(PcInventoryXmlDetails));
                    PcInventoryXmlDetails pcInventoryDetails = null;
                    try
                    {
                        // A malformed file makes Load throw XmlException, which the outer catch
                        // turns into cleared tabs and an invalid-file alert.
                        xmlDocument.Load(result.FileName);
                        if (xmlDocument != null)
                        {
                            // The loaded document's markup is re-read through a StringReader so
                            // the serializer parses it as a PcInventoryXmlDetails. Content that
                            // does not match that type raises InvalidOperationException, which the
                            // inner catch handles.
                            using (TextReader textReader = new StringReader(xmlDocument.InnerXml))
                            {
                                try
                                {
                                    pcInventoryDetails = (PcInventoryXmlDetails)xmlSerializer.Deserialize(textReader);

                                    // Builds a new record from the properties listed here. The
                                    // audit date is set to the time of import, and the vessel id
                                    // comes from the navigation parameter rather than the file.
                                    // PciId is taken from the file.
                                    InventoryDetail = new PcInventoryDetailsViewModel(new PcInventoryDetails()
                                    {
                                        AuditDate = DateTime.Now,
                                        Comments = pcInventoryDetails.Comments,
                                        Cpu = pcInventoryDetails.Cpu,
                                        DisplAdapt = pcInventoryDetails.DisplAdapt,
                                        DriveDetails = pcInventoryDetails.DriveDetails,
                                        File = pcInventoryDetails.File,
                                        GuId = pcInventoryDetails.GuId,
                                        Hardware = pcInventoryDetails.Hardware,
                                        InstalledDate = pcInventoryDetails.InstalledDate,
                                        IsDeleted = pcInventoryDetails.IsDeleted,
                                        Keyboard = pcInventoryDetails.Keyboard,
                                        Location = pcInventoryDetails.Location,
                                        Manufact = pcInventoryDetails.Manufact,
                                        Model = pcInventoryDetails.Model,
                                        Monitor = pcInventoryDetails.Monitor,
                                        Name = pcInventoryDetails.Name,
                                        Net = pcInventoryDetails.Net,
                                        NetCard1 = pcInventoryDetails.NetCard1,
                                        NetCard2 = pcInventoryDetails.NetCard2,
                                        NetIp = pcInventoryDetails.NetIp,
                                        NetMac = pcInventoryDetails.NetMac,
                                        NetName = pcInventoryDetails.NetName,
                                        NetUser = pcInventoryDetails.NetUser,
                                        Os = pcInventoryDetails.Os,
                                        OsProdId = pcInventoryDetails.OsProdId,
                                        OsServPack = pcInventoryDetails.OsServPack,
                                        OsVers = pcInventoryDetails.OsVers,
                                        PciId = pcInventoryDetails.PciId,
                                        PhysicalDriveDetails = pcInventoryDetails.PhysicalDriveDetails,
                                        Ram = pcInventoryDetails.Ram,
                                        SerNo = pcInventoryDetails.SerNo,
                                        SoftwareDetails = pcInventoryDetails.SoftwareDetails,
                                        UpdatedBy = pcInventoryDetails.UpdatedBy,
                                        UpdatedOn = pcInventoryDetails.UpdatedOn,
                                        VesId = _pcInventoryParameter.VesselId
                                    }, NavigationContext);


                                    //Update Tabs
                                    if (TabItems != null)
                                    {
                                        // Tabs are refreshed with the imported record only if they
                                        // already exist. Without tabs the import is held only in
                                        // InventoryDetail.
                                        foreach (TabItemViewModel item in TabItems)
                                        {
                                            item.Refresh(InventoryDetail);
                                        }
                                    }
                                    // Marks the dialog dirty and then re-evaluates Save, so an
                                    // imported record can be saved without further edits.
                                    AddIsDirty();
                                    RaiseCommandChanges();
                                }
                                catch (System.InvalidOperationException)
                                {
                                    // A file that is well-formed XML but of the wrong shape clears
                                    // every tab before the alert is shown. InventoryDetail keeps
                                    // the previous record.
                                    ClearTabRecord();
                                    VMService.DialogService.Alert(Constants.InvalidFile);
                                }
                            }
                        }
                    }
                    catch (System.Xml.XmlException)
                    {
                        ClearTabRecord();
                        VMService.DialogService.Alert(Constants.InvalidFile);
                    }
                }
            });
        }

        /// <summary>
        /// Empties each tab that has been created. Tabs that are still null are skipped, and
        /// InventoryDetail itself is left as it is.
        /// </summary>
        private void ClearTabRecord()
        {
            if (_generalTab != null)
            {
                _generalTab.ClearTabDetails();
            }
            if (_hardwareTab != null)
            {
                _hardwareTab.ClearTabDetails();
            }
            if (_softwareTab != null)
            {
                _softwareTab.ClearTabDetails();
            }
            if (_windowsUpdateTab != null)
            {
                _windowsUpdateTab.ClearTabDetails();
            }
        }


        /// <summary>
        /// Builds the open-file settings for the import dialog.
        /// </summary>
        public static FileDialogParameters GetDialogParameters()
        {
            var result = new FileDialogParameters(true)
            {
                Filter = "xml File (.xml)|*.xml",
                Title = "Open",
                Multiselect = false
            };
            // Selects the last filter pair. The filter "xml File (.xml)|*.xml" splits into 2
            // parts, and 2/2 gives index 1, the first and only pair. A four-part filter would give
            // 2.
            result.FilterIndex = result.Filter.Split('|').Length / 2;
            return result;
        }

        /// <summary>
        /// Decides whether and how to scan by comparing the registry id with the record's PciId. It
        /// starts the scan as a task that is not awaited.
        /// </summary>
        private void ScanThisPc()
        {
            try
            {
                // A failed registry read is logged without an alert, and the previous
                // _pcInventoryId is reused.
                _pcInventoryId = SharedFunctions.GetInventoryIdFromRegistry();
            }
            catch (Exception exception)
            {
                VMService.LoggerService.ErrorWithoutAlert(exception.Message, exception);
            }

            // Scanning is refused when the registry and the open record both have ids and they
            // differ. For example, registry id "A" against a record with PciId "B" produces the
            // warning and no scan.
            if (!string.IsNullOrWhiteSpace(_pcInventoryId) && InventoryDetail != null &&
                !string.IsNullOrWhiteSpace(InventoryDetail.PciId) && !_pcInventoryId.Equals(InventoryDetail.PciId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot scan as the current entry doesn't match with the PC identification stored in the registry.");
            }
            else if (!string.IsNullOrWhiteSpace(_pcInventoryId))
            {
                // A registry id exists but the open record has no conflicting id. The server is
                // asked whether that id is still known before scanning.
                var x = CheckPcInventoryIdExistsAsync(_pcInventoryId);
            }
            else
            {
                // With no registry id the machine is scanned directly.
                var x = ScanPc();
            }

        }

        /// <summary>
        /// Auto-scan dialogs can always save once the parameter is set. Otherwise the navigation
        /// context must be dirty. After Cleanup the parameter is null, so only a dirty context
        /// enables Save.
        /// </summary>
        private bool CanSave()
        {
            return (_pcInventoryParameter != null && _pcInventoryParameter.AutoScan) || (NavigationContext != null && NavigationContext.IsDirty);
        }
        private void Save()
        {
            // Validation failures stop the save, and SetInventoryDetail is not run in that case.
            if (InventoryDetail != null && InventoryDetail.Validate())
            {
                //Set data in Entity
                SetInventoryDetail();
                // SetInventoryDetail has to run first so the entity carries the tab lists and
                // updates. The save itself runs without being awaited.
                var unused = SaveAsync();
            }
        }

        /// <summary>
        /// Looks up the registry id on the server for the current vessel, then always scans. The
        /// lookup gets a fresh cancellation token after the current one is released, and the busy
        /// marker is removed even on cancellation.
        /// </summary>
        private async Task CheckPcInventoryIdExistsAsync(string pcInventoryId)
        {
            PcInventoryDetails detail = null;
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                detail = await VMService.DataService.VesselServiceCoreAPI.GetPcInventoryDetailByPciId(new GetPcInventoryDetailByPciIdRequest()
                {
                    VesselId = _pcInventoryParameter.VesselId,
                    PcInventoryId = pcInventoryId
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // detail stays null when the server returns nothing and also when the call is
            // cancelled. In both cases the stored registry id is deleted, so the registry read at
            // the end of ScanPc finds no id and leaves PciId and Title unchanged.
            if (detail == null)
            {
                try
                {
                    SharedFunctions.DeletePCInventoryRegistry();
                }
                catch (Exception exception)
                {
                    VMService.LoggerService.ErrorWithoutAlert(exception.Message, exception);
                }
            }

            await ScanPc();
        }

        /// <summary>
        /// Sends InventoryDetail.Entity to the service under a fresh cancellation token. A
        /// cancelled or unsuccessful save leaves the dialog open and dirty, and no message is sent.
        /// </summary>
        private async Task SaveAsync()
        {
            UpdateResponse<PcInventoryDetails> saveResponse = null;
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                saveResponse = await VMService.DataService.VesselServiceCoreAPI.SavePcInventoryDetails(InventoryDetail.Entity, true, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (saveResponse != null && saveResponse.OperationSuccess)
            {
                // The id the server returns is written to the registry. Later scans on this
                // machine then match this record through ScanThisPc and ScanPc. A failed registry
                // write is only logged.
                if (saveResponse.Result != null && !string.IsNullOrWhiteSpace(saveResponse.Result.PciId))
                {
                    try
                    {
                        SharedFunctions.WritePCInventoryIdIntoRegistry(saveResponse.Result.PciId);
                    }
                    catch (Exception exception)
                    {
                        VMService.LoggerService.ErrorWithoutAlert(exception.Message, exception);
                    }
                }

                // Dirty state is cleared on the record, the tabs, the header and this view model
                // before closing, so the close is not treated as discarding edits.
                ClearAllIsDirty();
                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                }
                CloseAfterSave();
                // The success text uses the id the dialog was opened with: blank means created,
                // anything else means edited.
                VMService.DialogService.AlertOnUI(MessageType.Success, string.IsNullOrWhiteSpace(_pcInventoryParameter.PciId) ? "PC inventory created successfully." : "PC inventory edited successfully.");
                // Listeners registered for the "PcInventoryRefresh" token receive the navigation
                // parameter and can reload their lists.
                Messenger.Default.Send(_pcInventoryParameter, "PcInventoryRefresh");
            }

        }

        /// <summary>
        /// Resets dirty tracking on every part the dialog owns. It uses CleanupItems on the tab
        /// collection and finishes with the base view model.
        /// </summary>
        private void ClearAllIsDirty()
        {
            if (InventoryDetail != null)
            {
                InventoryDetail.ClearIsDirty();
            }
            if (TabItems != null)
            {
                TabItems.CleanupItems();
            }
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.ClearIsDirty();
            }
            base.ClearIsDirty();
        }

        /// <summary>
        /// Copies values held only in the view models back into the entity just before saving.
        /// </summary>
        private void SetInventoryDetail()
        {
            if (InventoryDetail != null)
            {
                // RAM text is rounded to two decimals: "7.456" becomes "7.46", and blank becomes
                // "". Convert.ToDecimal uses the current culture, and text it cannot parse throws
                // FormatException out of Save.
                InventoryDetail.Entity.Ram = (!string.IsNullOrWhiteSpace(InventoryDetail.Ram)) ? Math.Round(Convert.ToDecimal(InventoryDetail.Ram), 2).ToString() : "";

                // The three lists are replaced on every save, so repeated saves do not append
                // duplicates. They are then refilled from the Entity of each row in the hardware
                // and software tabs.
                InventoryDetail.Entity.DriveDetails = new List<PcInventoryDriveDetails>();
                InventoryDetail.Entity.PhysicalDriveDetails = new List<PhysicalDriveDetails>();
                InventoryDetail.Entity.SoftwareDetails = new List<PcInventorySoftwareDetails>();
                if (_hardwareTab != null)
                {
                    if (_hardwareTab.DrivesList != null && _hardwareTab.DrivesList.Any())
                    {
                        _hardwareTab.DrivesList.ToList().ForEach(x => InventoryDetail.Entity.DriveDetails.Add(x.Entity));
                    }

                    if (_hardwareTab.PhysicalDrivesList != null && _hardwareTab.PhysicalDrivesList.Any())
                    {
                        _hardwareTab.PhysicalDrivesList.ToList().ForEach(x => InventoryDetail.Entity.PhysicalDriveDetails.Add(x.Entity));
                    }
                }

                if (_softwareTab != null)
                {
                    if (_softwareTab.SoftwareList != null && _softwareTab.SoftwareList.Any())
                    {
                        _softwareTab.SoftwareList.ToList().ForEach(x => InventoryDetail.Entity.SoftwareDetails.Add(x.Entity));
                    }
                }

                // CriticalUpdates keeps its existing list instance. The list is created only if
                // missing, then cleared and refilled from WindowsUpdates.
                if (InventoryDetail.Entity.CriticalUpdates == null)
                {
                    InventoryDetail.Entity.CriticalUpdates = new List<PcInventoryCriticalUpdate>();
                }

                InventoryDetail.Entity.CriticalUpdates.Clear();
                if (InventoryDetail.WindowsUpdates != null && InventoryDetail.WindowsUpdates.Any())
                {

                    InventoryDetail.Entity.CriticalUpdates.AddRange(InventoryDetail.WindowsUpdates.ToList());
                }
                // Every record saved here is typed as a workstation.
                InventoryDetail.Entity.DeviceTypeId = EnumsHelper.GetKeyValue(PcInventoryDeviceType.Workstation);
            }
        }

        /// <summary>
        /// Scans the local machine into InventoryDetail and then rebinds the tabs. All exceptions
        /// are swallowed, and the busy marker is always removed.
        /// </summary>
        private async Task ScanPc()
        {
            AddIsBusy();

            // Scanned data is presented read-only.
            AreDetailsEditable = false;
            try
            {
                // When no record exists yet, as in auto-scan mode, a blank one is created from the
                // navigation parameter and subscribed to property changes.
                if (InventoryDetail == null)
                {
                    InventoryDetail = new PcInventoryDetailsViewModel(NavigationContext, false);
                    InventoryDetail.VesId = _pcInventoryParameter.VesselId;
                    InventoryDetail.PciId = _pcInventoryParameter.PciId;
                    InventoryDetail.Location = _pcInventoryParameter.Location;
                    InventoryDetail.PropertyChanged += InventoryDetail_PropertyChanged;
                }
                InventoryDetail.IsInViewMode = !AreDetailsEditable;
                // While IsPcScanned is true, RaiseCommandChanges ignores the many property writes
                // made by GetPCDetails.
                InventoryDetail.IsPcScanned = true;
                InventoryDetail.AuditDate = DateTime.Now;

                // WMI and network queries run on a thread-pool thread so the dialog stays
                // responsive. Their property writes therefore happen off the UI thread.
                await Task.Run(() =>
                {
                    GetPCDetails();
                });

                // Tabs are built here only if Refresh did not build them, which happens in
                // auto-scan mode.
                if (TabItems == null)
                {
                    InitialiseTabs();
                }
                if (TabItems != null)
                {
                    foreach (TabItemViewModel item in TabItems)
                    {
                        item.Refresh(InventoryDetail);
                    }
                }
                RaiseCommandChanges();
                InventoryDetail.IsPcScanned = false;
                // After the scan, dirty tracking is started on the record; the scan writes above
                // all happened before this call.
                InventoryDetail.SetStartMarkDirty();
                try
                {
                    // The registry id is read again because CheckPcInventoryIdExistsAsync may have
                    // deleted it. A surviving id is applied as PciId and turns the dialog into an
                    // edit.
                    _pcInventoryId = SharedFunctions.GetInventoryIdFromRegistry();
                }
                catch (Exception exception)
                {
                    VMService.LoggerService.ErrorWithoutAlert(exception.Message, exception);
                }

                if (!string.IsNullOrWhiteSpace(_pcInventoryId) && InventoryDetail != null)
                {
                    InventoryDetail.PciId = _pcInventoryId;
                    Title = "Edit PC Inventory";
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Queries each WMI class in its own try block, so one failing query is logged without an
        /// alert and the remaining fields are still filled. The outer catch only absorbs
        /// cancellation.
        /// </summary>
        private void GetPCDetails()
        {
            try
            {
                // Get Computer Name, Model and Manufac
                ManagementObjectSearcher mosComputer = new ManagementObjectSearcher("Select * from Win32_ComputerSystem");

                try
                {
                    // Only the first Win32_ComputerSystem instance is used, because of the break.
                    foreach (ManagementObject moComp in mosComputer.Get())
                    {
                        InventoryDetail.Name = (string)GetPropertyValue(moComp, "Name");
                        InventoryDetail.Manufact = (string)GetPropertyValue(moComp, "Manufacturer");
                        InventoryDetail.Model = (string)GetPropertyValue(moComp, "Model");
                        break;
                    }
                }
                catch (Exception exception)
                {
                    VMService.LoggerService.ErrorWithoutAlert(exception.Message, exception);
                }
                //Get OS
                try
                {
                    ManagementObjectSearcher mosOS = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");
                    // Only the first operating system caption is taken.
                    foreach (ManagementObject oReturn in mosOS.Get())
                    {
                        InventoryDetail.Os = (string)GetPropertyValue(oReturn, "Caption");
                        break;
                    }
                }
                catch (Exception exception)
                {
                    VMService.LoggerService.ErrorWithoutAlert(exception.Message, exception);
                }
                //Get Serial No and Product ID                            
                ManagementClass managementClass = new ManagementClass("Win32_BIOS");
                ManagementObjectCollection moc = null;
                try
                {
                    moc = managementClass.GetInstances();

                    // Serial numbers of all BIOS instances are concatenated into this field. BIOS
                    // version and release date come from the last instance.
                    InventoryDetail.SerNo = "";
                    if (moc != null)
                    {
                        string releaseDate = null;

                        foreach (ManagementObject mo in moc)
                        {
                            InventoryDetail.SerNo += (string)GetPropertyValue(mo, "SerialNumber");
                            InventoryDetail.BiosVers = (string)GetPropertyValue(mo, "SMBIOSBIOSVersion");

                            releaseDate = (string)GetPropertyValue(mo, "ReleaseDate");
                            if (!string.IsNullOrWhiteSpace(releaseDate))
                            {
                                // ReleaseDate is a WMI DMTF datetime string, which
                                // ManagementDateTimeConverter turns into a DateTime.
                                InventoryDetail.InstalledDate = ManagementDateTimeConverter.ToDateTime(releaseDate);
                            }
                        }

                        if (!string.IsNullOrWhiteSpace(InventoryDetail.SerNo))
                        {
                            // Serial text longer than 50 characters is cut to its first 50. For
                            // example, a 60-character value keeps characters 0 to 49.
                            InventoryDetail.SerNo = InventoryDetail.SerNo.Length > 50 ? InventoryDetail.SerNo.Remove(50) : InventoryDetail.SerNo;
                        }
                    }
                }
                catch (Exception exception)
                {
                    VMService.LoggerService.ErrorWithoutAlert(exception.Message, exception);
                }
                // A second operating system query supplies version, serial number (stored as
                // product id) and architecture. With several instances the last one wins.
                ObjectQuery oQuery = new ObjectQuery("SELECT * FROM Win32_OperatingSystem");

                mosComputer = new ManagementObjectSearcher(oQuery);

                ManagementObjectCollection oReturnMoc = null;
                try
                {
                    oReturnMoc = mosComputer.Get();
                    if (oReturnMoc != null)
                    {
                        foreach (ManagementObject oReturn in oReturnMoc)
                        {
                            InventoryDetail.OsVers = (string)GetPropertyValue(oReturn, "Version");
                            InventoryDetail.OsProdId = (string)GetPropertyValue(oReturn, "SerialNumber");
                            InventoryDetail.SystemType = (string)GetPropertyValue(oReturn, "OSArchitecture");
                        }
                    }
                }
                catch (Exception exception)
                {
                    VMService.LoggerService.ErrorWithoutAlert(exception.Message, exception);
                }
                //Get RAM Copacity
                ManagementScope mgScope = new ManagementScope();
                ObjectQuery objectQuery = new ObjectQuery("SELECT Capacity FROM Win32_PhysicalMemory");
                ManagementObjectSearcher objMoSearcher = new ManagementObjectSearcher(mgScope, objectQuery);
                ManagementObjectCollection objMgObjectCollection = null;
                try
                {
                    objMgObjectCollection = objMoSearcher.Get();
                }
                catch (Exception exception)
                {
                    VMService.LoggerService.ErrorWithoutAlert(exception.Message, exception);
                }
                long bytesal = 0;
                if (objMgObjectCollection != null)
                {
                    try
                    {
                        foreach (ManagementObject mob in objMgObjectCollection)
                        {
                            long val = 0;
                            // Capacity is the module size in bytes. A module with no readable
                            // capacity makes ToString throw, and the catch below then leaves Ram
                            // unchanged.
                            Boolean result = Int64.TryParse(GetPropertyValue(mob, "Capacity").ToString(), out val);
                            if (result == true)
                            {
                                bytesal += val;
                            }
                        }
                        if (bytesal > 0)
                        {
                            // Converts bytes to MiB. Two 8 GiB modules total 17179869184 bytes,
                            // which gives 16384.
                            bytesal = bytesal / 1024 / 1024;
                        }
                        else
                        {
                            bytesal = 0;
                        }

                        // MiB is integer-divided to GiB, so 16384 becomes "16" and 1536 becomes
                        // "1"; fractions are dropped.
                        InventoryDetail.Ram = (bytesal / 1024).ToString();
                    }
                    catch (Exception exception)
                    {
                        VMService.LoggerService.ErrorWithoutAlert(exception.Message, exception);
                    }
                }
                //Get CPU details
                ManagementClass mgmtClass = new ManagementClass("win32_processor");

                ManagementObjectCollection mgmtObjColl = null;
                try
                {
                    mgmtObjColl = mgmtClass.GetInstances();

                    if (mgmtObjColl != null)
                    {
                        foreach (ManagementObject moProcessor in mgmtObjColl)
                        {
                            string cpuName = (string)GetPropertyValue(moProcessor, "Name");
                            // Trademark markers are turned into symbols, runs of four and then two
                            // spaces are shortened, and the result is trimmed. "Intel(R) Core(TM)
                            // i7" becomes "Intel® Core™ i7". With several processors the last name
                            // wins.
                            InventoryDetail.Cpu = cpuName.Replace("(TM)", "™").Replace("(tm)", "™").Replace("(R)", "®").Replace("(r)", "®").Replace("(C)", "©").Replace("(c)", "©").Replace("    ", " ").Replace("  ", " ").Trim();
                        }
                    }
                }
                catch (Exception exception)
                {
                    VMService.LoggerService.ErrorWithoutAlert(exception.Message, exception);
                }
                //Get Network MAC addr and Ipaddress
                ManagementObjectSearcher mosNetwork = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapter");
                int netStatus = 0;
                ManagementObjectCollection colAdapters = null;
                try
                {
                    colAdapters = mosNetwork.Get();
                    if (colAdapters != null)
                    {
                        foreach (ManagementObject moAdapter in colAdapters)
                        {
                            PropertyDataCollection queryProperties = moAdapter.Properties;
                            foreach (PropertyData prop in queryProperties)
                            {
                                // The MAC comes from the first adapter whose NetEnabled property
                                // is true. netStatus then breaks the outer adapter loop as well.
                                if (prop.Name != null && (prop.Name.ToString() == "NetEnabled") && prop.Value != null && Convert.ToBoolean(prop.Value))
                                {
                                    InventoryDetail.NetMac = (moAdapter["MACAddress"] != null ? moAdapter["MACAddress"].ToString() : null);
                                    netStatus = 1;
                                    break;
                                }
                            }
                            if (netStatus == 1)
                            {
                                break;
                            }
                        }
                    }
                    // The user name is recorded whether or not an enabled adapter was found.
                    InventoryDetail.NetUser = Environment.UserName;
                }
                catch (Exception exception)
                {
                    VMService.LoggerService.ErrorWithoutAlert(exception.Message, exception);
                }
                if (NetworkInterface.GetIsNetworkAvailable())
                {
                    List<IPAddress> ips = new List<IPAddress>();
                    try
                    {
                        // Only interfaces of Ethernet type are considered. The first IPv4 unicast
                        // address among them becomes NetIp, and NetIp is unchanged if there is
                        // none.
                        ips = NetworkInterface.GetAllNetworkInterfaces()
                                       .Where(x => x.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                                       .Select(i => i.GetIPProperties().UnicastAddresses)
                                       .SelectMany(u => u)
                                       .Where(u => u.Address.AddressFamily == AddressFamily.InterNetwork)
                                       .Select(i => i.Address).ToList();
                        if (ips != null && ips.Any())
                        {
                            InventoryDetail.NetIp = ips.FirstOrDefault().ToString();
                        }
                    }
                    catch (Exception exception)
                    {
                        VMService.LoggerService.ErrorWithoutAlert(exception.Message, exception);
                    }
                }

                //Get Other details 
                ManagementObjectSearcher mosDisplay = new ManagementObjectSearcher("SELECT * FROM Win32_DisplayConfiguration");
                ManagementObjectCollection collection1 = null;
                try
                {
                    collection1 = mosDisplay.Get();
                    if (collection1 != null)
                    {
                        foreach (ManagementObject managementObject in collection1)
                        {
                            foreach (PropertyData prop2 in managementObject.Properties)
                            {
                                if (prop2.Name == "Description")
                                {
                                    // With several display configurations the last description
                                    // wins. A null Value throws, which ends this query through its
                                    // catch.
                                    InventoryDetail.DisplAdapt = prop2.Value.ToString().Trim();
                                }
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    VMService.LoggerService.ErrorWithoutAlert(exception.Message, exception);
                }
                ManagementObjectSearcher mosMonitor = new ManagementObjectSearcher("SELECT * FROM Win32_DesktopMonitor");
                ManagementObjectCollection collection2 = null;
                try
                {
                    collection2 = mosMonitor.Get();
                    if (collection2 != null)
                    {
                        foreach (ManagementObject managementObject in collection2)
                        {
                            foreach (PropertyData prop2 in managementObject.Properties)
                            {
                                if (prop2.Name == "Name")
                                {
                                    // The last desktop monitor's name is kept. The same null-value
                                    // rule as the display query applies.
                                    InventoryDetail.Monitor = prop2.Value.ToString().Trim();
                                }
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    VMService.LoggerService.ErrorWithoutAlert(exception.Message, exception);
                }
                ManagementObjectSearcher mosKeyboard = new ManagementObjectSearcher("SELECT * FROM Win32_Keyboard");
                ManagementObjectCollection collection3 = null;
                try
                {
                    collection3 = mosKeyboard.Get();
                    if (collection3 != null)
                    {
                        foreach (ManagementObject managementObject in collection3)
                        {
                            foreach (PropertyData prop2 in managementObject.Properties)
                            {
                                if (prop2.Name == "Name")
                                {
                                    // The last keyboard's name is kept.
                                    InventoryDetail.Keyboard = prop2.Value.ToString().Trim();
                                }
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    VMService.LoggerService.ErrorWithoutAlert(exception.Message, exception);
                }
                try
                {
                    OperatingSystem osinfo = Environment.OSVersion;
                    if (osinfo != null)
                    {
                        // A blank service pack string leaves OsServPack untouched.
                        if (!string.IsNullOrWhiteSpace(osinfo.ServicePack))
                        {
                            if (InventoryDetail != null)
                            {
                                InventoryDetail.OsServPack = osinfo.ServicePack;
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    VMService.LoggerService.ErrorWithoutAlert(exception.Message, exception);
                }

                IPAddress ipdefaultGateway = null;
                try
                {
                    // The gateway is the first non-null gateway address of any interface that is
                    // up and not loopback, in enumeration order.
                    ipdefaultGateway = NetworkInterface.GetAllNetworkInterfaces().Where(n => n.OperationalStatus == OperationalStatus.Up)
                                    .Where(n => !(n.NetworkInterfaceType == NetworkInterfaceType.Loopback))
                                    .SelectMany(n => n.GetIPProperties().GatewayAddresses).Select(g => g.Address)
                                     .Where(a => a != null).FirstOrDefault();
                    if (ipdefaultGateway != null)
                    {
                        InventoryDetail.DefaultGateway = ipdefaultGateway.ToString();
                    }
                }
                catch (Exception exception)
                {
                    VMService.LoggerService.ErrorWithoutAlert(exception.Message, exception);
                }
                try
                {
                    NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
                    bool foundIP = false;
                    if (networkInterfaces != null && networkInterfaces.Any())
                    {
                        foreach (NetworkInterface networkInterface in networkInterfaces)
                        {
                            // The subnet mask is taken from the first IPv4 unicast address found
                            // on any interface, in enumeration order. This loop does not filter by
                            // interface type or status.
                            foreach (UnicastIPAddressInformation ip in networkInterface.GetIPProperties().UnicastAddresses)
                            {
                                if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                                {
                                    InventoryDetail.SubnetMask = ip.IPv4Mask.ToString();
                                    foundIP = true;
                                    break;
                                }
                            }
                            if (foundIP)
                            {
                                break;
                            }
                        }

                        NetworkInterface[] networkInterfacesDnsSuffix = NetworkInterface.GetAllNetworkInterfaces();
                        if (networkInterfacesDnsSuffix != null)
                        {
                            foreach (NetworkInterface networkInterface in networkInterfacesDnsSuffix)
                            {

                                IPInterfaceProperties properties = networkInterface.GetIPProperties();
                                if (properties != null)
                                {
                                    // NetName is the first non-blank DNS suffix among all
                                    // interfaces.
                                    if (!string.IsNullOrWhiteSpace(properties.DnsSuffix))
                                    {
                                        InventoryDetail.NetName = properties.DnsSuffix;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                }
                catch (Exception exception)
                {
                    VMService.LoggerService.ErrorWithoutAlert(exception.Message, exception);
                }
                // Without any DNS suffix, the workgroup reported by Win32_ComputerSystem is used,
                // with the last instance winning.
                if (string.IsNullOrWhiteSpace(InventoryDetail.NetName))
                {
                    ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_ComputerSystem");

                    if (searcher != null)
                    {
                        try
                        {
                            foreach (ManagementObject queryObj in searcher.Get())
                            {
                                InventoryDetail.NetName = (string)GetPropertyValue(queryObj, "Workgroup");
                            }
                        }
                        catch (Exception exception)
                        {
                            VMService.LoggerService.ErrorWithoutAlert(exception.Message, exception);
                        }
                    }
                }

                try
                {
                    // A fresh update collection tied to the navigation context replaces any
                    // earlier scan's list before the query runs.
                    InventoryDetail.WindowsUpdates = new SpecialisedObservableCollection<PcInventoryCriticalUpdate>(NavigationContext);
                    var updates = new List<PcInventoryCriticalUpdate>();
                    ManagementObjectSearcher mosWinUpdates = new ManagementObjectSearcher("SELECT ServicePackInEffect,Caption,Status,InstalledOn,HotFixID,Description  FROM Win32_QuickFixEngineering");
                    ManagementObjectCollection collection4 = null;
                    collection4 = mosWinUpdates.Get();
                    if (collection4 != null)
                    {
                        foreach (ManagementObject objWin in collection4)
                        {
                            var unused = new PcInventoryCriticalUpdate()
                            {
                                Description = ((string)GetPropertyValue(objWin, "Description")),
                                HotFixId = ((string)GetPropertyValue(objWin, "HotFixID")),
                                InstalledOn = GetPropertyValue(objWin, "InstalledOn") == null
                        ? default(DateTime) : DateTime.ParseExact((GetPropertyValue(objWin, "InstalledOn").ToString()), "M/d/yyyy", System.Globalization.CultureInfo.InvariantCulture),
                                Status = ((string)GetPropertyValue(objWin, "Status")),
                                Caption = ((string)GetPropertyValue(objWin, "Caption")),
                                ServicePackInEffect = ((string)GetPropertyValue(objWin, "ServicePackInEffect"))

                            };
                            updates.Add(unused);
                        }
                        if (updates != null && updates.Any())
                        {
                            // Updates are stored oldest first.
                            InventoryDetail.WindowsUpdates.AddRange(updates.OrderBy(x => x.InstalledOn));
                        }
                    }
                }
                catch (Exception exception)
                {
                    VMService.LoggerService.ErrorWithoutAlert(exception.Message, exception);
                }

            }
            catch (OperationCanceledException)
            {
                return;
            }
        }

        /// <summary>
        /// Method used to get the property value of WMI object
        /// </summary>
        /// <param name="wmiObj">WMI object</param>
        /// <param name="propertyName">Property Name</param>
        /// <returns></returns>
        public object GetPropertyValue(ManagementObject wmiObj, string propertyName)
        {
            // Reads one WMI property. A ManagementException is logged together with the property
            // name and yields null. Other exceptions reach the caller's catch, and callers cast
            // the result to string, so null stays null.
            object purpose;
            try
            {
                purpose = wmiObj.GetPropertyValue(propertyName);
            }
            catch (ManagementException exceptionMan)
            {
                purpose = null;
                VMService.LoggerService.ErrorWithoutAlert(exceptionMan.Message + "\nProperty Name : " + propertyName, exceptionMan);
            }
            return purpose;
        }

        /// <summary>
        /// Returns null when no network is available. Otherwise it returns every address DNS
        /// resolves for the local host name.
        /// </summary>
        private IPAddress[] LocalIPAddress()
        {
            if (!System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
            {
                return null;
            }

            IPHostEntry host;
            host = Dns.GetHostEntry(Dns.GetHostName());
            return host.AddressList;
        }

        /// <summary>
        /// Creates the header view model once with this dialog's ID, points it at the vessel, and
        /// reloads it under a busy marker.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Loads the stored record for the vessel and PciId. A null result or a cancellation leaves
        /// InventoryDetail as it was.
        /// </summary>
        private async Task FetchPCInventoryData(PCInventoryNavParameter detail, System.Threading.CancellationToken token)
        {
            PcInventoryDetails pcInventoryDetails = null;
            AddIsBusy();
            try
            {
                pcInventoryDetails = await VMService.DataService.VesselServiceCoreAPI.GetPcInventoryDetails(new GetPcInventoryDetailsRequest()
                {
                    vesId = detail.VesselId,
                    PcId = detail.PciId
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (pcInventoryDetails != null)
            {
                InventoryDetail = new PcInventoryDetailsViewModel(pcInventoryDetails, NavigationContext, false);
                // PciId is taken from the navigation parameter rather than the loaded data.
                InventoryDetail.PciId = _pcInventoryParameter.PciId;
                // Copies the nullable network flag into IsNet, with null read as false.
                InventoryDetail.IsNet = InventoryDetail.Net.GetValueOrDefault();
            }
        }
        /// <summary>
        /// Routes every property change on the record into a Save re-evaluation.
        /// </summary>
        private void InventoryDetail_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }
        /// <summary>
        /// Rebuilds all four tabs around the current record. This needs InventoryDetail and, for
        /// the software tab, the antivirus lookup. The general, hardware and software tabs report
        /// edits back through RaiseCommandChanges. The windows update tab gets no callback.
        /// </summary>
        private void InitialiseTabs()
        {
            if (InventoryDetail != null)
            {
                _generalTab = new GeneralDetailsTabViewModel(NavigationContext, InventoryDetail)
                {
                    ExternalChanges = RaiseCommandChanges
                };
                _hardwareTab = new HardwareDetailsTabViewModel(NavigationContext, InventoryDetail)
                {
                    ExternalChanges = RaiseCommandChanges
                };
                _softwareTab = new SoftwareDetailsTabViewModel(NavigationContext, InventoryDetail, _antivirusSoftwareDetail)
                {
                    ExternalChanges = RaiseCommandChanges,
                    SoftwareDetailsListLoaded = SoftwareDetailsListLoaded
                };
                _windowsUpdateTab = new WindowsUpdateTabViewModel(NavigationContext, InventoryDetail);

                TabItems = new TabCollectionViewModel(NavigationContext, true, _generalTab, _hardwareTab, _softwareTab, _windowsUpdateTab);
            }
        }

        /// <summary>
        /// The software tab calls this once its list has loaded, releasing one busy marker.
        /// </summary>
        private void SoftwareDetailsListLoaded()
        {
            RemoveIsBusy();
        }

        /// <summary>
        /// Loads the antivirus lookup values under a busy marker. A cancellation leaves the
        /// previous list in place.
        /// </summary>
        private async Task GetAntivirusSoftwareDetails(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _antivirusSoftwareDetail = await VMService.DataService.VesselServiceCoreAPI.GetPCInventoryAntivirusSoftwares(VesselAttributeLookup.AntiVirusSoftware, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }


        /// <summary>
        /// Tears down everything the dialog holds. The record's handler is removed before the
        /// record is cleaned, so cleanup-time changes do not call back into this view model.
        /// Nulling the commands makes their getters create new ones if the view asks again. The
        /// base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_pcInventoryParameter != null)
            {
                _pcInventoryParameter = null;
            }
            if (_generalTab != null)
            {
                _generalTab.Cleanup();
                _generalTab = null;
            }
            if (_hardwareTab != null)
            {
                _hardwareTab.Cleanup();
                _hardwareTab = null;
            }
            if (_softwareTab != null)
            {
                _softwareTab.Cleanup();
                _softwareTab = null;
            }
            if (_windowsUpdateTab != null)
            {
                _windowsUpdateTab.Cleanup();
                _windowsUpdateTab = null;
            }
            if (InventoryDetail != null)
            {
                InventoryDetail.PropertyChanged -= InventoryDetail_PropertyChanged;
                InventoryDetail.Cleanup();
                InventoryDetail = null;
            }
            if (TabItems != null)
            {
                TabItems.CleanupItems();
                TabItems.Cleanup();
                TabItems = null;
            }
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            if (_antivirusSoftwareDetail != null)
            {
                _antivirusSoftwareDetail.Clear();
                _antivirusSoftwareDetail = null;
            }
            _importCommand = null;
            _saveCommand = null;
            _scanThisPcCommand = null;
            base.Cleanup();
        }
        #endregion       
    }
}

/*
 * Drives the PC inventory start screen: a paged side list of inventory summaries for the vessel or
 * menu item chosen in a start parameter or side filter, plus commands to add, edit, delete, scan
 * and print reports. Refresh(object) loads global settings, stores the start parameter and vessel
 * id, builds the side filter and may start a scan. The filter's apply action, the
 * "PcInventoryRefresh" message and the refresh command all call Refresh. GetItems turns the shared
 * fields (_startParameter, the status and device-type lists, the search text) into a paged service
 * request. Report and export commands fill report parameters from the current selection and pass
 * the request to VesselReportServices with a shared progress indicator, while the WMI and network
 * collectors fill an InventoryDetail from the local machine; Cleanup must run to unregister the
 * message handler and release menus, filter and detail.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using Newtonsoft.Json;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.Maintainer;
using EvraTo.Contracts.Custom.PcInventory;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PCInventory;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PCInventory.ViewModel.Data;

namespace EvraTo.Framework.PCInventory.ViewModel.Start
{
    public class PcInventoryStartItemsViewModel : SideListViewModel<PcInventorySummaryViewModel>
    {
        #region Properties/Commands

        #region Commands
        /// <summary>
        /// Command fields are created lazily by their public properties; a null field means the
        /// command has not been bound yet, which RaiseCommandChange relies on to skip it.
        /// </summary>
        private RelayCommand _printVesselListCommand;
        private RelayCommand _printVesselExcelListCommand;
        private RelayCommand _printExcelListCommand;
        private RelayCommand _printYearlyExcelListCommand;
        private RelayCommand _printFleetCommand;
        private RelayCommand _printYearlyFleetCommand;
        private RelayCommand _scanPcCommand;
        private RelayCommand _addCommand;
        private RelayCommand _editCommand;
        private RelayCommand _deleteCommand;
        private RelayCommand _refreshCommand;
        private RelayCommand _vesselDocumentCommand;
        #endregion

        #region Menu

        /// <summary>
        /// Menu group holding the Vessel Document action; built by CreateOtherActions in the
        /// navigation-context constructor, so it stays null when the parameterless constructor is
        /// used.
        /// </summary>
        private MenuItemGroup _otherActions;
        #endregion

        #region Private Members
        /// <summary>
        /// Loaded on every Refresh(object); its PC age and audit-date limits are copied into each
        /// summary row by GetItems, and they stay null if the load was cancelled before a value was
        /// ever set.
        /// </summary>
        private GlobalSettings _globalSettings;
        /// <summary>
        /// Identifiers of the checked inventory statuses, set by SetUpInventoryStatusFilter only
        /// when some but not all are checked; GetItems turns a single entry into the IsDeleted
        /// flag.
        /// </summary>
        private List<string> _inventoryStatusList;
        /// <summary>
        /// Shared source of the current selection: GetItems, SetURL, the report helpers and the
        /// filter action all read SelectedVessel from it, and the filter action replaces or clears
        /// that vessel.
        /// </summary>
        private PcInventoryStartParameter _startParameter;
        /// <summary>
        /// Identifier of the vessel the list is scoped to; the add, edit, delete, scan, refresh and
        /// vessel document commands are all disabled while it is blank.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Inventory id that GetItems selects after the next load when nothing is selected; set
        /// from the start parameter and from each refresh message.
        /// </summary>
        private string _pciId;
        /// <summary>
        /// Inventory id read from the local registry by ScanPcAndSave and used by
        /// CheckForExistingInventory to find this machine's record.
        /// </summary>
        private string _pcInventoryId;
        /// <summary>
        /// Device type ids sent to the service; null when every device type is checked, an empty
        /// list when none is.
        /// </summary>
        private List<string> _selectedDeviceTypesList;
        private MenuItem _reportsGroup;
        private MenuItem _exportsGroup;
        /// <summary>
        /// Shared by all report exports: created on demand by CreateProgess and released by
        /// CleanupProgess when the export finishes or the indicator reports completion.
        /// </summary>
        private ProgressIndicator _progress;
        private string _vesselName;
        private PcInventoryDetailsViewModel _inventoryDetail;
        #endregion
        #region Reports

        /// <summary>
        /// Built on first access by GetReports and cached; the PDF drop-down's three items map to
        /// the vessel, yearly and monthly print commands.
        /// </summary>
        public MenuItem ReportsGroup
        {
            get
            {
                return _reportsGroup ?? (_reportsGroup = GetReports());
            }
        }
        #endregion
        #region Exports

        /// <summary>
        /// Built on first access by GetExports and cached; mirrors ReportsGroup but routes each
        /// item to the Excel variant of the command.
        /// </summary>
        public MenuItem ExportsGroup
        {
            get
            {
                return _exportsGroup ?? (_exportsGroup = GetExports());
            }
        }
        #endregion

        #region Public Properties

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        public PcInventoryDetailsViewModel InventoryDetail
        {
            get { return _inventoryDetail; }
            set { Set(() => InventoryDetail, ref _inventoryDetail, value); }
        }

        public PcInventorySideListFilter SideFilter
        {
            get { return _sideFilter; }
            set { Set(() => SideFilter, ref _sideFilter, value); }
        }

        public bool IsVesselClicked
        {
            get { return _isVesselClicked; }
            set { Set(() => IsVesselClicked, ref _isVesselClicked, value); }
        }

        public MenuItemGroup OtherActions
        {
            get { return _otherActions; }
            set { Set(() => OtherActions, ref _otherActions, value); }
        }
        #endregion
        #endregion

        #region Constructor

        /// <summary>
        /// Leaves the messenger unregistered and OtherActions null; only the navigation-context
        /// constructor sets those up.
        /// </summary>
        public PcInventoryStartItemsViewModel()
        {

        }

        /// <summary>
        /// Passes the screen title to the base list and subscribes RefreshInventory to
        /// PCInventoryNavParameter messages sent with the "PcInventoryRefresh" token, so other
        /// views can ask this list to reload and select a given inventory; Cleanup removes the same
        /// registration.
        /// </summary>
        public PcInventoryStartItemsViewModel(INavigationContext navigationContext)
            : base(navigationContext, "PC Inventory")
        {
            Messenger.Default
                     .Register<PCInventoryNavParameter>(
                         this, "PcInventoryRefresh", RefreshInventory);
            CreateOtherActions();
        }
        #endregion

        #region Methods
        #region Public

        public override void Refresh(object parameter)
        {
            // GetDetailsAsync is started without being awaited, so this returns before settings
            // and filters are ready and every later step runs in the task's continuation.
            var detailsTask = GetDetailsAsync(parameter);
        }

        /// <summary>
        /// Loads the global settings, then applies the start parameter: records vessel name, vessel
        /// id and the inventory to select, prepares the side filter, may run the filter at once in
        /// the vessel view and may start an automatic scan.
        /// </summary>
        private async Task GetDetailsAsync(object parameter)
        {
            // The busy indicator covers only the settings fetch; a cancelled fetch leaves
            // _globalSettings as it was and the rest of the method still runs.
            AddIsBusy();
            try
            {
                _globalSettings = await VMService.UserSessionData.GetGlobalSettings();
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // Assigned before the null check, so a null or differently typed parameter clears the
            // stored start parameter and GetItems then returns an empty result.
            _startParameter = parameter as PcInventoryStartParameter;
            if (parameter != null)
            {

                // Only a start parameter carrying a selected vessel initialises the screen;
                // without one the filters, scan and command states are left untouched.
                if (_startParameter != null && _startParameter.SelectedVessel != null)
                {
                    VesselName = _startParameter.SelectedVessel.DisplayText;
                    _vesselId = _startParameter.SelectedVessel.Identifier;
                    _vesselName = _startParameter.SelectedVessel.DisplayText;
                    _pciId = _startParameter.PciId;
                    // Needs _vesselId set first, because the side filter is built from it; the
                    // filter is recreated only when none exists yet or the start parameter comes
                    // from the vessel dashboard.
                    InitialiseFilters(_startParameter);
                    // In the vessel view the filter's apply action runs straight away, which syncs
                    // the selection, rereads the status and device-type filters and calls Refresh
                    // to load the list.
                    if (IsVesselView && SideFilter != null && SideFilter.ApplyFilterAction != null)
                    {
                        SideFilter.ApplyFilterAction();
                    }

                    // AutoScan follows the same path as the scan command: read the registry id,
                    // look up an existing record and open the add or edit view.
                    if (_startParameter.AutoScan)
                    {
                        ScanThisPc();
                    }
                    RaiseCommandChange();
                }
            }
        }

        /// <summary>
        /// Edit and delete depend on the selected row, so their availability is refreshed before
        /// the page address is rebuilt for the new row.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChange();
            SetURL();
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Paged loader for the side list: builds a request from the selected menu item, status and
        /// device-type filters and the search text, wraps each returned summary in a row view model
        /// and picks the initial selection. Returns the empty result when no vessel or menu item is
        /// selected, when the item lacks an identifier or has a zero type, when the call is
        /// cancelled or when no rows come back.
        /// </summary>
        protected override async Task<ScrollResult<List<PcInventorySummaryViewModel>>> GetItems(PagedRequest request, object parameter, CancellationToken token)
        {
            // Starting value kept when the service call is cancelled, so the checks below find no
            // items and the empty result is returned.
            PagedResponse<List<PcInventorySummary>> inventoryDetails = new PagedResponse<List<PcInventorySummary>>();

            if (_startParameter != null && _startParameter.SelectedVessel != null)
            {
                // Copies only the type, identifier and child flag from the selection into the
                // filter sent to the service.
                var vesselInfo = new UserMenuItem();
                vesselInfo.UserMenuItemType = _startParameter.SelectedVessel.UserMenuItemType;
                vesselInfo.Identifier = _startParameter.SelectedVessel.Identifier;
                vesselInfo.HasChildren = _startParameter.SelectedVessel.HasChildren;
                // Three states: null sends no deletion filter, true asks for cancelled records
                // only, false for records that are not cancelled.
                bool? isDeleted = null;
                // The flag is set only when exactly one status is checked. Example: with only the
                // cancelled status checked, the list holds the cancelled key and isDeleted becomes
                // true; with one other status checked it becomes false; with all or none checked
                // the list is empty and it stays null.
                if (_inventoryStatusList != null && _inventoryStatusList.Any() && _inventoryStatusList.Count == 1)
                {
                    isDeleted = _inventoryStatusList.FirstOrDefault().ToString() == EnumsHelper.GetKeyValue(InventoryStatus.CANCELLED); // if it is cancelled, then isDeleted = true; otherwise isDeleted = false;
                }

                // A null identifier or a zero menu item type skips the service call.
                if (vesselInfo.Identifier != null && vesselInfo.UserMenuItemType != 0)
                {
                    try
                    {
                        // An empty PciName means no name search; the search text is checked for
                        // blanks but sent unchanged otherwise. DeviceTypeIds is null when all
                        // device types are checked.
                        var requestEntity = new PcInventoryRequest
                        {
                            UserMenuFilter = vesselInfo,
                            IsDeleted = isDeleted,
                            PciName = SideFilter != null && !string.IsNullOrWhiteSpace(SideFilter.SearchText) ? SideFilter.SearchText : string.Empty,
                            DeviceTypeIds = _selectedDeviceTypesList
                        };

                        // Combines the base list's paging request with the filter entity for the
                        // core API call.
                        var corePagedRequest = new CorePagedRequest<PcInventoryRequest>(request, requestEntity);

                        inventoryDetails = await VMService.DataService.VesselServiceCoreAPI.GetPCInventoryListByVesselsPaged(corePagedRequest, token);

                    }
                    catch (OperationCanceledException)
                    {
                        //DO NOTHING
                    }


                    if (inventoryDetails != null && inventoryDetails.Result != null && inventoryDetails.Result.Any())
                    {
                        // Each row gets the age and audit-date limits from the global settings;
                        // when the settings are null the limits are null too.
                        var items = inventoryDetails.Result.Select(x => new PcInventorySummaryViewModel(x, NavigationContext, false) { MinLimit = _globalSettings?.PCMinAgeLimit, MaxLimit = _globalSettings?.PCMaxAgeLimit, MaxAuidtDateLimit = _globalSettings?.PCAuditDateLimitInMonth }).ToList();
                        // Each row receives the current selection first and then computes its due
                        // flags.
                        items.ToList().ForEach(x => { x.SelectedVessel = _startParameter.SelectedVessel; x.SetDueFlags(); });

                        // An existing selection is kept across pages and reloads; only an empty
                        // selection is replaced.
                        if (SelectedItem == null)
                        {
                            // Prefers the row whose PciId matches _pciId, else the first row.
                            // Example: with _pciId set to the id of the third row on this page,
                            // that row is selected; if the id is blank or not on this page, the
                            // first row is.
                            SelectedItem = !string.IsNullOrWhiteSpace(_pciId) && items.Any(x => x.PciId == _pciId) ? items.FirstOrDefault(x => x.PciId == _pciId) : items.FirstOrDefault();
                        }

                        // Paging figures are passed through unchanged from the service response.
                        return new ScrollResult<List<PcInventorySummaryViewModel>>(
                            items,
                            inventoryDetails.TotalPages,
                            inventoryDetails.TotalRecords,
                            inventoryDetails.PageSize,
                            inventoryDetails.PageNumber);
                    }
                }
            }

            return ScrollResult<List<PcInventorySummaryViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Publishes the selected row as a page address: the tags carry the vessel and inventory
        /// ids, and the navigation parameters let the PCInventory module reopen
        /// PcInventoryStartView with the same vessel, row and name search, with all device types
        /// selected. Relies on _startParameter.SelectedVessel being set for the vessel name.
        /// </summary>
        private void SetURL()
        {
            if (SelectedItem != null)
            {
                var searchParam = new Dictionary<string, object>();
                searchParam.Add("PciId", SelectedItem.PciId);
                searchParam.Add("VesselId", SelectedItem.VesId);
                searchParam.Add("VesselName", _startParameter.SelectedVessel.DisplayText);
                searchParam.Add("SearchText", SelectedItem.Name);
                searchParam.Add("IsSelectAllType", true);
                SetURL(new Common.Model.PageSourceParameters()
                {
                    PageTags = ContextDataHelper.GenerateSourceTags(new { SelectedItem.VesId, SelectedItem.PciId }, null, null, true),
                    NavigationDetails = new PageSourceNavigationDetails
                    {
                        ModuleName = "PCInventory",
                        ViewName = "PcInventoryStartView",
                        Param = searchParam
                    }
                });
            }
        }
        #endregion

        #region Private
        #endregion

        #region Methods

        /// <summary>
        /// The PDF drop-down: Vessel Report prints the vessel list, Yearly Audit Report the yearly
        /// report and Monthly Audit Report the fleet report; each item's enabled state follows its
        /// command.
        /// </summary>
        private MenuItem GetReports()
        {
            var reportsGroup = new MenuItem();
            var pcinventoryreports = new MenuItemDropDownButton("PC Inventory", "PrintGeometry",
                new MenuItem("Vessel Report", "Vessel Report", command: PrintVesselListCommand), new MenuItem("Yearly Audit Report", "Yearly Audit Report", command: PrintYearlyFleetCommand),
                new MenuItem("Monthly Audit Report", "Monthly Audit Report", command: PrintFleetCommand))
            {

                DisplaySize = DisplaySize.IconOnly
            };

            reportsGroup.Items.Add(pcinventoryreports);

            return reportsGroup;
        }

        /// <summary>
        /// Uses the same three labels as GetReports but binds the Excel commands: vessel list,
        /// yearly Excel and monthly fleet Excel.
        /// </summary>
        private MenuItem GetExports()
        {
            var exportItems = new MenuItem();
            var exports = new MenuItemDropDownButton("PC Inventory", "ExcelExportGeometry",
                new MenuItem("Vessel Report", "Vessel Report", command: PrintVesselExcelListCommand), new MenuItem("Yearly Audit Report", "Yearly Audit Report", command: PrintYearlyExcelListCommand), new MenuItem("Monthly Audit Report", "Monthly Audit Report", command: PrintExcelListCommand))
            {

                DisplaySize = DisplaySize.IconOnly
            };

            exportItems.Items.Add(exports);

            return exportItems;
        }

        /// <summary>
        /// Called once from the navigation-context constructor; the single Vessel Document entry
        /// opens the attachment dialog for the current vessel.
        /// </summary>
        private void CreateOtherActions()
        {
            _otherActions = new MenuItemGroup("Other Actions");

            _otherActions.Items.Add(new MenuItem("Vessel Document", "Vessel Document", "VesselGeometry",
              VesselDocumentCommand)
            { DisplaySize = DisplaySize.IconOnly });
        }

        /// <summary>
        /// Command that invokes the Print Vessel Details
        /// </summary>
        public RelayCommand PrintVesselListCommand
        {
            get
            {
                // PDF vessel report: enabled by CanPrintVesselList and runs PrintVesselListAsync
                // with isFromFleet false.
                return _printVesselListCommand ?? (_printVesselListCommand = new RelayCommand(PrintVesselList, CanPrintVesselList));
            }
        }

        public RelayCommand PrintVesselExcelListCommand
        {
            get
            {
                // Excel counterpart of the vessel report: same guard as the PDF one, and runs
                // PrintExcelListAsync with isFromFleet false, giving a file name without the
                // monthly wording.
                return _printVesselExcelListCommand ?? (_printVesselExcelListCommand = new RelayCommand(PrintExcelList, CanPrintVesselList));
            }
        }

        /// <summary>
        /// True when the side filter's selection is a single vessel, or, in the vessel view, when a
        /// vessel id is known. Example: a fleet picked in the side filter outside the vessel view
        /// disables both vessel reports.
        /// </summary>
        private bool CanPrintVesselList()
        {
            return ((_sideFilter != null && _sideFilter.SelectedMenuItem != null && _sideFilter.SelectedMenuItem.UserMenuItemType == UserMenuItemType.Vessel) || (IsVesselView && !string.IsNullOrWhiteSpace(_vesselId)));
        }

        /// <summary>
        /// Method that defines the actions to carry out when executing the Print Vessel Details Command
        /// </summary>
        private void PrintVesselList()
        {

            // The task is not awaited, so the command returns at once; busy state and progress are
            // handled inside the async method.
            var print = PrintVesselListAsync(false);
        }

        public RelayCommand PrintFleetCommand
        {
            get
            {
                // Monthly PDF report: runs PrintVesselListAsync with isFromFleet true, which adds
                // "Monthly Report" to the file name.
                return _printFleetCommand ?? (_printFleetCommand = new RelayCommand(PrintFleet, CanPrintFleet));
            }
        }

        /// <summary>
        /// Fleet-level reports need a side-filter selection that is not a single vessel; with no
        /// side filter or no selection they are disabled, even in the vessel view.
        /// </summary>
        private bool CanPrintFleet()
        {
            return _sideFilter != null && _sideFilter.SelectedMenuItem != null && _sideFilter.SelectedMenuItem.UserMenuItemType != UserMenuItemType.Vessel;
        }

        private void PrintFleet()
        {

            var print = PrintVesselListAsync(true);
        }

        public RelayCommand PrintYearlyFleetCommand
        {
            get
            {
                // Yearly PDF report: runs PrintYearlyFleetListAsync with isExcel false.
                return _printYearlyFleetCommand ?? (_printYearlyFleetCommand = new RelayCommand(PrintYearlyFleet, CanPrintYearlyFleet));
            }
        }

        private bool CanPrintYearlyFleet()
        {
            return _sideFilter != null && _sideFilter.SelectedMenuItem != null && _sideFilter.SelectedMenuItem.UserMenuItemType != UserMenuItemType.Vessel;
        }

        private void PrintYearlyFleet()
        {
            var print = PrintYearlyFleetListAsync(false);
        }

        public RelayCommand PrintExcelListCommand
        {
            get
            {
                // Monthly Excel report; PrintFleetExcelList passes isFromFleet true so the file
                // name gains "Monthly Excel Report".
                return _printExcelListCommand ?? (_printExcelListCommand = new RelayCommand(PrintFleetExcelList, CanPrintExcelList));
            }
        }

        private bool CanPrintExcelList()
        {
            return _sideFilter != null && _sideFilter.SelectedMenuItem != null && _sideFilter.SelectedMenuItem.UserMenuItemType != UserMenuItemType.Vessel;
        }

        private void PrintExcelList()
        {
            // Runs the Excel export with isFromFleet left at false; this is the path reached from
            // PrintVesselExcelListCommand.
            var print = PrintExcelListAsync();
        }

        private void PrintFleetExcelList()
        {
            var print = PrintExcelListAsync(true);

        }

        public RelayCommand PrintYearlyExcelListCommand
        {
            get
            {
                // Yearly Excel report: runs PrintYearlyFleetListAsync with isExcel true.
                return _printYearlyExcelListCommand ?? (_printYearlyExcelListCommand = new RelayCommand(PrintYearlyExcelList, CanPrintYearlyExcelList));
            }
        }

        private bool CanPrintYearlyExcelList()
        {
            return _sideFilter != null && _sideFilter.SelectedMenuItem != null && _sideFilter.SelectedMenuItem.UserMenuItemType != UserMenuItemType.Vessel;
        }

        private void PrintYearlyExcelList()
        {
            var print = PrintYearlyFleetListAsync(true);
        }

        /// <summary>
        /// Exports the PC audit report as Excel for the current selection. It replaces the current
        /// cancellation token, loads the report definition by its file key, sets format and
        /// friendly file name, fills the known parameters and hands the request to
        /// VesselReportServices with the shared progress indicator. A missing definition shows a
        /// warning, cancellation is swallowed, and the busy flag and progress are released in every
        /// case.
        /// </summary>
        private async Task PrintExcelListAsync(bool isFromFleet = false)
        {
            AddIsBusy();
            // The previous token is released before a new one is created, so this export runs
            // under its own token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var currentUser = VMService.SecurityService.UserLoginLogDetail;
            try
            {
                // Both the vessel and the monthly Excel exports use this same report key; only the
                // file name differs.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.PCAuditReport_Excel), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.Excel;
                    // Built from the prefix, the optional monthly wording, GetVesselName and the
                    // current time in the culture's full date/time pattern. Example: isFromFleet
                    // true with a side-filter selection named "Fleet A" gives "PC Inventory
                    // Monthly Excel Report Fleet A " followed by the date and time.
                    reportRequest.FriendlyFileName = "PC Inventory " + (isFromFleet ? "Monthly Excel Report " : "") + GetVesselName() + string.Format("{0:F}", DateTime.Now);
                    // Parameters are matched by substring and each test is independent, so a
                    // parameter is set by every check its name contains; unmatched parameters keep
                    // whatever the definition loaded.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVes_id"))
                        {
                            reportParameter.ValueToSet = new List<object> { GetVesselIdForReports() };
                        }
                        // The user id is filled only when a login record exists; otherwise the
                        // parameter is left unchanged.
                        if (reportParameter.ParameterName.Contains("@userid") && currentUser != null)
                        {
                            reportParameter.ValueToSet = new List<object> { currentUser.UserId };
                        }
                        if (reportParameter.ParameterName.Contains("@FLT_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { GetFleetId() };
                        }
                        // The Excel export always uses the menu type found by walking the side
                        // filter, unlike the PDF exports, which use the short code in the vessel
                        // view.
                        if (reportParameter.ParameterName.Contains("@MENUTYPE"))
                        {
                            reportParameter.ValueToSet = new List<object> { GetMenuType() };
                        }
                    }
                    // Reuses an existing indicator if one is still alive; otherwise creates one
                    // that clears itself on completion.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing
            }
            finally
            {
                RemoveIsBusy();

                // Runs after the export completes or fails; if the completion event already
                // cleaned up, this call finds Progress null and does nothing.
                CleanupProgess();
            }
        }

        private string GetMenuType()
        {
            var vessel = FindSelectedItemType();
            var menuType = SharedFunctions.GetSelectedUserMenuType(vessel);
            return menuType;
        }

        /// <summary>
        /// Works out the type of the current side-filter selection, checking in order: a selected
        /// vessel menu item, then the top-level Vessels list, then its second and third levels.
        /// Example: an item selected one level below a top-level entry returns that top-level
        /// entry's type, not its own. Returns None when nothing at any level is selected.
        /// </summary>
        private UserMenuItemType FindSelectedItemType()
        {
            UserMenuItemType selectedMenuItemType;

            // Only this first branch checks SideFilter for null; the later branches assume a side
            // filter with a Vessels list exists.
            if (SideFilter != null && SideFilter.SelectedMenuItem != null && SideFilter.SelectedMenuItem.UserMenuItemType == UserMenuItemType.Vessel)
            {
                selectedMenuItemType = SideFilter.SelectedMenuItem.UserMenuItemType;

            }
            else if (SideFilter.Vessels.Any(x => x.IsSelected) || SideFilter.Vessels.Count == 0)
            {
                // An empty Vessels list falls back to the start parameter, which must then carry a
                // selected vessel.
                if (SideFilter.Vessels.Count == 0)
                {
                    selectedMenuItemType = _startParameter.SelectedVessel.UserMenuItemType;
                }
                else
                {
                    // With several selected top-level entries, the first in list order decides.
                    selectedMenuItemType = SideFilter.Vessels.Where(x => x.IsSelected).Select(x => x.Entity.UserMenuItemType).First();
                }
            }
            else
            {
                // Second level: the first top-level entry with a selected child gives its own
                // type.
                foreach (var fleet in SideFilter.Vessels)
                {
                    if (fleet.Items.Any(x => x.IsSelected))
                    {
                        return fleet.Entity.UserMenuItemType;
                    }
                }

                // Third level: checked only when no second-level item is selected; again the
                // top-level entry's type is returned.
                foreach (var fleet in SideFilter.Vessels)
                {
                    foreach (var manFleet in fleet.Items)
                    {
                        if (manFleet.Items != null && manFleet.Items.Any(x => x.IsSelected))
                        {
                            return fleet.Entity.UserMenuItemType;
                        }
                    }
                }

                selectedMenuItemType = UserMenuItemType.None;
            }

            return selectedMenuItemType;
        }

        /// <summary>
        /// Text placed in report file names. The side-filter selection gets a trailing space, the
        /// start parameter's vessel does not, and a single space is returned when neither has text.
        /// Example: selection "Vessel X" gives "Vessel X " so the following date is separated; the
        /// start-parameter fallback runs straight into the date.
        /// </summary>
        private string GetVesselName()
        {
            if (_sideFilter != null && _sideFilter.SelectedMenuItem != null && !string.IsNullOrWhiteSpace(_sideFilter.SelectedMenuItem.DisplayText))
            {
                return _sideFilter.SelectedMenuItem.DisplayText + " ";
            }
            else if (_startParameter != null && _startParameter.SelectedVessel != null && !string.IsNullOrWhiteSpace(_startParameter.SelectedVessel.DisplayText))
            {
                return _startParameter.SelectedVessel.DisplayText;
            }

            return " ";
        }

        /// <summary>
        /// Exports a PDF report for the current selection. The report key comes from
        /// GetReportFileName: the vessel audit when a vessel is selected, otherwise the monthly
        /// audit. The rest matches PrintExcelListAsync: fresh token, parameter filling, export with
        /// progress, a warning when no definition is found, cancellation swallowed, and busy and
        /// progress released in every case.
        /// </summary>
        private async Task PrintVesselListAsync(bool isFromFleet)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var currentUser = VMService.SecurityService.UserLoginLogDetail;
            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(GetReportFileName(), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    // In the vessel view the definition's own friendly file name is kept;
                    // elsewhere it is rebuilt, with "Monthly Report " added for fleet runs.
                    if (!IsVesselView)
                    {
                        reportRequest.FriendlyFileName = "PC Inventory " + (isFromFleet ? "Monthly Report " : "") + GetVesselName() + string.Format("{0:F}", DateTime.Now);
                    }
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVes_id"))
                        {
                            reportParameter.ValueToSet = new List<object> { GetVesselIdForReports() };
                        }
                        if (reportParameter.ParameterName.Contains("@userid") && currentUser != null)
                        {
                            reportParameter.ValueToSet = new List<object> { currentUser.UserId };
                        }
                        if (reportParameter.ParameterName.Contains("@FLT_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { GetFleetId() };
                        }
                        if (reportParameter.ParameterName.Contains("@MENUTYPE"))
                        {
                            // In the vessel view the menu type comes from the selected item's own
                            // type; elsewhere it comes from FindSelectedItemType's walk of the
                            // side filter.
                            reportParameter.ValueToSet = new List<object> { IsVesselView ? GetMenuTypeShortCode() : GetMenuType() };
                        }
                    }
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing
            }
            finally
            {
                RemoveIsBusy();

                CleanupProgess();
            }
        }

        /// <summary>
        /// Exports the yearly audit report as PDF or Excel; isExcel picks both the report key and
        /// the format. Parameter filling, progress, busy handling and cancellation follow the other
        /// exports.
        /// </summary>
        private async Task PrintYearlyFleetListAsync(bool isExcel)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var currentUser = VMService.SecurityService.UserLoginLogDetail;
            try
            {
                var reportRequest = isExcel ? await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.PCAuditVesselYearly_Excel), token) : await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.PCAuditVesselYearly), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = isExcel ? ReportExportTypes.Excel : ReportExportTypes.PDF;
                    // The base name is always set; outside the vessel view a space, GetVesselName
                    // and the current time are appended. Example: Excel with selection "Fleet A"
                    // gives "PC Inventory Yearly Excel Report Fleet A " then the date and time.
                    reportRequest.FriendlyFileName = isExcel ? "PC Inventory Yearly Excel Report" : "PC Inventory Yearly Report";
                    if (!IsVesselView)
                    {
                        reportRequest.FriendlyFileName += " " + GetVesselName() + string.Format("{0:F}", DateTime.Now);
                    }
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVes_id"))
                        {
                            reportParameter.ValueToSet = new List<object> { GetVesselIdForReports() };
                        }
                        if (reportParameter.ParameterName.Contains("@userid") && currentUser != null)
                        {
                            reportParameter.ValueToSet = new List<object> { currentUser.UserId };
                        }
                        if (reportParameter.ParameterName.Contains("@FLT_ID"))
                        {
                            reportParameter.ValueToSet = new List<object> { GetFleetId() };
                        }
                        if (reportParameter.ParameterName.Contains("@MENUTYPE"))
                        {
                            reportParameter.ValueToSet = new List<object> { IsVesselView ? GetMenuTypeShortCode() : GetMenuType() };
                        }
                    }
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing
            }
            finally
            {
                RemoveIsBusy();

                CleanupProgess();
            }
        }

        /// <summary>
        /// Only one indicator exists at a time; the completion handler is attached once, when it is
        /// created, and detached by CleanupProgess.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Completion clears the indicator right away, so a later CleanupProgess call in an
        /// export's finally block may find nothing left to clean.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        private string GetFleetId()
        {
            var selectedVessel = GetSelectedVessel();
            if (selectedVessel != null && selectedVessel.UserMenuItemType != UserMenuItemType.Vessel && !string.IsNullOrWhiteSpace(selectedVessel.Identifier))
            {
                return selectedVessel.Identifier;
            }
            return string.Empty;
        }

        private string GetVesselIdForReports()
        {
            if (IsVesselView)
            {
                return VMService.ModuleService.VesselDetails.VesselId;
            }
            var selectedVessel = GetSelectedVessel();
            if (selectedVessel != null && selectedVessel.UserMenuItemType == UserMenuItemType.Vessel)
            {
                return selectedVessel.Identifier;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Get MenuType for current SelectedVessel
        /// </summary>
        /// <returns></returns>
        private string GetMenuTypeShortCode()
        {
            // Unlike GetMenuType, this uses the type of GetSelectedVessel directly and returns an
            // empty string when nothing is selected.
            var vessel = GetSelectedVessel();
            if (vessel != null)
            {
                var menuType = SharedFunctions.GetSelectedUserMenuType(vessel.UserMenuItemType);
                return menuType;
            }
            return string.Empty;
        }

        /// <summary>
        /// A vessel-type selection gets the vessel audit report key; any other selection, or none,
        /// gets the monthly audit key.
        /// </summary>
        private string GetReportFileName()
        {
            var selectedVessel = GetSelectedVessel();
            if (selectedVessel != null && selectedVessel.UserMenuItemType == UserMenuItemType.Vessel)
            {
                return EnumsHelper.GetKeyValue(ReportMaster.FleetPCAudit);
            }
            return EnumsHelper.GetKeyValue(ReportMaster.FleetPCAudit_MonthlyAuditReport);
        }
        /// <summary>
        /// The side filter's selection takes priority over the start parameter's vessel; null when
        /// neither exists.
        /// </summary>
        private UserMenuItem GetSelectedVessel()
        {
            if (_sideFilter != null && _sideFilter.SelectedMenuItem != null)
            {
                return _sideFilter.SelectedMenuItem;
            }
            else if (_startParameter != null && _startParameter.SelectedVessel != null)
            {
                return _startParameter.SelectedVessel;
            }
            return null;
        }
        public RelayCommand ScanPcCommand
        {
            get
            {
                // Scanning needs a vessel id because the lookup and the add/edit view are both
                // scoped to that vessel.
                return _scanPcCommand ?? (_scanPcCommand = new RelayCommand(ScanThisPc, CanScanPC));
            }
        }

        public RelayCommand RefreshCommand
        {
            get
            {
                // Reloads the list for the current vessel; disabled while no vessel id is known.
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshDetail, CanRefreshDetail));
            }
        }

        private bool CanScanPC()
        {
            return !string.IsNullOrWhiteSpace(_vesselId);
        }

        private void ScanThisPc()
        {
            // ScanPcAndSave is started without being awaited; busy state and navigation happen
            // inside the task.
            var scanPcAndSave = ScanPcAndSave();
        }

        /// <summary>
        /// A registry read failure is logged without an alert and leaves _pcInventoryId with its
        /// previous value, after which the lookup still runs.
        /// </summary>
        private async Task ScanPcAndSave()
        {
            try
            {
                _pcInventoryId = SharedFunctions.GetInventoryIdFromRegistry();
            }
            catch (Exception ex)
            {
                VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
            }

            await CheckForExistingInventory();
        }

        /// <summary>
        /// Decides between adding and editing this machine's inventory. Without a registry id, when
        /// no record matches, or when the lookup is cancelled, it opens the add view with AutoScan;
        /// a record with a PciId opens the edit view for it with its location; a record with a
        /// blank PciId leads to no navigation.
        /// </summary>
        private async Task CheckForExistingInventory()
        {
            PcInventoryDetails detail = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_pcInventoryId))
                {
                    // Uses the token already current instead of replacing it.
                    detail = await VMService.DataService.VesselServiceCoreAPI.GetPcInventoryDetailByPciId(new GetPcInventoryDetailByPciIdRequest
                    {
                        VesselId = _vesselId,
                        PcInventoryId = _pcInventoryId
                    }, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {
                // do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
            if (detail == null)
            {
                VMService.ModuleNavigationService.PcInventory.AddEditPcInventoryViewNavigation(NavigationContext, new PCInventoryNavParameter
                {
                    VesselId = _vesselId,
                    AutoScan = true
                });
                return;
            }
            if (!string.IsNullOrWhiteSpace(detail.PciId))
            {
                VMService.ModuleNavigationService.PcInventory.AddEditPcInventoryViewNavigation(NavigationContext, new PCInventoryNavParameter
                {
                    VesselId = _vesselId,
                    PciId = detail.PciId,
                    Location = detail.Location,
                    AutoScan = true
                });
            }
        }


        /// <summary>
        /// Saves InventoryDetail's entity through the core API with a fresh token. On success it
        /// clears the dirty state, shows a created or edited message and reloads the list for the
        /// vessel; a cancelled or unsuccessful save shows nothing.
        /// </summary>
        private async Task SaveInventoryAsync()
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
                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                }

                // The message is chosen from InventoryDetail.PciId: blank means a new record was
                // created.
                VMService.DialogService.AlertOnUI(MessageType.Information, string.IsNullOrWhiteSpace(InventoryDetail.PciId) ? "PC inventory created successfully." : "PC inventory edited successfully.");
                // The refresh message carries no PciId, so _pciId is cleared and a reload with no
                // selection falls back to the first row.
                RefreshInventory(new PCInventoryNavParameter
                {
                    VesselId = _vesselId
                });
            }
        }

        /// <summary>
        /// Method that scans this PC into a new inventory detail
        /// </summary>
        private async Task ScanPc()
        {
            AddIsBusy();
            try
            {
                // A fresh detail view model replaces any previous one; the audit date is set to
                // now and IsNet to true before collection starts.
                InventoryDetail = new PcInventoryDetailsViewModel(NavigationContext, true);
                InventoryDetail.AuditDate = DateTime.Now;
                InventoryDetail.IsNet = true;
                // The three collectors run one after another on the thread pool; each is awaited,
                // so they never write to InventoryDetail at the same time. An exception from any
                // of them skips the rest and reaches the catch below.
                await Task.Run(() =>
                {
                    GetPCDetails();
                });
                await Task.Run(() =>
                {
                    GetDriveDetails();
                });
                await Task.Run(() =>
                {
                    GetInstalledApps();
                });

            }
            catch (Exception)
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Fills SoftwareDetails from the WMI Win32_Product class, keeping only products that have
        /// a name and whose InstallState reads "5". The list is replaced first, so a failed query
        /// leaves it empty.
        /// </summary>
        public async Task GetInstalledApps()
        {
            try
            {
                InventoryDetail.Entity.SoftwareDetails = new List<PcInventorySoftwareDetails>();
                ManagementObjectSearcher mos = new ManagementObjectSearcher(
                    @"SELECT * FROM Win32_Product");

                ManagementObjectCollection mosoftwareList = null;
                try
                {

                    mosoftwareList = mos.Get();
                }
                catch (Exception)
                {

                }

                // A failed query leaves the collection null and the software list empty.
                if (mosoftwareList != null)
                {
                    foreach (ManagementObject mo in mosoftwareList)
                    {
                        if (mo["Name"] != null && mo["InstallState"] != null && mo["InstallState"].ToString().Equals("5"))
                        {
                            // Each product is built in its own try: a missing Vendor, Version or
                            // Description value, or an InstallDate not in yyyyMMdd form, drops
                            // only that product.
                            try
                            {
                                // A missing InstallDate gives the default DateTime value instead
                                // of dropping the product.
                                var software = new PcInventorySoftwareDetails
                                {
                                    FileName = mo["Name"].ToString(),
                                    Vendor = mo["Vendor"].ToString(),
                                    Version = mo["Version"].ToString(),
                                    Description = mo["Description"].ToString(),
                                    InstalledDate = mo["InstallDate"] != null ? DateTime.ParseExact(mo["InstallDate"].ToString(), "yyyyMMdd", CultureInfo.InvariantCulture) : new DateTime(),
                                };

                                InventoryDetail.Entity.SoftwareDetails.Add(software);
                            }
                            catch (Exception)
                            {
                                // do nothing
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Fills two lists: logical fixed drives from DriveInfo and physical disks from WMI
        /// Win32_DiskDrive. Both lists are replaced even when their source fails, so a failure
        /// yields an empty list rather than earlier data.
        /// </summary>
        private void GetDriveDetails()
        {
            DriveInfo[] allDrives = null;
            ManagementObjectCollection drivelist = null;
            try
            {
                allDrives = DriveInfo.GetDrives();
            }
            catch (Exception)
            {
            }
            try
            {
                var driveInfos = new WqlObjectQuery("SELECT * FROM Win32_DiskDrive");
                var physicalMediaSearcher =
                    new ManagementObjectSearcher(driveInfos);
                drivelist = physicalMediaSearcher.Get();
            }
            catch (Exception)
            {
            }

            InventoryDetail.Entity.DriveDetails = new List<PcInventoryDriveDetails>();
            if (allDrives != null && allDrives.Any())
            {
                try
                {
                    foreach (DriveInfo d in allDrives)
                    {
                        // Only fixed drives are kept, so removable, network and optical drives are
                        // skipped; Size and FreeSpace are gigabytes with up to two decimals.
                        // Example: a total of 256060514304 bytes becomes "238.47". A drive whose
                        // size cannot be read ends the loop, keeping drives already added.
                        if (d != null && d.DriveType == DriveType.Fixed)
                        {
                            InventoryDetail.Entity.DriveDetails.Add(new PcInventoryDriveDetails
                            {
                                DriveLetter = d.Name,
                                Size = string.Format("{0:0.##}", BytesToGb(d.TotalSize)),
                                FreeSpace = string.Format("{0:0.##}", BytesToGb(d.AvailableFreeSpace)),
                                Type = d.DriveType.ToString()
                            });
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            InventoryDetail.Entity.PhysicalDriveDetails = new List<PhysicalDriveDetails>();
            if (drivelist != null)
            {
                // Each physical disk adds an entry; its Caption goes into DriveLetter, and any
                // missing property becomes an empty string.
                foreach (ManagementBaseObject mbo in drivelist)
                {
                    InventoryDetail.Entity.PhysicalDriveDetails.Add(new PhysicalDriveDetails
                    {
                        DriveLetter = mbo["Caption"] != null ? mbo["Caption"].ToString() : "",
                        Manufacturer = mbo["Manufacturer"] != null ? mbo["Manufacturer"].ToString() : "",
                        Description = mbo["Description"] != null ? mbo["Description"].ToString() : ""
                    });
                }
            }
        }
        /// <summary>
        /// Divides by 1024 three times, so 1073741824 bytes gives 1.0 and 0 bytes gives 0.
        /// </summary>
        public double BytesToGb(long bytes)
        {
            return bytes / 1024.0 / 1024.0 / 1024.0;
        }

        /// <summary>
        /// Collects hardware, operating system and network facts of the local machine into
        /// InventoryDetail, one section at a time. Most sections catch their own failures and leave
        /// their fields unset; only OperationCanceledException is caught around the whole method,
        /// so an error outside those inner blocks leaves the method and skips every later section.
        /// </summary>
        private void GetPCDetails()
        {
            try
            {
                ManagementObjectSearcher mc = new ManagementObjectSearcher("Select * from Win32_ComputerSystem");

                try
                {
                    // Only the first computer-system instance is read. A missing name,
                    // manufacturer or model value stops this section before InstallDate.
                    foreach (ManagementObject mo in mc.Get())
                    {
                        InventoryDetail.Name = mo["Name"].ToString().Trim();
                        InventoryDetail.Manufact = mo["Manufacturer"].ToString().Trim();
                        InventoryDetail.Model = mo["Model"].ToString().Trim();
                        if (mo["InstallDate"] != null)
                        {
                            InventoryDetail.InstalledDate = Convert.ToDateTime(mo["InstallDate"].ToString());
                        }

                        break;
                    }
                }
                catch (Exception)
                {
                    // do nothing
                }
                try
                {
                    // The operating system's install date, when present, overrides the one read
                    // above.
                    ManagementObjectSearcher search = new ManagementObjectSearcher("SELECT * FROM Win32_OperatingSystem");
                    foreach (ManagementObject mo in search.Get())
                    {
                        InventoryDetail.Os = mo["Caption"].ToString();
                        // Remove(8) keeps the first eight characters, which are parsed as
                        // yyyyMMdd; a value of eight characters or fewer leaves the earlier date
                        // in place.
                        if (!string.IsNullOrWhiteSpace(mo["InstallDate"].ToString()) && mo["InstallDate"].ToString().Length > 8)
                        {
                            var result = mo["InstallDate"].ToString().Remove(8);
                            InventoryDetail.InstalledDate = DateTime.ParseExact(result, "yyyyMMdd", CultureInfo.InvariantCulture);
                        }

                        break;
                    }
                }
                catch (Exception)
                {
                    //do nothing
                }

                ManagementClass mcbios = new ManagementClass("Win32_BIOS");
                ManagementObjectCollection mbiosCol = null;

                try
                {
                    mbiosCol = mcbios.GetInstances();
                }
                catch (Exception)
                {
                }

                // Serial numbers of all BIOS instances are concatenated, each trimmed, while
                // BiosVers keeps the last instance's version; Convert.ToString turns a missing
                // value into an empty string.
                InventoryDetail.SerNo = "";
                if (mbiosCol != null)
                {
                    foreach (ManagementObject mo in mbiosCol)
                    {
                        InventoryDetail.SerNo += Convert.ToString(mo["SerialNumber"]).Trim();
                        InventoryDetail.BiosVers = Convert.ToString(mo["SMBIOSBIOSVersion"]);
                    }

                    // The serial is cut to its first 50 characters. Example: a 60-character
                    // combined value keeps characters 1 to 50.
                    if (!string.IsNullOrWhiteSpace(InventoryDetail.SerNo))
                    {
                        InventoryDetail.SerNo = InventoryDetail.SerNo.Length > 50 ? InventoryDetail.SerNo.Remove(50) : InventoryDetail.SerNo;
                    }
                }


                // Second pass over Win32_OperatingSystem for memory, version, service pack,
                // product id and architecture; each instance is read in its own try, so a failure
                // stops only the remaining fields of that instance.
                ObjectQuery osQuery = new ObjectQuery("SELECT * FROM Win32_OperatingSystem");
                mc = new ManagementObjectSearcher(osQuery);
                ManagementObjectCollection instances = null;

                try
                {
                    instances = mc.Get();
                }
                catch (Exception)
                {
                }

                if (instances != null)
                {
                    foreach (ManagementObject mo in instances)
                    {
                        try
                        {
                            var mem = Convert.ToDouble(mo["TotalVisibleMemorySize"]);

                            // TotalVisibleMemorySize is divided by 1048576 and rounded to two
                            // places, then formatted with the current culture. Example: 16658552
                            // becomes 15.89.
                            InventoryDetail.Ram = Math.Round(mem / 1048576, 2).ToString();
                            InventoryDetail.OsVers = mo["Version"].ToString().Trim();
                            // A service pack minor version of exactly "0" is stored as null; any
                            // other value, blank included, is stored trimmed. A non-blank
                            // Environment.OSVersion.ServicePack replaces it further down.
                            InventoryDetail.OsServPack = !string.IsNullOrWhiteSpace(mo["ServicePackMinorVersion"].ToString().Trim()) && mo["ServicePackMinorVersion"].ToString() == "0" ? null : mo["ServicePackMinorVersion"].ToString().Trim();
                            InventoryDetail.OsProdId = mo["SerialNumber"].ToString().Trim();
                            InventoryDetail.SystemType = mo["OSArchitecture"].ToString().Trim();
                        }
                        catch (Exception)
                        {
                            //do nothing
                        }
                    }
                }

                ManagementClass cpuClass = new ManagementClass("win32_processor");
                ManagementObjectCollection cpuCol = null;

                try
                {
                    cpuCol = cpuClass.GetInstances();
                }
                catch (Exception)
                {
                }

                // With several processors the last one's name is kept; this section has no try of
                // its own. Trademark markers become symbols and long runs of spaces shrink.
                // Example: "CPU(R) Model(TM) 5" becomes "CPU® Model™ 5", and five spaces become
                // one.
                if (cpuCol != null)
                {
                    foreach (ManagementObject mo in cpuCol)
                    {
                        string name = (string)mo["Name"];
                        InventoryDetail.Cpu = name.Replace("(TM)", "™").Replace("(tm)", "™").Replace("(R)", "®").Replace("(r)", "®").Replace("(C)", "©").Replace("(c)", "©").Replace("    ", " ").Replace("  ", " ").Trim();
                    }
                }

                ManagementObjectSearcher NetworkIDsearcher = new ManagementObjectSearcher("SELECT * FROM Win32_NetworkAdapter");
                // enabledAdapterFound makes the outer loop stop at the first adapter whose NetEnabled is
                // true. Its MAC address is the one recorded.
                int enabledAdapterFound = 0;
                ManagementObjectCollection networkCol = null;

                try
                {
                    networkCol = NetworkIDsearcher.Get();
                }
                catch (Exception)
                {
                }

                if (networkCol != null)
                {
                    // Each adapter's property list is scanned for NetEnabled; adapters whose
                    // NetEnabled is false or null are passed over.
                    foreach (ManagementObject queryObj in networkCol)
                    {
                        PropertyDataCollection pdc = queryObj.Properties;
                        foreach (PropertyData pd in pdc)
                        {
                            if (pd.Name != null && pd.Name.ToString() == "NetEnabled")
                            {
                                if (pd.Value != null && (bool)pd.Value)
                                {
                                    // An enabled adapter without a MAC address stores null but
                                    // still ends the search.
                                    InventoryDetail.NetMac = queryObj["MACAddress"] != null ? queryObj["MACAddress"].ToString() : null;
                                    enabledAdapterFound = 1;
                                    break;
                                }
                            }
                        }
                        if (enabledAdapterFound == 1)
                        {
                            break;
                        }
                    }
                }

                // Environment.UserName, the account running this process.
                InventoryDetail.NetUser = Environment.UserName;
                System.Net.IPAddress[] IPs = null;
                try
                {
                    IPs = LocalIPAddress();
                }
                catch (Exception)
                {
                }

                // The loop keeps overwriting NetIp, so the last IPv4 address in the host entry
                // wins; IPv6 addresses are ignored, and a null list leaves NetIp unset.
                if (IPs != null)
                {
                    foreach (System.Net.IPAddress IP in IPs)
                    {
                        if (IP.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        {
                            InventoryDetail.NetIp = IP.ToString();
                        }
                    }
                }

                // The Description of the last display configuration instance is kept; the same
                // last-one-wins rule applies to the monitor and keyboard sections below.
                ManagementObjectSearcher monitorSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_DisplayConfiguration");
                ManagementObjectCollection queryCol = null;
                try
                {
                    queryCol = monitorSearcher.Get();
                }
                catch (Exception)
                {
                }

                if (queryCol != null)
                {
                    foreach (ManagementObject mo in queryCol)
                    {
                        foreach (PropertyData pd in mo.Properties)
                        {
                            if (pd.Name == "Description")
                            {
                                InventoryDetail.DisplAdapt = pd.Value.ToString().Trim();
                            }
                        }
                    }
                }


                ManagementObjectSearcher monSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_DesktopMonitor");
                ManagementObjectCollection queCol = null;
                try
                {
                    queCol = monSearcher.Get();
                }
                catch (Exception)
                {
                }

                if (queCol != null)
                {
                    foreach (ManagementObject mo in queCol)
                    {
                        foreach (PropertyData pd in mo.Properties)
                        {
                            if (pd.Name == "Name")
                            {
                                InventoryDetail.Monitor = pd.Value.ToString().Trim();
                            }
                        }
                    }
                }

                ManagementObjectSearcher keybordSearcher = new ManagementObjectSearcher("SELECT * FROM Win32_Keyboard");
                ManagementObjectCollection querCol = null;
                try
                {
                    querCol = keybordSearcher.Get();
                }
                catch (Exception)
                {
                }

                if (querCol != null)
                {
                    foreach (ManagementObject mo in querCol)
                    {
                        foreach (PropertyData pd in mo.Properties)
                        {
                            if (pd.Name == "Name")
                            {
                                InventoryDetail.Keyboard = pd.Value.ToString().Trim();
                            }
                        }
                    }
                }

                // Runs after the WMI service pack value, so a non-blank service pack from
                // Environment.OSVersion overrides it.
                try
                {
                    var OSVersionService = Environment.OSVersion;
                    if (OSVersionService != null && !string.IsNullOrWhiteSpace(OSVersionService.ServicePack) && InventoryDetail != null)
                    {
                        InventoryDetail.OsServPack = OSVersionService.ServicePack;
                    }
                }
                catch (Exception)
                {
                }

                System.Net.IPAddress gatewayIP = null;
                try
                {
                    // First non-null gateway on an interface that is up and not loopback, in the
                    // order the interfaces are returned.
                    gatewayIP = NetworkInterface.GetAllNetworkInterfaces()
                        .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                        .SelectMany(n => n.GetIPProperties().GatewayAddresses)
                        .Select(g => g.Address)
                        .FirstOrDefault(a => a != null);
                    if (gatewayIP != null)
                    {
                        InventoryDetail.DefaultGateway = gatewayIP.ToString();
                    }
                }
                catch (Exception)
                {
                }

                // This call is outside any inner try, so a failure here leaves the method before
                // the subnet and update sections.
                NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
                bool IsBreaked = false;
                try
                {
                    // The subnet mask comes from the first IPv4 unicast address found in interface
                    // order; this loop does not skip loopback or down interfaces.
                    if (interfaces != null && interfaces.Any())
                    {
                        foreach (NetworkInterface adapter in interfaces)
                        {
                            IPInterfaceProperties properties = adapter.GetIPProperties();

                            foreach (UnicastIPAddressInformation address in properties.UnicastAddresses)
                            {
                                if (address.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                                {
                                    InventoryDetail.SubnetMask = address.IPv4Mask.ToString();
                                    IsBreaked = true;
                                    break;
                                }
                            }
                            if (IsBreaked)//To break the loop 
                            {
                                break;
                            }
                        }

                        // NetName takes the DNS suffix of the first interface in the list,
                        // whichever kind it is.
                        var firstAdapter = interfaces.FirstOrDefault();
                        if (firstAdapter != null && firstAdapter.GetIPProperties() != null)
                        {
                            InventoryDetail.NetName = interfaces.FirstOrDefault().GetIPProperties().DnsSuffix;
                        }
                    }
                }
                catch (Exception)
                {
                    //do nothing
                }

                // Critical updates come from WMI Win32_QuickFixEngineering; the list is replaced
                // first, so a failed query leaves it empty.
                InventoryDetail.Entity.CriticalUpdates = new List<PcInventoryCriticalUpdate>();

                ManagementObjectSearcher searcher1 =
                new ManagementObjectSearcher("SELECT ServicePackInEffect,Caption,Status,InstalledOn,HotFixID,Description  FROM Win32_QuickFixEngineering");

                ManagementObjectCollection collection1 = null;
                try
                {
                    collection1 = searcher1.Get();
                }
                catch (Exception)
                {
                }

                if (collection1 != null)
                {
                    foreach (ManagementObject quickFix in collection1)
                    {
                        var update = new PcInventoryCriticalUpdate();
                        update.Description = Convert.ToString(quickFix["Description"]);
                        update.HotFixId = Convert.ToString(quickFix["HotFixID"]);
                        // InstalledOn is parsed as M/d/yyyy in the invariant culture, and an empty
                        // value gives the default DateTime; this loop has no inner try, so a value
                        // in another form leaves the method with only the updates read so far.
                        update.InstalledOn = string.IsNullOrEmpty(quickFix["InstalledOn"].ToString()) ? new DateTime() : DateTime.ParseExact(quickFix["InstalledOn"].ToString(), "M/d/yyyy", CultureInfo.InvariantCulture);
                        update.Status = Convert.ToString(quickFix["Status"]);
                        update.Caption = Convert.ToString(quickFix["Caption"]);
                        update.ServicePackInEffect = Convert.ToString(quickFix["ServicePackInEffect"]);
                        InventoryDetail.Entity.CriticalUpdates.Add(update);
                    }
                }

            }
            catch (OperationCanceledException)
            { }
        }

        /// <summary>
        /// Returns null when no network is available; otherwise the addresses DNS resolves for this
        /// machine's host name, IPv4 and IPv6 together.
        /// </summary>
        private System.Net.IPAddress[] LocalIPAddress()
        {
            if (!System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable())
            {
                return null;
            }

            System.Net.IPHostEntry host;
            host = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());

            return host.AddressList;
        }

        /// <summary>
        /// Handler for the "PcInventoryRefresh" message and for local reloads: the message's PciId
        /// becomes the row to select after the reload, then the list is refreshed.
        /// </summary>
        private void RefreshInventory(PCInventoryNavParameter pcInventoryNavParameter)
        {
            _pciId = pcInventoryNavParameter.PciId;
            Refresh();
        }

        /// <summary>
        /// Command that invokes the Vessel Document Setup
        /// </summary>
        public RelayCommand VesselDocumentCommand
        {
            get
            {
                // Opens the shared attachments dialog for the current vessel; disabled while no
                // vessel id is known.
                return _vesselDocumentCommand ?? (_vesselDocumentCommand = new RelayCommand(VesselDocumentSetup, CanVesselDocumentSetup));
            }
        }

        private bool CanVesselDocumentSetup()
        {
            return !string.IsNullOrWhiteSpace(_vesselId);
        }

        private void VesselDocumentSetup()
        {
            // ParentId is this view model's ID and SourceId the vessel, so the dialog is tied to
            // this view and scoped to that vessel.
            var viewDocumentsParameters = new ViewDocumentsParameters(NavigationContext)
            {
                AttachmentsParameters = GetAttachmentParameters(),
                ParentId = ID,
                SourceId = _vesselId,
                HasDeleteButton = true
            };
            VMService.ModuleNavigationService.Common.NavigateCommonAttachmentsDialog(NavigationContext, viewDocumentsParameters);
        }


        /// <summary>
        /// Adding and deleting attachments are both gated by this one security key.
        /// </summary>
        private bool CanAddDeleteAttachmentDialog(object parameter)
        {
            return VMService.ModuleService.GetSecurityKey(null, "D30139FF-4C1D-4A06-BBF8-29F113C08B15").Permission;
        }

        /// <summary>
        /// Gets Attachment Parameters
        /// </summary>
        /// <returns></returns>
        private AttachmentParameters GetAttachmentParameters()
        {
            // The four category keys passed to the dialog as DctIds.
            var docCategories = new List<string>
             {
                  EnumsHelper.GetKeyValue(DocumentCategoryType.PC_AUDIT),
                  EnumsHelper.GetKeyValue(DocumentCategoryType.VESSEL),
                  EnumsHelper.GetKeyValue(DocumentCategoryType.VESSEL_SURVEY_REPORTS),
                  EnumsHelper.GetKeyValue(DocumentCategoryType.COMPLIANCE)
             };

            return new AttachmentParameters
            {
                IsFinalSave = false,
                DocumentSubModule = SubModule.VESSEL,
                Category = DocumentCategory.VESSEL,
                VesselId = _vesselId,
                SourceId = _vesselId,
                DctIds = docCategories,
                SearchTag = DocumentTypeSearchTag.VESSELS,
                EtxId = "GLAS00000078",
                CanAddFunc = CanAddDeleteAttachmentDialog,
                CanDeleteFunc = CanAddDeleteAttachmentDialog
            };
        }

        /// <summary>
        /// Command that deletes the selected PC inventory
        /// </summary>
        public RelayCommand DeleteCommand
        {
            get
            {
                return _deleteCommand ?? (_deleteCommand = new RelayCommand(Delete, CanDelete));
            }
        }

        private bool CanDelete()
        {
            // Needs a vessel, a selected row with a known status other than cancelled, and the
            // delete permission; rows without a status cannot be deleted.
            return !string.IsNullOrWhiteSpace(_vesselId)
                && SelectedItem != null
                       && SelectedItem.Status.HasValue
                       && SelectedItem.Status != InventoryStatus.CANCELLED
                       && VMService.ModuleService.GetSecurityKey("PCInventory", "577FEE3F-BBA2-4E67-BD65-E7B65BC50A28").Permission;
        }

        private void Delete()
        {
            // Asks for confirmation first; only a true result from the dialog starts DeleteAsync,
            // which is not awaited.
            VMService.DialogService.Confirm("Do you really want to delete the selected PC inventory?", obj =>
            {
                if (obj != null && (bool)obj)
                {
                    var deleteAsync = DeleteAsync();
                }
            });
        }

        /// <summary>
        /// Deletes the selected row by PciId with a fresh token. Success requires at least one
        /// affected record; cancellation or zero affected records shows no message.
        /// </summary>
        private async Task DeleteAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<bool> result = null;
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.DeletePcInventoryById(SelectedItem.PciId, token);
            }
            catch (OperationCanceledException)
            {
                //do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.RecordsAffected > 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "PC inventory deleted successfully.");
                // Passes the deleted row's PciId as the row to select; when the selection is empty
                // after the reload and that id is not among the reloaded rows, GetItems selects
                // the first row instead.
                RefreshInventory(new PCInventoryNavParameter
                {
                    PciId = SelectedItem.PciId
                });
                // A failure in the registry clean-up is logged without an alert and does not undo
                // the delete.
                try
                {
                    SharedFunctions.DeletePCInventoryRegistry();
                }
                catch (Exception ex)
                {
                    VMService.LoggerService.ErrorWithoutAlert(ex.Message, ex);
                }

            }
        }

        /// <summary>
        /// Command that edits the selected PC inventory
        /// </summary>
        public RelayCommand EditCommand
        {
            get
            {
                return _editCommand ?? (_editCommand = new RelayCommand(Edit, CanEdit));
            }
        }

        private bool CanEdit()
        {
            // Same rules as CanDelete, with the edit permission instead of the delete one.
            return !string.IsNullOrWhiteSpace(_vesselId)
                && SelectedItem != null
                   && SelectedItem.Status.HasValue
                   && SelectedItem.Status != InventoryStatus.CANCELLED
                   && VMService.ModuleService.GetSecurityKey("PCInventory", "D8C30635-B52C-4A1D-958D-F622678ADFFF").Permission;
        }

        private void Edit()
        {
            // Opens the add/edit view for the selected row in this vessel, without AutoScan.
            VMService.ModuleNavigationService.PcInventory.AddEditPcInventoryViewNavigation(NavigationContext, new PCInventoryNavParameter
            {
                VesselId = _vesselId,
                PciId = SelectedItem.PciId
            });
        }

        /// <summary>
        /// Command that adds a new PC inventory
        /// </summary>
        public RelayCommand AddCommand
        {
            get
            {
                return _addCommand ?? (_addCommand = new RelayCommand(Add, CanAdd));
            }
        }

        private bool CanAdd()
        {
            // Adding needs only a vessel id and the add permission; no row has to be selected.
            return !string.IsNullOrWhiteSpace(_vesselId) && VMService.ModuleService.GetSecurityKey("PCInventory", "15B65968-243E-4F21-B20F-8AF77285C112").Permission;
        }

        private void Add()
        {
            VMService.ModuleNavigationService.PcInventory.AddEditPcInventoryViewNavigation(NavigationContext, new PCInventoryNavParameter
            {
                VesselId = _vesselId
            });
        }
        #endregion
        #region Commands
        /// <summary>
        /// Tells bound controls to re-query each command's guard; only commands already created are
        /// notified. Call it after any change to _vesselId, the side filter selection or
        /// SelectedItem.
        /// </summary>
        private void RaiseCommandChange()
        {
            if (_printVesselListCommand != null)
            {
                PrintVesselListCommand.RaiseCanExecuteChanged();
            }
            if (_printFleetCommand != null)
            {
                _printFleetCommand.RaiseCanExecuteChanged();
            }
            if (_printVesselExcelListCommand != null)
            {
                _printVesselExcelListCommand.RaiseCanExecuteChanged();
            }
            if (_printExcelListCommand != null)
            {
                _printExcelListCommand.RaiseCanExecuteChanged();
            }
            if (_printYearlyExcelListCommand != null)
            {
                _printYearlyExcelListCommand.RaiseCanExecuteChanged();
            }
            if (_printYearlyFleetCommand != null)
            {
                _printYearlyFleetCommand.RaiseCanExecuteChanged();
            }
            if (_addCommand != null)
            {
                _addCommand.RaiseCanExecuteChanged();
            }
            if (_editCommand != null)
            {
                _editCommand.RaiseCanExecuteChanged();
            }
            if (_deleteCommand != null)
            {
                _deleteCommand.RaiseCanExecuteChanged();
            }
            if (_scanPcCommand != null)
            {
                _scanPcCommand.RaiseCanExecuteChanged();
            }
            if (_refreshCommand != null)
            {
                _refreshCommand.RaiseCanExecuteChanged();
            }
            if (_vesselDocumentCommand != null)
            {
                _vesselDocumentCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Method to initialise filter settings
        /// </summary>
        private void InitialiseFilters(PcInventoryStartParameter startParameter)
        {
            // A new filter is built only when none exists or when coming from the vessel
            // dashboard; otherwise the existing filter and its apply action are kept. The status
            // and device-type lists are read once right after creation.
            if (SideFilter == null || (startParameter != null && startParameter.IsFromVesselDashboard))
            {
                SideFilter = new PcInventorySideListFilter(NavigationContext, _vesselId, startParameter);
                SetUpInventoryStatusFilter();
                // The apply action syncs the filter's selection into _startParameter and
                // _vesselId, rereads the status and device-type filters, reloads, and refreshes
                // command states. It is attached once per filter instance.
                SideFilter.ApplyFilterAction +=
                    () =>
                    {
                        if (SideFilter != null)
                        {
                            if (_startParameter == null)
                            {
                                // Lets the selection be written even when the screen was opened
                                // without a start parameter.
                                _startParameter = new PcInventoryStartParameter();
                            }

                            // A vessel chosen in the Vessels tree closes that panel; the vessel
                            // lookup's choice wins, and its display text is built from the vessel
                            // name, a dash and the accounting company id.
                            if (SideFilter.Vessels != null && SideFilter.Vessels.SelectedItem != null && SideFilter.Vessels.SelectedItem.Entity != null && SideFilter.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(UserMenuItemType.Vessel))
                            {
                                SideFilter.IsVesselsOpen = false;
                                if (SideFilter.VesselLookup.SelectedItem != null)
                                {
                                    _startParameter.SelectedVessel = new UserMenuItem
                                    {
                                        DisplayText = SideFilter.VesselLookup.SelectedItem.Entity.VesselName + " - " + SideFilter.VesselLookup.SelectedItem.Entity.AccountingCompanyId,
                                        Identifier = SideFilter.VesselLookup.SelectedItem.Entity.VesselId,
                                        UserMenuItemType = UserMenuItemType.Vessel
                                    };
                                    _vesselId = SideFilter.VesselLookup.SelectedItem.Entity.VesselId;
                                }
                                else
                                {
                                    // Without a lookup choice the tree entry is used, but only if
                                    // it has an identifier; otherwise the previous vessel stays.
                                    if (!string.IsNullOrWhiteSpace(SideFilter.Vessels.SelectedItem.Entity.Identifier))
                                    {
                                        _startParameter.SelectedVessel = SideFilter.Vessels.SelectedItem.Entity;
                                        _vesselId = _startParameter.SelectedVessel.Identifier;
                                    }
                                }
                                // Assumes a selected vessel exists at this point, either just
                                // assigned or left from before.
                                VesselName = _startParameter.SelectedVessel.DisplayText;
                            }
                            else if (SideFilter.SelectedMenuItem != null)
                            {
                                // A vessel menu item is used like a tree vessel; any other menu
                                // item clears the vessel, which disables the vessel-scoped
                                // commands and makes GetItems return an empty result.
                                if (SideFilter.SelectedMenuItem.UserMenuItemType == UserMenuItemType.Vessel)
                                {
                                    SideFilter.IsVesselsOpen = false;
                                    if (!string.IsNullOrWhiteSpace(SideFilter.SelectedMenuItem.Identifier))
                                    {
                                        _startParameter.SelectedVessel = SideFilter.SelectedMenuItem;
                                        _vesselId = _startParameter.SelectedVessel.Identifier;
                                    }
                                    VesselName = _startParameter.SelectedVessel.DisplayText;
                                }
                                else
                                {
                                    _startParameter.SelectedVessel = null;
                                    _vesselId = null;
                                }
                            }
                            // Filters are reread before Refresh so the reload uses the new
                            // checkbox state.
                            SetUpInventoryStatusFilter();
                            Refresh();
                            RaiseCommandChange();
                        }
                    };
            }
        }

        private PcInventorySideListFilter _sideFilter;
        private bool _isVesselClicked;

        /// <summary>
        /// Reads the side filter's checkboxes into the two lists GetItems sends. For statuses,
        /// checked ids are stored only when some but not all are checked; when all are checked the
        /// old list is cleared. Device types are reset to null first and set only in the same
        /// some-but-not-all case. Requires SideFilter to be non-null.
        /// </summary>
        private void SetUpInventoryStatusFilter()
        {
            if (SideFilter.Filter != null && SideFilter.Filter.Items != null)
            {

                // The first non-null filter item labelled with the inventory status constant, or
                // null when there is none.
                var statusFilter = SideFilter.Filter.Items.Where(x => x != null).Any(x => x.Label.Equals(Constants.InventoryStatus)) ? SideFilter.Filter.Items.Where(x => x != null && x.Label.Equals(Constants.InventoryStatus)).FirstOrDefault() : null;
                if (statusFilter != null && statusFilter.Items != null && statusFilter.Items.Any())
                {
                    // Example: three statuses with one checked stores one id; all three checked
                    // clears the list; none checked stores an empty list.
                    if (statusFilter.Items.Count() != statusFilter.Items.Where(x => x.IsChecked).Count())
                    {
                        // Each status entry is expected to be a Lookup checkbox; another item type
                        // would throw on the cast.
                        _inventoryStatusList = statusFilter.Items.Where(x => x.IsChecked).Select(y => ((MenuItemCheckbox<Lookup>)y).Entity.Identifier).ToList();
                    }
                    else
                    {
                        if (_inventoryStatusList != null)
                        {
                            _inventoryStatusList.Clear();
                        }
                    }
                }
                _selectedDeviceTypesList = null;
                // The device-type list is found by its "Device Type" label among
                // SideFilter.Filters and must be a multi-selection menu item.
                var deviceTypCheckList = (MenuItemMultiSelection)SideFilter.Filters.Where(x => x is MenuItemMultiSelection && ((MenuItem)x).Label == "Device Type").FirstOrDefault();
                if (deviceTypCheckList != null && deviceTypCheckList.Items != null && deviceTypCheckList.Items.Any())
                {
                    if (deviceTypCheckList.Items.Count() != deviceTypCheckList.Items.Where(x => x.IsChecked).Count())
                    {
                        // Each device entry is expected to be a VesselAttributeDetail checkbox;
                        // its VlkId is what the service receives.
                        _selectedDeviceTypesList = deviceTypCheckList.Items.Where(x => x.IsChecked).Select(y => ((MenuItemCheckbox<VesselAttributeDetail>)y).Entity.VlkId).ToList();
                    }
                }
            }
        }

        private bool CanRefreshDetail()
        {
            return !string.IsNullOrWhiteSpace(_vesselId);

        }

        private void RefreshDetail()
        {
            // Reloads without changing _pciId, so the current target row is kept.
            Refresh();
        }

        /// <summary>
        /// Detaches the completion handler before dropping the indicator, so a later completion
        /// event no longer calls back into this view model; calling it again does nothing.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }
        #endregion
        #endregion
        /// <summary>
        /// Tears down in order: progress and messenger registration, cached commands and menus, the
        /// parent's dirty flag, the side filter, the selection and the detail view model, then the
        /// base class. The messenger unregistration must use the same message type, token and
        /// handler as the constructor's registration.
        /// </summary>
        public override void Cleanup()
        {
            CleanupProgess();
            Messenger.Default
                    .Unregister<PCInventoryNavParameter>(
                        this, "PcInventoryRefresh", RefreshInventory);
            _addCommand = null;
            _editCommand = null;
            _deleteCommand = null;
            _printVesselListCommand = null;
            _refreshCommand = null;
            _vesselDocumentCommand = null;
            if (_otherActions != null)
            {
                _otherActions.Cleanup();
                _otherActions = null;
            }
            if (_reportsGroup != null)
            {
                _reportsGroup.Cleanup();
                _reportsGroup = null;
            }
            // Assumes NavigationContext is set; only its parent is checked for null.
            if (NavigationContext.ParentNavigationContext != null)
                NavigationContext.ParentNavigationContext.ClearIsDirty();
            if (SideFilter != null)
            {
                SideFilter.Cleanup();
                SideFilter = null;
            }
            if (SelectedItem != null)
                SelectedItem = null;
            if (InventoryDetail != null)
            {
                InventoryDetail.Cleanup();
                InventoryDetail = null;
            }
            base.Cleanup();
        }
    }
}

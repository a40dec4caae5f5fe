/*
 * Holds the bindable state and the commands for a side-list view model whose items are
 * VesselDischargeDetailsResponseViewModel objects. The state covers vessel and logbook identity,
 * user rights, lookup lists for filters, menus, popup flags and discharge statistics. Each public
 * property writes its private backing field through the inherited Set method, with a lambda naming
 * the property so bindings are notified under that name. Most command getters create a
 * RelayCommand on first read and keep it in a backing field, so every later read returns the same
 * instance. Many commands pair an action method with a can-execute predicate that decides whether
 * the bound control is enabled.
 */
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Utility;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement;
using EvraTo.DataServices.Shared.Contracts.Common;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using EvraTo.Contracts.Custom.Common;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel
{
    public partial class BrowsePageStartItemsViewModel : SideListViewModel<VesselDischargeDetailsResponseViewModel>
    {
        #region Fields
        /// <summary>
        /// Lookup lists for logbook type, annexure type and status, plus the discharge event list
        /// below. They are plain fields, so filling or replacing them raises no property
        /// notification.
        /// </summary>
        private List<EnvironmentalManagerAttributeLookup> _logbookTypeList;
        private List<EnvironmentalManagerAttributeLookup> _annexureTypeList;
        private List<EnvironmentalManagerAttributeLookup> _statusList;
        private List<EnvironmentLogbookDischargeEvent> _eventTypeList;
        /// <summary>
        /// Vessel name and id, kept as plain fields. The bindable VesselName property also writes
        /// _vesselName, but nothing in these members writes _vesselId.
        /// </summary>
        private string _vesselName;
        private string _vesselId;
        private User _loginBy;
        /// <summary>
        /// Right flags for edit, approve, delete and submit, held as plain bools with no bindable
        /// property in these members, so changing them does not refresh any view by itself.
        /// </summary>
        private bool _hasEditRights;
        /// <summary>
        /// Nullable, so it can hold no date at all, and any code that compares against it has to
        /// handle null.
        /// </summary>
        private DateTime? _electronicLogbookCutOffDate;
        private bool _hasApproveRights;
        private bool _hasDeleteRights;
        private bool _hasSubmitRights;
        /// <summary>
        /// Action rights kept as a list of strings, so a lookup against it depends on exact string
        /// matches.
        /// </summary>
        private List<string> _availableActionRights;
        /// <summary>
        /// Two separate attachment flags: this nullable one has three states (true, false, unset)
        /// and no notification, while _attachmentRequired backs the bindable AttachmentRequired
        /// property. Writing one never updates the other.
        /// </summary>
        private bool? _isAttachmentRequired;
        private bool _attachmentRequired;
        /// <summary>
        /// Backing field for the tree drop-down filter exposed as HeaderTypeEventTypeTree.
        /// </summary>
        private PathButtonTreeDropDownFilterViewModel _headerTypeEventTypeTree;
        /// <summary>
        /// Event type ids stored as strings, exposed through EventTypeIdList.
        /// </summary>
        private List<string> _eventTypeIdList;
        #endregion

        #region Properties
        public bool AttachmentRequired
        {
            get { return _attachmentRequired; }
            set
            {
                // The lambda names the property for the change notification, so renaming the
                // property keeps the notification name in step at compile time.
                this.Set(() => this.AttachmentRequired, ref _attachmentRequired, value);
            }
        }

        public PathButtonTreeDropDownFilterViewModel HeaderTypeEventTypeTree
        {
            get { return _headerTypeEventTypeTree; }
            set
            {
                this.Set(() => this.HeaderTypeEventTypeTree, ref _headerTypeEventTypeTree, value);
            }
        }

        /// <summary>
        /// Holds a list reference. Assigning a new list notifies bindings, but adding to or
        /// removing from the current list does not, because List&lt;T&gt; raises no change events.
        /// </summary>
        public List<string> EventTypeIdList
        {
            get { return _eventTypeIdList; }
            set { this.Set(() => this.EventTypeIdList, ref _eventTypeIdList, value); }
        }


        /// <summary>
        /// From here on each backing field sits directly above its property. The getter and setter
        /// pattern stays the same as above.
        /// </summary>
        private bool _isLogbookActivated;
        public bool IsLogbookActivated
        {
            get { return _isLogbookActivated; }
            set { this.Set(() => this.IsLogbookActivated, ref _isLogbookActivated, value); }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                this.Set(() => this.VesselName, ref _vesselName, value);
            }
        }

        private string _logbookName;
        public string LogbookName
        {
            get { return _logbookName; }
            set
            {
                this.Set(() => this.LogbookName, ref _logbookName, value);
                // Title is assigned after Set on every write, including a write with the same
                // value or with null. Example: setting LogbookName to "A" leaves both LogbookName
                // and Title equal to "A".
                Title = _logbookName;
            }
        }

        /// <summary>
        /// Menu entries for adding discharges. As with the lists, only assigning a new array
        /// notifies the view; changing an element inside the array does not.
        /// </summary>
        private MenuItem[] _addDischargeItems;
        public MenuItem[] AddDischargeItems
        {
            get { return _addDischargeItems; }
            set { this.Set(() => this.AddDischargeItems, ref _addDischargeItems, value); }
        }

        /// <summary>
        /// Typed as Object, so the collection can hold filter entries of different types side by
        /// side.
        /// </summary>
        private SpecialisedObservableCollection<Object> _otherFilters;
        public SpecialisedObservableCollection<Object> OtherFilters
        {
            get { return _otherFilters; }
            set { this.Set(() => this.OtherFilters, ref _otherFilters, value); }
        }

        /// <summary>
        /// Menu groups for other actions and for process actions. Each is replaced as a whole
        /// through its setter.
        /// </summary>
        private MenuItemGroup _otherActions;
        public MenuItemGroup OtherActions
        {
            get { return _otherActions; }
            set { this.Set(() => this.OtherActions, ref _otherActions, value); }
        }

        private MenuItemGroup _processActions;
        public MenuItemGroup ProcessActions
        {
            get { return _processActions; }
            set { this.Set(() => this.ProcessActions, ref _processActions, value); }
        }

        /// <summary>
        /// Waste count statistics shown for the current discharges, replaced as one object through
        /// Set.
        /// </summary>
        private WasteCountResponseViewModel _dischargeStatistic;
        public WasteCountResponseViewModel DischargeStatistic
        {
            get { return _dischargeStatistic; }
            set { this.Set(() => this.DischargeStatistic, ref _dischargeStatistic, value); }
        }

        /// <summary>
        /// Side filter view model. Bindings see a change only when the whole instance is replaced.
        /// </summary>
        private SideFilterViewModel _sideFilter;
        public SideFilterViewModel SideFilter
        {
            get { return _sideFilter; }
            set { this.Set(() => this.SideFilter, ref _sideFilter, value); }
        }

        /// <summary>
        /// Flag for whether a vessel is selected. It is not tied to VesselName in these members, so
        /// each must be set on its own.
        /// </summary>
        private bool _isVesselSelected;
        public bool IsVesselSelected
        {
            get { return _isVesselSelected; }
            set { this.Set(() => this.IsVesselSelected, ref _isVesselSelected, value); }
        }

        private MenuItem _browseReports;
        public MenuItem BrowseReports
        {
            get { return _browseReports; }
            set { this.Set(() => this.BrowseReports, ref _browseReports, value); }
        }

        private bool _isStartDatePopupOpen;
        public bool IsStartDatePopupOpen
        {
            get { return _isStartDatePopupOpen; }
            set
            {
                this.Set(() => this.IsStartDatePopupOpen, ref _isStartDatePopupOpen, value);
                // RaiseExternalChanges runs after Set on every write, opening or closing, even
                // when the value did not change. Because it follows Set, the field already holds
                // the new value when it runs.
                this.RaiseExternalChanges();
            }
        }
        private bool _isMenuOpen;
        public bool IsMenuOpen
        {
            get { return _isMenuOpen; }
            set
            {
                this.Set(() => this.IsMenuOpen, ref _isMenuOpen, value);
            }
        }

        /// <summary>
        /// Open state of the grouped event menu, kept apart from IsMenuOpen so the two menus can be
        /// opened and closed independently.
        /// </summary>
        private bool _isGroupedEventMenuOpen;
        public bool IsGroupedEventMenuOpen
        {
            get { return _isGroupedEventMenuOpen; }
            set { this.Set(() => this.IsGroupedEventMenuOpen, ref _isGroupedEventMenuOpen, value); }
        }

        /// <summary>
        /// Plain bool with no property, so setting it notifies nothing.
        /// </summary>
        private bool _isCancellationRequested;
        private MenuItem _approveDischargeItem;
        public MenuItem ApproveDischargeItem
        {
            get { return _approveDischargeItem; }
            set { this.Set(() => this.ApproveDischargeItem, ref _approveDischargeItem, value); }
        }

        /// <summary>
        /// Visibility flag for adding a grouped event, set independently of GroupedEventList and
        /// the menu flag above.
        /// </summary>
        private bool _isAddGroupedEventVisible;
        public bool IsAddGroupedEventVisible
        {
            get { return _isAddGroupedEventVisible; }
            set { this.Set(() => this.IsAddGroupedEventVisible, ref _isAddGroupedEventVisible, value); }
        }

        /// <summary>
        /// Grouped events shown for selection. Their element type matches the parameter type of
        /// AddEventCommand.
        /// </summary>
        private SpecialisedObservableCollection<EnvironmentLogbookDischargeEventViewModel> _groupedEventList;
        public SpecialisedObservableCollection<EnvironmentLogbookDischargeEventViewModel> GroupedEventList
        {
            get { return _groupedEventList; }
            set
            {
                this.Set(() => this.GroupedEventList, ref _groupedEventList, value);
            }
        }

        private RelayCommand<EnvironmentLogbookDischargeEventViewModel> _addEventCommand;
        public RelayCommand<EnvironmentLogbookDischargeEventViewModel> AddEventCommand
        {
            get
            {
                // Generic command: the view passes the chosen
                // EnvironmentLogbookDischargeEventViewModel to AddEvent as the command parameter.
                // No predicate is given, so the command can always execute.
                return _addEventCommand ?? (_addEventCommand = new RelayCommand<EnvironmentLogbookDischargeEventViewModel>(AddEvent));
            }
        }

        private RelayCommand _SECACommand;
        public RelayCommand SECACommand
        {
            get
            {
                return _SECACommand ?? new RelayCommand(NavigateToSECA);
            }
        }

        private RelayCommand _SEEMPCommand;
        public RelayCommand SEEMPCommand
        {
            get
            {
                return _SEEMPCommand ?? new RelayCommand(NavigateToSEEMP);
            }
        }

        private RelayCommand _refreshCommand;
        public RelayCommand RefreshCommand
        {
            get
            {
                // The ?? with assignment builds the command once and caches it. A re-query of
                // CanRefreshDischarge reaches the view only through this same instance, since the
                // view holds the one returned on first read.
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshDischarge, CanRefreshDischarge));
            }
        }

        private RelayCommand _advNotificationCommand;
        public RelayCommand AdvNotificationCommand
        {
            get
            {
                // Advance notification navigation, enabled only while CanAddAdvNotification
                // returns true.
                return _advNotificationCommand ?? (_advNotificationCommand = new RelayCommand(NavigateToAdvanceNotification, CanAddAdvNotification));
            }
        }

        private RelayCommand _inadequacySearchCommand;
        public RelayCommand InadequacySearchCommand
        {
            get
            {
                // Search navigation has no predicate, so it can always execute, unlike the add
                // command that follows.
                return _inadequacySearchCommand ?? (_inadequacySearchCommand = new RelayCommand(NavigateToSearchInadequacy));
            }
        }

        private RelayCommand _inadequacyAddCommand;
        public RelayCommand InadequacyAddCommand
        {
            get
            {
                // Adding an inadequacy is gated by CanAddInadequacy, so the view can offer search
                // while add is disabled.
                return _inadequacyAddCommand ?? (_inadequacyAddCommand = new RelayCommand(NavigateToAddInadequacy, CanAddInadequacy));
            }
        }

        private RelayCommand _addCargoWasteCommand;
        public RelayCommand AddCargoWasteCommand
        {
            get
            {
                // Each add command from here through the ODS off-landing log pairs its Add action
                // with its own Can predicate, so each menu entry is enabled or disabled on its
                // own.
                return _addCargoWasteCommand ?? (_addCargoWasteCommand = new RelayCommand(AddCargoWaste, CanAddCargoWaste));
            }
        }

        private RelayCommand _addFailureMonitoringCommand;
        public RelayCommand AddFailureMonitoringCommand
        {
            get
            {
                return _addFailureMonitoringCommand ?? (_addFailureMonitoringCommand = new RelayCommand(AddFailureMonitoring, CanAddFailureMonitoring));
            }
        }

        private RelayCommand _addServiceMonitoringCommand;
        public RelayCommand AddServiceMonitoringCommand
        {
            get
            {
                return _addServiceMonitoringCommand ?? (_addServiceMonitoringCommand = new RelayCommand(AddServiceMonitoring, CanAddServiceMonitoring));
            }
        }

        private RelayCommand _adtalteFenWeeklyRobCommand;
        public RelayCommand AdtalteFenWeeklyRobCommand
        {
            get
            {
                // Weekly ROB and weekly sludge ROB use two different predicates, so one entry can
                // be enabled while the other is disabled.
                return _adtalteFenWeeklyRobCommand ?? (_adtalteFenWeeklyRobCommand = new RelayCommand(AdtalteFenWeeklyRob, CanAdtalteFenWeeklyRob));
            }
        }

        private RelayCommand _adtalteFenWeeklySludgeRobCommand;
        public RelayCommand AdtalteFenWeeklySludgeRobCommand
        {
            get
            {
                return _adtalteFenWeeklySludgeRobCommand ?? (_adtalteFenWeeklySludgeRobCommand = new RelayCommand(AdtalteFenWeeklySludgeRob, CanAdtalteFenWeeklySludgeRob));
            }
        }

        private RelayCommand _addBallastingViewCommand;
        public RelayCommand AddBallastingViewCommand
        {
            get
            {
                // Ballasting and ballast discharge each have their own view action and predicate.
                return _addBallastingViewCommand ?? (_addBallastingViewCommand = new RelayCommand(AddBallastingView, CanAddBallastingView));
            }
        }

        private RelayCommand _addDischargeBallastViewCommand;
        public RelayCommand AddDischargeBallastViewCommand
        {
            get
            {
                return _addDischargeBallastViewCommand ?? (_addDischargeBallastViewCommand = new RelayCommand(AddDischargeBallastView, CanAddDischargeBallastView));
            }
        }

        private RelayCommand _addAdditionalOperationalViewCommand;
        public RelayCommand AddAdditionalOperationalViewCommand
        {
            // The getters from here on use a single-line form with the same lazy caching as the
            // multi-line ones above.
            get { return this._addAdditionalOperationalViewCommand ?? (_addAdditionalOperationalViewCommand = new RelayCommand(AddAdditionalOperationalView, CanAddAdditionalOperationalView)); }
        }

        private RelayCommand _addEquipmentMaintenanceLogViewCommand;
        public RelayCommand AddEquipmentMaintenanceLogViewCommand
        {
            get { return this._addEquipmentMaintenanceLogViewCommand ?? (_addEquipmentMaintenanceLogViewCommand = new RelayCommand(AddEquipmentMaintenanceLogView, CanAddEquipmentMaintenanceLogView)); }
        }

        private RelayCommand _addEquipmentRechargeRepairLogViewCommand;
        public RelayCommand AddEquipmentRechargeRepairLogViewCommand
        {
            // The action and predicate names end in View, without the Log that the property name
            // carries. Keep this exact pairing when renaming.
            get { return this._addEquipmentRechargeRepairLogViewCommand ?? (_addEquipmentRechargeRepairLogViewCommand = new RelayCommand(AddEquipmentRechargeRepairView, CanAddEquipmentRechargeRepairView)); }
        }

        private RelayCommand _addDischargeToAtmosphereViewCommand;
        public RelayCommand AddDischargeToAtmosphereViewCommand
        {
            get { return this._addDischargeToAtmosphereViewCommand ?? (_addDischargeToAtmosphereViewCommand = new RelayCommand(AddDischargeToAtmosphereView, CanAddDischargeToAtmosphereView)); }
        }

        private RelayCommand _addSludgeWasteCommand;
        public RelayCommand AddSludgeWasteCommand
        {
            get
            {
                // Sludge, sewage, sewage black/grey and sewage grey entries each have their own
                // action and predicate pair.
                return _addSludgeWasteCommand ?? (_addSludgeWasteCommand = new RelayCommand(AddSludgeWaste, CanAddSludgeWaste));
            }
        }

        private RelayCommand _addSewageWasteCommand;
        public RelayCommand AddSewageWasteCommand
        {
            get
            {
                return _addSewageWasteCommand ?? (_addSewageWasteCommand = new RelayCommand(AddSewageWaste, CanAddSewageWaste));
            }
        }

        private RelayCommand _addSewageBlackGreyCommand;
        public RelayCommand AddSewageBlackGreyCommand
        {
            get
            {
                return _addSewageBlackGreyCommand ?? (_addSewageBlackGreyCommand = new RelayCommand(AddSewageBlackGrey, CanAddSewageBlackGrey));
            }
        }

        private RelayCommand _addSewageGreyCommand;
        public RelayCommand AddSewageGreyCommand
        {
            get
            {
                return _addSewageGreyCommand ?? (_addSewageGreyCommand = new RelayCommand(AddSewageGrey, CanAddSewageGrey));
            }
        }

        private RelayCommand _addGarbageWasteCommand;
        public RelayCommand AddGarbageWasteCommand
        {
            get
            {
                return _addGarbageWasteCommand ?? (_addGarbageWasteCommand = new RelayCommand(AddGarbageWaste, CanAddGarbageWaste));
            }
        }

        private RelayCommand _addAccidentalOrExceptionalGarbageWasteCommand;
        public RelayCommand AddAccidentalOrExceptionalGarbageWasteCommand
        {
            get
            {
                // Accidental or exceptional garbage has a separate action and predicate from
                // ordinary garbage waste.
                return _addAccidentalOrExceptionalGarbageWasteCommand ?? (_addAccidentalOrExceptionalGarbageWasteCommand = new RelayCommand(AddAccidentalOrExceptionalGarbage, CanAddAccidentalOrExceptionalGarbage));
            }
        }

        private RelayCommand _addOilyWasteDischargeCommand;
        public RelayCommand AddOilyWasteDischargeCommand
        {
            get
            {
                // The predicate name CanAddOilyWaste is shorter than the action name
                // AddOilyWasteDischarge. Keep them paired if either is renamed.
                return _addOilyWasteDischargeCommand ?? (_addOilyWasteDischargeCommand = new RelayCommand(AddOilyWasteDischarge, CanAddOilyWaste));
            }
        }

        private RelayCommand _addOzoneDepletingFormCommand;
        public RelayCommand AddOzoneDepletingFormCommand
        {
            get
            {
                // AddOzoneDepleting is gated by CanAddODS. The gas supply and off-landing logs
                // below have their own predicates.
                return _addOzoneDepletingFormCommand ?? (_addOzoneDepletingFormCommand = new RelayCommand(AddOzoneDepleting, CanAddODS));
            }
        }

        private RelayCommand _addODSGasSupplyLogCommand;
        public RelayCommand AddODSGasSupplyLogCommand
        {
            get
            {
                return _addODSGasSupplyLogCommand ?? (_addODSGasSupplyLogCommand = new RelayCommand(AddODSGasSupplyLog, CanAddODSGasSupplyLog));
            }
        }

        private RelayCommand _addODSOffLandingLogCommand;
        public RelayCommand AddODSOffLandingLogCommand
        {
            get
            {
                return _addODSOffLandingLogCommand ?? (_addODSOffLandingLogCommand = new RelayCommand(AddODSOffLandingLog, CanAddODSOffLandingLog));
            }
        }

        private RelayCommand _deActivateDischargeCommand;
        public RelayCommand DeActivateDischargeCommand
        {
            get
            {
                // Deactivation is gated by CanDeActivateDischarge, so the view disables it
                // whenever that predicate returns false.
                return _deActivateDischargeCommand ?? (_deActivateDischargeCommand = new RelayCommand(DeActivateDischarge, CanDeActivateDischarge));
            }
        }

        private RelayCommand _ozoneDepletingSubstancesReportCommand;
        public RelayCommand OzoneDepletingSubstancesReportCommand
        {
            get
            {
                // The report commands from here through the oily water report have no predicate,
                // so each can always execute.
                return _ozoneDepletingSubstancesReportCommand ?? (_ozoneDepletingSubstancesReportCommand = new RelayCommand(OzoneDepletingSubstancesReport));
            }
        }

        private RelayCommand _garbageWasteDetailsReportCommand;
        public RelayCommand GarbageWasteDetailsReportCommand
        {
            get
            {
                return _garbageWasteDetailsReportCommand ?? (_garbageWasteDetailsReportCommand = new RelayCommand(GarbageWasteDetailsReport));
            }
        }

        private RelayCommand _cargoWasteDischargeReportCommand;
        public RelayCommand CargoWasteDischargeReportCommand
        {
            get
            {
                // The property name says CargoWasteDischargeReport, but the action is
                // CargoDischargeReport.
                return _cargoWasteDischargeReportCommand ?? (_cargoWasteDischargeReportCommand = new RelayCommand(CargoDischargeReport));
            }
        }

        private RelayCommand _sludgeWasteDischargeReportCommand;
        public RelayCommand SludgeWasteDischargeReportCommand
        {
            get
            {
                return _sludgeWasteDischargeReportCommand ?? (_sludgeWasteDischargeReportCommand = new RelayCommand(SludgeWasteDischargeReport));
            }
        }

        private RelayCommand _vesselWasteEmissionSummaryExcelCommand;
        public RelayCommand VesselWasteEmissionSummaryExcelCommand
        {
            get
            {
                // Summary export for the vessel, built lazily like the other report commands.
                return _vesselWasteEmissionSummaryExcelCommand ?? (_vesselWasteEmissionSummaryExcelCommand = new RelayCommand(VesselWasteEmissionSummaryExcel));
            }
        }

        private RelayCommand _oilyWaterWasteDischargeReportCommand;
        public RelayCommand OilyWaterWasteDischargeReportCommand
        {
            get
            {
                return _oilyWaterWasteDischargeReportCommand ?? (_oilyWaterWasteDischargeReportCommand = new RelayCommand(OilyWaterWasteDischargeReport));
            }
        }

        private RelayCommand _clearFilterCommand;
        public RelayCommand ClearFilterCommand
        {
            get
            {
                // Clearing filters calls ResetFilter and has no predicate, so it stays available
                // whatever the filter state.
                return _clearFilterCommand ?? (_clearFilterCommand = new RelayCommand(ResetFilter));
            }
        }

        private RelayCommand _downloadLobgookReportCommand;
        public RelayCommand DownloadLobgookReportCommand
        {
            // Unlike the report commands above, the logbook download is gated by
            // CanDownloadLogbookReport.
            get { return _downloadLobgookReportCommand ?? (_downloadLobgookReportCommand = new RelayCommand(DownloadLogbookReport, CanDownloadLogbookReport)); }
        }

        private RelayCommand _approveDischargeCommand;
        public RelayCommand ApproveDischargeCommand
        {
            // Approve, sign-off, view and reopen form a set, and each member has its own
            // predicate, so one action can be enabled while another is disabled.
            get { return _approveDischargeCommand ?? (_approveDischargeCommand = new RelayCommand(ApproveDischarge, CanApproveDischarge)); }
        }

        private RelayCommand _logSignOffCommand;
        public RelayCommand LogSignOffCommand
        {
            get { return _logSignOffCommand ?? (_logSignOffCommand = new RelayCommand(LogSignOff, CanLogSignOff)); }
        }

        private RelayCommand _logViewCommand;
        public RelayCommand LogViewCommand
        {
            get { return _logViewCommand ?? (_logViewCommand = new RelayCommand(LogView, CanLogView)); }
        }

        private RelayCommand _reopenCommand;
        public RelayCommand ReopenCommand
        {
            get { return _reopenCommand ?? (_reopenCommand = new RelayCommand(Reopen, CanReopen)); }
        }

        /// <summary>
        /// Cache fields for approve, sign-off, view and reopen commands, grouped by ORB Part B,
        /// garbage, sewage, ODS and water ballast. ODS has an extra annexure variant of each.
        /// </summary>
        private RelayCommand _approveORBPartBCommand;
        private RelayCommand _logSignOffORBPartBCommand;
        private RelayCommand _logViewORBPartBCommand;
        private RelayCommand _reopenORBPartBCommand;
        private RelayCommand _approveGarbageRBCommand;
        private RelayCommand _logSignOffGarbageRBCommand;
        private RelayCommand _logViewGarbageRBCommand;
        private RelayCommand _reopenGarbageRBCommand;
        private RelayCommand _approveSewageRBCommand;
        private RelayCommand _logSignOffSewageRBCommand;
        private RelayCommand _logViewSewageRBCommand;
        private RelayCommand _reopenSewageRBCommand;
        private RelayCommand _approveODSRBCommand;
        private RelayCommand _approveODSRBAnnexureCommand;
        private RelayCommand _logSignOffODSRBCommand;
        private RelayCommand _logSignOffODSRBAnnexureCommand;
        private RelayCommand _logViewODSRBCommand;
        private RelayCommand _logViewODSRBAnnexureCommand;
        private RelayCommand _reopenODSRBAnnexureCommand;
        private RelayCommand _reopenODSRBCommand;
        private RelayCommand _approveWaterBallastCommand;
        private RelayCommand _logSignOffWaterBallastCommand;
        private RelayCommand _logViewWaterBallastCommand;
        private RelayCommand _reopenWaterBallastCommand;
        /// <summary>
        /// Cache fields for the submit and copy commands.
        /// </summary>
        private RelayCommand _submitDischargeCommand;
        private RelayCommand _copyCommand;

        #endregion
    }
}

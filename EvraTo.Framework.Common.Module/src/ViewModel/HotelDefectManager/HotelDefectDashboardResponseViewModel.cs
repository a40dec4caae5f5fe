/*
 * Wraps one vessel's hotel-defect dashboard row as a bindable view model. The scalar properties
 * read and write the wrapped entity. Both constructors run OnCreated and then OnInitialised, which
 * derives the display state once from those entity values: seven LandingPageDetails tiles that
 * share one parameter dictionary and route clicks through ActionMethod to the ActionCommandMethod
 * delegate, a six-entry department list coloured from ColorList, the vessel age and the days since
 * the counters were last updated. Lazily created relay commands close the actions panel and
 * navigate to other views for SelectedVessel, and GetVesselMaster loads the master and chief
 * engineer names asynchronously. Cleanup clears the collections, tiles, sentinel value and several
 * command fields before calling the base Cleanup.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.HDM;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.VoyageReporting;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager
{
    public partial class HotelDefectDashboardResponseViewModel : BaseEntityWrapper<HotelDefectDashboardResponse>
    {
        #region CommandHandler
        /// <summary>
        /// Receives every tile and department click forwarded by ActionMethod. OnInitialised hands
        /// the tiles and departments the method ActionMethod, not this field's current value, so
        /// assigning a handler after construction still takes effect; while it is null, clicks do
        /// nothing.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;
        #endregion

        #region Parameters

        /// <summary>
        /// One dictionary instance, filled in OnInitialised with VesselId, VesselName and
        /// IsVesselClickedKey and passed by reference to all seven tiles as ParametersData, so a
        /// change to its contents is seen by every tile.
        /// </summary>
        private Dictionary<string, Object> _paramters;

        #endregion

        #region HdmJobDivision

        /// <summary>
        /// Holds exactly two entries in a fixed order, OverdueCount first and DueCount second,
        /// either of which may be null; IsJobDivisionVisible is computed from it.
        /// </summary>
        private List<int?> _hdmJobDivision;

        #endregion

        #region  HdmJobDivisionList

        /// <summary>
        /// Set by OnInitialised to a single-entry list containing 1.
        /// </summary>
        private List<int?> _hdmJobDivisionList;

        #endregion

        #region IsJobDivisionVisible

        /// <summary>
        /// True only when both job-division counts are null or zero, as computed in OnInitialised;
        /// it is not recomputed later in the code here.
        /// </summary>
        private bool _isJobDivisionVisible;

        #endregion

        #region  IsDepartmentVisible

        /// <summary>
        /// True only when every department in DepartmentList has a Count of zero; evaluated once in
        /// OnInitialised.
        /// </summary>
        private bool _isDepartmentVisible;

        #endregion

        #region DepartmentList

        /// <summary>
        /// Six department entries built in OnInitialised. Each one forwards its clicks to
        /// ActionMethod and gets a brush from ColorList by position.
        /// </summary>
        private SpecialisedObservableCollection<HotelDefectDepartmentViewModel> _departmentList;

        #endregion

        #region SelectedDepartmentList

        /// <summary>
        /// Initialised to a single default department entry with a Count of 1.
        /// </summary>
        private SpecialisedObservableCollection<HotelDefectDepartmentViewModel> _selectedDepartmentList;

        #endregion

        #region IsSelected

        private bool _isSelected;

        #endregion

        #region LastUpdatedDays

        /// <summary>
        /// Whole calendar days between today and CounterLastUpdatedDate; stays 0 when that date is
        /// null.
        /// </summary>
        private int _lastUpdatedDays;

        #endregion

        #region IsChecked

        /// <summary>
        /// Backing field for IsChecked, whose setter broadcasts the vessel on the messenger when it
        /// turns true.
        /// </summary>
        private bool _isChecked;
        #endregion

        #region SelectedVessel

        /// <summary>
        /// Built from VesselId and VesselName during initialisation and passed to every
        /// hotel-defect navigation call.
        /// </summary>
        private UserMenuItem _selectedVessel;

        #endregion

        #region IsActionsOpen

        /// <summary>
        /// Bound to the actions panel; each navigation method sets it to false before navigating.
        /// </summary>
        private bool _isActionsOpen;

        #endregion

        #region ColorList

        /// <summary>
        /// Brush resource keys, assigned to departments in list order; a department past the end of
        /// this list falls back to "BrushGray".
        /// </summary>
        private List<string> _colorList;

        #endregion

        #region VesselMasterName

        private string _vesselMasterName;

        #endregion

        #region ChiefEnggName

        private string _chiefEnggName;

        #endregion

        #region VesselAge

        /// <summary>
        /// Filled from VesselBuiltDate by SharedFunctions.CalculateVesselAge during initialisation.
        /// </summary>
        private int _vesselAge;

        #endregion

        #region Is_DepartmentSelected

        private bool _isDepartmentSelected;

        #endregion

        #region VesselPosition

        /// <summary>
        /// The null-coalescing operator binds tighter than the conditional, so this reads as
        /// (IsNextPositionAvailable ?? false) ? Best : Gray; a null or false value gives Gray. The
        /// setter of IsNextPositionAvailable shown here raises no change notification for
        /// VesselPosition.
        /// </summary>
        public KPI VesselPosition => IsNextPositionAvailable ?? false ? KPI.Best : KPI.Gray;

        #endregion

        #region VesselSentinelValue

        /// <summary>
        /// Released in Cleanup by calling its own Cleanup before the field is nulled.
        /// </summary>
        private VesselSentinelScoreResponseViewModel _vesselSentinelValue;

        #endregion

        #region HasOtherRatings

        /// <summary>
        /// Has no setter. It is written only in OnInitialised, which raises the change notification
        /// by hand.
        /// </summary>
        private bool _hasOtherRatings;

        #endregion

        #region CrewTaskCommand

        /// <summary>
        /// Each command field starts null and is created on first access by its property getter.
        /// </summary>
        private RelayCommand _crewTaskCommand;

        #endregion

        #region HeadOfDepartmentCommand

        private RelayCommand _headOfDepartmentCommand;

        #endregion

        #region MaintenanceHistoryCommand

        private RelayCommand _maintenanceHistoryCommand;

        #endregion

        #region HotelDefectComponentCommand

        private RelayCommand _hotelDefectComponentCommand;

        #endregion

        #region ManageHierarchyCommand

        private RelayCommand _manageHierarchyCommand;

        #endregion

        #region VesselMasterCommand

        private RelayCommand _vesselMasterCommand;

        #endregion

        #region JobsCommand

        private RelayCommand _jobsCommand;

        #endregion

        #region ViewVOIDetailsCommand

        private RelayCommand _viewVOIDetailsCommand;

        #endregion

        #region NavigateVoyageReportingCommand

        private RelayCommand _navigateVoyageReportingCommand;

        #endregion



        #region Paramters
        /// <summary>
        /// Sets and gets the Parameters.
        /// </summary>
        public Dictionary<string, Object> Paramters
        {
            get { return _paramters; }
            // Set compares references and raises PropertyChanged only on a change. Assigning a new
            // dictionary here does not update the tiles, which keep the instance they were given
            // in OnInitialised.
            set { Set(() => Paramters, ref _paramters, value); }
        }

        #endregion

        #region HdmJobDivision
        /// <summary>
        /// Sets and gets the HdmJobDivision.
        /// </summary>
        public List<int?> HdmJobDivision
        {
            get { return _hdmJobDivision; }
            // Replacing the list raises PropertyChanged. Adding to or removing from the existing
            // list does not, because List<int?> has no change notification.
            set { Set(() => HdmJobDivision, ref _hdmJobDivision, value); }
        }

        #endregion

        #region  HdmJobDivisionList
        /// <summary>
        /// Sets and gets the HdmJobDivisionList.
        /// </summary>
        public List<int?> HdmJobDivisionList
        {
            get { return _hdmJobDivisionList; }
            set { Set(() => HdmJobDivisionList, ref _hdmJobDivisionList, value); }
        }

        #endregion

        #region  IsJobDivisionVisible
        /// <summary>
        /// Sets and gets the IsJobDivisionVisible.
        /// </summary>
        public bool IsJobDivisionVisible
        {
            get { return _isJobDivisionVisible; }
            // Written once during OnInitialised; the counts it is derived from can change later
            // without this flag being updated.
            set { Set(() => IsJobDivisionVisible, ref _isJobDivisionVisible, value); }
        }

        #endregion

        #region  IsDepartmentVisible
        /// <summary>
        /// Sets and gets the IsDepartmentVisible.
        /// </summary>
        public bool IsDepartmentVisible
        {
            get { return _isDepartmentVisible; }
            set { Set(() => IsDepartmentVisible, ref _isDepartmentVisible, value); }
        }

        #endregion

        #region DepartmentList
        /// <summary>
        /// Sets and gets the DepartmentList.
        /// </summary>
        public SpecialisedObservableCollection<HotelDefectDepartmentViewModel> DepartmentList
        {
            get { return _departmentList; }
            // Assigning a new collection here does not run the brush assignment in OnInitialised,
            // so new entries keep whatever BrushName they already had.
            set { Set(() => DepartmentList, ref _departmentList, value); }
        }

        #endregion

        #region SelectedDepartmentList
        /// <summary>
        /// Sets and gets the SelectedDepartmentList.
        /// </summary>
        public SpecialisedObservableCollection<HotelDefectDepartmentViewModel> SelectedDepartmentList
        {
            get { return _selectedDepartmentList; }
            set { Set(() => SelectedDepartmentList, ref _selectedDepartmentList, value); }
        }
        #endregion


        #region IsSelected
        /// <summary>
        /// Sets and gets the IsSelected.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }

        #endregion

        #region LastUpdatedDays
        /// <summary>
        /// Sets and gets the LastUpdatedDays.
        /// </summary>
        public int LastUpdatedDays
        {
            get { return _lastUpdatedDays; }
            // Set only when CounterLastUpdatedDate has a value at initialisation, so a vessel with
            // no update date shows 0 here.
            set { Set(() => LastUpdatedDays, ref _lastUpdatedDays, value); }
        }

        #endregion

        #region IsChecked
        /// <summary>
        /// Sets and gets the IsChecked.
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                // Set returns true only when the stored value actually changed, so setting the
                // same value twice sends no second message.
                if (Set(() => IsChecked, ref _isChecked, value))
                {
                    // Only a change to true broadcasts; unchecking sends nothing, so listeners are
                    // not told when a vessel is deselected.
                    if (value)
                    {
                        var vesselDictionary = new Dictionary<string, object>()
                        {
                            { "VesselId", VesselId },
                            { "VesselName", VesselName}
                        };
                        // Listeners registered on SelectedVesselToken receive a fresh dictionary
                        // with the vessel's current VesselId and VesselName, read from the entity
                        // at the time of the check.
                        Messenger.Default.Send(vesselDictionary, CommonModuleConstants.SelectedVesselToken);
                    }
                }
            }
        }

        #endregion

        #region SelectedVessel
        /// <summary>
        /// Sets and gets the SelectedVessel.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            // The navigation methods read the backing field _selectedVessel directly, so a value
            // assigned here is what they pass on.
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        #endregion

        #region IsActionsOpen
        public bool IsActionsOpen
        {
            get { return _isActionsOpen; }
            set { Set(() => IsActionsOpen, ref _isActionsOpen, value); }
        }

        #endregion

        #region ColorList
        /// <summary>
        /// Sets and gets the ColorList.
        /// </summary>
        public List<string> ColorList
        {
            get { return _colorList; }
            // Replacing the list after initialisation does not recolour the departments, because
            // brushes are copied onto each department once in OnInitialised.
            set { Set(() => ColorList, ref _colorList, value); }
        }

        #endregion

        #region VesselMasterName
        /// <summary>
        /// Sets and gets the VesselMasterName.
        /// </summary>
        public string VesselMasterName
        {
            get { return _vesselMasterName; }
            set { Set(() => VesselMasterName, ref _vesselMasterName, value); }
        }

        #endregion

        #region ChiefEnggName
        /// <summary>
        /// Sets and gets the ChiefEnggName.
        /// </summary>
        public string ChiefEnggName
        {
            get { return _chiefEnggName; }
            set { Set(() => ChiefEnggName, ref _chiefEnggName, value); }
        }

        #endregion

        #region VesselAge
        /// <summary>
        /// Sets and gets the VesselAge.
        /// </summary>
        public int VesselAge
        {
            get { return _vesselAge; }
            // Normally set from SharedFunctions.CalculateVesselAge during initialisation. It does
            // not track later changes to VesselBuiltDate.
            set { Set(() => VesselAge, ref _vesselAge, value); }
        }

        #endregion

        #region Is_DepartmentSelected
        /// <summary>
        /// Sets and gets the IsDepartmentSelected.
        /// </summary>
        public bool IsDepartmentSelected
        {
            get { return _isDepartmentSelected; }
            // Stored and notified like any other property; nothing in this class reads it.
            set { Set(() => IsDepartmentSelected, ref _isDepartmentSelected, value); }
        }

        #endregion

        #region VesselSentinelValue
        /// <summary>
        /// Sets and gets the VesselSentinelValue.
        /// </summary>
        public VesselSentinelScoreResponseViewModel VesselSentinelValue
        {
            get { return _vesselSentinelValue; }
            // Not assigned anywhere in the code here. When it is set, Cleanup calls Cleanup on it.
            set { Set(() => VesselSentinelValue, ref _vesselSentinelValue, value); }
        }

        #endregion

        #region HasOtherRatings
        /// <summary>
        /// Gets the HasOtherRatings.
        /// </summary>
        public bool HasOtherRatings => _hasOtherRatings;

        #endregion

        #region CrewTaskCommand

        /// <summary>
        /// Returns the CrewTaskCommand.
        /// </summary>
        public RelayCommand CrewTaskCommand
        {
            get
            {
                // The ?? operator creates the command only on the first read and returns the same
                // instance afterwards. Once Cleanup nulls the field, the next read creates a new
                // command.
                return _crewTaskCommand
                    ?? (_crewTaskCommand = new RelayCommand(NavigateToCrewTask));
            }
        }
        #endregion

        #region HeadOfDepartmentCommand

        /// <summary>
        /// Returns the HeadOfDepartmentCommand.
        /// </summary>
        public RelayCommand HeadOfDepartmentCommand
        {
            get
            {
                // Lazily created like the other commands, and nulled in Cleanup.
                return _headOfDepartmentCommand
                    ?? (_headOfDepartmentCommand = new RelayCommand(NavigateToHeadOfDepartment));
            }
        }
        #endregion

        #region MaintenanceHistoryCommand

        /// <summary>
        /// Returns the MaintenanceHistoryCommand.
        /// </summary>
        public RelayCommand MaintenanceHistoryCommand
        {
            get
            {
                // Lazily created; Cleanup nulls this field, so a later read creates a fresh
                // command.
                return _maintenanceHistoryCommand
                    ?? (_maintenanceHistoryCommand = new RelayCommand(NavigateToMaintenanceHistory));
            }
        }
        #endregion

        #region HotelDefectComponentCommand

        /// <summary>
        /// Returns the HotelDefectComponentCommand.
        /// </summary>
        public RelayCommand HotelDefectComponentCommand
        {
            get
            {
                // Created on first read. Cleanup does not reset this field, so the existing
                // instance survives Cleanup.
                return _hotelDefectComponentCommand
                    ?? (_hotelDefectComponentCommand = new RelayCommand(NavigateToComponent));
            }
        }
        #endregion

        #region ManageHierarchyCommand

        /// <summary>
        /// Returns the ManageHierarchyCommand.
        /// </summary>
        public RelayCommand ManageHierarchyCommand
        {
            get
            {
                // Created on first read and kept for the lifetime of the object, because Cleanup
                // does not reset this field.
                return _manageHierarchyCommand
                    ?? (_manageHierarchyCommand = new RelayCommand(NavigateManageHierarchy));
            }
        }
        #endregion

        #region VesselMasterCommand

        /// <summary>
        /// Returns the VesselMasterCommand.
        /// </summary>
        public RelayCommand VesselMasterCommand
        {
            get
            {
                // Runs the async GetVesselMaster. RelayCommand does not await it, so the command
                // returns before the officer names arrive.
                return _vesselMasterCommand
                    ?? (_vesselMasterCommand = new RelayCommand(GetVesselMaster));
            }
        }
        #endregion

        #region JobsCommand

        /// <summary>
        /// Returns the JobsCommand.
        /// </summary>
        public RelayCommand JobsCommand
        {
            get
            {
                // Created on first read; Cleanup nulls this field.
                return _jobsCommand
                    ?? (_jobsCommand = new RelayCommand(NavigateHdmJobs));
            }
        }
        #endregion

        #region ViewVOIDetailsCommand

        /// <summary>
        /// Returns the ViewVOIDetailsCommand.
        /// </summary>
        public RelayCommand ViewVOIDetailsCommand
        {
            get
            {
                // Created on first read; Cleanup nulls this field.
                return _viewVOIDetailsCommand
                    ?? (_viewVOIDetailsCommand = new RelayCommand(ViewVOIDetails));
            }
        }
        #endregion

        #region NavigateVoyageReportingCommand
        public RelayCommand NavigateVoyageReportingCommand
        {
            get
            {
                // Created on first read; Cleanup nulls this field.
                return _navigateVoyageReportingCommand
                    ?? (_navigateVoyageReportingCommand = new RelayCommand(NavigateVoyageReport));
            }
        }
        #endregion

        #region Methods

        private void NavigateToCrewTask()
        {
            // Closing the actions panel first means it is already shut when the navigation call
            // changes the view.
            IsActionsOpen = false;
            // Passes the vessel menu item built in OnInitialised. After Cleanup that field is
            // null, and null is what gets passed.
            VMService.ModuleNavigationService.HotelDefectManager.NavigateToHotelDefectCrewTaskView(_selectedVessel, true);
        }

        private void NavigateToHeadOfDepartment()
        {
            IsActionsOpen = false;
            // The middle argument is passed as null. The trailing true matches the crew task and
            // maintenance history calls, while the component, hierarchy and jobs calls pass no
            // such flag.
            VMService.ModuleNavigationService.HotelDefectManager.NavigateToHeadOfDepartmentView(_selectedVessel, null, true);
        }

        private void NavigateToMaintenanceHistory()
        {
            IsActionsOpen = false;
            // Same pattern as the other navigation methods: close the actions panel, then navigate
            // using _selectedVessel.
            VMService.ModuleNavigationService.HotelDefectManager.NavigateToHotelDefectMaintenanceHistory(_selectedVessel, true);
        }

        private void NavigateToComponent()
        {
            IsActionsOpen = false;
            // Unlike the crew task, head of department and maintenance history calls, this one
            // passes only the vessel.
            VMService.ModuleNavigationService.HotelDefectManager.NavigateToComponentView(_selectedVessel);
        }

        private void NavigateManageHierarchy()
        {
            IsActionsOpen = false;
            // Passes only the vessel, like the component and jobs navigation.
            VMService.ModuleNavigationService.HotelDefectManager.NavigateToManageHierarchyView(_selectedVessel);
        }

        private void NavigateHdmJobs()
        {
            IsActionsOpen = false;
            // Passes only the vessel to the jobs view.
            VMService.ModuleNavigationService.HotelDefectManager.NavigateHdmJobs(_selectedVessel);
        }

        /// <summary>
        /// Loads the vessel's senior officers and fills VesselMasterName and ChiefEnggName from
        /// them. A blank VesselId, a cancelled request or an empty result all end in the else
        /// branch, which sets both names to null.
        /// </summary>
        private async void GetVesselMaster()
        {
            // The busy counter is raised here and lowered in the finally block, so it is
            // decremented even when the service call throws.
            AddIsBusy();
            // The previous token is released before a new one is created, and the service call
            // uses the new token.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken(); List<OnboardSeniorOfficer> seniorOfficer = null;
            try
            {
                // With a null or whitespace VesselId no request is made, seniorOfficer stays null,
                // and both names are cleared below.
                if (!string.IsNullOrWhiteSpace(VesselId))
                {
                    // The await resumes on the captured context, so the property setters below run
                    // on that context.
                    seniorOfficer = await VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(VesselId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (seniorOfficer != null && seniorOfficer.Any())
            {
                // Takes the FullName of the first officer, in list order, whose Rank equals the
                // Master key value. If no officer has that rank, the name becomes null.
                VesselMasterName = seniorOfficer.Where(x => x.Rank == OnBoardCrewRank.Master.GetKeyValue()).Select(x => x.FullName).FirstOrDefault();
                // The same lookup, keyed on the ChiefEngineer rank; a list that has a master but
                // no chief engineer sets only this name to null.
                ChiefEnggName = seniorOfficer.Where(x => x.Rank == OnBoardCrewRank.ChiefEngineer.GetKeyValue()).Select(x => x.FullName).FirstOrDefault();
            }
            else
            {
                VesselMasterName = null;
                ChiefEnggName = null;
            }

        }

        /// <summary>
        /// Used as the CommandData of every tile and as the ActionCommandMethod of every
        /// department. It reads the delegate field when a click happens, not when the tile or
        /// department is created.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            // With no handler assigned, the null-conditional call makes the click a no-op.
            ActionCommandMethod?.Invoke(details);
        }
        private void ViewVOIDetails()
        {
            // Only VesselId is set on the navigation parameter; any other fields keep their
            // defaults.
            var parameter = new CommonViewNavigationParameter()
            {
                VesselId = VesselId
            };
            // Passes this view model's NavigationContext, so the dialog opens in the same
            // navigation context as the dashboard.
            VMService.ModuleNavigationService.Common.NavigateVesselOperationalIndexDetailsDialogView(NavigationContext, parameter);
        }

        private void NavigateVoyageReport()
        {
            // The filter window is centred on the current local time, one calendar month back and
            // one forward. AddMonths clamps to the last day of a shorter month, so the two halves
            // can differ by a few days.
            var param = new VoyageListParameter()
            {
                VesselId = VesselId,
                FilterStartDate = DateTime.Now.AddMonths(-1),
                FilterEndDate = DateTime.Now.AddMonths(1),
            };
            // The vessel preview repeats the Id and Name and adds VesselBuiltDate, which can be
            // null if the entity has no built date.
            param.VesselDetail = new VesselPreview()
            {
                Id = VesselId,
                Name = VesselName,
                VesselBuiltDate = VesselBuiltDate
            };
            // Unlike the hotel-defect navigation methods, this one does not close the actions
            // panel.
            VMService.ModuleNavigationService.VoyageReporting.NavigateStart(param);
        }
        #endregion

        /// <summary>
        /// Wraps a newly created, empty dashboard response, so the vessel fields are null when
        /// OnInitialised runs and the tiles start at 0. OnCreated runs before OnInitialised, so
        /// anything it sets on the entity is visible to OnInitialised.
        /// </summary>
        public HotelDefectDashboardResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(new EvraTo.Framework.Common.Model.Marine.HDM.HotelDefectDashboardResponse(), context, true, isStartMarkingDirty, true) { OnCreated(); OnInitialised(); }

        /// <summary>
        /// Wraps the given dashboard row.
        /// </summary>
        public HotelDefectDashboardResponseViewModel(EvraTo.Framework.Common.Model.Marine.HDM.HotelDefectDashboardResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { OnCreated(); OnInitialised(); }

        /// <summary>
        /// Derives all display state from the entity at construction time. It is called only from
        /// the constructors, and nothing in this class reruns it when entity values change later.
        /// </summary>
        private void OnInitialised()
        {
            // Captures the current VesselId and VesselName. Later changes to those properties are
            // not copied into this item.
            SelectedVessel = new UserMenuItem
            {
                Identifier = VesselId,
                DisplayText = VesselName,
                UserMenuItemType = UserMenuItemType.Vessel
            };
            // Six keys for six departments, so each department gets a distinct brush.
            ColorList = new List<string>() { "BrushBlueStone", "BrushBrown", "BrushOliveGreen", "BrushFuego", "BrushBrightRed", "BrushDullLavendar" };
            VesselAge = SharedFunctions.CalculateVesselAge(VesselBuiltDate);
            // The order of the two Add calls fixes the list as overdue first, due second.
            HdmJobDivision = new List<int?>();
            HdmJobDivision.Add(OverdueCount);
            HdmJobDivision.Add(DueCount);
            // A null count is treated as 0, like on the tiles. The flag is true only when both
            // are zero.
            IsJobDivisionVisible = HdmJobDivision.All(x => (x ?? 0) == 0);
            // Set to a single-entry list containing 1.
            HdmJobDivisionList = new List<int?>() { 1 };
            // The guard avoids a null reference if OnCreated has not supplied a dictionary. If a
            // supplied dictionary already holds these keys, the Add calls below throw
            // ArgumentException.
            if (Paramters == null)
            {
                Paramters = new Dictionary<string, Object>();
            }

            // These three entries are the parameters every tile carries into ActionCommandMethod.
            Paramters.Add("VesselId", VesselId);
            Paramters.Add("VesselName", VesselName);
            Paramters.Add("IsVesselClickedKey", true);
            // ValueData copies the integer at this moment; a null count becomes 0. Because it is a
            // copy, a later change to DueCount does not change the tile.
            HdmDue = new LandingPageDetails
            {
                ValueData = DueCount != null ? DueCount.Value : 0,
                Description = "Due",
                CommandData = ActionMethod,
                Type = HotelDefectType.Due,
                ParametersData = Paramters
            };
            // Same construction as the due tile, keyed by HotelDefectType.Overdue, with a null
            // OverdueCount shown as 0.
            HdmOverdue = new LandingPageDetails
            {
                ValueData = OverdueCount != null ? OverdueCount.Value : 0,
                Description = "Overdue",
                CommandData = ActionMethod,
                Type = HotelDefectType.Overdue,
                ParametersData = Paramters
            };
            // This tile is labelled "Urgent" but is typed HotelDefectType.Critical and reads
            // CriticalDefectCount.
            HotelDefectCounterCritical = new LandingPageDetails
            {
                ValueData = CriticalDefectCount != null ? CriticalDefectCount.Value : 0,
                Description = "Urgent",
                CommandData = ActionMethod,
                Type = HotelDefectType.Critical,
                ParametersData = Paramters
            };
            // The tile counts open defects with a temporary fix; a null count shows as 0.
            HotelDefectCounterTemporary = new LandingPageDetails
            {
                ValueData = TemporaryFixOpenDefectCount != null ? TemporaryFixOpenDefectCount.Value : 0,
                Description = "Temporary",
                CommandData = ActionMethod,
                Type = HotelDefectType.Temporary,
                ParametersData = Paramters
            };
            // All approval and reschedule tiles share the same Paramters instance and the same
            // ActionMethod callback, and differ only in Type, Description and count.
            OfficeApproval = new LandingPageDetails
            {
                ValueData = OfficeApprovalCount != null ? OfficeApprovalCount.Value : 0,
                Description = "Office Approval",
                CommandData = ActionMethod,
                Type = HotelDefectType.OfficeApproval,
                ParametersData = Paramters
            };
            VesselApproval = new LandingPageDetails
            {
                ValueData = VesselApprovalCount != null ? VesselApprovalCount.Value : 0,
                Description = "Vessel Approval",
                CommandData = ActionMethod,
                Type = HotelDefectType.VesselApproval,
                ParametersData = Paramters
            };
            // Reads CalendarJobsRescheduleCount; like every tile here, the value is fixed at
            // construction.
            RescheduleDetail = new LandingPageDetails
            {
                ValueData = CalendarJobsRescheduleCount != null ? CalendarJobsRescheduleCount.Value : 0,
                Description = "Reschedule",
                CommandData = ActionMethod,
                Type = HotelDefectType.Reschedule,
                ParametersData = Paramters
            };
            // When there is no update date, LastUpdatedDays keeps its default of 0.
            if (CounterLastUpdatedDate != null)
            {
                // Both sides are truncated to midnight first, so the result counts calendar days,
                // not elapsed hours. An update late on the previous evening gives 1, not 0. A date
                // in the future gives a negative number.
                LastUpdatedDays = System.Convert.ToInt32((DateTime.Now.Date - CounterLastUpdatedDate.Value.Date).TotalDays);
            }
            // The list holds six fixed departments with fixed counts, each created for this vessel
            // and wired to ActionMethod.
            DepartmentList = new SpecialisedObservableCollection<HotelDefectDepartmentViewModel>(NavigationContext)
            {
                new HotelDefectDepartmentViewModel(new HotelDefectDepartment(){ VesselId = VesselId, DepartmentShortCode = "Plumbing", DepartmentName = "Plumbing" ,Count = 12}, NavigationContext, VesselName)
                {
                    ActionCommandMethod = ActionMethod
                },
                new HotelDefectDepartmentViewModel(new HotelDefectDepartment(){ VesselId = VesselId, DepartmentShortCode = "Electrical", DepartmentName = "Electrical" ,Count = 10}, NavigationContext, VesselName)
                {
                    ActionCommandMethod = ActionMethod
                },
                new HotelDefectDepartmentViewModel(new HotelDefectDepartment(){ VesselId = VesselId, DepartmentShortCode = "Hotel", DepartmentName = "Hotel" , Count = 5}, NavigationContext, VesselName)
                {
                    ActionCommandMethod = ActionMethod
                },
                new HotelDefectDepartmentViewModel(new HotelDefectDepartment(){ VesselId = VesselId, DepartmentShortCode = "Carpentry", DepartmentName = "Carpentry" , Count = 6}, NavigationContext, VesselName)
                {
                    ActionCommandMethod = ActionMethod
                },
                new HotelDefectDepartmentViewModel(new HotelDefectDepartment(){ VesselId = VesselId, DepartmentShortCode = "Deck", DepartmentName = "Deck" , Count = 2}, NavigationContext, VesselName)
                {
                    ActionCommandMethod = ActionMethod
                },
                new HotelDefectDepartmentViewModel(new HotelDefectDepartment(){ VesselId = VesselId, DepartmentShortCode = "Other", DepartmentName = "Other" , Count = 7}, NavigationContext, VesselName)
                {
                    ActionCommandMethod = ActionMethod
                }
            };
            // A captured counter gives each department its position in the list, and that position
            // selects the brush.
            int i = 0;

            // The check passes for the six-entry list built just above, so every department
            // receives a brush.
            if (DepartmentList != null && DepartmentList.Any())
            {
                // ToList copies the collection so that ForEach, a List method, can run over it.
                // The items themselves are the same objects, so setting BrushName changes the
                // departments in DepartmentList.
                DepartmentList.ToList().ForEach(x =>
                {
                    // With six colours, positions 0 to 5 get ColorList[0] to ColorList[5], and any
                    // seventh department at position 6 would get "BrushGray".
                    x.BrushName = ColorList.Count > i ? ColorList[i] : "BrushGray";
                    i++;
                });
            }

            // With the fixed counts above (12, 10, 5, 6, 2 and 7) not all are zero, so this
            // evaluates to false at construction.
            IsDepartmentVisible = DepartmentList.All(x => x.Count == 0);
            // Starts the selection with a single default department whose Count is 1.
            SelectedDepartmentList = new SpecialisedObservableCollection<HotelDefectDepartmentViewModel>() { new HotelDefectDepartmentViewModel() { Count = 1 } };
            // True when there is a non-blank GHG rating or any CII rating value. For example, a
            // blank GHGRating with a CIIRatingValue of 0 still counts, because only null is
            // excluded.
            _hasOtherRatings = !string.IsNullOrWhiteSpace(GHGRating) || CIIRatingValue != null;
            // The property has no setter that would raise this notification, so it is raised by
            // hand after the backing field is written.
            RaisePropertyChanged(() => HasOtherRatings);

        }

        /// <summary>
        /// Releases what this view model holds before the base class runs its own Cleanup.
        /// Collections are cleared before being nulled, so anything still holding a reference to
        /// them sees them empty.
        /// </summary>
        public override void Cleanup()
        {
            // The field is nulled directly, so no change notification is raised for SelectedVessel
            // at this point.
            _selectedVessel = null;
            _crewTaskCommand = null;
            _headOfDepartmentCommand = null;
            _maintenanceHistoryCommand = null;
            _jobsCommand = null;
            // Clearing the dictionary also empties the ParametersData of every tile, because all
            // tiles share this instance.
            if (Paramters != null)
            {
                Paramters.Clear();
                Paramters = null;
            }
            if (HdmJobDivision != null)
            {
                // Clearing the list before nulling it also empties it for any binding still
                // holding the old reference.
                HdmJobDivision.Clear();
                HdmJobDivision = null;
            }
            if (HdmJobDivisionList != null)
            {
                HdmJobDivisionList.Clear();
                HdmJobDivisionList = null;
            }
            if (HdmDue != null)
            {
                // Only the due and overdue tiles are cleaned up here. They receive their Cleanup
                // call before the property is set to null.
                HdmDue.Cleanup();
                HdmDue = null;
            }
            if (HdmOverdue != null)
            {
                HdmOverdue.Cleanup();
                HdmOverdue = null;
            }
            if (DepartmentList != null)
            {
                // The collection's own Cleanup runs before the property is set to null, which
                // raises a change notification for bindings.
                DepartmentList.Cleanup();
                DepartmentList = null;
            }

            if (SelectedDepartmentList != null)
            {
                SelectedDepartmentList.Cleanup();
                SelectedDepartmentList = null;
            }

            // The backing field was already nulled at the start of this method, so the property is
            // null by this point.
            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }
            // The field is used directly here, so no property change notification is raised for
            // VesselSentinelValue.
            if (_vesselSentinelValue != null)
            {
                _vesselSentinelValue.Cleanup();
                _vesselSentinelValue = null;
            }
            _navigateVoyageReportingCommand = null;
            _viewVOIDetailsCommand = null;
            // Runs last, after every member of this class has been released.
            base.Cleanup();
        }

        /// <summary>
        /// All entity-backed properties follow this pattern. The getter returns null when there is
        /// no entity. The setter does nothing without an entity; otherwise the Changing hook may
        /// rewrite the value by reference, the entity and dirty flag are updated only on a real
        /// change, and PropertyChanged is raised either way.
        /// </summary>
        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    // The hook receives the value by reference, so an implementation can replace
                    // it before the comparison and assignment below.
                    OnVesselIdChanging(ref value);
                    // object.Equals treats two nulls as equal and compares string contents, so
                    // assigning an equal string leaves the entity and dirty state alone.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        // Marks the wrapper dirty only on a real change, so writing the same value
                        // back does not make the record look edited.
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    // This is raised even when the value did not change, as long as an entity
                    // exists.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Same entity-backed pattern as VesselId. SelectedVessel and the Paramters dictionary keep
        /// the name they copied at initialisation.
        /// </summary>
        public string VesselName
        {
            get => Entity?.VesselName;
            set
            {
                if (Entity != null)
                {
                    OnVesselNameChanging(ref value);
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                        OnVesselNameChanged();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        public string VesselDescription
        {
            get => Entity?.VesselDescription;
            set
            {
                if (Entity != null)
                {
                    OnVesselDescriptionChanging(ref value);
                    if (!object.Equals(Entity.VesselDescription, value))
                    {
                        Entity.VesselDescription = value;
                        AddConditionalIsDirty();
                        OnVesselDescriptionChanged();
                    }
                    RaisePropertyChanged(() => VesselDescription);
                }
            }
        }

        /// <summary>
        /// Both VesselAge and the vessel preview built for voyage reporting read this value.
        /// VesselAge is computed once, while the preview reads it at navigation time.
        /// </summary>
        public DateTime? VesselBuiltDate
        {
            get => Entity?.VesselBuiltDate;
            set
            {
                if (Entity != null)
                {
                    OnVesselBuiltDateChanging(ref value);
                    if (!object.Equals(Entity.VesselBuiltDate, value))
                    {
                        Entity.VesselBuiltDate = value;
                        AddConditionalIsDirty();
                        OnVesselBuiltDateChanged();
                    }
                    RaisePropertyChanged(() => VesselBuiltDate);
                }
            }
        }

        /// <summary>
        /// Because VesselPosition is derived from this value, a change here updates VesselPosition
        /// only when something raises a notification for it; this setter raises one only for
        /// IsNextPositionAvailable.
        /// </summary>
        public bool? IsNextPositionAvailable
        {
            get => Entity?.IsNextPositionAvailable;
            set
            {
                if (Entity != null)
                {
                    OnIsNextPositionAvailableChanging(ref value);
                    if (!object.Equals(Entity.IsNextPositionAvailable, value))
                    {
                        Entity.IsNextPositionAvailable = value;
                        AddConditionalIsDirty();
                        OnIsNextPositionAvailableChanged();
                    }
                    RaisePropertyChanged(() => IsNextPositionAvailable);
                }
            }
        }

        public int? VoiRatingValue
        {
            get => Entity?.VoiRatingValue;
            set
            {
                if (Entity != null)
                {
                    OnVoiRatingValueChanging(ref value);
                    if (!object.Equals(Entity.VoiRatingValue, value))
                    {
                        Entity.VoiRatingValue = value;
                        AddConditionalIsDirty();
                        OnVoiRatingValueChanged();
                    }
                    RaisePropertyChanged(() => VoiRatingValue);
                }
            }
        }

        public string VoiRatingColor
        {
            get => Entity?.VoiRatingColor;
            set
            {
                if (Entity != null)
                {
                    OnVoiRatingColorChanging(ref value);
                    if (!object.Equals(Entity.VoiRatingColor, value))
                    {
                        Entity.VoiRatingColor = value;
                        AddConditionalIsDirty();
                        OnVoiRatingColorChanged();
                    }
                    RaisePropertyChanged(() => VoiRatingColor);
                }
            }
        }

        public string VoiRatingId
        {
            get => Entity?.VoiRatingId;
            set
            {
                if (Entity != null)
                {
                    OnVoiRatingIdChanging(ref value);
                    if (!object.Equals(Entity.VoiRatingId, value))
                    {
                        Entity.VoiRatingId = value;
                        AddConditionalIsDirty();
                        OnVoiRatingIdChanged();
                    }
                    RaisePropertyChanged(() => VoiRatingId);
                }
            }
        }

        public string VoiRatingImpact
        {
            get => Entity?.VoiRatingImpact;
            set
            {
                if (Entity != null)
                {
                    OnVoiRatingImpactChanging(ref value);
                    if (!object.Equals(Entity.VoiRatingImpact, value))
                    {
                        Entity.VoiRatingImpact = value;
                        AddConditionalIsDirty();
                        OnVoiRatingImpactChanged();
                    }
                    RaisePropertyChanged(() => VoiRatingImpact);
                }
            }
        }

        public decimal? RightShipValue
        {
            get => Entity?.RightShipValue;
            set
            {
                if (Entity != null)
                {
                    OnRightShipValueChanging(ref value);
                    if (!object.Equals(Entity.RightShipValue, value))
                    {
                        Entity.RightShipValue = value;
                        AddConditionalIsDirty();
                        OnRightShipValueChanged();
                    }
                    RaisePropertyChanged(() => RightShipValue);
                }
            }
        }

        /// <summary>
        /// A non-blank value here at initialisation makes HasOtherRatings true; later changes are
        /// not reflected there.
        /// </summary>
        public string GHGRating
        {
            get => Entity?.GHGRating;
            set
            {
                if (Entity != null)
                {
                    OnGHGRatingChanging(ref value);
                    if (!object.Equals(Entity.GHGRating, value))
                    {
                        Entity.GHGRating = value;
                        AddConditionalIsDirty();
                        OnGHGRatingChanged();
                    }
                    RaisePropertyChanged(() => GHGRating);
                }
            }
        }

        public string GHGRatingBackgroundColor
        {
            get => Entity?.GHGRatingBackgroundColor;
            set
            {
                if (Entity != null)
                {
                    OnGHGRatingBackgroundColorChanging(ref value);
                    if (!object.Equals(Entity.GHGRatingBackgroundColor, value))
                    {
                        Entity.GHGRatingBackgroundColor = value;
                        AddConditionalIsDirty();
                        OnGHGRatingBackgroundColorChanged();
                    }
                    RaisePropertyChanged(() => GHGRatingBackgroundColor);
                }
            }
        }

        public string GHGRatingFontColor
        {
            get => Entity?.GHGRatingFontColor;
            set
            {
                if (Entity != null)
                {
                    OnGHGRatingFontColorChanging(ref value);
                    if (!object.Equals(Entity.GHGRatingFontColor, value))
                    {
                        Entity.GHGRatingFontColor = value;
                        AddConditionalIsDirty();
                        OnGHGRatingFontColorChanged();
                    }
                    RaisePropertyChanged(() => GHGRatingFontColor);
                }
            }
        }

        /// <summary>
        /// A non-null value here at initialisation makes HasOtherRatings true, even when the value
        /// is 0.
        /// </summary>
        public decimal? CIIRatingValue
        {
            get => Entity?.CIIRatingValue;
            set
            {
                if (Entity != null)
                {
                    OnCIIRatingValueChanging(ref value);
                    if (!object.Equals(Entity.CIIRatingValue, value))
                    {
                        Entity.CIIRatingValue = value;
                        AddConditionalIsDirty();
                        OnCIIRatingValueChanged();
                    }
                    RaisePropertyChanged(() => CIIRatingValue);
                }
            }
        }

        public string CIIRatingGrade
        {
            get => Entity?.CIIRatingGrade;
            set
            {
                if (Entity != null)
                {
                    OnCIIRatingGradeChanging(ref value);
                    if (!object.Equals(Entity.CIIRatingGrade, value))
                    {
                        Entity.CIIRatingGrade = value;
                        AddConditionalIsDirty();
                        OnCIIRatingGradeChanged();
                    }
                    RaisePropertyChanged(() => CIIRatingGrade);
                }
            }
        }

        public string CIIRatingColor
        {
            get => Entity?.CIIRatingColor;
            set
            {
                if (Entity != null)
                {
                    OnCIIRatingColorChanging(ref value);
                    if (!object.Equals(Entity.CIIRatingColor, value))
                    {
                        Entity.CIIRatingColor = value;
                        AddConditionalIsDirty();
                        OnCIIRatingColorChanged();
                    }
                    RaisePropertyChanged(() => CIIRatingColor);
                }
            }
        }

        public decimal? CIIAttainedValue
        {
            get => Entity?.CIIAttainedValue;
            set
            {
                if (Entity != null)
                {
                    OnCIIAttainedValueChanging(ref value);
                    if (!object.Equals(Entity.CIIAttainedValue, value))
                    {
                        Entity.CIIAttainedValue = value;
                        AddConditionalIsDirty();
                        OnCIIAttainedValueChanged();
                    }
                    RaisePropertyChanged(() => CIIAttainedValue);
                }
            }
        }

        public string PLKIDRecordType
        {
            get => Entity?.PLKIDRecordType;
            set
            {
                if (Entity != null)
                {
                    OnPLKIDRecordTypeChanging(ref value);
                    if (!object.Equals(Entity.PLKIDRecordType, value))
                    {
                        Entity.PLKIDRecordType = value;
                        AddConditionalIsDirty();
                        OnPLKIDRecordTypeChanged();
                    }
                    RaisePropertyChanged(() => PLKIDRecordType);
                }
            }
        }

        /// <summary>
        /// Read in OnInitialised for the due tile and for HdmJobDivision. Setting it afterwards
        /// updates the entity and raises PropertyChanged, but not the tile.
        /// </summary>
        public int? DueCount
        {
            get => Entity?.DueCount;
            set
            {
                if (Entity != null)
                {
                    OnDueCountChanging(ref value);
                    if (!object.Equals(Entity.DueCount, value))
                    {
                        Entity.DueCount = value;
                        AddConditionalIsDirty();
                        OnDueCountChanged();
                    }
                    RaisePropertyChanged(() => DueCount);
                }
            }
        }

        /// <summary>
        /// Read at initialisation for the overdue tile and as the first entry of HdmJobDivision.
        /// </summary>
        public int? OverdueCount
        {
            get => Entity?.OverdueCount;
            set
            {
                if (Entity != null)
                {
                    OnOverdueCountChanging(ref value);
                    if (!object.Equals(Entity.OverdueCount, value))
                    {
                        Entity.OverdueCount = value;
                        AddConditionalIsDirty();
                        OnOverdueCountChanged();
                    }
                    RaisePropertyChanged(() => OverdueCount);
                }
            }
        }

        public int? CriticalDefectCount
        {
            get => Entity?.CriticalDefectCount;
            set
            {
                if (Entity != null)
                {
                    OnCriticalDefectCountChanging(ref value);
                    if (!object.Equals(Entity.CriticalDefectCount, value))
                    {
                        Entity.CriticalDefectCount = value;
                        AddConditionalIsDirty();
                        OnCriticalDefectCountChanged();
                    }
                    RaisePropertyChanged(() => CriticalDefectCount);
                }
            }
        }

        public int? TemporaryFixOpenDefectCount
        {
            get => Entity?.TemporaryFixOpenDefectCount;
            set
            {
                if (Entity != null)
                {
                    OnTemporaryFixOpenDefectCountChanging(ref value);
                    if (!object.Equals(Entity.TemporaryFixOpenDefectCount, value))
                    {
                        Entity.TemporaryFixOpenDefectCount = value;
                        AddConditionalIsDirty();
                        OnTemporaryFixOpenDefectCountChanged();
                    }
                    RaisePropertyChanged(() => TemporaryFixOpenDefectCount);
                }
            }
        }

        public int? OfficeApprovalCount
        {
            get => Entity?.OfficeApprovalCount;
            set
            {
                if (Entity != null)
                {
                    OnOfficeApprovalCountChanging(ref value);
                    if (!object.Equals(Entity.OfficeApprovalCount, value))
                    {
                        Entity.OfficeApprovalCount = value;
                        AddConditionalIsDirty();
                        OnOfficeApprovalCountChanged();
                    }
                    RaisePropertyChanged(() => OfficeApprovalCount);
                }
            }
        }

        public int? VesselApprovalCount
        {
            get => Entity?.VesselApprovalCount;
            set
            {
                if (Entity != null)
                {
                    OnVesselApprovalCountChanging(ref value);
                    if (!object.Equals(Entity.VesselApprovalCount, value))
                    {
                        Entity.VesselApprovalCount = value;
                        AddConditionalIsDirty();
                        OnVesselApprovalCountChanged();
                    }
                    RaisePropertyChanged(() => VesselApprovalCount);
                }
            }
        }

        public int? CalendarJobsRescheduleCount
        {
            get => Entity?.CalendarJobsRescheduleCount;
            set
            {
                if (Entity != null)
                {
                    OnCalendarJobsRescheduleCountChanging(ref value);
                    if (!object.Equals(Entity.CalendarJobsRescheduleCount, value))
                    {
                        Entity.CalendarJobsRescheduleCount = value;
                        AddConditionalIsDirty();
                        OnCalendarJobsRescheduleCountChanged();
                    }
                    RaisePropertyChanged(() => CalendarJobsRescheduleCount);
                }
            }
        }

        /// <summary>
        /// Turned into LastUpdatedDays once at initialisation. A later change updates the entity
        /// but not LastUpdatedDays.
        /// </summary>
        public DateTime? CounterLastUpdatedDate
        {
            get => Entity?.CounterLastUpdatedDate;
            set
            {
                if (Entity != null)
                {
                    OnCounterLastUpdatedDateChanging(ref value);
                    if (!object.Equals(Entity.CounterLastUpdatedDate, value))
                    {
                        Entity.CounterLastUpdatedDate = value;
                        AddConditionalIsDirty();
                        OnCounterLastUpdatedDateChanged();
                    }
                    RaisePropertyChanged(() => CounterLastUpdatedDate);
                }
            }
        }
        /// <summary>
        /// Extension hooks called by the entity-backed setters. When a hook has no implementing
        /// declaration, the language drops the call, so the setter then behaves as if the hook were
        /// absent.
        /// </summary>
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnVesselNameChanging(ref string value);
        partial void OnVesselNameChanged();
        partial void OnVesselDescriptionChanging(ref string value);
        partial void OnVesselDescriptionChanged();
        partial void OnVesselBuiltDateChanging(ref DateTime? value);
        partial void OnVesselBuiltDateChanged();
        partial void OnIsNextPositionAvailableChanging(ref bool? value);
        partial void OnIsNextPositionAvailableChanged();
        partial void OnVoiRatingValueChanging(ref int? value);
        partial void OnVoiRatingValueChanged();
        partial void OnVoiRatingColorChanging(ref string value);
        partial void OnVoiRatingColorChanged();
        partial void OnVoiRatingIdChanging(ref string value);
        partial void OnVoiRatingIdChanged();
        partial void OnVoiRatingImpactChanging(ref string value);
        partial void OnVoiRatingImpactChanged();
        partial void OnRightShipValueChanging(ref decimal? value);
        partial void OnRightShipValueChanged();
        partial void OnGHGRatingChanging(ref string value);
        partial void OnGHGRatingChanged();
        partial void OnGHGRatingBackgroundColorChanging(ref string value);
        partial void OnGHGRatingBackgroundColorChanged();
        partial void OnGHGRatingFontColorChanging(ref string value);
        partial void OnGHGRatingFontColorChanged();
        partial void OnCIIRatingValueChanging(ref decimal? value);
        partial void OnCIIRatingValueChanged();
        partial void OnCIIRatingGradeChanging(ref string value);
        partial void OnCIIRatingGradeChanged();
        partial void OnCIIRatingColorChanging(ref string value);
        partial void OnCIIRatingColorChanged();
        partial void OnCIIAttainedValueChanging(ref decimal? value);
        partial void OnCIIAttainedValueChanged();
        partial void OnPLKIDRecordTypeChanging(ref string value);
        partial void OnPLKIDRecordTypeChanged();
        /// <summary>
        /// The Changing hooks take the value by reference and run before the equality check, so
        /// they can normalise a count, such as a null, before it reaches the entity.
        /// </summary>
        partial void OnDueCountChanging(ref int? value);
        partial void OnDueCountChanged();
        partial void OnOverdueCountChanging(ref int? value);
        partial void OnOverdueCountChanged();
        partial void OnCriticalDefectCountChanging(ref int? value);
        partial void OnCriticalDefectCountChanged();
        partial void OnTemporaryFixOpenDefectCountChanging(ref int? value);
        partial void OnTemporaryFixOpenDefectCountChanged();
        partial void OnOfficeApprovalCountChanging(ref int? value);
        partial void OnOfficeApprovalCountChanged();
        partial void OnVesselApprovalCountChanging(ref int? value);
        partial void OnVesselApprovalCountChanged();
        partial void OnCalendarJobsRescheduleCountChanging(ref int? value);
        partial void OnCalendarJobsRescheduleCountChanged();
        partial void OnCounterLastUpdatedDateChanging(ref DateTime? value);
        partial void OnCounterLastUpdatedDateChanged();

        /// <summary>
        /// Backing fields for the seven dashboard tiles, all created in OnInitialised from the
        /// counts then present.
        /// </summary>
        private LandingPageDetails _hdmDue;
        private LandingPageDetails _hdmOverdue;
        private LandingPageDetails _hotelDefectCounterCritical;
        private LandingPageDetails _hotelDefectCounterTemporary;
        private LandingPageDetails _officeApproval;
        private LandingPageDetails _vesselApproval;
        private LandingPageDetails _rescheduleDetail;

        /// <summary>
        /// Replacing a tile raises PropertyChanged. Cleanup cleans and nulls only HdmDue and
        /// HdmOverdue.
        /// </summary>
        public LandingPageDetails HdmDue
        {
            get { return _hdmDue; }
            set { Set(() => HdmDue, ref _hdmDue, value); }
        }

        public LandingPageDetails HdmOverdue
        {
            get { return _hdmOverdue; }
            set { Set(() => HdmOverdue, ref _hdmOverdue, value); }
        }

        /// <summary>
        /// Holds the tile labelled "Urgent", which is built from CriticalDefectCount.
        /// </summary>
        public LandingPageDetails HotelDefectCounterCritical
        {
            get { return _hotelDefectCounterCritical; }
            set { Set(() => HotelDefectCounterCritical, ref _hotelDefectCounterCritical, value); }
        }

        public LandingPageDetails HotelDefectCounterTemporary
        {
            get { return _hotelDefectCounterTemporary; }
            set { Set(() => HotelDefectCounterTemporary, ref _hotelDefectCounterTemporary, value); }
        }

        public LandingPageDetails OfficeApproval
        {
            get { return _officeApproval; }
            set { Set(() => OfficeApproval, ref _officeApproval, value); }
        }

        public LandingPageDetails VesselApproval
        {
            get { return _vesselApproval; }
            set { Set(() => VesselApproval, ref _vesselApproval, value); }
        }

        /// <summary>
        /// The reschedule tile, built from CalendarJobsRescheduleCount; Cleanup leaves it as it is.
        /// </summary>
        public LandingPageDetails RescheduleDetail
        {
            get { return _rescheduleDetail; }
            set { Set(() => RescheduleDetail, ref _rescheduleDetail, value); }
        }
    }
}

/*
 * Wraps one vessel's hotel defect dashboard record for binding: the entity-backed properties read
 * and write the record and mark it dirty on change, while OnInitialised derives display state from
 * those counts. That initialiser builds a menu item for the vessel, one parameter dictionary and
 * seven LandingPageDetails counter tiles, plus a department list whose entries get brushes by
 * position. Tiles and departments are all given ActionMethod, which forwards to
 * ActionCommandMethod, so whoever assigns that field receives their actions. Relay commands close
 * the actions panel and navigate with the selected vessel, so SelectedVessel must be set, as
 * OnInitialised does, before they run; GetVesselMaster loads officer names, and Cleanup releases
 * collections and commands.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager;
using EvraTo.Framework.Common.ViewModel;
using HotelDefectDashboardResponse = EvraTo.Framework.Common.Model.Marine.HDM.HotelDefectDashboardResponse;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HotelDefectDashboardResponseViewModel : BaseEntityWrapper<HotelDefectDashboardResponse>
    {
        /// <summary>
        /// Wraps the given record; <paramref name="isStartMarkingDirty"/> says whether changes are tracked from the start.
        /// </summary>
        public HotelDefectDashboardResponseViewModel(HotelDefectDashboardResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        #region HotelDefectDashboardResponse Presentation Properties
        /// <summary>
        /// Pattern shared by every property in this region: with no wrapped entity the setter does
        /// nothing, not even notify; otherwise it writes and calls AddConditionalIsDirty only when
        /// object.Equals reports a change, yet raises PropertyChanged either way. Setting "A" over
        /// "A" therefore notifies without marking dirty.
        /// </summary>
        public string VesselId 
        { 
            // Reads null when no entity is wrapped.
            get { return Entity?.VesselId; } 
            set 
            { 
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                } 
            }
        }
        public string VesselName 
        { 
            get { return Entity?.VesselName; } 
            set 
            { 
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselName);
                } 
            }
        }
        public string VesselDescription 
        { 
            get { return Entity?.VesselDescription; } 
            set 
            { 
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselDescription, value))
                    {
                        Entity.VesselDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselDescription);
                } 
            }
        }
        /// <summary>
        /// Input to SharedFunctions.CalculateVesselAge in OnInitialised; setting it here does not
        /// refresh VesselAge.
        /// </summary>
        public DateTime? VesselBuiltDate 
        { 
            get { return Entity?.VesselBuiltDate; } 
            set 
            { 
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselBuiltDate, value))
                    {
                        Entity.VesselBuiltDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselBuiltDate);
                } 
            }
        }
        public bool IsNextPositionAvailable 
        { 
            // A missing entity reads as false, because null == true is false.
            get { return Entity?.IsNextPositionAvailable == true; } 
            set 
            { 
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsNextPositionAvailable, value))
                    {
                        Entity.IsNextPositionAvailable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsNextPositionAvailable);
                } 
            }
        }
        public int DueCount 
        { 
            // Reads 0 without an entity, so OnInitialised builds its due tile and job division
            // from 0 rather than failing.
            get { return Entity?.DueCount ?? 0; } 
            set 
            { 
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DueCount, value))
                    {
                        Entity.DueCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DueCount);
                } 
            }
        }
        public int OverdueCount 
        { 
            get { return Entity?.OverdueCount ?? 0; } 
            set 
            { 
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OverdueCount, value))
                    {
                        Entity.OverdueCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OverdueCount);
                } 
            }
        }
        public int CriticalDefectCount 
        { 
            get { return Entity?.CriticalDefectCount ?? 0; } 
            set 
            { 
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CriticalDefectCount, value))
                    {
                        Entity.CriticalDefectCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CriticalDefectCount);
                } 
            }
        }
        public int TemporaryFixOpenDefectCount 
        { 
            get { return Entity?.TemporaryFixOpenDefectCount ?? 0; } 
            set 
            { 
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TemporaryFixOpenDefectCount, value))
                    {
                        Entity.TemporaryFixOpenDefectCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TemporaryFixOpenDefectCount);
                } 
            }
        }
        /// <summary>
        /// Unlike the counts above, this and the next two counts stay nullable; OnInitialised maps
        /// null to 0 when building its tiles.
        /// </summary>
        public int? OfficeApprovalCount 
        { 
            get { return Entity?.OfficeApprovalCount; } 
            set 
            { 
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OfficeApprovalCount, value))
                    {
                        Entity.OfficeApprovalCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.OfficeApprovalCount);
                } 
            }
        }
        public int? VesselApprovalCount 
        { 
            get { return Entity?.VesselApprovalCount; } 
            set 
            { 
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselApprovalCount, value))
                    {
                        Entity.VesselApprovalCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselApprovalCount);
                } 
            }
        }
        public int? CalendarJobsRescheduleCount 
        { 
            get { return Entity?.CalendarJobsRescheduleCount; } 
            set 
            { 
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CalendarJobsRescheduleCount, value))
                    {
                        Entity.CalendarJobsRescheduleCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CalendarJobsRescheduleCount);
                } 
            }
        }
        /// <summary>
        /// When null, OnInitialised leaves LastUpdatedDays at its previous value.
        /// </summary>
        public DateTime? CounterLastUpdatedDate 
        { 
            get { return Entity?.CounterLastUpdatedDate; } 
            set 
            { 
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CounterLastUpdatedDate, value))
                    {
                        Entity.CounterLastUpdatedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CounterLastUpdatedDate);
                } 
            }
        }
        #endregion

        #region Property

        /// <summary>
        /// Dictionary given to all seven counter tiles as ParametersData; filled in OnInitialised
        /// and emptied in Cleanup.
        /// </summary>
        Dictionary<string, Object> _paramters;
        List<int?> _hdmJobDivision;
        List<int?> _hdmJobDivisionList;
        bool _isJobDivisionVisible;
        bool _isDepartmentVisible;
        SpecialisedObservableCollection<HotelDefectDepartmentViewModel> _departmentList;
        SpecialisedObservableCollection<HotelDefectDepartmentViewModel> _selectedDepartmentList;
        bool _isSelected;
        /// <summary>
        /// Public field rather than property, so assigning it raises no notification; ActionMethod
        /// invokes it when it is set.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;
        /// <summary>
        /// Whole days between the counter date and today, computed once in OnInitialised.
        /// </summary>
        int _lastUpdatedDays;
        bool _isChecked;
        UserMenuItem _selectedVessel;
        bool _isActionsOpen;
        private List<string> _colorList;
        private string _vesselMasterName;
        private string _chiefEnggName;
        private int _vesselAge;
        private bool _isDepartmentSelected;



        #endregion
        #region Private initializers
        /// <summary>
        /// Order matters: SelectedVessel, the counts and Paramters must exist before the tiles that
        /// take them, and DepartmentList before the brush loop. Paramters is kept when non-null and
        /// filled with Dictionary.Add, so a second run without Cleanup in between throws
        /// ArgumentException on the duplicate VesselId key.
        /// </summary>
        private void OnInitialised()
        {
            // Captures VesselId and VesselName as they are now; later edits to those properties do
            // not update this menu item.
            SelectedVessel = new UserMenuItem { Identifier = VesselId, DisplayText = VesselName, UserMenuItemType = UserMenuItemType.CrewHotelDefectManager };
            // Six brush names, assigned to departments by position further down.
            ColorList = new List<string> {"BrushBlueStone", "BrushBrown", "BrushOliveGreen", "BrushFuego", "BrushBrightRed", "BrushDullLavendar" };
            VesselAge = SharedFunctions.CalculateVesselAge(VesselBuiltDate);

            HdmJobDivision = new List<int?>();
            HdmJobDivision.Add(this.OverdueCount);
            HdmJobDivision.Add(this.DueCount);
            // True only when both counts are zero: Overdue 0 and Due 0 gives true, Due 3 gives
            // false. Reading Value cannot fail here because both entries come from non-nullable
            // counts.
            IsJobDivisionVisible = HdmJobDivision.All(x => x.Value == 0);
            // Single entry of 1, independent of the counts.
            HdmJobDivisionList = new List<int?>() { 1 };

            if (Paramters == null)
            {
                Paramters = new Dictionary<string, object>();
            }
            // These three keys sit in the one dictionary that every tile below is given.
            Paramters.Add("VesselId", VesselId);
            Paramters.Add("VesselName", VesselName);
            Paramters.Add("IsVesselClickedKey", true);
            // Each tile pairs one count with a label, a HotelDefectType and ActionMethod as its
            // CommandData, so every tile's command data leads to the same ActionCommandMethod
            // handler.
            HdmDue = new LandingPageDetails { ValueData = this.DueCount, Description = "Due", CommandData = ActionMethod, Type = HotelDefectType.Due, ParametersData = Paramters };
            HdmOverdue = new LandingPageDetails { ValueData = this.OverdueCount, Description = "Overdue", CommandData = ActionMethod, Type = HotelDefectType.Overdue, ParametersData = Paramters };
            HotelDefectCounterCritical = new LandingPageDetails { ValueData = this.CriticalDefectCount, Description = "Urgent", CommandData = ActionMethod, Type = HotelDefectType.Critical, ParametersData = Paramters };
            HotelDefectCounterTemporary = new LandingPageDetails { ValueData = this.TemporaryFixOpenDefectCount, Description = "Temporary", CommandData = ActionMethod, Type = HotelDefectType.Temporary, ParametersData = Paramters };
            // Nullable counts fall back to 0 here, so a missing approval count becomes a tile
            // value of 0.
            OfficeApproval = new LandingPageDetails { ValueData = this.OfficeApprovalCount ?? 0, Description = "Office Approval", CommandData = ActionMethod, Type = HotelDefectType.OfficeApproval, ParametersData = Paramters };
            VesselApproval = new LandingPageDetails { ValueData = this.VesselApprovalCount ?? 0, Description = "Vessel Approval", CommandData = ActionMethod, Type = HotelDefectType.VesselApproval, ParametersData = Paramters };
            RescheduleDetail = new LandingPageDetails { ValueData = this.CalendarJobsRescheduleCount ?? 0, Description = "Reschedule", CommandData = ActionMethod, Type = HotelDefectType.Reschedule, ParametersData = Paramters };
            if (CounterLastUpdatedDate != null)
            {
                // Difference of calendar dates in whole days, ignoring time of day: counter on the
                // 7th and today the 10th gives 3. A counter date in the future yields a negative
                // number.
                LastUpdatedDays = Convert.ToInt32((DateTime.Now.Date - CounterLastUpdatedDate.Value.Date).TotalDays);
            }
            //Hardwired mock demo list
            DepartmentList = new SpecialisedObservableCollection<HotelDefectDepartmentViewModel>(NavigationContext)
            {
                    new HotelDefectDepartmentViewModel(new HotelDefectDepartment{VesselId = VesselId,DepartmentShortCode = "Plumbing",DepartmentName = "Plumbing", Count = 12 },NavigationContext,VesselName){ ActionCommandMethod = ActionMethod, },
                    new HotelDefectDepartmentViewModel(new HotelDefectDepartment{VesselId = VesselId,DepartmentShortCode = "Electrical",DepartmentName = "Electrical", Count = 10 },NavigationContext,VesselName){ ActionCommandMethod = ActionMethod, },
                    new HotelDefectDepartmentViewModel(new HotelDefectDepartment{VesselId = VesselId,DepartmentShortCode = "Hotel",DepartmentName = "Hotel", Count = 5 },NavigationContext,VesselName){ ActionCommandMethod = ActionMethod, },
                    new HotelDefectDepartmentViewModel(new HotelDefectDepartment{VesselId = VesselId,DepartmentShortCode = "Carpentry",DepartmentName = "Carpentry", Count = 6 },NavigationContext,VesselName){ ActionCommandMethod = ActionMethod, },
                    new HotelDefectDepartmentViewModel(new HotelDefectDepartment{VesselId = VesselId,DepartmentShortCode = "Deck",DepartmentName = "Deck", Count = 2 },NavigationContext,VesselName){ ActionCommandMethod = ActionMethod, },
                    new HotelDefectDepartmentViewModel(new HotelDefectDepartment{VesselId = VesselId,DepartmentShortCode = "Other",DepartmentName = "Other", Count = 7 },NavigationContext,VesselName){ ActionCommandMethod = ActionMethod, },
            };
            // Index captured by the lambda below, so each call advances it for the next
            // department.
            var i = 0;
            if( DepartmentList != null && DepartmentList.Any())
            {
                // Brushes by position: departments 0 to 5 take the six ColorList entries in order,
                // and a seventh or later gets BrushGray. ToList iterates a separate list, but its
                // items are the same view models, so BrushName lands on the collection's entries.
                DepartmentList.ToList().ForEach(x => { x.BrushName = ColorList.Count > i ? ColorList[i] : "BrushGray"; i++; });
            }
            // True only when every department count is zero; with the counts above (12, 10, 5, 6,
            // 2, 7) it is false, and an empty list would give true.
            IsDepartmentVisible = DepartmentList.All(x => x.Count == 0);
            // Placeholder selection holding one department with Count 1.
            SelectedDepartmentList = new SpecialisedObservableCollection<HotelDefectDepartmentViewModel>() { new HotelDefectDepartmentViewModel() { Count = 1 } };
        }
        #endregion
        #region Commands
            #region HdmJobsCommand
            RelayCommand _crewTaskCommand;
            /// <summary>
            /// Each command is created on first read and cached in its field, so bindings share one
            /// instance until that field is reset.
            /// </summary>
            public RelayCommand CrewTaskCommand
            {
                get
                {
                    return _crewTaskCommand ?? (_crewTaskCommand = new RelayCommand(NavigateToCrewTask));
                }
            }

            RelayCommand _headOfDepartmentCommand;
            public RelayCommand HeadOfDepartmentCommand
            {
                get
                {
                    return _headOfDepartmentCommand ?? (_headOfDepartmentCommand = new RelayCommand(NavigateToHeadOfDepartment));
                }
            }
            #endregion

            #region MaintenanceHistoryCommand
            RelayCommand _maintenanceHistoryCommand;
            public RelayCommand MaintenanceHistoryCommand
            {
                get
                {
                    return _maintenanceHistoryCommand ?? (_maintenanceHistoryCommand = new RelayCommand(NavigateToMaintenanceHistory));
                }
            }
            #endregion

            #region ComponentCommand
            RelayCommand _hotelDefectComponentCommand;
            public RelayCommand HotelDefectComponentCommand
            {
                get
                {
                    return _hotelDefectComponentCommand ?? (_hotelDefectComponentCommand = new RelayCommand(NavigateToComponent));
                }
            }
            #endregion

            #region HotelDefectHierarchyCommand
            RelayCommand _manageHierarchyCommand;
            public RelayCommand ManageHierarchyCommand
            {
                get
                {
                    return _manageHierarchyCommand ?? (_manageHierarchyCommand = new RelayCommand(NavigateManageHierarchy));
                }
            }
            #endregion

            #region GetVesselMasterCommand
            RelayCommand _vesselMasterCommand;
            /// <summary>
            /// Starts the senior-officer lookup in GetVesselMaster.
            /// </summary>
            public RelayCommand VesselMasterCommand
            {
                get
                {
                    return _vesselMasterCommand ?? (_vesselMasterCommand = new RelayCommand(GetVesselMaster));
                }
            }
            #endregion

            #region HotelDefectJobsCommand
            RelayCommand _jobsCommand;
            public RelayCommand JobsCommand
            {
                get
                {
                    return _jobsCommand ?? (_jobsCommand = new RelayCommand(NavigateHdmJobs));
                }
            }
            #endregion
        #endregion
        #region Command logical implementation

        /// <summary>
        /// Each navigate method closes the actions panel first, then passes the backing field
        /// _selectedVessel, which is null after Cleanup.
        /// </summary>
        private void NavigateToCrewTask()
        {
            this.IsActionsOpen = false;
            VMService.ModuleNavigationService.HotelDefectManager.NavigateToHotelDefectCrewTaskView(this._selectedVessel, true);
        }

        private void NavigateToHeadOfDepartment()
        {
            this.IsActionsOpen = false;
            VMService.ModuleNavigationService.HotelDefectManager.NavigateToHeadOfDepartmentView(this._selectedVessel, null, true);
        }

        private void NavigateToMaintenanceHistory()
        {
            this.IsActionsOpen = false;
            VMService.ModuleNavigationService.HotelDefectManager.NavigateToHotelDefectMaintenanceHistory(this._selectedVessel, true);
        }
        /// <summary>
        /// async void, so the command does not wait for it; results show up only through
        /// VesselMasterName and ChiefEnggName notifications.
        /// </summary>
        private async void GetVesselMaster()
        {
            // Busy state is raised here and lowered in the finally block, so it stays balanced
            // when the lookup is cancelled or throws.
            this.AddIsBusy();
            // Releases the previous token before creating the one passed to the service call.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            List<OnboardSeniorOfficer> seniorOfficer = null;
            try
            {
                // A null or blank VesselId skips the call; seniorOfficer stays null and both names
                // are cleared below.
                if (!string.IsNullOrWhiteSpace(this.VesselId))
                {
                    // Cancellation surfaces as OperationCanceledException, which the catch
                    // swallows, leaving seniorOfficer null.
                    seniorOfficer = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(this.VesselId, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                //Do Nothing
            }
            finally
            {
                this.RemoveIsBusy();
            }
            // Per rank, the first officer whose Rank equals that rank's key value wins; a list
            // with no Master leaves VesselMasterName null even when a chief engineer is found.
            if (seniorOfficer != null && seniorOfficer.Any())
            {
                this.VesselMasterName = seniorOfficer.Where(x => x.Rank == OnBoardCrewRank.Master.GetKeyValue()).Select(x => x.FullName).FirstOrDefault();
                this.ChiefEnggName = seniorOfficer.Where(x => x.Rank == OnBoardCrewRank.ChiefEngineer.GetKeyValue()).Select(x => x.FullName).FirstOrDefault();
            }
            else
            {
                // Clearing on an empty, null or cancelled result keeps names from an earlier
                // lookup from lingering.
                this.VesselMasterName = null;
                this.ChiefEnggName = null;
            }
        }

        /// <summary>
        /// Delegate handed to every counter tile and department entry; it forwards to
        /// ActionCommandMethod and does nothing while that field is unset.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            ActionCommandMethod?.Invoke(details);
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Releases what OnInitialised and the commands built: lists and the dictionary are emptied
        /// before their references are dropped, HdmDue, HdmOverdue and both department collections
        /// get their own Cleanup, and base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            _selectedVessel = null;
            _crewTaskCommand = null;
            _headOfDepartmentCommand = null;
            _maintenanceHistoryCommand = null;
            _jobsCommand = null;
            // Each reference is checked first because Cleanup can run on an instance that
            // OnInitialised never filled.
            if (Paramters != null)
            {
                Paramters.Clear();
                Paramters = null;
            }
            if (HdmJobDivision != null)
            {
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
                DepartmentList.Cleanup();
                DepartmentList = null;
            }
            if (SelectedDepartmentList != null)
            {
                SelectedDepartmentList.Cleanup();
                SelectedDepartmentList = null;
            }
            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }
            // Runs after the local teardown so the wrapped entity's base state is released last.
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// The simple properties below store the value and raise PropertyChanged on every set, even
        /// when it is unchanged.
        /// </summary>
        public List<string> ColorList
        {
            get { return _colorList; }
            set
            {
                _colorList = value;
                RaisePropertyChanged(() => ColorList);
            }
        }

        public string VesselMasterName
        {
            get { return _vesselMasterName; }
            set
            {
                _vesselMasterName = value;
                RaisePropertyChanged(() => VesselMasterName);
            }
        }

        public string ChiefEnggName
        {
            get { return _chiefEnggName; }
            set
            {
                _chiefEnggName = value;
                RaisePropertyChanged(() => ChiefEnggName);
            }
        }

        /// <summary>
        /// Set from VesselBuiltDate in OnInitialised.
        /// </summary>
        public int VesselAge
        {
            get { return _vesselAge; }
            set
            {
                _vesselAge = value;
                RaisePropertyChanged(() => VesselAge);
            }
        }

        public SpecialisedObservableCollection<HotelDefectDepartmentViewModel> DepartmentList
        {
            get { return _departmentList; }
            set
            {
                _departmentList = value;
                RaisePropertyChanged(() => DepartmentList);
            }
        }

        public List<int?> HdmJobDivision
        {
            get { return _hdmJobDivision; }
            set
            {
                _hdmJobDivision = value;
                RaisePropertyChanged(() => HdmJobDivision);
            }
        }

        public List<int?> HdmJobDivisionList
        {
            get { return _hdmJobDivisionList; }
            set
            {
                _hdmJobDivisionList = value;
                RaisePropertyChanged(() => HdmJobDivisionList);
            }
        }

        /// <summary>
        /// Every navigate method sets this to false before navigating.
        /// </summary>
        public bool IsActionsOpen
        {
            get { return _isActionsOpen; }
            set
            {
                _isActionsOpen = value;
                RaisePropertyChanged(() => IsActionsOpen);
            }
        }

        /// <summary>
        /// Holds the all-zero department test from OnInitialised; later changes to department
        /// counts do not recompute it.
        /// </summary>
        public bool IsDepartmentVisible
        {
            get { return _isDepartmentVisible; }
            set
            {
                _isDepartmentVisible = value;
                RaisePropertyChanged(() => IsDepartmentVisible);
            }
        }

        /// <summary>
        /// Snapshot of the both-counts-zero test; changing DueCount or OverdueCount afterwards does
        /// not update it.
        /// </summary>
        public bool IsJobDivisionVisible
        {
            get { return _isJobDivisionVisible; }
            set
            {
                _isJobDivisionVisible = value;
                RaisePropertyChanged(() => IsJobDivisionVisible);
            }
        }

        public int LastUpdatedDays
        {
            get { return _lastUpdatedDays; }
            set
            {
                _lastUpdatedDays = value;
                RaisePropertyChanged(() => LastUpdatedDays);
            }
        }

        /// <summary>
        /// Setting this replaces only the reference; tiles created earlier keep the dictionary they
        /// were given.
        /// </summary>
        public Dictionary<string, Object> Paramters
        {
            get { return _paramters; }
            set
            {
                _paramters = value;
                RaisePropertyChanged(() => Paramters);
            }
        }

        public SpecialisedObservableCollection<HotelDefectDepartmentViewModel> SelectedDepartmentList
        {
            get { return _selectedDepartmentList; }
            set
            {
                _selectedDepartmentList = value;
                RaisePropertyChanged(() => SelectedDepartmentList);
            }
        }

        /// <summary>
        /// Its backing field is what the navigation methods pass, so replacing this changes the
        /// target of the next navigation.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                _selectedVessel = value;
                RaisePropertyChanged(() => SelectedVessel);
            }
        }

        private LandingPageDetails _hdmDue;
        private LandingPageDetails _hdmOverdue;
        private LandingPageDetails _hotelDefectCounterCritical;
        private LandingPageDetails _hotelDefectCounterTemporary;
        private LandingPageDetails _officeApproval;
        private LandingPageDetails _vesselApproval;
        private LandingPageDetails _rescheduleDetail;

        /// <summary>
        /// These tile properties use the base Set helper with a property expression and the backing
        /// field, instead of the hand-written store-and-notify pattern above.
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

        public LandingPageDetails RescheduleDetail
        {
            get { return _rescheduleDetail; }
            set { Set(() => RescheduleDetail, ref _rescheduleDetail, value); }
        }

        /// <summary>
        /// Unlike the crew task, head of department and history navigations, this one and the two
        /// below pass only the vessel, with no extra flag.
        /// </summary>
        private void NavigateToComponent()
        {
            this.IsActionsOpen = false;
            VMService.ModuleNavigationService.HotelDefectManager.NavigateToComponentView(this._selectedVessel);
        }

        private void NavigateManageHierarchy()
        {
            this.IsActionsOpen = false;
            VMService.ModuleNavigationService.HotelDefectManager.NavigateToManageHierarchyView(this._selectedVessel);
        }

        private void NavigateHdmJobs()
        {
            this.IsActionsOpen = false;
            VMService.ModuleNavigationService.HotelDefectManager.NavigateHdmJobs(this._selectedVessel);
        }
    }
}

/*
 * Backs the component mapping for a maintenance job that is not condition based. It holds the
 * mapped components, loads the department list, and tracks the job interval so it can cap a value
 * and enable tolerance windows. A messenger message on the component mapping token drives
 * SetIntervalData. That method derives MaxValue and a calendar tolerance type from the shared
 * job's calendar intervals and remembers whether before and after windows apply. SetEditMode later
 * applies those remembered window flags and reads an update permission, while Validate recomputes
 * the same calendar data, checks counter types and approvers, and SetSave writes the mapped
 * components into the shared job entity with that tolerance type.
 */
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;
using StaffType = EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.StaffType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs.ConditionBasedMonitoring
{
    public class NonConditionBasedMonitoringJobViewModel : BaseViewModel
    {
        #region Variables

        /// <summary>
        /// Callback supplied by the owner; RaiseValueChanged invokes it after marking this view
        /// model dirty, and Cleanup sets it to null so the owner is no longer referenced from here.
        /// </summary>
        public System.Action ValueChanged;
        private RequiredComponentListViewModel _componentMappedList;

        /// <summary>
        /// Job view model shared with the owner; its Entity collects the schedule tasks on save,
        /// and its HOD flags and interval values drive the approver and interval logic here.
        /// </summary>
        private MaintenanceJobViewModel _sharedObject;
        /// <summary>
        /// Tolerance type description and key copied onto every mapped component in SetSave; set
        /// from the first live calendar interval of Day or Week unit, and null when the job has no
        /// calendar interval.
        /// </summary>
        private string calenderType;
        private string calenderTypeId;

        /// <summary>
        /// Remember whether the selected interval type allows before and after windows, apart from
        /// edit mode, so SetEditMode can restore them after SetIntervalData kept the visible flags
        /// off outside edit mode.
        /// </summary>
        private bool _storeIsBeforeWindowEnabled = false;
        private bool _storeIsAfterWindowEnabled = false;

        #endregion
        #region Properties
        public RequiredComponentListViewModel ComponentMappedList
        {
            get { return _componentMappedList; }
            set { Set(() => ComponentMappedList, ref _componentMappedList, value); }
        }

        public MaintenanceJobViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        private List<Lookup> _departmentList;
        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set
            {
                Set(() => DepartmentList, ref _departmentList, value);
            }
        }

        private ScheduleTaskViewModel _resourceDetails;
        public ScheduleTaskViewModel ResourceDetails
        {
            get
            {
                return _resourceDetails;
            }
            set
            {
                Set(() => ResourceDetails, ref _resourceDetails, value);
            }
        }
        
        private SpecialisedObservableCollection<Lookup> _approvers;
        public SpecialisedObservableCollection<Lookup> Approvers
        {
            get
            {
                return _approvers;
            }
            set
            {
                Set(() => Approvers, ref _approvers, value);
            }
        }

        private bool _hasHodApproved;

        /// <summary>
        /// Mirrors SharedObject.IsHeadofDepartmentYes and is refreshed by
        /// SetApproverRequiredInEachComponent.
        /// </summary>
        public bool HasHodApproved
        {
            get { return _hasHodApproved; }
            set { Set(() => HasHodApproved, ref _hasHodApproved, value); }
        }

        private bool _isAfterWindowEnable;

        public bool IsAfterWindowEnable
        {
            get { return _isAfterWindowEnable; }
            set { Set(() => IsAfterWindowEnable, ref _isAfterWindowEnable, value); }
        }

        private bool _isBeforeWindowEnable;

        public bool IsBeforeWindowEnable
        {
            get { return _isBeforeWindowEnable; }
            set { Set(() => IsBeforeWindowEnable, ref _isBeforeWindowEnable, value); }
        }

        private int _maxValue;

        /// <summary>
        /// Upper bound derived from the first calendar interval, for example 20 days gives 20 * 30
        /// / 10 = 60 and 4 weeks gives 28 / 10 = 2 because of integer division; zero when no
        /// calendar interval exists.
        /// </summary>
        public int MaxValue
        {
            get { return _maxValue; }
            set { Set(() => MaxValue, ref _maxValue, value); }
        }

        private bool _isInEditMode;
        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set { Set(() => IsInEditMode, ref _isInEditMode, value); }
        }

        private bool _canUpdateIntervalValues;
        /// <summary>
        /// Set only in SetEditMode, from the permission of a module security key.
        /// </summary>
        public bool CanUpdateInvervalValues
        {
            get { return _canUpdateIntervalValues; }
            set { Set(() => CanUpdateInvervalValues, ref _canUpdateIntervalValues, value); }
        }

        #endregion
        #region Constructor
        public NonConditionBasedMonitoringJobViewModel(INavigationContext navigtionContext, bool canChangeTabOnDirty, string vesselId,
             MaintenanceJobViewModel sharedObject, System.Action valueChanged, RequiredComponentListViewModel componentList)
            : base(navigtionContext)
        {
            // The handler receives the selected interval type whenever a message is sent on this
            // token; Cleanup unregisters with the same type, token and handler, so the two calls
            // must stay in step.
            Messenger.Default.Register<MaintenanceAttributeLookup>(this, Constant.ComponentMappingTabToken, SetIntervalData);

            this.ValueChanged = valueChanged;
            SharedObject = sharedObject;
            ComponentMappedList = componentList;
            // Copies the HOD flag to the components before subscribing, so the list starts
            // consistent and then follows later changes raised by the shared object.
            SetApproverRequiredInEachComponent();
            if (SharedObject != null)
            {
                SharedObject.ApproverRequiredChanged += SetApproverRequiredInEachComponent;
            }
            // Started without awaiting so construction returns at once; the department list
            // arrives later through the DepartmentList setter, which raises change notification.
            var task = GetDropDownValues();
        }

        /// <summary>
        /// Parameterless constructor for the designer; it only fills sample data when design mode
        /// is detected and otherwise leaves every member unset.
        /// </summary>
        public NonConditionBasedMonitoringJobViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (base.IsInDesignMode)
            {

                var navContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                // Sample component list with no owner or callbacks, enough for the designer to
                // render one row.
                ComponentMappedList = new RequiredComponentListViewModel(NavigationContext, null, null, null);

                ComponentMappedList.Add(new ScheduleTaskViewModel(new ScheduleTask()
                {                   
                    ComponentName = "ME Alpha Lubricator Booster Pump No.1 & El.Moto",
                    Position = "ER",
                },
                    NavigationContext, false, null));
            }
        }

        #endregion

        #region Private Method
        /// <summary>
        /// Set Approver required in each component fo Maintenance job.
        /// </summary>
        private void SetApproverRequiredInEachComponent()
        {
            // The job's HOD flag is written to every mapped component's IsApproverRequired so they
            // follow the job's choice; this runs on construction and on each
            // ApproverRequiredChanged event.
            HasHodApproved = SharedObject.IsHeadofDepartmentYes;
            if (ComponentMappedList != null && ComponentMappedList.Any())
                ComponentMappedList.ToList().ForEach(x => x.IsApproverRequired = SharedObject.IsHeadofDepartmentYes);
        }

        private async Task GetDropDownValues()
        {
            // Busy state is added before any await and removed in the finally block, so it is
            // released even when the load is cancelled or throws.
            AddIsBusy();
            // The previous token is released before a fresh one is created for this load.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // Cancellation escaping the department load is swallowed so a superseded load ends
                // quietly; other exceptions still propagate after the finally block.
                await GetDepartments(cancelToken);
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
        /// Get Department list from API.
        /// </summary>
        /// <param name="cancelToken"></param>
        /// <returns></returns>
        private async Task GetDepartments(System.Threading.CancellationToken cancelToken)
        {
            List<Lookup> departments = null;
            // Asks only for departments flagged as used in marine.
            DepartmentFilter deptFilter = new DepartmentFilter() { IsUsedInMarine = true };
            try
            {
                // A cancelled call leaves departments null, which the check below treats like an
                // empty result.
                departments = await VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, true, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            // A null or empty result keeps the existing list, so a cancelled or empty load never
            // blanks the dropdown; the result is copied into a new list before being assigned.
            if (departments != null && departments.Any())
            {
                DepartmentList = new List<Lookup>(departments);
            }
        }

        /// <summary>
        /// setting max value based on unit
        /// </summary>
        /// <param name="selectedInterval"></param>
        private void SetIntervalData(MaintenanceAttributeLookup selectedInterval)
        {
            // The component list is told about the interval type first, even when the shared job
            // has no interval values.
            ComponentMappedList.SetJobIntervalType(selectedInterval);
            if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.JobIntervalValue != null)
            {

                // Only live calendar intervals count; deleted ones are ignored and the first
                // remaining one decides the unit and value.
                var jobIntervalValue = SharedObject.Entity.JobIntervalValue.Where(x => x.IsCalendarBased && !x.IsDeleted).ToList();

                if (jobIntervalValue != null && jobIntervalValue.Any() && jobIntervalValue.Where(x => x.IsCalendarBased).Any())
                {
                    int selectedvalue = jobIntervalValue.FirstOrDefault().IntervalValue.Value;

                    // Only Day and Week units change MaxValue and the tolerance type; any other
                    // calendar unit leaves the previous values in place. For example 14 days gives
                    // 420 / 10 = 42 and 3 weeks gives 21 / 10 = 2.
                    if (jobIntervalValue.FirstOrDefault().PjiId == EnumsHelper.GetKeyValue(CalendarIntervalTypes.Day))
                    {
                        MaxValue = (selectedvalue * 30) / 10;
                        calenderType = EnumsHelper.GetDescription(CalendarIntervalTypes.Day);
                        calenderTypeId = EnumsHelper.GetKeyValue(CalendarIntervalTypes.Day);
                    }
                    else if (jobIntervalValue.FirstOrDefault().PjiId == EnumsHelper.GetKeyValue(CalendarIntervalTypes.Week))
                    {
                        MaxValue = (selectedvalue * 7) / 10;
                        calenderType = EnumsHelper.GetDescription(CalendarIntervalTypes.Week);
                        calenderTypeId = EnumsHelper.GetKeyValue(CalendarIntervalTypes.Week);
                    }


                }
                else
                {
                    // With no live calendar interval the cap and tolerance type are cleared, so a
                    // following SetSave writes null tolerance types.
                    MaxValue = 0;
                    calenderType = null;
                    calenderTypeId = null;

                }
            }

            if (selectedInterval != null)
            {
                // CalendarBased, CalendarOrSingleCounter and CalendarOrMultipleCounters all have a
                // calendar part and allow windows; every other type disables them, and a null
                // selection leaves the window flags untouched.
                if (selectedInterval != null && (selectedInterval.AttributeId == EnumsHelper.GetKeyValue(EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.ScheduleJobIntervalType.CalendarBased) ||

              selectedInterval.AttributeId == EnumsHelper.GetKeyValue(EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.ScheduleJobIntervalType.CalendarOrSingleCounter)
              || selectedInterval.AttributeId == EnumsHelper.GetKeyValue(EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.ScheduleJobIntervalType.CalendarOrMultipleCounters)))

                {
                    _storeIsBeforeWindowEnabled = true;
                    _storeIsAfterWindowEnabled = true;
                    // Outside edit mode the visible flags stay false while the stored ones are
                    // true; SetEditMode applies the stored values later.
                    IsBeforeWindowEnable = IsInEditMode;
                    IsAfterWindowEnable = IsInEditMode;
                }
                else
                {
                    _storeIsBeforeWindowEnabled = false;
                    _storeIsAfterWindowEnabled = false;
                    IsBeforeWindowEnable = false;
                    IsAfterWindowEnable = false;
                }
            }
        }

        /// <summary>
        /// Called when property is changed.
        /// </summary>
        private void RaiseValueChanged()
        {
            // Dirty state is marked before the owner's callback runs, so the owner sees this tab
            // as changed when it reacts.
            AddIsDirty();
            if (this.ValueChanged != null)
            {
                ValueChanged();
            }
        }
        #endregion

        public void SetSave()
        {
            // Creates the task list on first save so the removal and AddRange below have a list to
            // work on.
            if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.ScheduleTask == null)
            {
                SharedObject.Entity.ScheduleTask = new List<ScheduleTask>();
            }
            if (ComponentMappedList != null && ComponentMappedList.Any())
            {
                // Tasks without a PstId are the unsaved ones added by an earlier save; removing
                // them first and re-adding from the current mapping keeps repeated saves from
                // duplicating them, while tasks with a PstId stay as they are.
                if (SharedObject.Entity.ScheduleTask.Any(x => x.PstId == null))
                {
                    foreach (var item in SharedObject.Entity.ScheduleTask.Where(x => x.PstId == null).ToList())
                    {
                        SharedObject.Entity.ScheduleTask.Remove(item);
                    }
                }

                // Only components without a PstId contribute their Entity, so components that
                // already have one are not added a second time.
                SharedObject.Entity.ScheduleTask.AddRange(ComponentMappedList.Where(y => y.PstId == null).Select(x => x.Entity).ToList());
            }
            if (ComponentMappedList != null && ComponentMappedList.Any())
            {
                // Each component runs its own non condition based save and takes the tolerance
                // type last computed by SetIntervalData or Validate, so one of those must run
                // before this for the values to match the current intervals.
                foreach (var item in ComponentMappedList)
                {
                    item.SetSaveForNonCBM();
                    item.ToleranceType = calenderType;
                    item.ToleranceTypeId = calenderTypeId;
                }
            }

        }

        public void ClearAndResetData()
        {
            if (ComponentMappedList != null)
            {
                // The list's CBM flag and selection are reset even when it has no items.
                ComponentMappedList.IsCbmTask = false;
                ComponentMappedList.SelectedItem = null;
            }
            if (ComponentMappedList != null && ComponentMappedList.Any())
            {
                // Each component resets itself before the list is emptied; ToList takes a snapshot
                // so the resets run over a stable set.
                ComponentMappedList.ToList().ForEach(x => x.ClearAndReset());
                ComponentMappedList.Clear();
            }
        }

        public void SetEditMode()
        {
            // Edit mode is set first so later SetIntervalData calls copy the window flags straight
            // into the visible ones.
            IsInEditMode = true;
         
            // The permission comes from the module's security key, whose key string is passed as
            // is.
            CanUpdateInvervalValues = VMService.ModuleService.GetSecurityKey("PlannedMaintenance",
                                                                               "F2A3CE88-3E51-4D8D-9577-01AEABBA609A").Permission;
            // Restores the window flags remembered by the last SetIntervalData; both stay false if
            // no interval type has been received.
            IsBeforeWindowEnable = _storeIsBeforeWindowEnabled;
            IsAfterWindowEnable = _storeIsAfterWindowEnabled;
        }

        #region Validation

        public override bool Validate()
        {
            // Despite its name this flag carries the overall result of both the counter check and
            // the approver check below.
            bool CounterTypeMatch = true;
            bool hasRHMethodCalenderMethod = false;
            bool hasRevolutionMethod = false;
            bool hasEventMethod = false;
            bool hasCalenderMonth = false;
            // Repeats the calendar calculation of SetIntervalData so MaxValue and the tolerance
            // type used by SetSave reflect the intervals at validation time.
            if (SharedObject.Entity.JobIntervalValue != null)
            {
                var jobIntervalValue = SharedObject.Entity.JobIntervalValue.Where(x => x.IsCalendarBased && !x.IsDeleted).ToList();

                if (jobIntervalValue != null && jobIntervalValue.Any() && jobIntervalValue.Where(y => y.IsCalendarBased).Any())
                {
                    // A live calendar interval skips the counter check entirely; only jobs with
                    // counter intervals alone are checked against the components.
                    hasCalenderMonth = true;
                    int selectedvalue = jobIntervalValue.FirstOrDefault().IntervalValue.Value;

                    if (jobIntervalValue.FirstOrDefault().PjiId == EnumsHelper.GetKeyValue(CalendarIntervalTypes.Day))
                    {
                        MaxValue = (selectedvalue * 30) / 10;
                        calenderType = EnumsHelper.GetDescription(CalendarIntervalTypes.Day);
                        calenderTypeId = EnumsHelper.GetKeyValue(CalendarIntervalTypes.Day);
                    }
                    else if (jobIntervalValue.FirstOrDefault().PjiId == EnumsHelper.GetKeyValue(CalendarIntervalTypes.Week))
                    {
                        MaxValue = (selectedvalue * 7) / 10;
                        calenderType = EnumsHelper.GetDescription(CalendarIntervalTypes.Week);
                        calenderTypeId = EnumsHelper.GetKeyValue(CalendarIntervalTypes.Week);
                    }


                }
                else
                {
                    // Without a calendar interval, live counter intervals are examined instead and
                    // the cap and tolerance type are cleared.
                    jobIntervalValue = SharedObject.Entity.JobIntervalValue.Where(x => !x.IsCalendarBased && !x.IsDeleted).ToList();
                    MaxValue = 0;
                    calenderType = null;
                    calenderTypeId = null;
                    if (jobIntervalValue != null && jobIntervalValue.Any() && jobIntervalValue.Where(x => !string.IsNullOrWhiteSpace(x.PjiId) &&
                                                                            x.PjiId.Equals(EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours))).Any())
                    {
                        // A counter method counts only when the job interval type is neither
                        // CalendarBased nor ContinuousMonitoring and the first interval of that
                        // counter kind has a value above zero; a null value compares as not above
                        // zero. The same rule applies to Revolution and Events below.
                        if (!(SharedObject.JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarBased) || SharedObject.JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.ContinuousMonitoring))
                                    && jobIntervalValue.Where(x => !string.IsNullOrWhiteSpace(x.PjiId) &&
                                                                             x.PjiId.Equals(EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours))).FirstOrDefault().IntervalValue > 0)
                        {
                            hasRHMethodCalenderMethod = true;
                        }
                    }

                    if (jobIntervalValue != null && jobIntervalValue.Any() && jobIntervalValue.Where(x => !string.IsNullOrWhiteSpace(x.PjiId) &&
                                                                           x.PjiId.Equals(EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution))).Any())
                    {
                        if (!(SharedObject.JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarBased) || SharedObject.JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.ContinuousMonitoring))
                                    && jobIntervalValue.Where(x => !string.IsNullOrWhiteSpace(x.PjiId) &&
                                                                            x.PjiId.Equals(EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution))).FirstOrDefault().IntervalValue > 0)
                        {
                            hasRevolutionMethod = true;
                        }

                    }

                    if (jobIntervalValue != null && jobIntervalValue.Any() && jobIntervalValue.Where(x => !string.IsNullOrWhiteSpace(x.PjiId) &&
                                                                            x.PjiId.Equals(EnumsHelper.GetKeyValue(CounterIntervalTypes.Events))).Any())
                    {
                        if (!(SharedObject.JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarBased) || SharedObject.JobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.ContinuousMonitoring))
                                    && jobIntervalValue.Where(x => !string.IsNullOrWhiteSpace(x.PjiId) &&
                                                                            x.PjiId.Equals(EnumsHelper.GetKeyValue(CounterIntervalTypes.Events))).FirstOrDefault().IntervalValue > 0)
                        {
                            hasEventMethod = true;
                        }

                    }

                }
            }

            // A component passes when at least one counter method required by the job matches a
            // counter flag set on that component, and an empty component list passes. For example
            // a job with running hours 500 and a component flagged only as a revolution counter
            // gives match 0, shows one warning and stops the loop.
            if (!hasCalenderMonth)
            {
                foreach (var item in ComponentMappedList.ToList())
                {
                    var match = 0;
                    if (hasRHMethodCalenderMethod && item.IsRunningHoursCounter.HasValue && item.IsRunningHoursCounter.Value)
                    {
                        match = match + 1;
                    }

                    if (hasRevolutionMethod && item.IsRevolutionCounter.HasValue && item.IsRevolutionCounter.Value)
                    {
                        match = match + 1;
                    }

                    if (hasEventMethod && item.IsEventCounter.HasValue && item.IsEventCounter.Value)
                    {
                        match = match + 1;
                    }

                    if (match == 0)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "One or more mapped component counter type does not match with job interval counter type.");
                        CounterTypeMatch = false;
                        break;
                    }
                }
            }


            if (CounterTypeMatch)
            {
                // The approver check runs only if the counter check passed and the job requires
                // HOD approval; any component that is not shore staff then needs an approver rank.
                if (SharedObject.RequiredHODApproval != null && SharedObject.RequiredHODApproval.Value)
                {
                    if (ComponentMappedList != null && ComponentMappedList.Any())
                    {
                        CounterTypeMatch = !ComponentMappedList.Any(x => x.StaffTypeId != EnumsHelper.GetKeyValue(StaffType.ShoreStaff)
                                                                     && string.IsNullOrWhiteSpace(x.ApproverRank));
                        if (!CounterTypeMatch)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "Approver details must be filled for the mapped component(s).");
                        }
                    }
                }
            }
            // base.Validate is evaluated first, so its own checks run even when the checks above
            // already failed.
            return base.Validate() && CounterTypeMatch;
        }
        #endregion

        #region Cleanup
        public override void Cleanup()
        {
            // Must match the registration in the constructor exactly so SetIntervalData stops
            // receiving interval selections.
            Messenger.Default.Unregister<MaintenanceAttributeLookup>(this, Constant.ComponentMappingTabToken, SetIntervalData);
            if (ValueChanged != null)
            {
                ValueChanged = null;
            }

            // Lists are cleared and released before base cleanup; ResourceDetails and Approvers
            // get their own Cleanup first because they hold state of their own.
            if (DepartmentList != null)
            {
                DepartmentList.Clear();
                DepartmentList = null;
            }

            if (ResourceDetails != null)
            {
                ResourceDetails.Cleanup();
                ResourceDetails = null;
            }
            if (Approvers != null)
            {
                Approvers.Cleanup();
                Approvers = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}

/*
 * Keeps the list of components mapped to a planned maintenance job, each wrapped in a
 * ScheduleTaskViewModel, in step with the job view model passed to the constructor. Other screens
 * drive it through MvvmLight Messenger registrations made in the constructor. The map dialog
 * returns a list of components and the clone dialog returns a component id, both under this
 * instance's ID token, while boolean tokens ask it to clear, rebuild or recheck the list. New and
 * rebuilt components take their interval type, schedule, criticality and interval values from the
 * job entity. Removing a component marks the matching saved ScheduleTask entity as deleted, and
 * Import copies data from another mapped component into the selected one. Cleanup must run to undo
 * the Messenger registrations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.CommonMapCertificateDocument;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using Model = EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Helper;
using Telerik.Windows.Diagrams.Extensions;
using Telerik.Windows.Controls.DataVisualization;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using TaskIntervalValue = EvraTo.Framework.Common.Model.Marine.PMSWorkBasket.TaskIntervalValue;
using JobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType;
using JobType = EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.JobType;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob {
    /// <summary>
    /// The base collection supplies Items, SelectedItem, Add, AddRange, Remove, Clear and the
    /// AddIsDirty and AddIsBusy calls used throughout; each item is one mapped component of the
    /// job.
    /// </summary>
    public class RequiredComponentListViewModel : BaseEntityCollection<ScheduleTaskViewModel> {
        /// <summary>
        /// Optional listener called from OnSelectedItemChanged before the base handler runs;
        /// Cleanup sets it to null.
        /// </summary>
        public Action SelecedItemChanged;
        private bool _isRoundsJob;
        /// <summary>
        /// Set by UpdateAllComponents. While it is false, an OnCbmChangedToken message rebuilds the
        /// list, and since it starts false that also holds before any UpdateAllComponents message.
        /// </summary>
        private bool _refreshComponentMapView;
        /// <summary>
        /// The running hours, revolutions and events flags record which counter kinds the job's
        /// non-calendar interval values contain. GetCountersVisibilities or
        /// SetMultipleCountersValues compute them, and they are passed to each task and to the map
        /// dialog.
        /// </summary>
        private bool _isRunningHours;
        /// <summary>
        /// Invoked through RaiseValueChanged when a task reports changed values, a component is
        /// added or removed, or data is imported.
        /// </summary>
        public Action OnValueChanged;
        private bool _isRevolutions;
        private bool _isEvents;
        private string _vesselId;
        private string _vesselName;
        /// <summary>
        /// Written only by SetMultipleCountersValues; true when the job has a non-deleted calendar
        /// interval.
        /// </summary>
        private bool _isCalendar;
        /// <summary>
        /// These three lookup lists are handed to tasks only in AddScheduleTasksToCollection, so
        /// they must be assigned before that call to reach the loaded tasks.
        /// </summary>
        private List<Lookup> _calendarBasedList;
        private List<Lookup> _counterBasedList;
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypeList;
        /// <summary>
        /// Job-level view model that this class reads job settings from. It writes
        /// IsComponentMapped and IsAllComponentsCalendarBased back to it, marks its ScheduleTask
        /// entities deleted, and cleans it up in Cleanup.
        /// </summary>
        private EvraTo.Framework.Common.Module.ViewModelBase.MaintenanceJobViewModel _sharedObject;
        private bool _isInViewMode;
        private RelayCommand _mapComponentCommand;
        private RelayCommand _unmapComponentCommand;
        private RelayCommand _importDataCommand;

        public List<Lookup> CalendarBasedList {
            get { return _calendarBasedList; }
            set { Set(() => CalendarBasedList, ref _calendarBasedList, value); }
        }

        public List<Lookup> CounterBasedList {
            get { return _counterBasedList; }
            set { Set(() => CounterBasedList, ref _counterBasedList, value); }
        }

        public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypeList {
            get { return _jobIntervalTypeList; }
            set { Set(() => JobIntervalTypeList, ref _jobIntervalTypeList, value); }
        }

        public EvraTo.Framework.Common.Module.ViewModelBase.MaintenanceJobViewModel SharedObject {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }
        /// <summary>
        /// Set returns false when the value is unchanged, so command refresh and the push to the
        /// tasks run only on a real change.
        /// </summary>
        public bool IsInViewMode {
            get { return _isInViewMode; }
            set {
                if (Set(() => IsInViewMode, ref _isInViewMode, value))
                {
                    OnIsInViewModeChanged();
                }
            }
        }

        /// <summary>
        /// Commands are created lazily on first read, so reading them in RaiseCommandChanges always
        /// yields an instance.
        /// </summary>
        public RelayCommand MapComponentCommand {
            get { return _mapComponentCommand ?? (_mapComponentCommand = new RelayCommand(NavigateMapComponent, CanNavigateMapComponent)); }
        }

        public RelayCommand UnmapComponentCommand {
            get { return _unmapComponentCommand ?? (_unmapComponentCommand = new RelayCommand(RemoveMapping, CanRemoveMapping)); }
        }

        public RelayCommand ImportDataCommand
        {
            get { return _importDataCommand ?? (_importDataCommand = new RelayCommand(NavigateImportData, CanNavigateImportData)); }
        }


        /// <summary>
        /// Both ID registrations use the same token and are told apart by message type: a list of
        /// search responses goes to AddComponents and a string goes to CloneResourceDetails.
        /// sharedObject must not be null, because its IsRoundsJob is read and its
        /// OnApplicableForControlOfWork callback is replaced here with
        /// SetGoThroughControlOfWorkFlagForMappedComponents.
        /// </summary>
        public RequiredComponentListViewModel(INavigationContext context, string vesselId, string vesselName, EvraTo.Framework.Common.Module.ViewModelBase.MaintenanceJobViewModel sharedObject) : base(context) {
            Messenger.Default.Register<List<SearchJobMapComponentResponseViewModel>>(this, ID, AddComponents);
            Messenger.Default.Register<bool>(this, "RemoveAllComponentsToken", RemoveAllComponents);
            Messenger.Default.Register<bool>(this, "UpdateAllComponentsToken", UpdateAllComponents);
            Messenger.Default.Register<bool>(this, "OnCbmChangedToken", OnCbmChanged);
            Messenger.Default.Register<string>(this, ID, CloneResourceDetails);
            Messenger.Default.Register<bool>(this, "IsAllComponentsCalendarBasedToken", CheckIsAllComponentsCalendarBased);
            Messenger.Default.Register<bool>(this, "RoundsJobChangedToken", OnRoundsJobChanged);
            _vesselId = vesselId;
            _vesselName = vesselName;
            SharedObject = sharedObject;
            _isRoundsJob = SharedObject.IsRoundsJob;
            SharedObject.OnApplicableForControlOfWork = SetGoThroughControlOfWorkFlagForMappedComponents;
        }

        /// <summary>
        /// Design-time constructor: it registers no messages and leaves SharedObject null, so the
        /// message handlers and commands expect the other constructor.
        /// </summary>
        public RequiredComponentListViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()) {
            if(IsInDesignMode) {
            }
        }

        /// <summary>
        /// Single context menu entry bound to UnmapComponentCommand, so it is enabled under the
        /// same rule as that command.
        /// </summary>
        protected override List<MenuItem> InitialiseContextMenu() {
            List<MenuItem> menuList = new List<MenuItem> { new MenuItem() { Command = UnmapComponentCommand, Icon = new Model.Icons.ResourceIcon("UnMapGeometry"), Label = "Unmap Component" } };
            return menuList;
        }

        /// <summary>
        /// The external SelecedItemChanged listener is notified first, then the base handler runs.
        /// </summary>
        protected override void OnSelectedItemChanged() {
            RaiseSelectedItemChanged();
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Refreshes the enabled state of all three commands. It is called after changes to Items,
        /// SelectedItem or view mode, and CopyAttachments also subscribes it to document collection
        /// changes.
        /// </summary>
        protected override void RaiseCommandChanges() {
            if(UnmapComponentCommand != null) {
                UnmapComponentCommand.RaiseCanExecuteChanged();
            }
            if(MapComponentCommand != null) {
                MapComponentCommand.RaiseCanExecuteChanged();
            }
            if (ImportDataCommand != null)
            {
                ImportDataCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Sets SharedObject.IsAllComponentsCalendarBased to true when no non-deleted item has a
        /// non-Calendar interval type. Example: items with Calendar and RunningHours give false,
        /// while an empty list or one whose items are all deleted gives true. A null Items gives
        /// false. The boolean payload is not read.
        /// </summary>
        private void CheckIsAllComponentsCalendarBased(bool source) {
            if (SharedObject != null) {
                SharedObject.IsAllComponentsCalendarBased = Items != null && !Items.Any(item => !item.IsDeleted && item.JobIntervalTypeId != ScheduleJobIntervalType.Calendar.GetKeyValue());
            }
        }

        private void OnRoundsJobChanged(bool isRoundsJob) {
            _isRoundsJob = isRoundsJob;
        }
        /// <summary>
        /// Loads tasks only for a job that already has a PjbId. Each ScheduleTask on the job entity
        /// is wrapped with the job's CbtId, the task's own MlaIndicationTypeId and whether the
        /// request status is InProgress. The first item is selected if nothing is, and interval
        /// types are then applied. The calendar check runs in every case, so a job without a PjbId
        /// ends up flagged as all calendar based when the list is empty.
        /// </summary>
        public void AddScheduleTasksToCollection() {
            if(SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.PjbId)) {
                AddRange(SharedObject.Entity.ScheduleTask.Select(x => new ScheduleTaskViewModel(x, NavigationContext, SharedObject.CbtId, x.MlaIndicationTypeId, SharedObject.RequestStatus == PMSRequestStatus.InProgress.GetKeyValue(), _vesselId) {
                    ValuesChanged = RaiseValueChanged,
                    IsApproverRequired = Convert.ToBoolean(SharedObject.RequiredHODApproval),
                    VesselId = _vesselId,
                    VesselName = _vesselName,
                    CalendarBasedList = _calendarBasedList,
                    CounterBasedList = _counterBasedList,
                    JobIntervalTypeList = _jobIntervalTypeList
                }));
                if(SelectedItem == null) {
                    SelectedItem = Items != null && Items.Any() ? Items.FirstOrDefault() : null;
                }
                SetJobIntervalType();
            }
            CheckIsAllComponentsCalendarBased(true);
        }

        /// <summary>
        /// Recomputes the counter flags from the job's interval values, then pushes each item's
        /// interval type and the three flags into it. Items whose entity holds interval values also
        /// refresh them. SharedObject.Entity.JobIntervalValue must not be null, because
        /// GetCountersVisibilities filters it directly.
        /// </summary>
        public void SetJobIntervalType() {
            GetCountersVisibilities();
            if(Items != null && Items.Any()) {
                foreach(ScheduleTaskViewModel item in Items) {
                    item.SetJobIntervalType(item.JobIntervalTypeId,_isRunningHours,_isRevolutions,_isEvents);
                    if (item.Entity != null && item.Entity.TaskIntervalValues != null && item.Entity.TaskIntervalValues.Any())
                    {
                        item.SetScheduleTaskIntervalValues();
                    }
                }
            }
        }

        /// <summary>
        /// A false payload does nothing. For each item, the first saved job entity with the same
        /// PtrId (a non-null PstId marks it as saved) is flagged IsDeleted so the removal can be
        /// persisted, and then the view models are cleared.
        /// </summary>
        private void RemoveAllComponents(bool shouldRemoveAllComponents) {
            if(shouldRemoveAllComponents) {
                foreach(ScheduleTaskViewModel component in Items) {
                    if(SharedObject.Entity != null && SharedObject.Entity.ScheduleTask != null && SharedObject.Entity.ScheduleTask.Any(x => x.PstId != null && x.PtrId == component.PtrId)) {
                        SharedObject.Entity.ScheduleTask.FirstOrDefault(x => x.PstId != null && x.PtrId == component.PtrId).IsDeleted = true;
                    }
                }
                Clear();
                SelectedItem = null;
                RaiseCommandChanges();
                CheckDetailsTabValues();
                // Re-reads the rounds flag from the shared job after the list is emptied.
                _isRoundsJob = SharedObject.IsRoundsJob;
            }
        }

        /// <summary>
        /// A condition monitoring job with no CbtId postpones the rebuild: the flag becomes false
        /// and the next OnCbmChangedToken message does the rebuild. Example: PjcId is the
        /// ConditionMonitoringTask key and CbtId is blank, so the flag is false and the method
        /// returns. Any other job type, or a condition monitoring job with CbtId set, rebuilds at
        /// once.
        /// </summary>
        private void UpdateAllComponents(bool shouldUpdateAllComponents) {
            if(shouldUpdateAllComponents) {
                _refreshComponentMapView = !(SharedObject.PjcId == JobType.ConditionMonitoringTask.GetKeyValue()) || !string.IsNullOrWhiteSpace(SharedObject.CbtId);
                if(!_refreshComponentMapView) {
                    return;
                }
                UpdatedComponentList();
            }
        }

        /// <summary>
        /// The payload is not read. The flag is not reset after the rebuild, so each further
        /// OnCbmChangedToken message rebuilds again until UpdateAllComponents sets it to true.
        /// </summary>
        private void OnCbmChanged(bool isCbtIdChanged) {
            if(!_refreshComponentMapView) {
                UpdatedComponentList();
            }
        }
        /// <summary>
        /// Rebuilds every mapped component as a fresh task. CopyTask keeps the component identity,
        /// counter and schedule fields, each matching saved entity is flagged deleted, and the view
        /// models are cleared. The copies, which set no PstId, are then re-wrapped with the job's
        /// current interval values, CbtId and IndicationtypeId. Any per-task responsibility, spares
        /// or staff data is not carried over.
        /// </summary>
        private void UpdatedComponentList() {
            List<ScheduleTask> tasks = new List<ScheduleTask>();
            foreach(ScheduleTaskViewModel component in Items) {
                tasks.Add(CopyTask(component.Entity));
                if(SharedObject.Entity != null && SharedObject.Entity.ScheduleTask != null && SharedObject.Entity.ScheduleTask.Any(x => x.PstId != null && x.PtrId == component.PtrId)) {
                    SharedObject.Entity.ScheduleTask.FirstOrDefault(x => x.PstId != null && x.PtrId == component.PtrId).IsDeleted = true;
                }
            }

            Clear();
            if(tasks.Any()) {
                foreach(ScheduleTask copiedTask in tasks) {
                    // Interval values are attached only when the job has at least one non-deleted
                    // interval value, and each is converted through TransformToTaskIntervalValue.
                    if(SharedObject != null && SharedObject.Entity!=null && SharedObject.Entity.JobIntervalValue!=null && SharedObject.Entity.JobIntervalValue.Any(x=>!x.IsDeleted)) {
                        copiedTask.TaskIntervalValues = new List<TaskIntervalValue>();
                        SharedObject.Entity.JobIntervalValue.Where(x => !x.IsDeleted).ToList().ForEach(interval => copiedTask.TaskIntervalValues.Add(TransformToTaskIntervalValue(interval)));
                    }
                    ScheduleTaskViewModel taskViewModel = new ScheduleTaskViewModel(copiedTask, NavigationContext, SharedObject.CbtId, SharedObject.IndicationtypeId) {
                        ValuesChanged = RaiseValueChanged,
                        IsApproverRequired = Convert.ToBoolean(SharedObject.RequiredHODApproval),
                        VesselId = _vesselId,
                        VesselName = _vesselName
                    };
                    // Each rebuilt task refreshes which interval fields are enabled and is marked
                    // dirty so it counts as changed.
                    taskViewModel.UpdateIntervalValuesEnability();
                    taskViewModel.AddIsDirty();
                    Add(taskViewModel);
                }
            }
            // Selects the first rebuilt task, or null when nothing was mapped.
            SelectedItem = Items.FirstOrDefault();
            Messenger.Default.Send(true, "RefreshComponentTabViewToken");
            RaiseCommandChanges();
            CheckDetailsTabValues();
        }

        /// <summary>
        /// Copies component identity, counter flags, interval type and schedule fields only.
        /// IsCritical is taken from the job's Criticality, not from the source task.
        /// </summary>
        private ScheduleTask CopyTask(ScheduleTask task) {
            return new ScheduleTask() {
                ClassCode = task.ClassCode,
                ComponentType = task.ComponentType,
                Maker = task.Maker,
                ComponentName = task.ComponentName,
                Position = task.Position,
                PtrId = task.PtrId,
                PgrId = task.PgrId,
                IsEventCounter = task.IsEventCounter,
                IsRevolutionCounter = task.IsRevolutionCounter,
                IsRunningHoursCounter = task.IsRunningHoursCounter,
                JobIntervalTypeId = task.JobIntervalTypeId,
                JobScheduleId = task.JobScheduleId,
                ScheduleBasedOnId = task.ScheduleBasedOnId,
                IsCritical = SharedObject.Criticality
            };
        }
        /// <summary>
        /// IsComponentMapped is true when any item is not deleted. CheckIntervalTypes receives true
        /// together with a request to clear the component tab when nothing is mapped, and false
        /// otherwise.
        /// </summary>
        private void CheckDetailsTabValues() {
            SharedObject.IsComponentMapped = Items != null && Items.Any(component => !component.IsDeleted);
            if(!SharedObject.IsComponentMapped) {
                Messenger.Default.Send(true, "CheckIntervalTypes");
                Messenger.Default.Send(true, "ClearComponentTabViewToken");
            }
            else {
                Messenger.Default.Send(false, "CheckIntervalTypes");
            }
        }

        /// <summary>
        /// Builds an unsaved task in which component fields come from the map dialog result and
        /// interval type, schedule, criticality and control-of-work come from the job. The counter
        /// flags pass the response values through Convert.ToBoolean.
        /// </summary>
        private ScheduleTask GetNewScheduleTask(SearchJobMapComponentResponseViewModel newComponent) {
            return new ScheduleTask() {
                ClassCode = newComponent.ClassId,
                ComponentType = newComponent.ComponentType,
                Maker = newComponent.Maker,
                ComponentName = newComponent.ComponentName,
                Position = newComponent.Position,
                PtrId = newComponent.ComponentId,
                PgrId = newComponent.SystemAreaId,
                IsEventCounter = Convert.ToBoolean(newComponent.EventCounter),
                IsRevolutionCounter = Convert.ToBoolean(newComponent.RevolutionCounter),
                IsRunningHoursCounter = Convert.ToBoolean(newComponent.RunningHourCounter),
                ResponsibleDepartmentId = newComponent.DepartmentId,
                JobIntervalTypeId = SharedObject.JobIntervalTypeId,
                JobScheduleId = SharedObject.JobScheduleId,
                ScheduleBasedOnId = SharedObject.ScheduleBasedOnId,
                IsCritical = SharedObject.Criticality,
                GoThroughControlOfWork = SharedObject.GoThroughControlOfWork
            };
        }

        /// <summary>
        /// Handler for the map dialog result. Each component is added, interval types and counter
        /// flags are reapplied to all items, and the mapped and calendar flags are recomputed.
        /// Selection moves to the first unsaved, non-deleted item, which can be an earlier unsaved
        /// component rather than one just added, and is null if there is none.
        /// </summary>
        private void AddComponents(List<SearchJobMapComponentResponseViewModel> newComponents) {

            newComponents.ForEach(component => AddNewComponent(component));
            SetJobIntervalType();
            SharedObject.IsComponentMapped = Items != null && Items.Any(component => !component.IsDeleted);
            CheckIsAllComponentsCalendarBased(true);
            SelectedItem = Items.FirstOrDefault(component => component.PstId == null && !component.IsDeleted);
            Messenger.Default.Send(true, "RefreshComponentTabViewToken");
            RaiseCommandChanges();
            CheckDetailsTabValues();
        }

        /// <summary>
        /// Unlike the loaded tasks, a new task is created without the lookup lists. OnValueChanged
        /// fires once per added component, so a list of three triggers three calls.
        /// </summary>
        private void AddNewComponent(SearchJobMapComponentResponseViewModel component) {
            ScheduleTask newScheduleTask = GetNewScheduleTask(component);
            if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.JobIntervalValue != null && SharedObject.Entity.JobIntervalValue.Any(x => !x.IsDeleted))
            {
                newScheduleTask.TaskIntervalValues = new List<TaskIntervalValue>();
                SharedObject.Entity.JobIntervalValue.Where(x => !x.IsDeleted).ToList().ForEach(interval => newScheduleTask.TaskIntervalValues.Add(TransformToTaskIntervalValue(interval)));
            }
            ScheduleTaskViewModel taskViewModel = new ScheduleTaskViewModel(newScheduleTask, NavigationContext, SharedObject.CbtId, SharedObject.IndicationtypeId) {
                ValuesChanged = RaiseValueChanged,
                IsApproverRequired = Convert.ToBoolean(SharedObject.RequiredHODApproval),
                VesselId = _vesselId,
                VesselName = _vesselName
            };
            taskViewModel.UpdateIntervalValuesEnability();
            taskViewModel.AddIsDirty();
            Add(taskViewModel);
            RaiseValueChanged();
        }

        /// <summary>
        /// Converts a job-level interval value into a task-level one that is always not deleted,
        /// with its type text taken from GetIntervalType.
        /// </summary>
        private TaskIntervalValue TransformToTaskIntervalValue(JobIntervalValue interval) {
            return new TaskIntervalValue() { PjiId = interval.PjiId, IntervalToValue = interval.ToIntervalValue, IntervalValue = interval.IntervalValue, EventDescription = interval.EventDescription, IsDeleted = false,IsCalenderBased=interval.IsCalendarBased, IntervalType = GetIntervalType(interval) };
        }


        /// <summary>
        /// Compares PjiId with each JobIntervalType key in turn (Calendar, RunningHours,
        /// Revolutions, Events, Counter) and returns the description of the first match. An
        /// unmatched or null PjiId returns null.
        /// </summary>
        private string GetIntervalType(JobIntervalValue interval)
        {
            if(interval.PjiId == JobIntervalType.Calendar.GetKeyValue())
            {
                return JobIntervalType.Calendar.GetDescription();
            }
            else if (interval.PjiId == JobIntervalType.RunningHours.GetKeyValue())
            {
                return JobIntervalType.RunningHours.GetDescription();
            }
            else if (interval.PjiId == JobIntervalType.Revolutions.GetKeyValue())
            {
                return JobIntervalType.Revolutions.GetDescription();
            }
            else if (interval.PjiId == JobIntervalType.Events.GetKeyValue())
            {
                return JobIntervalType.Events.GetDescription();
            }
            else if (interval.PjiId == JobIntervalType.Counter.GetKeyValue())
            {
                return JobIntervalType.Counter.GetDescription();
            }
            else
                return null;
        }

        /// <summary>
        /// Mapping is blocked only in view mode.
        /// </summary>
        private bool CanNavigateMapComponent() {
            return !_isInViewMode;
        }

        /// <summary>
        /// Stops with an alert if validation fails, then recomputes the counter flags from the
        /// values actually entered. The map dialog is opened with the ids already mapped and those
        /// flags. ID is passed as ParentId, and AddComponents is registered under the same ID
        /// token. IsStandingWO is true only when IndicationtypeId equals the StandingWorkOrder key.
        /// </summary>
        private void NavigateMapComponent() {
            if (!ProperJobTypeValuesEntered())
            {
                return;
            }
            SetMultipleCountersValues();
            var isCalledFromSWO = SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.IndicationtypeId) && SharedObject.IndicationtypeId == WorkOrderIndicationType.StandingWorkOrder.GetKeyValue();
            Dictionary<string, object> parameter = new Dictionary<string, object> { 
                        { "VesselId", _vesselId },
                        { "VesselName", _vesselName },
                        { "ParentId", ID },
                        { "ComponentIdListKey", GetMappedComponentIds() },
                        { "IsCalendarKey", _isCalendar},
                        { "IsRunningHoursKey", _isRunningHours },
                        { "IsRevolutionsKey", _isRevolutions},
                        { "IsEventsKey", _isEvents},
                        { "IsStandingWO",  isCalledFromSWO},
                        { "VlkIdModule", VesselModules.PlannedMaintenance.GetKeyValue()},
                        { "IsJobDetailsKey",true}
                  };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateMapComponentDialog(NavigationContext, parameter);
        }


        /// <summary>
        /// If any non-deleted calendar interval exists, _isCalendar becomes true and the counter
        /// flags keep their previous values. Otherwise each flag is true only for a matching
        /// counter interval with IntervalValue above 0. Example: a RunningHours interval with value
        /// 0 gives false here, but true in GetCountersVisibilities.
        /// </summary>
        private void SetMultipleCountersValues() {
            List<JobIntervalValue> intervals = null;
            intervals = SharedObject.Entity.JobIntervalValue.Where(x => x.IsCalendarBased && !x.IsDeleted).ToList();
            _isCalendar = intervals != null && intervals.Any(x=>x.IsCalendarBased);
            if(!_isCalendar) {
                intervals = SharedObject.Entity.JobIntervalValue.Where(x => !x.IsCalendarBased && !x.IsDeleted).ToList();
                if(intervals != null) {
                    _isRunningHours =  intervals.Any(interval => ContainsInterval(interval, CounterIntervalTypes.RunningHours) && interval.IntervalValue > 0) ;
                    _isRevolutions = intervals.Any(interval => ContainsInterval(interval, CounterIntervalTypes.Revolution) && interval.IntervalValue > 0);
                    _isEvents = intervals.Any(interval => ContainsInterval(interval, CounterIntervalTypes.Events) && interval.IntervalValue > 0);
                }
            }
        }
        /// <summary>
        /// Sets each counter flag when a non-deleted, non-calendar interval of that kind exists,
        /// whatever its value. Calendar intervals are ignored, and JobIntervalValue must not be
        /// null.
        /// </summary>
        private void GetCountersVisibilities() {
            List<JobIntervalValue> intervals = null;

            intervals = SharedObject.Entity.JobIntervalValue.Where(x => !x.IsCalendarBased && !x.IsDeleted).ToList();
            if (intervals != null)
            {
                _isRunningHours = intervals.Any(interval => ContainsInterval(interval, CounterIntervalTypes.RunningHours));
                _isRevolutions = intervals.Any(interval => ContainsInterval(interval, CounterIntervalTypes.Revolution));
                _isEvents = intervals.Any(interval => ContainsInterval(interval, CounterIntervalTypes.Events));
            }
        }


        /// <summary>
        /// A blank PjiId never matches; otherwise PjiId must equal the counter type's key exactly.
        /// </summary>
        private bool ContainsInterval(JobIntervalValue interval, CounterIntervalTypes intervalType) {
            return !string.IsNullOrWhiteSpace(interval.PjiId) && interval.PjiId.Equals(intervalType.GetKeyValue());
        }

        /// <summary>
        /// Returns the PtrId of every item, including deleted ones, or an empty list when Items is
        /// null. The map dialog receives these ids.
        /// </summary>
        private List<string> GetMappedComponentIds() {
            List<string> componentList = new List<string>();
            if(Items != null) {
                componentList.AddRange(Items.Select(item => item.PtrId).ToList());
            }
            return componentList;
        }
        /// <summary>
        /// The checks run in order and only the first failure is shown: missing type, then a
        /// condition monitoring job without a CMT task type, then a null interval list. An empty
        /// interval list passes.
        /// </summary>
        private bool ProperJobTypeValuesEntered() {
            if(string.IsNullOrWhiteSpace(SharedObject.Entity.PjcId)) {
                VMService.DialogService.AlertOnUI(Model.MessageType.Information, "Type cannot be blank.");
                return false;
            }
            else if(SharedObject.PjcId == JobType.ConditionMonitoringTask.GetKeyValue() && string.IsNullOrWhiteSpace(SharedObject.CbtId)) {
                VMService.DialogService.AlertOnUI(Model.MessageType.Information, "Select CMT task type.");
                return false;
            }
            else if(SharedObject.Entity.JobIntervalValue==null)
            {
                VMService.DialogService.AlertOnUI(Model.MessageType.Information, "Interval type cannot be blank.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unmapping needs edit mode and a selected component.
        /// </summary>
        private bool CanRemoveMapping()
        {
            return !_isInViewMode && SelectedItem != null;
        }

        /// <summary>
        /// Asks for confirmation and passes the dialog's answer to RemoveSelectedComponent.
        /// </summary>
        private void RemoveMapping() {
            if(SelectedItem != null) {
                VMService.DialogService.Confirm("Are you sure you want to unmap selected component?", RemoveSelectedComponent);
            }
        }

        /// <summary>
        /// Only an explicit true proceeds, so a false or null answer leaves everything unchanged.
        /// The saved entity with the selected PtrId is flagged deleted and the view model is
        /// removed. The first remaining item, or null, becomes selected, and then the dirty,
        /// value-changed, command and tab updates follow.
        /// </summary>
        private void RemoveSelectedComponent(bool? shouldRemoveComponent) {
            if(shouldRemoveComponent == true) {
                if (SharedObject.Entity != null && SharedObject.Entity.ScheduleTask != null && SharedObject.Entity.ScheduleTask.Any(x => x.PstId != null && x.PtrId == SelectedItem.PtrId))
                {
                    ScheduleTask taskToDelete =  SharedObject.Entity.ScheduleTask.FirstOrDefault(x => x.PstId != null && x.PtrId == SelectedItem.PtrId);
                    if (taskToDelete != null)
                    {
                        taskToDelete.IsDeleted = true;
                    }
                }
                Remove(SelectedItem);
                if(Items != null && Items.Any()) {
                    SelectedItem = Items.FirstOrDefault();
                }
                else {
                    SelectedItem = null;
                }
                AddIsDirty();
                RaiseValueChanged();
                RaiseCommandChanges();
                CheckDetailsTabValues();
            }
        }

        /// <summary>
        /// Calls the OnValueChanged listener if one is attached.
        /// </summary>
        private void RaiseValueChanged() {
            if(OnValueChanged != null) {
                OnValueChanged();
            }
        }

        /// <summary>
        /// Import is offered only for a selected component that has a PtrId and has not been saved
        /// (blank PstId). View mode is not checked here.
        /// </summary>
        private bool CanNavigateImportData()
        {
            return SelectedItem != null && !string.IsNullOrWhiteSpace(SelectedItem.PtrId) && string.IsNullOrWhiteSpace(SelectedItem.PstId);
        }

        /// <summary>
        /// Candidate sources are the other items in the same non-blank system area as the selected
        /// one, reduced to name, id, type, maker and position. The clone dialog receives them, the
        /// selected component as the target, and ID, under which CloneResourceDetails is registered
        /// for string messages.
        /// </summary>
        private void NavigateImportData()
        {
            List<SearchJobMapComponentResponse> uncheckedComponents = new List<SearchJobMapComponentResponse>();
            if (Items != null && Items.Any())
            {
                List<ScheduleTaskViewModel> components = Items.Where(x => !x.PtrId.Equals(SelectedItem.PtrId) && !string.IsNullOrWhiteSpace(x.SystemAreaId) && x.SystemAreaId.Equals(SelectedItem.SystemAreaId)).ToList();
                if (components != null && components.Any())
                {
                    uncheckedComponents.AddRange(components.Select(x => new SearchJobMapComponentResponse() { ComponentName = x.ComponentName, ComponentId = x.PtrId, ComponentType = x.ComponentType, Maker = x.Maker, Position = x.Position }));
                }
            }
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateCloneResource(NavigationContext, ID, uncheckedComponents, new SearchJobMapComponentResponse() { ComponentName = SelectedItem.ComponentName, ComponentId = SelectedItem.PtrId, ComponentType = SelectedItem.ComponentType, Maker = SelectedItem.Maker, Position = SelectedItem.Position });
        }

        /// <summary>
        /// Finds the item with the returned PtrId, excluding the selected one, and does nothing if
        /// it is absent or the id is blank. Staff-required and interval data are always copied. A
        /// job with no CbtId also gets spares, staff, third party and certificate lists, a
        /// vibration analysis job gets attachments, and other CBM types get nothing more. The busy
        /// counter wraps the whole run.
        /// </summary>
        private void CloneResourceDetails(string componentId)
        {
            AddIsBusy();
            if (!string.IsNullOrWhiteSpace(componentId) && Items.Any(x => !x.PtrId.Equals(SelectedItem.PtrId) && componentId == x.PtrId))
            {
                ScheduleTaskViewModel sourceComponent = Items.FirstOrDefault(x => !x.PtrId.Equals(SelectedItem.PtrId) && componentId == x.PtrId);
                if (sourceComponent != null)
                {
                    CopyStaffRequired(sourceComponent);
                    CopyIntervalValues(sourceComponent);
                    if (string.IsNullOrWhiteSpace(SharedObject.CbtId))
                    {
                        ImportDataForNonCBM(sourceComponent);
                    }
                    else
                    {
                        if (SharedObject.CbtId == ConditionBasedMonitoringParameters.VibrationAnalysis.GetKeyValue())
                        {
                            CopyDetailsForCBMVibration(sourceComponent);
                        }
                    }
                    AddIsDirty();
                    RaiseValueChanged();
                }
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// Copies department, responsible and approver rank, staff type and the selected
        /// responsibility, assigning each id together with its display value so the pair stays
        /// consistent.
        /// </summary>
        private void ImportResponsibility(ScheduleTaskViewModel sourceComponent)
        {
            if (sourceComponent != null)
            {
                SelectedItem.ResponsibleDepartment = sourceComponent.ResponsibleDepartment;
                SelectedItem.ResponsibleDepartmentId = sourceComponent.ResponsibleDepartmentId;
                SelectedItem.ApproverRank = sourceComponent.ApproverRank;
                SelectedItem.ApproverRankId = sourceComponent.ApproverRankId;
                SelectedItem.ResponsibleRank = sourceComponent.ResponsibleRank;
                SelectedItem.ResponsibleRankId = sourceComponent.ResponsibleRankId;
                SelectedItem.ResponsibleRankShortCode = sourceComponent.ResponsibleRankShortCode;
                SelectedItem.StaffType = sourceComponent.StaffType;
                SelectedItem.StaffTypeId = sourceComponent.StaffTypeId;
                SelectedItem.IsApproverRequired = sourceComponent.IsApproverRequired;
                SelectedItem.ApproverRankShortCode = sourceComponent.ApproverRankShortCode;
                SelectedItem.SelectedResponsibility = sourceComponent.SelectedResponsibility;
            }
        }

        /// <summary>
        /// Replaces the selected component's spares, staff, third party and certificate lists with
        /// copies from the source, then lets the target react through ImportDataRaiseAction.
        /// </summary>
        public void ImportDataForNonCBM(ScheduleTaskViewModel sourceComponent)
        {
            if (sourceComponent != null)
            {
                CopySparesList(sourceComponent);
                CopyStaffList(sourceComponent);
                CopyThirdPartyList(sourceComponent);
                CopyCertificatesList(sourceComponent);
                SelectedItem.ImportDataRaiseAction();
            }
        }

        /// <summary>
        /// Recreates the target list, or empties an existing one, and fills it with new rows
        /// holding only ManHours and ThirdPartyPosition, so the two lists share no row objects.
        /// Totals and row counts are recomputed. An empty or missing source list clears the target.
        /// </summary>
        private void CopyThirdPartyList(ScheduleTaskViewModel sourceComponent)
        {
            if (sourceComponent.ThirdPartyList != null && sourceComponent.ThirdPartyList.Any())
            {
                if (SelectedItem.ThirdPartyList == null)
                {
                    SelectedItem.ThirdPartyList = new ThirdPartyCollectionViewModel(NavigationContext);
                }
                else
                {
                    SelectedItem.ThirdPartyList.Clear();
                }
                SelectedItem.ThirdPartyList.AddRange(sourceComponent.ThirdPartyList.Select(x => new TaskMappedRanksViewModel(new TaskMappedRanks() { ManHours = x.ManHours, ThirdPartyPosition = x.ThirdPartyPosition }, NavigationContext)));
                SelectedItem.ThirdPartyList.UpdateTotalManHours();
                SelectedItem.ThirdPartyList.UpdateRowCounts();
                return;
            }

            SelectedItem.ThirdPartyList.Clear();
        }

        /// <summary>
        /// Same pattern as the third party copy, with rows holding ManHours, RnkId and Rank.
        /// </summary>
        private void CopyStaffList(ScheduleTaskViewModel sourceComponent)
        {
            if (sourceComponent.StaffList != null && sourceComponent.StaffList.Any())
            {
                if (SelectedItem.StaffList == null)
                {
                    SelectedItem.StaffList = new StaffCollectionViewModel(NavigationContext);
                }
                else
                {
                    SelectedItem.StaffList.Clear();
                }
                SelectedItem.StaffList.AddRange(sourceComponent.StaffList.Select(x => new TaskMappedRanksViewModel(new TaskMappedRanks() { ManHours = x.ManHours, RnkId = x.RnkId, Rank = x.Rank }, NavigationContext)));
                SelectedItem.StaffList.UpdateTotalManHours();
                SelectedItem.StaffList.UpdateRowCounts();
                return;
            }
            SelectedItem.StaffList.Clear();
        }

        /// <summary>
        /// Each part is rebuilt with CopySearchPartResponseViewModel and the whole batch is handed
        /// to AddRequiredSpares in one call.
        /// </summary>
        private void CopySparesList(ScheduleTaskViewModel sourceComponent)
        {
            if (sourceComponent.SparesList != null && sourceComponent.SparesList.Any())
            {
                if (SelectedItem.SparesList == null)
                {
                    SelectedItem.SparesList = new RequiredSparesCollectionViewModel(NavigationContext);
                }
                else
                {
                    SelectedItem.SparesList.Clear();
                }
                List<SearchPartResponseViewModel> copyPartsList = new List<SearchPartResponseViewModel>();                
                foreach(SearchPartResponseViewModel item in sourceComponent.SparesList)
                {
                    copyPartsList.Add(CopySearchPartResponseViewModel(item));
                }
                SelectedItem.SparesList.AddRequiredSpares(copyPartsList);
                return;
            }
            SelectedItem.SparesList.Clear();
        }

        /// <summary>
        /// Each certificate is rebuilt through CopyCertificateDocumentForMappingResponseViewModel
        /// and added in one AddRequiredCertificates call.
        /// </summary>
        private void CopyCertificatesList(ScheduleTaskViewModel sourceComponent)
        {
            if (sourceComponent.MappedCertificatesList != null && sourceComponent.MappedCertificatesList.Any())
            {
                if (SelectedItem.MappedCertificatesList == null)
                {
                    SelectedItem.MappedCertificatesList = new MappedCertificatesWithJobCollectionViewModel(NavigationContext);
                }
                else
                {
                    SelectedItem.MappedCertificatesList.Clear();
                }
                List<CertificateDocumentForMappingResponseViewModel> certificateDocumentForMappingResponseViewModels = new List<CertificateDocumentForMappingResponseViewModel>();
                foreach (var item in sourceComponent.MappedCertificatesList)
                {
                    certificateDocumentForMappingResponseViewModels.Add(CopyCertificateDocumentForMappingResponseViewModel(item));
                }
                SelectedItem.MappedCertificatesList.AddRequiredCertificates(certificateDocumentForMappingResponseViewModels);
                return;
            }
            SelectedItem.MappedCertificatesList.Clear();
        }

        /// <summary>
        /// Wraps a new response that carries DocId, Group and CdtId. The required certificates list
        /// and mapping detail are assigned from the source object rather than rebuilt.
        /// </summary>
        private CertificateDocumentForMappingResponseViewModel CopyCertificateDocumentForMappingResponseViewModel(CertificateDocumentForMappingResponseViewModel item)
        {
            CertificateDocumentForMappingResponseViewModel certificateDocumentForMappingResponse = new CertificateDocumentForMappingResponseViewModel(new CertificateDocumentForMappingResponse()
            {
                DocId = item.DocId,
                DocDesc = item.DocId,
                Group = item.Group,
                CdtId = item.CdtId
            }, NavigationContext, false);

            certificateDocumentForMappingResponse.RequiredCertificatesList = item.RequiredCertificatesList;
            certificateDocumentForMappingResponse.CertificateMappingDetail = item.CertificateMappingDetail;

            return certificateDocumentForMappingResponse;
        }

        /// <summary>
        /// The interval type goes through CopySelectedJobIntervalChanged rather than a setter. The
        /// calendar and counter selections, the running hours, revolution and event values, the
        /// event description and the task criticality are then assigned directly.
        /// </summary>
        private void CopyIntervalValues(ScheduleTaskViewModel sourceComponent)
        {
            SelectedItem.CopySelectedJobIntervalChanged(sourceComponent.SelectedJobInterval);
            SelectedItem.SelectedCalendar = sourceComponent.SelectedCalendar;
            SelectedItem.SelectedCounter = sourceComponent.SelectedCounter;
            SelectedItem.Counter = sourceComponent.Counter;
            SelectedItem.Calendar = sourceComponent.Calendar;
            SelectedItem.RevolutionValue = sourceComponent.RevolutionValue;
            SelectedItem.RunningHoursFromValue = sourceComponent.RunningHoursFromValue;
            SelectedItem.RunningHoursToValue = sourceComponent.RunningHoursToValue;
            SelectedItem.RunningHoursValue = sourceComponent.RunningHoursValue;
            SelectedItem.EventsValue = sourceComponent.EventsValue;
            SelectedItem.DescriptionOfEvent = sourceComponent.DescriptionOfEvent;
            SelectedItem.IsScheduleTaskCritical = sourceComponent.IsScheduleTaskCritical;
        }

        private void CopyCompletionDetails(ScheduleTaskViewModel sourceComponent)
        {
            if (SelectedItem.IsRunningHoursVisible && sourceComponent.IsRunningHoursVisible)
            {
                SelectedItem.LastRunningHours = sourceComponent.LastRunningHours;
            }
            if (SelectedItem.IsRevolutionVisible && sourceComponent.IsRevolutionVisible)
            {
                SelectedItem.LastRevolution = sourceComponent.LastRevolution;
            }
            if (SelectedItem.IsEventsVisible && sourceComponent.IsEventsVisible)
            {
                SelectedItem.LastEvent = sourceComponent.LastEvent;
            }
            SelectedItem.LastCompletedDate = sourceComponent.LastCompletedDate;
        }

        /// <summary>
        /// Copies responsibility first, then the tolerance range and the critical flag.
        /// </summary>
        private void CopyStaffRequired(ScheduleTaskViewModel sourceComponent)
        {
            ImportResponsibility(sourceComponent);
            SelectedItem.ToleranceValue = sourceComponent.ToleranceValue;
            SelectedItem.ToleranceToValue = sourceComponent.ToleranceToValue;
            SelectedItem.IsCritical = sourceComponent.IsCritical;
        }

        /// <summary>
        /// Builds a new part view model with the source's identity, drawing position, unit, fitted
        /// count and required quantity. The trailing constructor flags are passed as true and
        /// false.
        /// </summary>
        private SearchPartResponseViewModel CopySearchPartResponseViewModel(SearchPartResponseViewModel item)
        {
            return new SearchPartResponseViewModel(new SearchPartResponse()
            {
                PartId = item.PartId,
                VesselInventoryId = item.VesselInventoryId,
                PtsId = item.PtsId,
                PartName = item.PartName,
                MakerReferenceNumber = item.MakerReferenceNumber,
                DrawingPosition = item.DrawingPosition,
                MeasurUnit = item.MeasurUnit,
                NumberFitted = item.NumberFitted,
                QuantityRequired = item.QuantityRequired
            }, NavigationContext, true, false);
        }

        /// <summary>
        /// For vibration analysis only the attachments are copied.
        /// </summary>
        private void CopyDetailsForCBMVibration(ScheduleTaskViewModel sourceComponent)
        {
            CopyAttachments(sourceComponent);
        }

        /// <summary>
        /// The target gets a document collection if it has none, with RaiseCommandChanges
        /// subscribed to its changes. Its parameters then point at this vessel and the target's
        /// PstId, with vibration report settings when the job is vibration analysis. A saved source
        /// (non-blank PstId) stops the copy after this setup. Otherwise the target's documents are
        /// replaced with new entries for each non-deleted source attachment.
        /// </summary>
        private void CopyAttachments(ScheduleTaskViewModel sourceComponent)
        {

            if (SelectedItem.Items == null)
            {

                SelectedItem.Items = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters());
                SelectedItem.Items.OnDocumentCollectionChanged += RaiseCommandChanges;
            }

            if (SelectedItem.Items != null && SelectedItem.Items.Parameters != null)
            {
                SelectedItem.Items.Parameters.VesselId = _vesselId;
                SelectedItem.Items.Parameters.SourceId = SelectedItem.PstId;
                if (SharedObject != null && SharedObject.CbtId == ConditionBasedMonitoringParameters.VibrationAnalysis.GetKeyValue())
                {
                    SelectedItem.Items.Parameters.FileFilter = null;
                    SelectedItem.Items.Parameters.MaxUploadFileCount = 0;
                    SelectedItem.Items.Parameters.DocumentSubModule = SubModule.Jobs;
                    SelectedItem.Items.Parameters.Category = DocumentCategory.VibrationArchiveReports;
                    SelectedItem.Items.Parameters.EtxId = "GLAS00000093";
                }
            }

            if (!string.IsNullOrWhiteSpace(sourceComponent.PstId))
            {
                return;
            }
            // Removes from a separate ToList snapshot, because removing items while enumerating
            // the same collection would throw.
            if (SelectedItem.Items.Any())
            {
                List<DocumentDetailViewModel> docsToRemove = SelectedItem.Items.ToList();
                foreach (DocumentDetailViewModel item in docsToRemove)
                {
                    SelectedItem.Items.Remove(item);
                }
            }
            // Resets the count first so that a source without attachments leaves the target
            // showing zero.
            SelectedItem.Items.AttachmentCount = 0;
            if (sourceComponent.Items != null && sourceComponent.Items.Any(x => !x.IsDeleted))
            {
                SelectedItem.IsLoaded = true;
                foreach (DocumentDetailViewModel attachment in sourceComponent.Items.Where(x => !x.IsDeleted).ToList())
                {
                    // Each new entry reuses the source's DctId and title but is built on the
                    // target collection's parameters and ID.
                    SelectedItem.Items.Add(new DocumentDetailViewModel(NavigationContext, SelectedItem.Items.Parameters, GetDocumentTitle(attachment), SelectedItem.Items.ID, false) { DctId = attachment.DctId });
                }
                if(SelectedItem.Items != null && SelectedItem.Items.Any()) {
                    // Example: a source holding three attachments, one of them deleted, gives the
                    // target two entries and an AttachmentCount of 2.
                    SelectedItem.Items.AttachmentCount = sourceComponent.Items.Count(x => !x.IsDeleted);
                    SelectedItem.Items.ToList().ForEach(item => {
                        item.AddValidationRules();
                        item.SetStartMarkDirty();
                    });
                }

            }
        }

        /// <summary>
        /// Returns FileName when EttId is blank and Title otherwise.
        /// </summary>
        private string GetDocumentTitle(DocumentDetailViewModel document)
		{
            return string.IsNullOrWhiteSpace(document.EttId) ? document.FileName : document.Title;
		}


		private void CopyStandardValues(ScheduleTaskViewModel sourceComponent)
        {
            SelectedItem.SelectedStandardId = sourceComponent.SelectedStandardId;
            if (SelectedItem.CBMStandardList == null)
            {
                SelectedItem.CBMStandardList = new SpecialisedObservableCollection<CBMTaskConditionViewModel>(NavigationContext);
            }
            if (string.IsNullOrWhiteSpace(SelectedItem.PstId) && sourceComponent.CBMStandardList != null && sourceComponent.CBMStandardList.Any())
            {
                CopyCbmStandardList(sourceComponent.CBMStandardList);
            }
        }

        private void CopyCbmStandardList(SpecialisedObservableCollection<CBMTaskConditionViewModel> cBMStandardList)
        {
            foreach (CBMTaskConditionViewModel standards in cBMStandardList)
            {
                CBMTaskConditionViewModel standardsToUpdate = SelectedItem.CBMStandardList.Where(x => x.TcmId == standards.TcmId).FirstOrDefault();
                if (standardsToUpdate != null)
                {
                    standardsToUpdate.FormStandValue = standards.FormStandValue;
                    standardsToUpdate.ToStandValue = standards.ToStandValue;
                }
            }

        }

        private void CopyMeasurementPoints(ScheduleTaskViewModel sourceComponent)
        {
            List<VibrationMeasurementPoints> measurementPoints = new List<VibrationMeasurementPoints>();
            if (sourceComponent.VibrationList != null && sourceComponent.VibrationList.Any(x => !x.IsDeleted))
            {
                foreach (VibrationMeasurementPoints measurementPointItem in sourceComponent.VibrationList.Where(x => !x.IsDeleted).ToList())
                {
                    measurementPoints.Add(CopyVibrationMeasurementPoint(measurementPointItem));
                }
            }

            if (SelectedItem.VibrationList == null)
            {
                SelectedItem.VibrationList = new VibrationParamterAddEditCollection(NavigationContext, false);
            }
            if (string.IsNullOrWhiteSpace(SelectedItem.PstId))
            {
                SelectedItem.VibrationList.Cleanup();
            }
            else
            {
                if (SelectedItem.VibrationList.Any(x => x.HasPrimaryKeyId))
                {
                    SelectedItem.VibrationList.Where(x => x.HasPrimaryKeyId).ToList().ForEach(y => y.IsDeleted = true);
                }
                if (SelectedItem.VibrationList.Any(x => !x.HasPrimaryKeyId))
                {
                    List<VibrationMeasurementPoints> vibrationPointstoDelete = SelectedItem.VibrationList.Where(x => !x.HasPrimaryKeyId).ToList();
                    foreach (VibrationMeasurementPoints vibrationPoint in vibrationPointstoDelete)
                    {
                        SelectedItem.VibrationList.Remove(vibrationPoint);
                    }
                }
            }
            SelectedItem.VibrationList.AddRange(measurementPoints);
        }

        private VibrationMeasurementPoints CopyVibrationMeasurementPoint(VibrationMeasurementPoints sourceMeasurementPoint)
        {
            return new VibrationMeasurementPoints()
            {
                AxialAcce = GetCbmTaskParameterValue(sourceMeasurementPoint.AxialAcce),
                AxialDisp = GetCbmTaskParameterValue(sourceMeasurementPoint.AxialDisp),
                AxialVelocity = GetCbmTaskParameterValue(sourceMeasurementPoint.AxialVelocity),
                HorizontalAcce = GetCbmTaskParameterValue(sourceMeasurementPoint.HorizontalAcce),
                HorizontalDisp = GetCbmTaskParameterValue(sourceMeasurementPoint.HorizontalDisp),
                HorizontalVelocity = GetCbmTaskParameterValue(sourceMeasurementPoint.HorizontalVelocity),
                VerticalAcce = GetCbmTaskParameterValue(sourceMeasurementPoint.VerticalAcce),
                VerticalDisp = GetCbmTaskParameterValue(sourceMeasurementPoint.VerticalDisp),
                VerticalVelocity = GetCbmTaskParameterValue(sourceMeasurementPoint.VerticalVelocity),
                RmsVelocity = GetCbmTaskParameterValue(sourceMeasurementPoint.RmsVelocity),
                SectionName = sourceMeasurementPoint.SectionName,
                SectionNo = sourceMeasurementPoint.SectionNo
            };
        }

        private CBMTaskParameterValueViewModel GetCbmTaskParameterValue(CBMTaskParameterValueViewModel sourceParameter)
        {
            CBMTaskParameterValueViewModel conditionValue = new CBMTaskParameterValueViewModel(new CBMTaskParameterValue()
            {
                AcceptUserInput = sourceParameter.AcceptUserInput,
                Section = sourceParameter.Section,
                SectionNumber = sourceParameter.SectionNumber,
                SectionDescription = sourceParameter.SectionDescription,
                MlaUnit = sourceParameter.MlaUnit,
                MlaSource = sourceParameter.MlaSource,
                CjpId = sourceParameter.CjpId
            }, NavigationContext);
            conditionValue.IsParamterChecked = sourceParameter.IsParamterChecked;
            return conditionValue;
        }

        /// <summary>
        /// Calls the SelecedItemChanged listener if one is attached.
        /// </summary>
        private void RaiseSelectedItemChanged() {
            if(SelecedItemChanged != null) {
                SelecedItemChanged();
            }
        }

        /// <summary>
        /// Refreshes the commands first, then pushes the new mode to the tasks.
        /// </summary>
        private void OnIsInViewModeChanged() {
            RaiseCommandChanges();
            SetViewModeForScheduleTasks();
        }

        /// <summary>
        /// Only non-deleted tasks receive the new mode and refresh which interval fields are
        /// enabled; deleted tasks keep their old state.
        /// </summary>
        public void SetViewModeForScheduleTasks() {
            if(Items != null && Items.Any(scheduleTask => !scheduleTask.IsDeleted)) {
                Items.Where(scheduleTask => !scheduleTask.IsDeleted).Select(scheduleTask => scheduleTask).ToList().ForEach(scheduleTask => { scheduleTask.IsInViewMode = IsInViewMode; scheduleTask.UpdateIntervalValuesEnability(); });
            }
        }

        /// <summary>
        /// Installed as the job's OnApplicableForControlOfWork callback in the constructor. It
        /// copies the job's ApplicableForControlOfWork to every item, including deleted ones.
        /// </summary>
        private void SetGoThroughControlOfWorkFlagForMappedComponents() {
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(x => { x.ApplicableForControlOfWork = SharedObject.ApplicableForControlOfWork; });
            }
        }
        /// <summary>
        /// Each registration is removed with the same message type, token and handler used in the
        /// constructor. The shared job view model is then cleaned up and released, so this instance
        /// must not be used afterwards.
        /// </summary>
        public override void Cleanup() {
            Messenger.Default.Unregister<List<SearchJobMapComponentResponseViewModel>>(this, ID, AddComponents);
            Messenger.Default.Unregister<bool>(this, "RemoveAllComponentsToken", RemoveAllComponents);
            Messenger.Default.Unregister<bool>(this, "UpdateAllComponentsToken", UpdateAllComponents);
            Messenger.Default.Unregister<bool>(this, "OnCbmChangedToken", OnCbmChanged);
            Messenger.Default.Unregister<bool>(this, "IsAllComponentsCalendarBasedToken", CheckIsAllComponentsCalendarBased);
            Messenger.Default.Unregister<string>(this, ID, CloneResourceDetails);
            Messenger.Default.Unregister<bool>(this, "RoundsJobChangedToken", OnRoundsJobChanged);
            if(SelecedItemChanged != null) {
                SelecedItemChanged = null;
            }
            if(_sharedObject != null) {
                _sharedObject.Cleanup();
                _sharedObject = null;
            }
            _mapComponentCommand = null;
            _unmapComponentCommand = null;
            base.Cleanup();
        }
    }
}

/*
 * Backs the component mapping tab of a maintenance job editor. It keeps the list of mapped
 * components and switches the displayed sub-view between a non-condition-based job view model,
 * built in the constructor, and a condition-based one, built when a job class value first arrives
 * over the messenger. Both sub-views and the component list share the same MaintenanceJobViewModel
 * (SharedObject). SetSave merges the list into SharedObject.Entity.ScheduleTask, and Validate
 * checks the mapped components against the job's counter intervals. Cleanup unregisters the
 * messenger handlers that the constructor registered.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs.ConditionBasedMonitoring;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    public class JobResourceRequiredTabViewModel : TabItemViewModel
    {
        #region Constructors
        /// <summary>
        /// The constructor subscribes to two messenger tokens, works out which condition-based
        /// class the job already has, and builds the component list and the non-condition-based
        /// sub-view. The valueChanged callback is stored and later invoked whenever the tab becomes
        /// dirty.
        /// </summary>
        public JobResourceRequiredTabViewModel(INavigationContext navigtionContext, bool canChangeTabOnDirty, string vesselId, MaintenanceJobViewModel sharedObject, Action valueChanged) : base(navigtionContext, "COMPONENT MAPPING", canChangeTabOnDirty)
        {
            // Stays true until JobClassSelectionChanged sees a class different from the previous
            // one or finds a job without PjbId. While it is true, collection changes do not raise
            // ValueChanged.
            _initialLoad = true;
            // Interval lookups sent with this token are forwarded to the component list by
            // SetIntervalData.
            Messenger.Default.Register<MaintenanceAttributeLookup>(this, Constant.ComponentMappingTabToken, SetIntervalData);
            // A null payload selects the non-condition-based view, and a value selects the
            // condition-based view for that class.
            Messenger.Default.Register<ConditionBasedMonitoringParameters?>(this, "ConditionBasedMonitoringJob", JobClassSelectionChanged);
            this.ValueChanged = valueChanged;
            this.SharedObject = sharedObject;
            this._vesselId = vesselId;

            // Only a job with a PjcId has a stored class. For such a job, the enum member whose
            // key value equals CbtId becomes the baseline, so re-announcing that same class later
            // does not count as a change.
            if (!string.IsNullOrWhiteSpace(SharedObject.PjcId))
            {
                //To Note - CbtId is saved as ConditionBasedMonitoringParametersId enum value
                foreach (ConditionBasedMonitoringParameters parameter in Enum.GetValues(typeof(ConditionBasedMonitoringParameters)))
                {
                    if (EnumsHelper.GetKeyValue(parameter) == SharedObject.CbtId)
                    {
                        _previousClassId = parameter;
                    }
                }
            }

            // RaiseValueChanged is passed to the list, so edits inside the list mark this tab
            // dirty.
            this.ComponentMappedList = new RequiredComponentListViewModel(NavigationContext, _vesselId, SharedObject, RaiseValueChanged);
            SharedObject.IsComponentMapped = this.ComponentMappedList != null && this.ComponentMappedList.Any();
            // The handler is attached after the list is built, so any items present at
            // construction are covered by the IsComponentMapped assignment above rather than by
            // the handler.
            this.ComponentMappedList.CollectionChanged += ComponentMappedList_CollectionChanged;
            this._noncbm = new NonConditionBasedMonitoringJobViewModel(NavigationContext, true, _vesselId, SharedObject, ValueChanged, ComponentMappedList);
            // At this point IsInEditMode still holds its default value of false. SetNonCBMEditMode
            // applies the real mode to this sub-view later.
            _noncbm.IsInEditMode = IsInEditMode;
            // Interval values can be updated only when the PlannedMaintenance security key grants
            // permission and the tab is in edit mode. The same expression is repeated wherever a
            // sub-view's mode is set.
            _noncbm.CanUpdateInvervalValues = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "F2A3CE88-3E51-4D8D-9577-01AEABBA609A").Permission && IsInEditMode;
            this.SelectedTab = _noncbm;
        }
        /// <summary>
        /// The parameterless constructor exists for the designer. It fills the list with one sample
        /// component only when IsInDesignMode is true, and otherwise leaves the list null.
        /// </summary>
        public JobResourceRequiredTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "COMPONENT MAPPING")
        {
            if (this.IsInDesignMode)
            {
                INavigationContext context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                this.ComponentMappedList = new RequiredComponentListViewModel(this.NavigationContext, null, null, null);
                this.ComponentMappedList.Add(new ScheduleTaskViewModel(new ScheduleTask() { ComponentName = "ME Alpha Lubricator Booster Pump No.1 & El.Moto", Position = "ER" }, this.NavigationContext, false));
            }
        }

        /// <summary>
        /// Runs only when IsCreatedCopy actually changes. Setting it to false leaves existing
        /// IsJobCopied flags as they are.
        /// </summary>
        void OnIsCreatedCopyChanged()
        {
            // The flag is applied only if at least one component is not deleted. Once that holds,
            // every component, deleted ones included, gets IsJobCopied set to true.
            if (_isCreatedCopy && this.ComponentMappedList != null && this.ComponentMappedList.Any(component => !component.IsDeleted))
            {
                this.ComponentMappedList.ToList().ForEach(component => component.IsJobCopied = true);
            }
        }

        /// <summary>
        /// Handles the job class message and swaps SelectedTab. It clears data on both sub-views
        /// when the class really changed or the job is new. For example, an existing job loaded
        /// with class X that receives X again keeps its data, while receiving Y clears it and ends
        /// the initial load.
        /// </summary>
        private void JobClassSelectionChanged(ConditionBasedMonitoringParameters? jobClassId)
        {
            //Checking if selected CBM value is same as was previously selected. 
            //This is used to Intial add of new job.
            if (_previousClassId != jobClassId)
            {
                _previousClassId = jobClassId;
                _initialLoad = false;
            }

            //This is to check condition monitoring is chosen from dropdown. This is used to set visibility of
            //EditMappedComponent page
            if (jobClassId.HasValue)
            {
                // The condition-based view model is created once, on the first non-null class, and
                // then reused for later class changes.
                if (_cbm == null)
                {
                    _cbm = new ConditionBasedMonitoringJobViewModel(NavigationContext, jobClassId.Value, ComponentMappedList, SharedObject);
                    _cbm.IsInEditMode = IsInEditMode;
                    _cbm.CanUpdateInvervalValues = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "F2A3CE88-3E51-4D8D-9577-01AEABBA609A").Permission && IsInEditMode;
                }

                // For a SharedObject whose PjbId is blank, the data is reset on every message,
                // even during the initial load.
                if (!_initialLoad || (SharedObject != null && string.IsNullOrWhiteSpace(SharedObject.PjbId)))
                {
                    _noncbm.ClearAndResetData();
                    _cbm.ClearAndResetData();
                    _initialLoad = false;
                }

                // Runs on every non-null selection, whether or not the data was reset above.
                _cbm.GetJobTaskName(jobClassId);
                this.SelectedTab = _cbm;
                this.IsCmbType = true;
            }
            else
            {
                // When switching back to the non-condition-based view, the condition-based view is
                // reset only if it exists and the same change-or-new-job test passes.
                if (!_initialLoad || (SharedObject != null && string.IsNullOrWhiteSpace(SharedObject.PjbId)))
                {
                    if (_cbm != null)
                        _cbm.ClearAndResetData();

                    _initialLoad = false;
                }
                // The non-condition-based view is reset on every null selection, without the
                // _initialLoad test.
                _noncbm.ClearAndResetData();
                this.SelectedTab = _noncbm;
                this.IsCmbType = false;
            }
        }

        #endregion Constructors

        #region Properties
        private RequiredComponentListViewModel _componentMappedList;
        /// <summary>
        /// Replacing the list does not move the CollectionChanged subscription, which stays on the
        /// list assigned in the constructor.
        /// </summary>
        public RequiredComponentListViewModel ComponentMappedList
        {
            get { return _componentMappedList; }
            set { Set(() => ComponentMappedList, ref _componentMappedList, value); }
        }

        private MaintenanceJobViewModel _sharedObject;
        public MaintenanceJobViewModel SharedObject
        {
            get { return _sharedObject; }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }

        private BaseViewModel _selectedTab;
        public BaseViewModel SelectedTab
        {
            get { return _selectedTab; }
            set { Set(() => this.SelectedTab, ref _selectedTab, value); }
        }

        private string _jobTaskName;
        public string JobTaskName
        {
            get { return _jobTaskName; }
            set { Set(() => this.JobTaskName, ref _jobTaskName, value); }
        }

        private bool _isCmbType;
        public bool IsCmbType
        {
            get { return _isCmbType; }
            set
            {
                Set(() => this.IsCmbType, ref _isCmbType, value);
            }
        }

        private bool _isInEditMode;
        /// <summary>
        /// Tab edit mode. A change is pushed down to the component list only, and the sub-views
        /// receive it through SetEditMode or SetNonCBMEditMode.
        /// </summary>
        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set
            {
                // Set returns true only when the value changed, so assigning the same value does
                // not touch the list.
                if (Set(() => IsInEditMode, ref _isInEditMode, value))
                {
                    ComponentMappedList.IsInEditMode = IsInEditMode;
                }
            }
        }

        private bool _isCreatedCopy;
        public bool IsCreatedCopy
        {
            get { return _isCreatedCopy; }
            set
            {
                // Only a real change of value triggers the copy marking.
                if (Set(() => this.IsCreatedCopy, ref _isCreatedCopy, value))
                {
                    OnIsCreatedCopyChanged();
                }
            }
        }
        /// <summary>
        /// Invoked through RaiseValueChanged and cleared in Cleanup.
        /// </summary>
        public Action ValueChanged;
        /// <summary>
        /// Invoked from OnSelected when this tab becomes selected.
        /// </summary>
        public Action OnIsTabSelectedChanged;
        private string _vesselId;
        private NonConditionBasedMonitoringJobViewModel _noncbm;
        /// <summary>
        /// Remains null until a non-null job class message arrives, so code using it checks for
        /// null first.
        /// </summary>
        private ConditionBasedMonitoringJobViewModel _cbm;
        /// <summary>
        /// Last class seen, or the class derived from CbtId in the constructor. It is compared with
        /// each incoming class to decide whether the selection really changed.
        /// </summary>
        private ConditionBasedMonitoringParameters? _previousClassId = null;
        private bool _initialLoad = true;
        #endregion Properties
        #region UICommands
        #endregion UICommands
        #region Instance methods

        /// <summary>
        /// Keeps SharedObject.IsComponentMapped in line with whether the list has any entries.
        /// Deleted entries still count, because Any() is used without a filter.
        /// </summary>
        private void ComponentMappedList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgs)
        {
            SharedObject.IsComponentMapped = this.ComponentMappedList != null && this.ComponentMappedList.Any();

            // Changes made while the tab is first loading are not reported as user edits.
            if (!_initialLoad)
                RaiseValueChanged();
        }

        private void SetIntervalData(MaintenanceAttributeLookup selectedInterval)
        {
            ComponentMappedList.SetJobIntervalType(selectedInterval);
        }

        /// <summary>
        /// Marks this tab dirty first and then notifies the owner through the optional callback.
        /// </summary>
        private void RaiseValueChanged()
        {
            AddIsDirty();

            if (this.ValueChanged != null)
            {
                this.ValueChanged();
            }
        }

        /// <summary>
        /// Clears the three approver fields on every mapped component, deleted ones included. An
        /// empty or null list is left alone.
        /// </summary>
        public void ResetApproverDetails()
        {
            if (this.ComponentMappedList != null && (this.ComponentMappedList.Any()))
            {
                this.ComponentMappedList.ToList().ForEach(x => x.ApproverRank = null);
                this.ComponentMappedList.ToList().ForEach(x => x.ApproverRankId = null);
                this.ComponentMappedList.ToList().ForEach(x => x.ApproverRankShortCode = null);
            }
        }

        /// <summary>
        /// Delegates to whichever sub-view is shown, then rebuilds SharedObject.Entity.ScheduleTask
        /// so it holds only what the server must apply. For example, with stored tasks A("1"),
        /// B("2") and unsaved C, and a list holding dirty "1" and new D, the result is A, B (marked
        /// deleted) and D.
        /// </summary>
        public void SetSave()
        {
            if (SelectedTab != null)
            {
                //To add condition monitoring data to sharedObject
                if (SelectedTab.GetType() == typeof(ConditionBasedMonitoringJobViewModel))
                    ((ConditionBasedMonitoringJobViewModel)SelectedTab).SetSave();

                if (SelectedTab.GetType() == typeof(NonConditionBasedMonitoringJobViewModel))
                    ((NonConditionBasedMonitoringJobViewModel)SelectedTab).SetSave();

                // The list is created before the merge so the later Remove, AddRange and ForEach
                // calls have a target.
                if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.ScheduleTask == null)
                    SharedObject.Entity.ScheduleTask = new List<ScheduleTask>();

                if (this.ComponentMappedList != null && this.ComponentMappedList.Any())
                {
                    //Deleting the records which are newly added and removed and not saved to server
                    if (SharedObject.Entity.ScheduleTask.Any(x => string.IsNullOrWhiteSpace(x.PstId)))
                    {
                        // ToList copies the matches so removal does not modify the sequence being
                        // enumerated.
                        foreach (var i in SharedObject.Entity.ScheduleTask.Where(x => string.IsNullOrWhiteSpace(x.PstId)).ToList())
                        {
                            SharedObject.Entity.ScheduleTask.Remove(i);
                        }

                    }

                    //Making mapped components as deleted, which are removed from EditMappedComponents page and not saved to server
                    if (SharedObject.Entity.ScheduleTask != null && SharedObject.Entity.ScheduleTask.Any())
                    {
                        // Stored tasks whose PstId is missing from the list were removed by the
                        // user. They are kept but flagged IsDeleted so the server deletes them.
                        var pstIdsForDelete = SharedObject.Entity.ScheduleTask.Where(y => !string.IsNullOrWhiteSpace(y.PstId) && !this.ComponentMappedList.Select(x => x.PstId).ToList().Contains(y.PstId)).Select(z => z.PstId).ToList();
                        if (pstIdsForDelete != null && pstIdsForDelete.Any())
                        {
                            foreach (var pstIdForDelete in pstIdsForDelete)
                            {
                                var scheduleTask = SharedObject.Entity.ScheduleTask.Where(x => x.PstId == pstIdForDelete).FirstOrDefault();
                                scheduleTask.IsDeleted = true;
                            }
                        }
                    }

                    //Adding records newly added and made changes from EditMappedComponent page.
                    SharedObject.Entity.ScheduleTask.AddRange(this.ComponentMappedList.Where(y => string.IsNullOrWhiteSpace(y.PstId)).Select(x => x.Entity).ToList());

                    //Update records with changes and removed from EditMappedComponent page.
                    List<string> scheduleTaskIds = this.ComponentMappedList.Where(x => x.IsDirty || x.IsDeleted || string.IsNullOrWhiteSpace(x.PstId)).Select(x => x.PstId).ToList();
                    // The rebuild below keeps list entries that are dirty, deleted or new, plus
                    // stored tasks flagged deleted. Clean unchanged tasks are dropped from the
                    // payload. New entries contribute a blank id, which is why blank PstIds are
                    // also kept.
                    if (SharedObject.Entity.ScheduleTask != null && SharedObject.Entity.ScheduleTask.Any() && scheduleTaskIds != null)
                    {
                        if (scheduleTaskIds.Any())
                        {
                            SharedObject.Entity.ScheduleTask = SharedObject.Entity.ScheduleTask.Where(x => (scheduleTaskIds.Contains(x.PstId) || x.IsDeleted) || string.IsNullOrWhiteSpace(x.PstId)).ToList();
                        }
                        else if (SharedObject.Entity.ScheduleTask.Any(x => x.IsDeleted))
                        {
                            // Nothing in the list changed, so only deletions remain to send.
                            SharedObject.Entity.ScheduleTask = SharedObject.Entity.ScheduleTask.Where(x => x.IsDeleted).ToList();
                        }
                        else
                        {
                            // No changes and no deletions: null means nothing to save for mapped
                            // components.
                            SharedObject.Entity.ScheduleTask = null;
                        }
                    }
                }
                else
                {
                    //Remove all the mapped components
                    if (SharedObject.Entity.ScheduleTask != null && SharedObject.Entity.ScheduleTask.Any())
                    {
                        // An empty list means every stored mapping was removed, so each stored
                        // task is flagged deleted instead of being dropped.
                        SharedObject.Entity.ScheduleTask.ForEach(x => x.IsDeleted = true);
                    }
                }
            }
        }

        /// <summary>
        /// Sets viewmodel to edit mode
        /// </summary>
        public void SetEditMode()
        {
            // The tab is switched first, which also updates the component list, and then each
            // sub-view that exists enters edit mode.
            IsInEditMode = true;
            if (_cbm != null)
                _cbm.SetEditMode();
            if (_noncbm != null)
                _noncbm.SetEditMode();
        }

        /// <summary>
        ///  Sets non condition based montoring condition job mode to edit mode
        /// </summary>
        public void SetNonCBMEditMode()
        {
            // Re-applies the current edit mode and the interval permission to the
            // non-condition-based view. This is needed because the constructor set them before
            // edit mode was known.
            if (_noncbm != null)
            {
                _noncbm.IsInEditMode = IsInEditMode;
                _noncbm.CanUpdateInvervalValues = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "F2A3CE88-3E51-4D8D-9577-01AEABBA609A").Permission && IsInEditMode;
            }
        }

        /// <summary>
        /// To invoke OnIsTabSelectedChanged event to enable/Disable the toolbar buttons
        /// </summary>
        protected override void OnSelected()
        {
            // The callback fires only when the tab is selected, not when it is deselected. The
            // base class still runs in both cases.
            if (this.IsSelected && OnIsTabSelectedChanged != null)
                OnIsTabSelectedChanged();

            base.OnSelected();
        }
        #region Validation

        /// <summary>
        /// Returns true if the job has any active calendar interval, or any active running-hours,
        /// revolution or event-per-month counter interval. Interval values are not checked here,
        /// unlike in Validate. A null interval list returns false.
        /// </summary>
        public bool ValidateCounter()
        {
            bool returnValue = true;
            bool ishmCounter = false;
            bool isrevCounter = false;
            bool iscntCounter = false;
            bool isTime = false;

            if (SharedObject.Entity.JobIntervalValue != null)
            {
                // Calendar-based intervals take precedence. If any active one exists, the counter
                // intervals are not examined.
                List<JobIntervalValue> intervalData = SharedObject.Entity.JobIntervalValue.Where(x => x.IsCalendarBased == true && !x.IsDeleted).ToList();

                if (intervalData != null && intervalData.Any() && intervalData.Any(x => x.IsCalendarBased == true))
                {
                    isTime = true;
                }
                else
                {
                    intervalData = SharedObject.Entity.JobIntervalValue.Where(x => x.IsCalendarBased == false && !x.IsDeleted).ToList();

                    if (intervalData != null && intervalData.Any())
                    {
                        ishmCounter = intervalData.Any(x => !string.IsNullOrWhiteSpace(x.PjiId) && x.PjiId.Equals(EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours)));
                        isrevCounter = intervalData.Any(x => !string.IsNullOrWhiteSpace(x.PjiId) && x.PjiId.Equals(EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution)));
                        iscntCounter = intervalData.Any(x => !string.IsNullOrWhiteSpace(x.PjiId) && x.PjiId.Equals(EnumsHelper.GetKeyValue(CounterIntervalTypes.EventPerMonth)));
                    }
                }
            }

            // For example, a job whose only active interval is a revolution counter gives
            // isrevCounter true, so the result is true.
            returnValue = isTime || ishmCounter || isrevCounter || iscntCounter;
            return returnValue;
        }

        /// <summary>
        /// Checks that every mapped component can be driven by the job's counter intervals, then
        /// runs each component's own validation. A calendar interval skips the counter check
        /// entirely.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;
            bool ishmCounter = false;
            bool isrevCounter = false;
            bool iscntCounter = false;
            bool isTime = false;

            if (SharedObject.Entity.JobIntervalValue != null)
            {
                List<JobIntervalValue> intervalData = SharedObject.Entity.JobIntervalValue.Where(x => x.IsCalendarBased == true && !x.IsDeleted).ToList();

                if (intervalData != null && intervalData.Any() && intervalData.Any(x => x.IsCalendarBased == true))
                {
                    isTime = true;
                }
                else
                {
                    intervalData = SharedObject.Entity.JobIntervalValue.Where(x => x.IsCalendarBased == false && !x.IsDeleted).ToList();

                    if (intervalData != null && intervalData.Any())
                    {
                        // A counter type counts only if its first matching active interval has a
                        // value above 0. A running-hours interval of 0 leaves ishmCounter false.
                        ishmCounter = intervalData.Any(x => !string.IsNullOrWhiteSpace(x.PjiId) && x.PjiId.Equals(EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours))) ? intervalData.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.PjiId) && x.PjiId.Equals(EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours))).IntervalValue > 0 : false;
                        isrevCounter = intervalData.Any(x => !string.IsNullOrWhiteSpace(x.PjiId) && x.PjiId.Equals(EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution))) ? intervalData.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.PjiId) && x.PjiId.Equals(EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution))).IntervalValue > 0 : false;
                        iscntCounter = intervalData.Any(x => !string.IsNullOrWhiteSpace(x.PjiId) && x.PjiId.Equals(EnumsHelper.GetKeyValue(CounterIntervalTypes.EventPerMonth))) ? intervalData.FirstOrDefault(x => !string.IsNullOrWhiteSpace(x.PjiId) && x.PjiId.Equals(EnumsHelper.GetKeyValue(CounterIntervalTypes.EventPerMonth))).IntervalValue > 0 : false;
                    }
                }
            }

            // With no calendar interval, each component needs at least one counter flag matching
            // an enabled counter type. For example, if the job has running hours of 500 and a
            // component is only a revolution counter, its count stays 0 and the check fails. If no
            // counter is enabled at all, any mapped component fails.
            if (!isTime)
            {

                foreach (ScheduleTaskViewModel scheduleTask in ComponentMappedList.ToList())
                {
                    int countOfIsSameCounter = 0;

                    if (ishmCounter && scheduleTask.IsRunningHoursCounter.HasValue && scheduleTask.IsRunningHoursCounter.Value)
                    {
                        countOfIsSameCounter++;
                    }
                    if (isrevCounter && scheduleTask.IsRevolutionCounter.HasValue && scheduleTask.IsRevolutionCounter.Value)
                    {
                        countOfIsSameCounter++;
                    }
                    if (iscntCounter && scheduleTask.IsEventCounter.HasValue && scheduleTask.IsEventCounter.Value)
                    {
                        countOfIsSameCounter++;
                    }
                    if (countOfIsSameCounter == 0)
                    {
                        // Only the first mismatch is reported; the loop stops after one alert.
                        base.VMService.DialogService.AlertOnUI(MessageType.Error, "One or more mapped component counter type does not match with job interval counter type.");
                        isValid = false;
                        break;
                    }
                }
            }
            // Calling x.Validate() before the && makes every component validate, even after
            // isValid has become false.
            ComponentMappedList.ToList().ForEach(x => isValid = x.Validate() && isValid);

            return isValid;
        }
        #endregion Validation
        #endregion Instance methods

        /// <summary>
        /// Undoes the constructor's subscriptions and disposes the list and the sub-views. After
        /// this call, the instance is not meant for reuse.
        /// </summary>
        public override void Cleanup()
        {
            //Cleaning up data
            Messenger.Default.Unregister<MaintenanceAttributeLookup>(this, Constant.ComponentMappingTabToken, SetIntervalData);
            Messenger.Default.Unregister<ConditionBasedMonitoringParameters?>(this, "ConditionBasedMonitoringJob", JobClassSelectionChanged);

            // Dropping the callbacks releases references to the owner.
            if (ValueChanged != null)
                ValueChanged = null;

            if (OnIsTabSelectedChanged != null)
                OnIsTabSelectedChanged = null;

            if (ComponentMappedList != null)
            {
                this.ComponentMappedList.Cleanup();
                this.ComponentMappedList = null;
            }

            if (this._noncbm != null)
            {
                this._noncbm.Cleanup();
                this._noncbm = null;
            }

            if (this._cbm != null)
            {
                this._cbm.Cleanup();
                this._cbm = null;
            }

            // SelectedTab is cleaned and set to null last, after the sub-views, and then the base
            // cleanup runs.
            if (SelectedTab != null)
            {
                SelectedTab.Cleanup();
                SelectedTab = null;
            }

            base.Cleanup();
        }
    }
}

/*
 * Drives a schedule-task view model over a ScheduleTask entity: it loads the entity into the view
 * model, reacts to property edits, merges staff changes and validates before saving. OnInitialised
 * copies entity values into backing fields and builds the rank lookup. It then sets up either the
 * condition-based monitoring collections (vibration, temperature, fluid or debris) or, for other
 * tasks, the staff, spare and resource lists. Most change hooks are empty or only call
 * RaiseValuesChanged; the responsible-department hook also resets the responsibility and
 * approvers. Validate picks its checks by _cbmTaskId, alerts on failures and folds the base rules
 * into IsInValid.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    #region Using Directives

    using GalaSoft.MvvmLight.Command;
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using EvraTo.Contracts;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared.Contracts.Crew;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModel.Attachments;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
    #endregion

    public partial class ScheduleTaskViewModel : BaseEntityWrapper<ScheduleTask>
    {
        /// <summary>
        /// Merges incoming staff rows into StaffList. A row is matched on TmrId and RnkId against
        /// live rows. A match is either flagged deleted or has its ManHours replaced, and any row
        /// without a match is appended. Example: StaffList holds (T1, R2, 8h); incoming (T1, R2,
        /// 5h) changes that row to 5h, while incoming (T1, R3, 4h) adds a new row.
        /// </summary>
        private void AddNewStaff(List<TaskMappedRanks> addedStaff)
        {
            foreach (var staff in addedStaff)
            {
                // Both branches add unmatched rows. This check only skips the search when the list
                // is empty.
                if (StaffList.Any())
                {
                    // Rows already flagged deleted never match, so a pair that was deleted earlier
                    // comes back as a fresh row instead of being un-deleted.
                    var matchedStaff = StaffList.FirstOrDefault(x => x.TmrId == staff.TmrId && x.RnkId == staff.RnkId && !x.IsDeleted);
                    if (matchedStaff != null)
                    {
                        // A deletion only sets the flag on the existing row; its man hours keep
                        // their old value.
                        if (staff.IsDeleted)
                        {
                            matchedStaff.IsDeleted = staff.IsDeleted;
                        }
                        else
                        {
                            matchedStaff.ManHours = staff.ManHours;
                        }
                    }
                    else
                    {
                        StaffList.AddMappedRank(new TaskMappedRanksViewModel(staff, NavigationContext));
                    }
                }
                else
                {
                    StaffList.AddMappedRank(new TaskMappedRanksViewModel(staff, NavigationContext));
                }
            }
        }

        /// <summary>
        /// Soft-deletes every row by setting IsDeleted, so the rows stay in the collection with the
        /// flag. When the list is empty it does nothing and raises no change.
        /// </summary>
        private void DeleteAllStaff()
        {
            if (StaffList.Any())
            {
                // Flags are set on a copy of the rows, so the collection itself is not enumerated
                // while items change.
                StaffList.ToList().ForEach((staff) => staff.IsDeleted = true);
                // After the flags change, the collection is marked dirty and the value change is
                // raised.
                StaffList.AddIsDirty();
                RaiseValuesChanged();
            }
        }

        partial void OnCreated();
        partial void OnCreated()
        {
        }

        partial void OnInitialised();
        /// <summary>
        /// Copies entity state into backing fields and builds the child collections for the task
        /// kind. Fields are written directly and notifications raised by hand. AddValidations runs
        /// last, after every field it may read is set.
        /// </summary>
        partial void OnInitialised()
        {
            // The lookup calls OnSelectedRankChanged on selection and is filtered to the current
            // responsible department; OnResponsibleDepartmentIdChanged keeps that filter in step
            // later.
            RankLookup = new RankLookupControlViewModel(this.NavigationContext, OnSelectedRankChanged)
            {
                DepartmentId = this.ResponsibleDepartmentId
            };

            _lastCompletedDate = this.Entity.LastCompleteDate;
            if (this.Entity != null)
            {
                if (this.Entity.TaskSparePart != null)
                {
                    // The spare count is cached in the backing field, and its notification is
                    // raised here instead of going through the property.
                    _noOfSpares = Entity.TaskSparePart.Count();
                    RaisePropertyChanged(() => NoOfSpares);
                }

                // Convert.ToBoolean turns a null IsCritical into false, so an unset flag reads as
                // not critical.
                _isScheduleTaskCritical = Convert.ToBoolean(this.Entity.IsCritical);
                if (this.Entity != null && this.Entity.ExtraInfo != null)
                {
                    // The two contractor flags are opposites: null or false gives NotRequired true
                    // and Required false; only true gives Required true.
                    _externalContractorNotRequired = !this.Entity.ExtraInfo.ExternalContractorRequired.HasValue || !this.Entity.ExtraInfo.ExternalContractorRequired.Value;

                    _externalContractorRequired = (this.Entity.ExtraInfo.ExternalContractorRequired.HasValue && this.Entity.ExtraInfo.ExternalContractorRequired.Value);

                    RaisePropertyChanged(() => ExternalContractorRequired);
                    RaisePropertyChanged(() => ExternalContractorNotRequired);
                }
                else
                {
                    // Without ExtraInfo only NotRequired is set and raised; Required keeps its
                    // default.
                    _externalContractorNotRequired = true;
                    RaisePropertyChanged(() => ExternalContractorNotRequired);
                }

                // Previous and current approver start equal to the entity value.
                _previousApproverId = this.Entity.ApproverRankId;
                _approverRankId = this.Entity.ApproverRankId;
                RaisePropertyChanged(() => ApproverRankId);
                // Set through the property rather than the backing field, so its setter logic
                // runs.
                this.SystemAreaId = this.Entity.PgrId;

                if (_isCbmTask)
                {
                    // For a saved task (PstId set) the flag is cleared so SetVibrationAnalysisData
                    // does not raise a value change while loading stored data.
                    if (!string.IsNullOrEmpty(this.PstId))
                    {
                        _isVibrationLoaded = false;
                    }
                    IsCbmEdit = !string.IsNullOrWhiteSpace(this.PstId);
                    // An existing ConditionJobList is kept; one is only created when none exists
                    // yet.
                    if (ConditionJobList == null)
                    {
                        ConditionJobList = new ConditionalJobAddEditViewModel(NavigationContext);
                    }

                    // The monitoring type is chosen by comparing _cbmTaskId with enum key values.
                    // Thermographic analysis has no setup here, and any other key sets up nothing
                    // further.
                    if (_cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.VibrationAnalysis))
                    {
                        SetVibrationAnalysisData();
                    }
                    else if (_cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.TemperatureMonitoring))
                    {
                        // Temperature points are built from the entity's parameter values and
                        // report selection and value edits back through these callbacks.
                        MeasurementPointList = new MeasurementPointCollectionViewModel(NavigationContext, this.Entity.CBMTaskParameterValue)
                        {
                            SelectionChanged = RaiseSelectionChanged,
                            MeasurementPointVauesChanges = RaiseValuesChanged
                        };
                    }
                    else if (_cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysis) || _cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.DebrisMonitoring))
                    {
                        // Fluid and debris monitoring share one setup.
                        SetFluidAnalysisData();
                    }
                }
                else
                {
                    // An existing StaffList is reused, while the spare and resource lists are
                    // always replaced with new, empty ones.
                    if (StaffList == null) StaffList = new StaffCollectionViewModel(NavigationContext);
                    RequiredSpareList = new SpecialisedObservableCollection<SearchPartResponseViewModel>();
                    AvailableResourceRequiredList = new RankScrollCollectionViewModel(NavigationContext);
                    AvailableResourceRequiredList.SelectedItemChanged += SetAvailableResourceSeletedItem;
                    //Get Staff
                    if (!string.IsNullOrWhiteSpace(this.PstId))
                    {
                        // Only saved tasks load mapped ranks. Deleted ones are skipped, and each
                        // row reports man-hour and cost edits through
                        // OnManHoursAndCostValueChanged. The backing field is filled, and the
                        // StaffList notification is raised after this block.
                        _staffList.AddMappedRankList(Entity.TaskMappedRanks.Where(x => !(x.IsDeleted)).Select(x => new TaskMappedRanksViewModel(x, NavigationContext) { ExternalChanges = OnManHoursAndCostValueChanged }).ToList());
                        GetRequiredSpareData();
                    }
                    RaisePropertyChanged(() => StaffList);
                }

            }
            // The responsibility item is built from the entity's rank id and description, so it
            // shows without a lookup round trip.
            _selectedResponsibility = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse() { RankId = Entity.ResponsibleRankId, RankDescription = Entity.ResponsibleRank }, this.NavigationContext);
            RaisePropertyChanged(() => SelectedResponsibility);
            var lstIntervalTypeTask = GetIntervalTypes();
            AddValidations();
        }

        /// <summary>
        /// Fills VibrationList from the entity's parameter values. Values are grouped by Section
        /// and SectionNumber, one inner list per group. Example: values tagged (A,1), (A,1), (B,1)
        /// give two lists of 2 and 1 entries. With no stored values the list stays empty.
        /// </summary>
        private void SetVibrationAnalysisData()
        {
            VibrationList = new VibrationParamterAddEditCollection(NavigationContext, false)
            {
                ParamterCheckedValueChanged = RaiseValuesChanged
            };

            var cbmParamters = new List<List<CBMTaskParameterValue>>();
            if (Entity.CBMTaskParameterValue != null && Entity.CBMTaskParameterValue.Any())
            {
                cbmParamters = new List<List<CBMTaskParameterValue>>();
                var paramtersList = Entity.CBMTaskParameterValue.ToList().GroupBy(x => new { x.Section, x.SectionNumber }).ToList();

                foreach (var item in paramtersList)
                {
                    cbmParamters.Add(item.ToList());
                }

                VibrationList.SetVibrationList(cbmParamters);
            }
            // Values changed is raised only from the second call on; the first call during load
            // only sets the flag.
            if (_isVibrationLoaded)
            {
                RaiseValuesChanged();
            }
            _isVibrationLoaded = true;
            // A saved task with no PttId shows the label "User Defined". Otherwise the standard is
            // PttId, which can be null for a new task.
            _selectedStandardId = (PttId == null && !string.IsNullOrWhiteSpace(this.PstId)) ? "User Defined" : PttId;
            RaisePropertyChanged(() => SelectedStandardId);
        }

        /// <summary>
        /// Hooks with empty bodies leave these properties with no extra behaviour on change; a hook
        /// needs a body here for a change to have side effects.
        /// </summary>
        partial void OnPstIdChanging(ref string value);
        partial void OnPstIdChanging(ref string value) { }
        partial void OnPstIdChanged();
        partial void OnPstIdChanged() { }

        partial void OnPtrIdChanging(ref string value);
        partial void OnPtrIdChanging(ref string value) { }
        partial void OnPtrIdChanged();
        partial void OnPtrIdChanged() { }

        partial void OnComponentNameChanging(ref string value);
        partial void OnComponentNameChanging(ref string value) { }
        partial void OnComponentNameChanged();
        partial void OnComponentNameChanged() { }

        partial void OnPositionChanging(ref string value);
        partial void OnPositionChanging(ref string value) { }
        partial void OnPositionChanged();
        partial void OnPositionChanged() { }

        partial void OnClassCodeChanging(ref string value);
        partial void OnClassCodeChanging(ref string value) { }
        partial void OnClassCodeChanged();
        partial void OnClassCodeChanged() { }

        partial void OnComponentTypeChanging(ref string value);
        partial void OnComponentTypeChanging(ref string value) { }
        partial void OnComponentTypeChanged();
        partial void OnComponentTypeChanged() { }

        partial void OnMakerChanging(ref string value);
        partial void OnMakerChanging(ref string value) { }
        partial void OnMakerChanged();
        partial void OnMakerChanged() { }

        partial void OnIsCriticalChanging(ref bool? value);
        partial void OnIsCriticalChanging(ref bool? value) { }
        partial void OnIsCriticalChanged();
        partial void OnIsCriticalChanged() { }

        partial void OnIsRunningHoursCounterChanging(ref bool? value);
        partial void OnIsRunningHoursCounterChanging(ref bool? value) { }
        partial void OnIsRunningHoursCounterChanged();
        partial void OnIsRunningHoursCounterChanged() { }

        partial void OnIsRevolutionCounterChanging(ref bool? value);
        partial void OnIsRevolutionCounterChanging(ref bool? value) { }
        partial void OnIsRevolutionCounterChanged();
        partial void OnIsRevolutionCounterChanged() { }

        partial void OnIsEventCounterChanging(ref bool? value);
        partial void OnIsEventCounterChanging(ref bool? value) { }
        partial void OnIsEventCounterChanged();
        partial void OnIsEventCounterChanged() { }

        partial void OnResponsibleDepartmentIdChanging(ref string value);
        partial void OnResponsibleDepartmentIdChanging(ref string value) { }
        partial void OnResponsibleDepartmentIdChanged();
        /// <summary>
        /// A new department clears the selected responsibility, so a rank chosen under the old
        /// department does not stay selected. It also copies the department to AddStaffDepartmentId
        /// and updates the lookup filter. RankLookup is null until OnInitialised has run.
        /// </summary>
        partial void OnResponsibleDepartmentIdChanged()
        {
            AddStaffDepartmentId = ResponsibleDepartmentId;
            _selectedResponsibility = null;
            RaisePropertyChanged(() => SelectedResponsibility);
            if (RankLookup != null)
                RankLookup.DepartmentId = this.ResponsibleDepartmentId;
            // Reloads the approver list for the new department before the values-changed
            // notification.
            var lstApprover = GetApproverList();
            RaiseValuesChanged();
        }

        partial void OnResponsibleRankChanged();
        /// <summary>
        /// This hook, and the approver and last-complete-date hooks after it, only flag that values
        /// changed.
        /// </summary>
        partial void OnResponsibleRankChanged()
        {
            RaiseValuesChanged();
        }

        partial void OnApproverRankIdChanged();
        partial void OnApproverRankIdChanged()
        {
            RaiseValuesChanged();
        }

        partial void OnLastCompleteDateChanged();
        partial void OnLastCompleteDateChanged()
        {
            RaiseValuesChanged();
        }
        partial void OnResponsibleDepartmentChanging(ref string value);
        partial void OnResponsibleDepartmentChanging(ref string value) { }
        partial void OnResponsibleDepartmentChanged();
        partial void OnResponsibleDepartmentChanged() { }

        partial void OnResponsibleRankIdChanging(ref string value);
        partial void OnResponsibleRankIdChanging(ref string value) { }
        partial void OnResponsibleRankIdChanged();
        partial void OnResponsibleRankIdChanged() { }

        partial void OnResponsibleRankChanging(ref string value);
        partial void OnResponsibleRankChanging(ref string value) { }

        partial void OnStaffTypeIdChanging(ref string value);
        partial void OnStaffTypeIdChanging(ref string value) { }
        partial void OnStaffTypeIdChanged();
        partial void OnStaffTypeIdChanged() { }

        partial void OnStaffTypeChanging(ref string value);
        partial void OnStaffTypeChanging(ref string value) { }
        partial void OnStaffTypeChanged();
        partial void OnStaffTypeChanged() { }

        partial void OnLastCompleteDateChanging(ref DateTime value);
        partial void OnLastCompleteDateChanging(ref DateTime value) { }

        partial void OnLastRunningHoursChanging(ref int? value);
        partial void OnLastRunningHoursChanging(ref int? value) { }
        partial void OnLastRunningHoursChanged();
        /// <summary>
        /// Last running hours, revolutions and events, and both tolerance values, each only raise
        /// values changed when edited.
        /// </summary>
        partial void OnLastRunningHoursChanged()
        {
            RaiseValuesChanged();
        }

        partial void OnLastRevolutionChanging(ref int? value);
        partial void OnLastRevolutionChanging(ref int? value) { }
        partial void OnLastRevolutionChanged();
        partial void OnLastRevolutionChanged()
        {
            RaiseValuesChanged();
        }

        partial void OnLastEventChanging(ref int? value);
        partial void OnLastEventChanging(ref int? value) { }
        partial void OnLastEventChanged();
        partial void OnLastEventChanged()
        {
            RaiseValuesChanged();
        }

        partial void OnToleranceTypeIdChanging(ref string value);
        partial void OnToleranceTypeIdChanging(ref string value) { }
        partial void OnToleranceTypeIdChanged();
        partial void OnToleranceTypeIdChanged() { }

        partial void OnToleranceTypeChanging(ref string value);
        partial void OnToleranceTypeChanging(ref string value) { }
        partial void OnToleranceTypeChanged();
        partial void OnToleranceTypeChanged() { }

        partial void OnToleranceValueChanging(ref int? value);
        partial void OnToleranceValueChanging(ref int? value) { }
        partial void OnToleranceValueChanged();
        partial void OnToleranceValueChanged()
        {
            RaiseValuesChanged();
        }

        partial void OnToleranceToValueChanging(ref int? value);
        partial void OnToleranceToValueChanging(ref int? value) { }
        partial void OnToleranceToValueChanged();
        partial void OnToleranceToValueChanged()
        {
            RaiseValuesChanged();
        }

        partial void OnApproverRankIdChanging(ref string value);
        partial void OnApproverRankIdChanging(ref string value) { }

        partial void OnApproverRankChanging(ref string value);
        partial void OnApproverRankChanging(ref string value) { }
        partial void OnApproverRankChanged();
        partial void OnApproverRankChanged() { }

        partial void OnIsDeletedChanging(ref bool value);
        partial void OnIsDeletedChanging(ref bool value) { }
        partial void OnIsDeletedChanged();
        partial void OnIsDeletedChanged() { }

        partial void OnPttIdChanging(ref string value);
        partial void OnPttIdChanging(ref string value) { }
        partial void OnPttIdChanged();
        partial void OnPttIdChanged() { }

        partial void OnJobIntervalTypeIdChanging(ref string value);
        partial void OnJobIntervalTypeIdChanging(ref string value) { }
        partial void OnJobIntervalTypeIdChanged();
        partial void OnJobIntervalTypeIdChanged() { }

        partial void OnJobScheduleIdChanging(ref string value);
        partial void OnJobScheduleIdChanging(ref string value) { }
        partial void OnJobScheduleIdChanged();
        partial void OnJobScheduleIdChanged() { }

        partial void OnScheduleBasedOnIdChanging(ref string value);
        partial void OnScheduleBasedOnIdChanging(ref string value) { }
        partial void OnScheduleBasedOnIdChanged();
        partial void OnScheduleBasedOnIdChanged() { }

        partial void OnIsCompletedOnceChanged();
        partial void OnIsCompletedOnceChanged() { }

        partial void OnIsCompletedOnceChanging(ref bool value);
        partial void OnIsCompletedOnceChanging(ref bool value) { }

        /// <summary>
        /// Only the checks for the current monitoring type run; a task with no monitoring type
        /// (_cbmTaskId empty) is checked for spare quantities and man hours instead. The base rules
        /// always run, and IsInValid records the combined result.
        /// </summary>
        public override bool Validate()
        {
            // Starts valid. Each branch can only turn it false, and a type key not listed here
            // leaves it true.
            var isValid = true;
            if (_cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.VibrationAnalysis))
            {
                // A null VibrationList skips every vibration check, so the task passes this part.
                if (VibrationList != null)
                {
                    // The three vibration checks are exclusive: only the first failing one alerts.
                    if (!VibrationList.Any(x => !x.IsDeleted))
                    {
                        isValid = false;
                        this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "At least one measurement points should be added at some location.");
                    }
                    else if (VibrationList.Any(x => !x.IsValid))
                    {
                        isValid = false;
                        this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Measurement points has some invalid values");

                    }
                    else if (VibrationList != null && VibrationList.Any(x => !x.IsDeleted))
                    {
                        // Each live location needs at least one of its ten parameter boxes
                        // checked. The loop stops at the first location with none, so the alert
                        // shows once. Example: L1 has AxialDisp checked and L2 has nothing, so the
                        // loop ends at L2 with isValid false.
                        foreach (var item in VibrationList.Where(x => !x.IsDeleted).ToList())
                        {
                            isValid = (item.AxialDisp.IsParamterChecked || item.AxialAcce.IsParamterChecked || item.AxialVelocity.IsParamterChecked
                                || item.HorizontalDisp.IsParamterChecked || item.HorizontalAcce.IsParamterChecked || item.HorizontalVelocity.IsParamterChecked
                                || item.VerticalDisp.IsParamterChecked || item.VerticalAcce.IsParamterChecked || item.VerticalVelocity.IsParamterChecked
                                || item.RmsVelocity.IsParamterChecked);
                            if (!isValid)
                            {
                                break;
                            }
                        }
                        if (!isValid)
                        {
                            this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "At least one measurement point should be selected for each location.");
                        }
                    }
                }
            }
            else if (_cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.ThermographicAnalysis))
            {
                // Thermographic tasks need at least one non-deleted image in Items; a null Items
                // fails too.
                if (Items == null || !Items.Any(x => !x.IsDeleted))
                {
                    isValid = false;
                    this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "At least one image should be added.");
                }
            }
            else if (_cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysis))
            {
                // Only a list that exists but has no live entries fails; a null list passes.
                // Debris monitoring checks the same list with its own message.
                if (FuelOilParameterList != null && !FuelOilParameterList.Any(x => !x.IsDeleted))
                {
                    isValid = false;
                    this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "At least one fuel oil parameter should be present.");
                }
            }
            else if (_cbmTaskId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.DebrisMonitoring))
            {
                if (FuelOilParameterList != null && !FuelOilParameterList.Any(x => !x.IsDeleted))
                {
                    isValid = false;
                    this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "At least one lube oil parameter should be present.");
                }
            }
            else if (string.IsNullOrWhiteSpace(_cbmTaskId))
            {
                // The spare check is called before the && is evaluated, and the man-hour check the
                // same way. Both always run, so both alerts can show together.
                isValid = !IsAnySpareQuantityZero() && isValid;
                isValid = !IsAnyManHourZero() && isValid;
            }
            // base.Validate is evaluated first, so the base rules run even when a check above has
            // failed.
            IsInValid = !(base.Validate() && isValid);
            return !Convert.ToBoolean(IsInValid);
        }

        private bool IsAnyManHourZero()
        {
            // Deleted rows are ignored; zero and negative hours are rejected.
            if (StaffList != null && StaffList.Any(rank => !rank.IsDeleted && rank.ManHours <= 0))
            {
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Man hours should be greater than zero.");
                return true;
            }
            return false;
        }

        private bool IsAnySpareQuantityZero()
        {
            // A live spare fails when its quantity is null or below 1. Example: null or 0 fails, 1
            // passes; deleted spares are ignored.
            if (RequiredSpareList != null && RequiredSpareList.Any(spare => !spare.IsDeleted && (spare.QuantityRequired == null || spare.QuantityRequired.Value < 1)))
            {
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Quantity required should be greater than zero.");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Refreshes CanExecute on the fuel-parameter and image-viewing commands, each only if it
        /// has been created, then lets the base refresh its own commands.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (this.GetFuelParamterListCommand != null)
            {
                GetFuelParamterListCommand.RaiseCanExecuteChanged();
            }
            if (this.ViewImagesCommand != null)
            {
                ViewImagesCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
    }
}

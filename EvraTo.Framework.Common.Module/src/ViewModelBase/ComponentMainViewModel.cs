/*
 * Wraps a ComponentMain entity for editing: each property setter writes through to Entity, marks
 * the wrapper dirty only when the value really changes, and raises a change notification. The
 * three counter flags pass through a Changing hook that refreshes the job-mapping flags via
 * CheckCounterJobsMapped and can veto turning a counter off, then a Changed hook that updates
 * reading visibility, invokes the public Action callbacks and broadcasts the new value over the
 * MvvmLight Messenger. OnInitialised derives the starting UI state from the wrapped entity and
 * registers validation rules last. ExecuteSave and UnmapGrades call the vessel data services
 * asynchronously and copy results back into view-model state.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Messaging;
    using Microsoft.Practices.Prism.ViewModel;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.DataServices.Shared.Utilities;
    using EvraTo.Framework.Common.Model;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.Model.Marine.PMSComponent;
    using EvraTo.Framework.Common.Module.ViewModel.LubeOil;
    using JobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType;

    /// <summary>
    /// Component Main Entity Wrapper class.
    /// </summary>
    public partial class ComponentMainViewModel : BaseEntityWrapper<ComponentMain>
    {
        #region Public Events

        /// <summary>
        /// Plain Action fields, not events, so the host assigns a single handler each; the Changed
        /// hooks below invoke them with null-conditional calls, and Cleanup clears only
        /// OnEquipmentUsesLubeOilChangedAction.
        /// </summary>
        public Action OnIsCaptureCounterReadingsChange;
        public Action OnRunningHoursSelectionChanged;
        public Action OnRevolutionSelectionChanged;
        public Action OnEventsSelectionChanged;
        public Action OnODSContainingSelectionChanged;
        public Action OnIsDuelFuelApplicableChanged;
        public Action OnEquipmentUsesLubeOilChangedAction;
        #endregion

        #region Private Members
        /// <summary>
        /// Cached results of CheckCounterJobsMapped; the counter Changing hooks recompute them
        /// before each check, so they reflect the schedule tasks at that moment.
        /// </summary>
        private bool _hasCounterJobsMapped = false;
        private bool _hasRunningHoursJobsMapped = false;
        private bool _hasEventsJobsMapped = false;
        private bool _hasRevolutionsJobsMapped = false;
        /// <summary>
        /// Holds the loaded DateOfInstallation for components that already have a PtrId; stays null
        /// for components without one.
        /// </summary>
        private DateTime? _previousDateOfInstallation = null;
        private bool _isHDMComponent;
        private string _alternativeNumberDescription;
        private bool _isWarrantyPresent;
        private bool _isCaptureCounterReadings;
        private bool _isRunningHoursLastCounterReadingVisible = false;
        private bool _isRevolutionLastCounterReadingVisible = false;
        private bool _isEventsCounterReadingVisible = false;
        private bool _isInViewMode;
        private bool _hasGeneralTabRights;
        private bool _isClassSocietyEnabled;
        private bool _isCopyComponent;
        private DateTime? _vesselBuiltDate;
        private int? _lastRunningHours;
        private DateTime? _lastRunningHrsDate;
        private bool _showUpdateRunningHours;
        private List<LubeOilComponentGradeDetailViewModel> _lubeOilComponentGradeDetailList;
        private double? _mainEngineSystemOil;
        private int _attachmentAndLinksCount;
        private bool _viewInspectionFindings;
        private bool _showComponentCodeColumn;
        private int _componentNameMaxLength;
        private bool _isComponentNameIbuttonVisible;
        #endregion

        #region Public Properties
        /// <summary>
        /// Public field, so assigning it raises no change notification and does not mark the
        /// wrapper dirty.
        /// </summary>
        public List<ComponentAttributeDetail> SelectedFuelModes;
        #endregion Public Properties

        #region Private Properties

        #region AsycSave
        /// <summary>
        /// Sends the entity to SaveComponentDetail and, on a non-null result, copies the returned
        /// PtrId into the wrapped Entity. Reassigning the entity parameter only changes the local
        /// variable, so PtrId is the only value from the response written back to Entity.
        /// </summary>
        protected async override Task<UpdateResponse<ComponentMain>> ExecuteSave(ComponentMain entity, System.Threading.CancellationToken token)
        {
            UpdateResponse<ComponentMain> response = await VMService.DataService.VesselServiceCoreAPI.SaveComponentDetail(entity, true, token);
            if (response != null && response.Result != null)
            {
                entity = response.Result;
                Entity.PtrId = response.Result.PtrId;
                // Runs only when the save returned a result; if the response or its Result is
                // null, the dirty mark stays set and the changes remain pending.
                ClearIsDirty(); // clears the mark for dirty
            }

            return response;
        }

        #endregion

        #region MapJobsIn Component
        /// <summary>
        /// Sets a flag for each counter type that has at least one non-deleted interval on a
        /// non-deleted schedule task. A blank PjiId counts as running hours, while revolution and
        /// events need an exact PjiId match. Example: one live task whose interval has a blank
        /// PjiId, with IsRunningHoursCounter true, gives running-hours mapped true and the other
        /// two false. If IsRunningHoursCounter is false, the same task gives false. When Entity is
        /// null, the per-type flags keep their old values and only the aggregate is recomputed.
        /// </summary>
        private void CheckCounterJobsMapped()
        {
            if (Entity != null)
            {
                if (Entity.ScheduleTask != null && Entity.ScheduleTask.Any(task => !task.IsDeleted))
                {
                    // Reset before the loop, because the loop only ORs values in and never clears
                    // a flag.
                    _hasRunningHoursJobsMapped = _hasRevolutionsJobsMapped = _hasEventsJobsMapped = false;
                    foreach (ComponentScheduleTask task in Entity.ScheduleTask.Where(task => !task.IsDeleted))
                    {
                        if (task.TaskIntervalValue != null)
                        {
                            // The |= keeps a flag true once any task matches. GetValueOrDefault
                            // treats a null counter flag as false, so a counter that is not
                            // enabled never reports mapped jobs.
                            _hasRunningHoursJobsMapped |= (IsRunningHoursCounter.GetValueOrDefault() && task.TaskIntervalValue.Any(x => !x.IsDeleted && (string.IsNullOrWhiteSpace(x.PjiId) || x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours))));
                            _hasRevolutionsJobsMapped |= (IsRevolutionCounter.GetValueOrDefault() && task.TaskIntervalValue.Any(x => !x.IsDeleted && !string.IsNullOrWhiteSpace(x.PjiId) && x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution)));
                            _hasEventsJobsMapped |= (IsEventCounter.GetValueOrDefault() && task.TaskIntervalValue.Any(x => !x.IsDeleted && !string.IsNullOrWhiteSpace(x.PjiId) && x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events)));
                        }
                    }
                }
                else
                {
                    _hasRunningHoursJobsMapped = _hasRevolutionsJobsMapped = _hasEventsJobsMapped = false;
                }
            }

            // True when any one of the three counter types has mapped jobs.
            _hasCounterJobsMapped = _hasRunningHoursJobsMapped || _hasRevolutionsJobsMapped || _hasEventsJobsMapped;
        }
        #endregion
        #endregion

        #region Public Methods

        /// <summary>
        /// Updates warranty date enability based on "is copy component" flag and entity data. 
        /// 
        /// This can be used to address logic: when copying an existing component, value for warranty present should be set to "true" based on existing warranty date.
        /// </summary>
        public void UpdateWarrantyDetailsEnability()
        {
            // Only copies touch the warranty flag. The backing field is set directly and the
            // notification raised by hand, so this does not go through the IsWarantyPresent
            // setter.
            if (_isCopyComponent)
            {
                _isWarrantyPresent = WarrantyEndDate.HasValue;
                this.RaisePropertyChanged(() => IsWarantyPresent);
            }
        }

        /// <summary>
        /// Class society fields are editable only with general-tab rights, a non-blank ClassCode,
        /// and outside view mode.
        /// </summary>
        public void SetClassSocietyEnability()
        {
            IsClassSocietyEnabled
                            = HasGeneralTabRights
                              && !string.IsNullOrWhiteSpace(ClassCode)
                              && !IsInViewMode;

            // With no class code, the serial number and class name are cleared, so no values
            // remain that belong to a class that was removed.
            if (string.IsNullOrWhiteSpace(ClassCode))
            {
                EmptyClassSocietyString();
            }
        }

        private void EmptyClassSocietyString()
        {
            if (Entity != null)
            {
                Entity.ClassSerialNumber = null;
                Entity.ClassName = null;
                RaisePropertyChanged(() => ClassSerialNumber);
                RaisePropertyChanged(() => ClassName);
            };
        }

        /// <summary>
        /// Every wrapped property below follows this pattern: write and mark dirty only on a real
        /// change, but always raise PropertyChanged, so bound controls re-read the value even when
        /// the set changed nothing.
        /// </summary>
        public System.Boolean? Deleted
        {
            get { return Entity?.Deleted; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Deleted, value))
                    {
                        Entity.Deleted = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Deleted);
                }
            }
        }

        public System.Boolean? IsActive
        {
            get { return Entity?.IsActive; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                        // Recomputes ShowUpdateRunningHours only when IsActive actually changed.
                        OnIsActiveChanged();
                    }

                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        public System.Boolean? IsEventCounter
        {
            get { return Entity?.IsEventCounter; }
            set
            {
                if (Entity != null)
                {
                    // The hook may replace value with the current flag. The Equals check then
                    // finds no change, and the dirty mark and the Changed hook are both skipped.
                    OnIsEventCounterChanging(ref value);

                    if (!Object.Equals(Entity.IsEventCounter, value))
                    {
                        Entity.IsEventCounter = value;
                        AddConditionalIsDirty();
                        OnIsEventCounterChanged();
                    }

                    // Raised even after a veto, so a bound check box that the user cleared is
                    // pushed back to the stored value.
                    RaisePropertyChanged(() => IsEventCounter);
                }
            }
        }

        public System.Boolean? IsRevolutionCounter
        {
            get { return Entity?.IsRevolutionCounter; }
            set
            {
                if (Entity != null)
                {
                    // Same veto flow as IsEventCounter, using the revolution mapping flag.
                    OnIsRevolutionCounterChanging(ref value);

                    if (!Object.Equals(Entity.IsRevolutionCounter, value))
                    {
                        Entity.IsRevolutionCounter = value;
                        AddConditionalIsDirty();
                        OnIsRevolutionCounterChanged();
                    }

                    RaisePropertyChanged(() => IsRevolutionCounter);
                }
            }
        }

        public System.Boolean? IsRunningHoursCounter
        {
            get { return Entity?.IsRunningHoursCounter; }
            set
            {
                if (Entity != null)
                {
                    // Same veto flow as IsEventCounter, using the running-hours mapping flag.
                    OnIsRunningHoursCounterChanging(ref value);

                    if (!Object.Equals(Entity.IsRunningHoursCounter, value))
                    {
                        Entity.IsRunningHoursCounter = value;
                        AddConditionalIsDirty();
                        OnIsRunningHoursCounterChanged();
                    }

                    RaisePropertyChanged(() => IsRunningHoursCounter);
                }
            }
        }

        public System.DateTime? WarrantyEndDate
        {
            get { return Entity?.WarrantyEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WarrantyEndDate, value))
                    {
                        Entity.WarrantyEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WarrantyEndDate);
                }
            }
        }

        public System.Decimal? Mass
        {
            get { return Entity?.Mass; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Mass, value))
                    {
                        Entity.Mass = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Mass);
                }
            }
        }

        public System.DateTime? DateOfInstallation
        {
            get { return Entity?.DateOfInstallation; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DateOfInstallation, value))
                    {
                        Entity.DateOfInstallation = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DateOfInstallation);
                }
            }
        }

        public System.Boolean? EquipmentUsesSystemOil
        {
            get { return Entity?.EquipmentUsesSystemOil; }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EquipmentUsesSystemOil, value))
                    {
                        Entity.EquipmentUsesSystemOil = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => EquipmentUsesSystemOil);
                }
            }
        }

        public System.Boolean? IsCLOFeedRateApplicable
        {
            get => Entity?.IsCLOFeedRateApplicable;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsCLOFeedRateApplicable, value))
                    {
                        Entity.IsCLOFeedRateApplicable = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsCLOFeedRateApplicable);
                }
            }
        }

        public System.Boolean? IsAvgBHPApplicable
        {
            get => Entity?.IsAvgBHPApplicable;
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsAvgBHPApplicable, value))
                    {
                        Entity.IsAvgBHPApplicable = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsAvgBHPApplicable);
                }
            }
        }

        #endregion Public Properties

        #region Private Methods
        /// <summary>
        /// Assumes Entity is non-null, since ComponentRunTimeDetail is dereferenced without a
        /// guard. The steps use the component's saved state (PtrId) and the global settings to set
        /// display flags, then register validations.
        /// </summary>
        private void OnInitialised()
        {
            // Convert.ToBoolean on a null boxed bool? gives false, so the capture flag is true
            // only if at least one counter flag is explicitly true.
            _isCaptureCounterReadings = Convert.ToBoolean(IsRunningHoursCounter) || Convert.ToBoolean(IsRevolutionCounter) || Convert.ToBoolean(IsEventCounter);
            RaisePropertyChanged(() => IsCaptureCounterReadings);

            SetClassSocietyEnability();

            // Last-reading visibility is taken directly from the counter flags only when PgrId is
            // non-blank; otherwise the fields keep their initial false.
            if (!string.IsNullOrWhiteSpace(PgrId))
            {
                IsRunningHoursLastCounterReadingVisible = IsRunningHoursCounter.GetValueOrDefault();
                IsRevolutionLastCounterReadingVisible = IsRevolutionCounter.GetValueOrDefault();
                IsEventsCounterReadingVisible = IsEventCounter.GetValueOrDefault();
            }

            // A non-blank PtrId marks a component that has already been saved, so warranty
            // presence and job mappings are derived from its stored data.
            if (!string.IsNullOrWhiteSpace(PtrId))
            {
                _isWarrantyPresent = WarrantyEndDate != null;
                RaisePropertyChanged(() => IsWarantyPresent);

                CheckCounterJobsMapped();
            }

            _previousDateOfInstallation = (!string.IsNullOrWhiteSpace(PtrId)) ? DateOfInstallation : null;

            if (Entity.ComponentRunTimeDetail != null && Entity.ComponentRunTimeDetail.Any())
            {
                // Uses the same rule as CheckCounterJobsMapped, where a blank PjiId means running
                // hours, and takes the first matching reading in list order.
                var runningComponentReading = Entity.ComponentRunTimeDetail.FirstOrDefault(x => string.IsNullOrWhiteSpace(x.PjiId) || x.PjiId == JobIntervalType.RunningHours.GetKeyValue());
                if (runningComponentReading != null)
                {
                    LastRunningHours = runningComponentReading.CumulativeRunningHours;
                    LastRunningHrsDate = runningComponentReading.ReadingDate;
                }
            }

            // The code column appears only for saved components, and only when global settings
            // exist and enable it.
            _showComponentCodeColumn = !string.IsNullOrWhiteSpace(PtrId) && VMService.ModuleService.GlobalSettings != null && VMService.ModuleService.GlobalSettings.ShowComponentCodeColumn;
            RaisePropertyChanged(() => ShowComponentCodeColumn);

            // Without global settings the limit is 0. The name rule in CreateValidations skips the
            // length check when the limit is not positive.
            ComponentNameMaxLength = VMService.ModuleService.GlobalSettings != null ? VMService.ModuleService.GlobalSettings.ComponentNameMaxLength : 0;
            OnComponentNameChanged();
            // The validation rules are closures that read current property values each time they
            // run, not the values at registration time.
            CreateValidations();
        }

        private void OnComponentNameChanged()
        {
            // Uses a fixed threshold of 60, independent of ComponentNameMaxLength. Example: a
            // 61-character name shows the info button, and a 60-character name does not.
            IsComponentNameIbuttonVisible = !string.IsNullOrWhiteSpace(ComponentName) && ComponentName.Length > 60;
        }

        private void OnIsActiveChanged()
        {
            // Requires IsActive exactly true (null counts as no), counter capture on, a non-blank
            // LfiId, and the landing status equal to the running-hours key.
            _showUpdateRunningHours = IsActive == true && IsCaptureCounterReadings && !string.IsNullOrWhiteSpace(LfiId) && !string.IsNullOrWhiteSpace(ComponentLandingStatusId) && ComponentLandingStatusId == EvraTo.DataServices.Shared.Enumerations.Vessel.ComponentLandingStatus.RunningHours.GetKeyValue();
            RaisePropertyChanged(() => ShowUpdateRunningHours);
        }

        /// <summary>
        /// Recomputes the mappings first, so the veto uses the current schedule tasks. On a veto,
        /// the alert is shown and value is reset to the stored flag.
        /// </summary>
        private void OnIsEventCounterChanging(ref bool? value)
        {
            CheckCounterJobsMapped();

            if (!Convert.ToBoolean(value) && _hasEventsJobsMapped)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Events counter cannot be removed as component has event based job(s).");
                value = IsEventCounter;
            }
        }

        private void OnIsEventCounterChanged()
        {
            // Second guard after the write. If removal is still not allowed, the setter is
            // re-entered with true, and that nested call runs the else branch and sends its own
            // message before this method sends one.
            if (!Convert.ToBoolean(IsEventCounter) && _hasEventsJobsMapped)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Events counter cannot be removed as component has event based job(s).");
                IsEventCounter = true;
            }
            else
            {
                // Reading visibility also requires a saved component (non-blank PtrId).
                IsEventsCounterReadingVisible = IsEventCounter.GetValueOrDefault() && !string.IsNullOrWhiteSpace(PtrId);
                OnEventsSelectionChanged?.Invoke();
            }

            // Sent on every change, including the forced revert. Only receivers registered with
            // this token string receive it.
            Messenger.Default.Send<bool?>(IsEventCounter, "IsEventsChangedToken");
        }

        private void OnIsRevolutionCounterChanging(ref bool? value)
        {
            // Same pattern as the events hook, for revolution-based jobs.
            CheckCounterJobsMapped();

            if (!Convert.ToBoolean(value) && _hasRevolutionsJobsMapped)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Revolution counter cannot be removed as component has revolution based job(s).");
                value = IsRevolutionCounter;
            }
        }

        private void OnIsRevolutionCounterChanged()
        {
            // Same revert as the events hook, re-entering the IsRevolutionCounter setter with
            // true.
            if (!Convert.ToBoolean(IsRevolutionCounter) && _hasRevolutionsJobsMapped)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Revolution counter cannot be removed as component has revolution based job(s).");
                IsRevolutionCounter = true;
            }
            else
            {
                IsRevolutionLastCounterReadingVisible = IsRevolutionCounter.GetValueOrDefault() && !string.IsNullOrWhiteSpace(PtrId);
                OnRevolutionSelectionChanged?.Invoke();
            }

            Messenger.Default.Send<bool?>(IsRevolutionCounter, "IsRevolutionsChangedToken");
        }

        private void OnIsRunningHoursCounterChanging(ref bool? value)
        {
            // Same pattern as the events hook, for running-hour-based jobs.
            CheckCounterJobsMapped();

            if (!Convert.ToBoolean(value) && _hasRunningHoursJobsMapped)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Running hours counter cannot be removed as component has running hour based job(s).");
                value = IsRunningHoursCounter;
            }
        }

        private void OnIsRunningHoursCounterChanged()
        {
            // Same revert as the events hook, re-entering the IsRunningHoursCounter setter with
            // true.
            if (!Convert.ToBoolean(IsRunningHoursCounter) && _hasRunningHoursJobsMapped)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Running hours counter cannot be removed as component has running hour based job(s).");
                IsRunningHoursCounter = true;
            }
            else
            {
                IsRunningHoursLastCounterReadingVisible = IsRunningHoursCounter.GetValueOrDefault() && !string.IsNullOrWhiteSpace(PtrId);
                OnRunningHoursSelectionChanged?.Invoke();
            }
            Messenger.Default.Send<bool?>(IsRunningHoursCounter, "IsRunningHoursChangedToken");
        }

        private void OnIsContainingODSChanged()
        {
            // Turning ODS off clears type, substance and mass. Mass goes through its setter, so
            // the wrapper is marked dirty when Mass was set.
            if (!IsContainingODS)
            {
                EncIdRefrigerantType = null;
                SubstanceName = null;
                Mass = null;
            }

            OnODSContainingSelectionChanged?.Invoke();
        }

        private void OnIsDuelFuelTypesApplicableChanged()
        {
            OnIsDuelFuelApplicableChanged?.Invoke();
        }

        private void OnEquipmentUsesLubeOilChanged()
        {
            // Asks for confirmation only for a saved component whose grade list has at least one
            // entry with a non-blank GrdId, when lube oil use has just been switched off.
            if (!string.IsNullOrWhiteSpace(PtrId) && Entity != null && !Entity.EquipmentUsesLubeOil &&
                LubeOilComponentGradeDetailList != null && LubeOilComponentGradeDetailList.Any(x => !string.IsNullOrWhiteSpace(x.GrdId)))
            {
                VMService.DialogService.Confirm("You have grades mapped do you want to unmap all?", confirmed =>
                {
                    // A null answer is treated like a refusal, which sets EquipmentUsesLubeOil
                    // back to true.
                    if (confirmed.HasValue && confirmed.Value)
                    {
                        // The task is discarded, so the handler returns without waiting for the
                        // service call to finish.
                        _ = UnmapGrades();
                    }
                    else
                    {
                        EquipmentUsesLubeOil = true;
                    }
                });
            }

            // Invoked on every call, without waiting for the confirmation answer or the unmapping
            // task.
            OnEquipmentUsesLubeOilChangedAction?.Invoke();
        }

        /// <summary>
        /// Removes all lube-oil grade mappings for the saved component on the server. The result is
        /// reported through UI alerts, and the local grade list and main engine system oil are
        /// cleared only on success.
        /// </summary>
        private async Task UnmapGrades()
        {
            if (!string.IsNullOrWhiteSpace(PtrId))
            {
                UpdateResponse<bool> response = null;
                RemoveComponenLubeOilMappingRequest request = new()
                {
                    PtrId = PtrId
                };

                // Paired with RemoveIsBusy in the finally block, so the busy count is balanced
                // whether the call succeeds, is cancelled or throws.
                AddIsBusy();

                try
                {
                    ReleaseCurrentCancelationToken();
                    System.Threading.CancellationToken token = GetCurrentCancellationToken();
                    response = await VMService.DataService.VesselPMSService.RemoveComponentLubeOilMapping(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // Success requires both a response and a true Result; a false Result shows the
                // error alert.
                if (response != null && response.Result)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, $"Grades unmapped successfully.");
                    LubeOilComponentGradeDetailList = null;
                    MainEngineSystemOil = null;
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, $"Grades unmapping failed.");
                }
            }
        }

        public override void Cleanup()
        {
            // Clears and drops the grade list through the backing field, so no property-changed
            // notification is raised during cleanup.
            if (_lubeOilComponentGradeDetailList != null)
            {
                _lubeOilComponentGradeDetailList.Clear();
                _lubeOilComponentGradeDetailList = null;
            }

            // Detaches the lube-oil callback before the base cleanup runs.
            OnEquipmentUsesLubeOilChangedAction = null;
            base.Cleanup();
        }
        /// <summary>
        /// Each rule returns an error message, or an empty string when the property is valid.
        /// </summary>
        private void CreateValidations()
        {
            AddPropertyValidation(() => ComponentName, () =>
            {
                if (string.IsNullOrWhiteSpace(ComponentName))
                {
                    return "Name cannot be blank.";
                }
                else if (!string.IsNullOrWhiteSpace(ComponentName) && ComponentNameMaxLength > 0 && ComponentName.Length > ComponentNameMaxLength)
                {
                    return $"The component name has a maximum character limit of {ComponentNameMaxLength}.";
                }

                return string.Empty;
            });

            AddPropertyValidation(() => WarrantyEndDate, () =>
            {
                // The end date is required only while IsWarantyPresent is true.
                return (!WarrantyEndDate.HasValue && IsWarantyPresent) ? "Warranty end date cannot be blank" : string.Empty;
            });

            AddPropertyValidation(() => PtrManufacturerId, () =>
            {
                return string.IsNullOrWhiteSpace(PtrManufacturerId) ? "Maker cannot be blank." : string.Empty;
            });

            AddPropertyValidation(() => EncIdRefrigerantType, () =>
            {
                // Type is required only for components marked as containing ODS.
                return (IsContainingODS && string.IsNullOrWhiteSpace(EncIdRefrigerantType)) ? "Type cannot be blank." : string.Empty;
            });

            AddPropertyValidation(() => SubstanceName, () =>
            {
                // Substance name is required only when ODS is on and the refrigerant type equals
                // the one code compared here.
                return (IsContainingODS && string.IsNullOrWhiteSpace(SubstanceName) && !string.IsNullOrWhiteSpace(EncIdRefrigerantType) && EncIdRefrigerantType == "ENV_MAN00039") ? "Substance name cannot be blank." : string.Empty;
            });

            AddPropertyValidation(() => Mass, () =>
            {
                // Checked only when ODS is on. Example: null gives the blank message, 0 or -1.5
                // gives the zero message, and 2.3 passes.
                return (IsContainingODS && !Mass.HasValue) ? "Mass cannot be blank" : (IsContainingODS && Mass != null && (Mass == 0 || Mass < 0)) ? $"Mass cannot be less than or equal to zero" : string.Empty;
            });
        }

        #endregion Private Methods
    }
}

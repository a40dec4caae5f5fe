/*
 * Presents a GenericComponentDetail entity to the UI as a view model. Each property reads and
 * writes the wrapped Entity, marks the wrapper dirty only on a real change, and raises change
 * notification. The three counter flags pass through a guard that scans the entity's scheduled
 * tasks. With an alert, the guard refuses to switch off a counter that non-deleted job intervals
 * still use. OnInitialised derives the capture-counters flag, the name length limit, the
 * info-button visibility and the validation rules from the entity and global settings. ExecuteSave
 * sends the entity to the library service and copies back the returned PtrId, and a command opens
 * the add/edit component screen with this component's identifiers.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class GenericComponentDetailViewModel : BaseEntityWrapper<GenericComponentDetail>
    {
        
        #region Class Properties
        
        /// <summary>
        /// Invoked with no arguments by RaiseOnIsCaptureCounterReadingsChange once the
        /// capture-counters choice has been handled; it stays null until a caller assigns it.
        /// </summary>
        public Action OnIsCaptureCounterReadingsChange;
        public Action OnRunningHoursSelectionChanged;
        public Action OnRevolutionSelectionChanged;
        public Action OnEventsSelectionChanged;
        
        #endregion

        #region Fields

        /// <summary>
        /// True when any of the three per-counter flags below was set by the last
        /// CheckCounterJobsMapped call. OnIsCaptureCounterReadingsChanging reads it without
        /// refreshing it.
        /// </summary>
        private bool _hasCounterJobsMapped;
        /// <summary>
        /// Set by CheckCounterJobsMapped. Each flag is true only if its counter was on at check
        /// time and some non-deleted task has a matching non-deleted interval.
        /// </summary>
        private bool _hasRunningHoursJobsMapped;
        private bool _hasEventsJobsMapped;
        private bool _hasRevolutionsJobsMapped;

        private bool _hasLinkedHeader;
        private bool _isInViewMode;

        private bool _isCaptureCounterReadings;
        private bool _isUploaded;
        private string _componentImageFileName;

        /// <summary>
        /// Copied from global settings in OnInitialised. Zero, which is used when the settings are
        /// missing, turns off the length rule in CreateValidations.
        /// </summary>
        private int _componentNameMaxLength;
        private bool _isComponentNameIbuttonVisible;
        #endregion

        #region Properties

        /// <summary>
        /// The setter also refreshes the info-button flag, because that button's visibility depends
        /// on the name length.
        /// </summary>
        public string ComponentName
        {
            get { return Entity?.ComponentName; }
            set
            {
                // Without an Entity the setter returns early and raises no notification, and the
                // getter yields null.
                if (Entity == null) return;
                if (!Equals(Entity.ComponentName, value))
                {
                    Entity.ComponentName = value;
                    // Dirty marking happens only on an actual change, so assigning the same text
                    // leaves the wrapper clean.
                    AddConditionalIsDirty();
                    OnComponentNameChanged();
                }
                // Raised even when the value was unchanged, which lets bound controls re-read the
                // stored value.
                RaisePropertyChanged(() => ComponentName);
            }
        }

        public bool Deleted
        {
            // Comparing with true maps a missing Entity to false, as in the other boolean getters.
            get { return Entity?.Deleted == true; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Deleted, value))
                {
                    Entity.Deleted = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Deleted);
            }
        } 

        public string Designer
        {
            get { return Entity?.Designer; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Designer, value))
                {
                    Entity.Designer = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Designer);
            }
        }

        public string EdtId
        {
            get { return Entity?.EdtId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.EdtId, value))
                {
                    Entity.EdtId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => EdtId);
            }
        }

        public bool IsActive
        {
            get { return Entity?.IsActive == true; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsActive, value))
                {
                    Entity.IsActive = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsActive);
            }
        }

        public bool IsCritical
        {
            get { return Entity?.IsCritical == true; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsCritical, value))
                {
                    Entity.IsCritical = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => IsCritical);
            }
        }

        public bool IsEventCounter
        {
            get { return Entity?.IsEventCounter == true; }
            set
            {
                if (Entity == null) return;
                // The guard runs before the Entity is updated, so the getter still returns the old
                // value here, and the guard may overwrite value. Example: event jobs are mapped
                // and the user clears the box. value becomes true again, Equals finds no change,
                // and nothing is marked dirty. The notification below then snaps the control back
                // to checked.
                OnIsEventCounterChanging(ref value);
                if (!Equals(Entity.IsEventCounter, value))
                {
                    Entity.IsEventCounter = value;
                    AddConditionalIsDirty();
                    OnIsEventCounterChanged();
                }
                RaisePropertyChanged(() => IsEventCounter);
            }
        }

        public bool IsRevolutionCounter
        {
            get { return Entity?.IsRevolutionCounter == true; }
            set
            {
                if (Entity == null) return;
                // Same guard as for events, using the revolution-job flag.
                OnIsRevolutionCounterChanging(ref value);
                if (!Equals(Entity.IsRevolutionCounter, value))
                {
                    Entity.IsRevolutionCounter = value;
                    AddConditionalIsDirty();
                    OnIsRevolutionCounterChanged();
                }
                RaisePropertyChanged(() => IsRevolutionCounter);
            }
        }

        public bool IsRunningHoursCounter
        {
            get { return Entity?.IsRunningHoursCounter == true; }
            set
            {
                if (Entity == null) return;
                // Same guard as for events, using the running-hours-job flag.
                OnIsRunningHoursCounterChanging(ref value);
                if (!Equals(Entity.IsRunningHoursCounter, value))
                {
                    Entity.IsRunningHoursCounter = value;
                    AddConditionalIsDirty();
                    OnIsRunningHoursCounterChanged();
                }
                RaisePropertyChanged(() => IsRunningHoursCounter);
            }
        }

        public string MakerName
        {
            get { return Entity?.MakerName; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.MakerName, value))
                {
                    Entity.MakerName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => MakerName);
            }
        }

        public string PtrManufacturerId
        {
            get { return Entity?.PtrManufacturerId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PtrManufacturerId, value))
                {
                    Entity.PtrManufacturerId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PtrManufacturerId);
            }
        }

        public string ModelType
        {
            get { return Entity?.ModelType; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ModelType, value))
                {
                    Entity.ModelType = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ModelType);
            }
        }

        public string PptId
        {
            get { return Entity?.PptId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PptId, value))
                {
                    Entity.PptId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PptId);
            }
        }

        public string PgrId
        {
            get { return Entity?.PgrId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PgrId, value))
                {
                    Entity.PgrId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PgrId);
            }
        }

        public string PtrId
        {
            get { return Entity?.PtrId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PtrId, value))
                {
                    Entity.PtrId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PtrId);
            }
        }

        public string PtrParentId
        {
            get { return Entity?.PtrParentId; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.PtrParentId, value))
                {
                    Entity.PtrParentId = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => PtrParentId);
            }
        }

        public string Remarks
        {
            get { return Entity?.Remarks; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.Remarks, value))
                {
                    Entity.Remarks = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => Remarks);
            }
        }

        public string AlternateName
        {
            get { return Entity?.AlternateName; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.AlternateName, value))
                {
                    Entity.AlternateName = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => AlternateName);
            }
        }

        public string ComponentCode
        {
            get { return Entity?.ComponentCode; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ComponentCode, value))
                {
                    Entity.ComponentCode = value;
                    AddConditionalIsDirty();
                }
                RaisePropertyChanged(() => ComponentCode);
            }
        }
        
        #endregion

        #region Methods
        /// <summary>
        /// Derives view state from the loaded entity. The capture flag is written straight to the
        /// field, so no dirty marking or capture hooks run. The length limit, info button and
        /// validation rules follow. The validation lambdas read ComponentNameMaxLength each time
        /// they run, not once here.
        /// </summary>
        private void OnInitialised()
        {
            // Example: running hours on and the other two off gives true.
            _isCaptureCounterReadings = IsRunningHoursCounter || IsRevolutionCounter || IsEventCounter;
            RaisePropertyChanged(() => IsCaptureCounterReadings);
            // A null GlobalSettings yields 0, which disables the maximum-length rule.
            ComponentNameMaxLength = VMService.ModuleService.GlobalSettings != null ? VMService.ModuleService.GlobalSettings.ComponentNameMaxLength : 0;
            OnComponentNameChanged();
            CreateValidations();
        }

        private void OnComponentNameChanged()
        {
            // Uses a fixed 60-character threshold, independent of ComponentNameMaxLength. Example:
            // a 61-character name shows the button, and exactly 60 hides it.
            IsComponentNameIbuttonVisible = !string.IsNullOrWhiteSpace(ComponentName) && ComponentName.Length > 60;
        }

        /// <summary>
        /// Refreshes the job flags first. For a switch-off request with event jobs mapped, it shows
        /// an alert and replaces value with the current state, cancelling the change. Switching on
        /// is never blocked, since CheckCounterJobsMapped counts event jobs only while
        /// IsEventCounter is already on.
        /// </summary>
        private void OnIsEventCounterChanging(ref bool value)
        {
            CheckCounterJobsMapped();
            if (value == false && _hasEventsJobsMapped)
            {
                VMService.DialogService.AlertOnUI(MessageType.Invalid, "Events counter cannot be removed as component has event based job(s).");
                value = IsEventCounter;
            }
        }

        /// <summary>
        /// Runs after the new value is stored. If the counter ended up off while the flag from the
        /// preceding guard is set, it alerts and turns the counter back on through the setter,
        /// which reruns the guard.
        /// </summary>
        private void OnIsEventCounterChanged()
        {
            if (IsEventCounter == false && _hasEventsJobsMapped)
            {
                VMService.DialogService.AlertOnUI(MessageType.Invalid, "Events counter cannot be removed as component has event based job(s).");
                IsEventCounter = true;
            }
        }

        /// <summary>
        /// Same pattern as the event guard: refresh the flags, then cancel a switch-off while
        /// revolution jobs are mapped.
        /// </summary>
        private void OnIsRevolutionCounterChanging(ref bool value)
        {
            CheckCounterJobsMapped();
            if (value == false && _hasRevolutionsJobsMapped)
            {
                VMService.DialogService.AlertOnUI(MessageType.Invalid, "Revolution counter cannot be removed as component has revolution based job(s).");
                value = IsRevolutionCounter;
            }
        }

        /// <summary>
        /// Post-change check for revolutions, restoring the counter through the setter if needed.
        /// </summary>
        private void OnIsRevolutionCounterChanged()
        {
            if (IsRevolutionCounter == false && _hasRevolutionsJobsMapped)
            {
                VMService.DialogService.AlertOnUI(MessageType.Invalid, "Revolution counter cannot be removed as component has revolution based job(s).");
                IsRevolutionCounter = true;
            }
        }

        /// <summary>
        /// Same pattern as the event guard: refresh the flags, then cancel a switch-off while
        /// running-hour jobs are mapped.
        /// </summary>
        private void OnIsRunningHoursCounterChanging(ref bool value)
        {
            CheckCounterJobsMapped();
            if (value == false && _hasRunningHoursJobsMapped)
            {
                VMService.DialogService.AlertOnUI(MessageType.Invalid, "Running hours counter cannot be removed as component has running hour based job(s).");
                value = IsRunningHoursCounter;
            }
        }

        /// <summary>
        /// Post-change check for running hours, restoring the counter through the setter if needed.
        /// </summary>
        private void OnIsRunningHoursCounterChanged()
        {
            if (IsRunningHoursCounter == false && _hasRunningHoursJobsMapped)
            {
                VMService.DialogService.AlertOnUI(MessageType.Invalid, "Running hours counter cannot be removed as component has running hour based job(s).");
                IsRunningHoursCounter = true;
            }
        }
        #endregion

        #region Commands

        private RelayCommand _openAddEditComponentCommand;
        /// <summary>
        /// Created on first access and then reused, so later reads return the same instance.
        /// </summary>
        public RelayCommand OpenAddEditComponentCommand
        {
            get { return _openAddEditComponentCommand ?? (_openAddEditComponentCommand = new RelayCommand(OpenAddEditComponent)); }
        }

        /// <summary>
        /// Rebuilds the per-counter flags from Entity.ScheduleTask. The flags are reset, then OR-ed
        /// across every non-deleted task, skipping tasks whose TaskIntervalValue is null. With no
        /// Entity the per-counter flags keep their earlier values, but the combined flag is still
        /// recomputed from them.
        /// </summary>
        private void CheckCounterJobsMapped()
        {
            if (Entity != null)
            {
                if (Entity.ScheduleTask != null && Entity.ScheduleTask.Any(task => task.IsDeleted == false))
                {
                    _hasRunningHoursJobsMapped = _hasRevolutionsJobsMapped = _hasEventsJobsMapped = false;
                    foreach (var task in Entity.ScheduleTask.Where(task => task.IsDeleted == false))
                    {
                        if (task.TaskIntervalValue == null) continue;
                        // An interval with a blank PjiId counts as running hours, whereas the
                        // revolution and event tests require a matching PjiId. Example: running
                        // hours on, plus one live task with a live interval whose PjiId is empty,
                        // sets this flag to true.
                        _hasRunningHoursJobsMapped |= IsRunningHoursCounter && task.TaskIntervalValue.Any(x => x.IsDeleted == false && (string.IsNullOrWhiteSpace(x.PjiId) || x.PjiId == JobIntervalType.RunningHours.GetKeyValue()));
                        _hasRevolutionsJobsMapped |= IsRevolutionCounter && task.TaskIntervalValue.Any(x => x.IsDeleted == false && !string.IsNullOrWhiteSpace(x.PjiId) && x.PjiId == JobIntervalType.Revolutions.GetKeyValue());
                        _hasEventsJobsMapped |= IsEventCounter && task.TaskIntervalValue.Any(x => x.IsDeleted == false && !string.IsNullOrWhiteSpace(x.PjiId) && x.PjiId == JobIntervalType.Events.GetKeyValue());
                    }
                }
                else
                {
                    // With no live tasks, no counter can be blocked.
                    _hasRunningHoursJobsMapped = _hasRevolutionsJobsMapped = _hasEventsJobsMapped = false;
                }
            }

            _hasCounterJobsMapped = _hasRunningHoursJobsMapped || _hasRevolutionsJobsMapped || _hasEventsJobsMapped;
        }
        
        /// <summary>
        /// Sends the entity to the library service with the flag argument true. The returned PtrId
        /// is copied onto the wrapped Entity, and the dirty state cleared, only when the response
        /// and its Result are both non-null. Otherwise the wrapper stays dirty. The response is
        /// returned either way, so the caller can inspect a failure. OpenAddEditComponent later
        /// reads that PtrId.
        /// </summary>
        protected override async Task<UpdateResponse<GenericComponentDetail>> ExecuteSave(GenericComponentDetail entity, CancellationToken token)
        {
            var result = await VMService.DataService.PMSLibraryService.AddEditGenericComponent(entity, true, token);
            if (result != null && result.Result != null)
            {
                entity = result.Result;
                Entity.PtrId = result.Result.PtrId;
                ClearIsDirty();
            }
            return result;
        }

        /// <summary>
        /// Marks the wrapper dirty unconditionally. When capture is off, the chained assignment
        /// sets running hours first, then events, then revolutions, each to false through its own
        /// setter. Each guard can therefore still refuse and keep its counter on with an alert.
        /// Subscribers are notified last, after the counters have settled.
        /// </summary>
        private void OnIsCaptureCounterReadingsChanged()
        {
            AddIsDirty();
            if (_isCaptureCounterReadings == false)
            {
                IsRevolutionCounter = IsEventCounter = IsRunningHoursCounter = false;
            }
            RaiseOnIsCaptureCounterReadingsChange();
        }

        private void RaiseOnIsCaptureCounterReadingsChange()
        {
            if (OnIsCaptureCounterReadingsChange != null)
            {
                OnIsCaptureCounterReadingsChange();
            }
        }

        /// <summary>
        /// Uses _hasCounterJobsMapped from the most recent CheckCounterJobsMapped call without
        /// refreshing it. If any counter job was seen, a request to turn capture off is changed
        /// back to true with an alert.
        /// </summary>
        private void OnIsCaptureCounterReadingsChanging(ref bool value)
        {
            if (value == false && _hasCounterJobsMapped)
            {
                VMService.DialogService.AlertOnUI(MessageType.Invalid, "Counters cannot be removed as component has counter based job(s).");
                value = true;
            }
        }

        private void OpenAddEditComponent()
        {
            // ParentId takes the wrapper's ID, while ParentComponentId takes PtrParentId. The
            // screen is opened for editing, not view-only.
            var componentNavParam = new PMSLibraryNavigationParameter()
            {
                PgrId = PgrId,
                PtrId = PtrId,
                ParentComponentId = PtrParentId,
                ParentId = ID,
                IsViewMode = false
            };

            VMService.ModuleNavigationService.MarineMaintenance.NavigateAddEditComponent(componentNavParam);
        }
        
        private void CreateValidations()
        {
            // Blank or whitespace names fail first. The length check applies only when
            // ComponentNameMaxLength is positive. Example: with a limit of 50, a 51-character name
            // returns the limit message naming 50.
            AddPropertyValidation(() => ComponentName, () =>
            {
                if (string.IsNullOrWhiteSpace(ComponentName))
                    return "Name cannot be blank.";
                if (!string.IsNullOrWhiteSpace(ComponentName) && ComponentNameMaxLength > 0 && ComponentName.Length > ComponentNameMaxLength)
                    return string.Format("The component name has a maximum character limit of {0}.", ComponentNameMaxLength);
                return string.Empty;
            });
            // The maker is required, and a whitespace-only id counts as blank.
            AddPropertyValidation(() => PtrManufacturerId, () =>
            {
                if (string.IsNullOrWhiteSpace(PtrManufacturerId))
                    return "Maker cannot be blank.";
                return string.Empty;
            });
        }
        #endregion

        /// <summary>
        /// Stores the value and notifies bindings. It neither marks the wrapper dirty nor changes
        /// the counter flags.
        /// </summary>
        public bool IsCaptureCounterReadings
        {
            get { return _isCaptureCounterReadings; }
            set
            {
                _isCaptureCounterReadings = value;
                RaisePropertyChanged(() => IsCaptureCounterReadings);
            }
        }

        /// <summary>
        /// Notified on every assignment, even when the value is unchanged.
        /// </summary>
        public int ComponentNameMaxLength
        {
            get { return _componentNameMaxLength; }
            set
            {
                _componentNameMaxLength = value;
                RaisePropertyChanged(() => ComponentNameMaxLength);
            }
        }

        /// <summary>
        /// Set by OnComponentNameChanged whenever the name changes or the view model is
        /// initialised.
        /// </summary>
        public bool IsComponentNameIbuttonVisible
        {
            get { return _isComponentNameIbuttonVisible; }
            set
            {
                _isComponentNameIbuttonVisible = value;
                RaisePropertyChanged(() => IsComponentNameIbuttonVisible);
            }
        }
    }
}

using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Marine.PMSComponent;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance
{
    /// <summary>
    /// Wraps a request that holds old and new values for a component's name, critical flag and
    /// active flag. Each change has its own status string and its own Approve/Reject button set.
    /// </summary>
    public class EditComponentRequestViewModel : BaseEntityWrapper<EditComponentRequest>
    {
        /// <summary>
        /// Invoked whenever a new value or an approval choice changes, so a parent screen can
        /// react. Cleanup clears it so the parent is no longer referenced.
        /// </summary>
        public Action ExternalChanges;
        private int _componentNameMaxLength;
        private bool _isInHistoryMode;
        #region Properties

        public string ComponentId
        {
            get { return Entity?.ComponentId; }
            set
            {
                // With no entity the set is ignored and no change notification is raised.
                if (Entity == null) return;
                if (!Equals(Entity.ComponentId, value))
                {
                    Entity.ComponentId = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ComponentId);
            }
        }

        public string OldComponentName
        {
            get { return Entity?.OldComponentName; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.OldComponentName, value))
                {
                    Entity.OldComponentName = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OldComponentName);
            }
        }

        public string NewComponentName
        {
            get { return Entity?.NewComponentName; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.NewComponentName, value))
                {
                    Entity.NewComponentName = value;
                    AddConditionalIsDirty();
                    // Runs only on a real change, so CanUpdateName is recalculated just when the
                    // new name differs from what was stored.
                    OnNewComponentNameChanged();
                }

                RaisePropertyChanged(() => NewComponentName);
            }
        }

        public string ComponentNameChangedStatus
        {
            get { return Entity?.ComponentNameChangedStatus; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.ComponentNameChangedStatus, value))
                {
                    Entity.ComponentNameChangedStatus = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => ComponentNameChangedStatus);
            }
        }

        public bool OldIsCritical
        {
            get { return Entity != null && Entity.OldIsCritical; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.OldIsCritical, value))
                {
                    Entity.OldIsCritical = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OldIsCritical);
            }
        }

        public bool NewIsCritical
        {
            get { return Entity != null && Entity.NewIsCritical; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.NewIsCritical, value))
                {
                    Entity.NewIsCritical = value;
                    AddConditionalIsDirty();
                    OnNewIsCriticalChanged();
                }

                RaisePropertyChanged(() => NewIsCritical);
            }
        }

        public string IsCriticalChangedStatus
        {
            get { return Entity?.IsCriticalChangedStatus; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsCriticalChangedStatus, value))
                {
                    Entity.IsCriticalChangedStatus = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsCriticalChangedStatus);
            }
        }

        public bool OldIsActive
        {
            get { return Entity != null && Entity.OldIsActive; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.OldIsActive, value))
                {
                    Entity.OldIsActive = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => OldIsActive);
            }
        }

        public bool NewIsActive
        {
            get { return Entity != null && Entity.NewIsActive; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.NewIsActive, value))
                {
                    Entity.NewIsActive = value;
                    AddConditionalIsDirty();
                    OnNewIsActiveChanged();
                }

                RaisePropertyChanged(() => NewIsActive);
            }
        }

        public string IsActiveChangedStatus
        {
            get { return Entity?.IsActiveChangedStatus; }
            set
            {
                if (Entity == null) return;
                if (!Equals(Entity.IsActiveChangedStatus, value))
                {
                    Entity.IsActiveChangedStatus = value;
                    AddConditionalIsDirty();
                }

                RaisePropertyChanged(() => IsActiveChangedStatus);
            }
        }

        private ApprovedJobDetailsButtonsViewModel _componentNameApproval;
        public ApprovedJobDetailsButtonsViewModel ComponentNameApproval
        {
            get { return _componentNameApproval; }
            set { Set(() => ComponentNameApproval, ref _componentNameApproval, value); }
        }

        private ApprovedJobDetailsButtonsViewModel _activeApproval;
        public ApprovedJobDetailsButtonsViewModel ActiveApproval
        {
            get { return _activeApproval; }
            set { Set(() => ActiveApproval, ref _activeApproval, value); }
        }

        private ApprovedJobDetailsButtonsViewModel _criticalApproval;
        public ApprovedJobDetailsButtonsViewModel CriticalApproval
        {
            get { return _criticalApproval; }
            set { Set(() => CriticalApproval, ref _criticalApproval, value); }
        }

        private bool _canUpdateName;
        public bool CanUpdateName
        {
            get { return _canUpdateName; }
            set { Set(() => CanUpdateName, ref _canUpdateName, value); }
        }

        private bool _canUpdateActive;
        public bool CanUpdateActive
        {
            get { return _canUpdateActive; }
            set { Set(() => CanUpdateActive, ref _canUpdateActive, value); }
        }

        private bool _canUpdateCritical;
        public bool CanUpdateCritical
        {
            get { return _canUpdateCritical; }
            set { Set(() => CanUpdateCritical, ref _canUpdateCritical, value); }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Uses the supplied entity and turns dirty marking on by default.
        /// </summary>
        public EditComponentRequestViewModel(EditComponentRequest entity, INavigationContext context) : this(entity, context, true)
        {
        }

        public EditComponentRequestViewModel(EditComponentRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public EditComponentRequestViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Builds on a fresh, empty request, so both names start blank and CanUpdateName stays
        /// false until both are filled.
        /// </summary>
        public EditComponentRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EditComponentRequest(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        
        /// <summary>
        /// Skips OnInitialised, so there are no validation rules, the approval button models stay
        /// null and every CanUpdate flag stays false.
        /// </summary>
        public EditComponentRequestViewModel()
        {
        }
        
        /// <summary>
        /// The history flag is stored before OnInitialised so the CanUpdate checks already see it.
        /// In history mode every CanUpdate flag is false and no approval is demanded.
        /// </summary>
        public EditComponentRequestViewModel(EditComponentRequest entity, INavigationContext context, bool isinHistoryMode, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            _isInHistoryMode = isinHistoryMode;
            OnInitialised();
        }
        #endregion

        private void OnInitialised()
        {
            // The length limit is read once here. When GlobalSettings is missing it is 0, which
            // turns the length check off.
            _componentNameMaxLength = VMService.ModuleService.GlobalSettings != null ? VMService.ModuleService.GlobalSettings.ComponentNameMaxLength : 0;
            AddValidationRules();
            InitApprovalButtons();
            EnabilitiesApprovalButtons();
        }

        private void OnNewComponentNameChanged()
        {
            RaiseExternalChanges();
            CheckCanUpdateName();
        }

        private void OnNewIsCriticalChanged()
        {
            RaiseExternalChanges();
            CheckCanUpdateCritical();
        }

        private void OnNewIsActiveChanged()
        {
            RaiseExternalChanges();
            CheckCanUpdateActive();
        }

        private void AddValidationRules()
        {
            // A blank name is reported before the length check. With a limit of 50, a 51-character
            // name fails and a 50-character name passes.
            AddPropertyValidation(() => NewComponentName, () =>
            {
                if (string.IsNullOrWhiteSpace(NewComponentName))
                {
                    return "Name cannot be blank.";
                }
                if (!string.IsNullOrWhiteSpace(NewComponentName) && _componentNameMaxLength > 0 && NewComponentName.Length > _componentNameMaxLength)
                {
                    return string.Format("The component name has a maximum character limit of {0}.", _componentNameMaxLength);
                }
                return string.Empty;
            });

            // An approval error appears only off the vessel view, only while the name actually
            // differs, and only if neither Approve nor Reject is chosen. A null button model gives
            // no error.
            AddPropertyValidation(() => CanUpdateName, () =>
            {
                if (!IsVesselView && CanUpdateName && ComponentNameApproval != null && string.IsNullOrWhiteSpace(ComponentNameApproval.Status))
                {
                    return "Kindly choose an action: Approve or Reject.";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => CanUpdateCritical, () =>
            {
                if (!IsVesselView && CanUpdateCritical && CriticalApproval != null && string.IsNullOrWhiteSpace(CriticalApproval.Status))
                {
                    return "Kindly choose an action: Approve or Reject.";
                }
                return string.Empty;
            });

            AddPropertyValidation(() => CanUpdateActive, () =>
            {
                if (!IsVesselView && CanUpdateActive && ActiveApproval != null && string.IsNullOrWhiteSpace(ActiveApproval.Status))
                {
                    return "Kindly choose an action: Approve or Reject.";
                }
                return string.Empty;
            });
        }

        /// <summary>
        /// Pre-selects each button set from the status already stored, so a reopened request shows
        /// its earlier decisions.
        /// </summary>
        private void InitApprovalButtons()
        {
            ComponentNameApproval = CreateRadioButtonValues(ComponentNameChangedStatus);
            ActiveApproval = CreateRadioButtonValues(IsActiveChangedStatus);
            CriticalApproval = CreateRadioButtonValues(IsCriticalChangedStatus);
        }
                
        private ApprovedJobDetailsButtonsViewModel CreateRadioButtonValues(string status)
        {
            // The last argument is true only for a blank status, meaning no decision has been made
            // yet. A status matching neither Approved nor Rejected leaves both options unset but
            // is not treated as blank.
            return new ApprovedJobDetailsButtonsViewModel(NavigationContext, CheckApprovedStatus(status), CheckRejectedStatus(status), string.IsNullOrWhiteSpace(status))
            {
                OnRadioButtonChanged = OnRadioButtonChanged
            };
        }

        private bool CheckApprovedStatus(string status)
        {
            // Ordinal, case-sensitive string comparison against the enum's key value.
            return status == EnumsHelper.GetKeyValue(PMSRequestStatus.Approved);
        }

        private bool CheckRejectedStatus(string status)
        {
            return status == EnumsHelper.GetKeyValue(PMSRequestStatus.Rejected);
        }

        /// <summary>
        /// Marks the model dirty unconditionally, even if the same option is picked again.
        /// </summary>
        private void OnRadioButtonChanged()
        {
            AddIsDirty();
            RaiseExternalChanges();
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges.Invoke();
            }
        }

        private void EnabilitiesApprovalButtons()
        {
            CheckCanUpdateName();
            CheckCanUpdateActive();
            CheckCanUpdateCritical();
        }

        /// <summary>
        /// Leaves CanUpdateName unchanged when either name is blank, so clearing the new name keeps
        /// the previous state.
        /// </summary>
        private void CheckCanUpdateName()
        {
            if (!string.IsNullOrWhiteSpace(OldComponentName) && !string.IsNullOrWhiteSpace(NewComponentName))
            {
                // Ordinal, case-sensitive: "Pump" to "pump" counts as a change that needs
                // approval. The backing field is written directly and the notification is raised
                // even when the value did not change.
                _canUpdateName = (!OldComponentName.Equals(NewComponentName) && !_isInHistoryMode);
                RaisePropertyChanged(() => CanUpdateName);
            }
        }

        private void CheckCanUpdateActive()
        {
            // A flip in either direction needs a decision, for example true to false.
            _canUpdateActive = (!OldIsActive.Equals(NewIsActive) && !_isInHistoryMode);
            RaisePropertyChanged(() => CanUpdateActive);
        }

        private void CheckCanUpdateCritical()
        {
            _canUpdateCritical = (!OldIsCritical.Equals(NewIsCritical) && !_isInHistoryMode);
            RaisePropertyChanged(() => CanUpdateCritical);
        }

        /// <summary>
        /// Must run before saving: the chosen statuses live only in the button models until copied
        /// here. A null button model writes a null status. This writes the entity directly, so
        /// nothing is marked dirty or notified.
        /// </summary>
        public void SetSave()
        {
            if (Entity != null)
            {
                Entity.ComponentNameChangedStatus = ComponentNameApproval?.Status;
                Entity.IsActiveChangedStatus = ActiveApproval?.Status;
                Entity.IsCriticalChangedStatus = CriticalApproval?.Status;
            }
        }

        /// <summary>
        /// Fields are cleared directly rather than through the properties, so no change
        /// notifications fire during teardown.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
            if (ExternalChanges != null)
            {
                ExternalChanges = null;
            }

            if (_componentNameApproval != null)
            {
                _componentNameApproval.Cleanup();
                _componentNameApproval = null;
            }

            if (_activeApproval != null)
            {
                _activeApproval.Cleanup();
                _activeApproval = null;
            }

            if (_criticalApproval != null)
            {
                _criticalApproval.Cleanup();
                _criticalApproval = null;
            }
        }
    }
}

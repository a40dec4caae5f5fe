/*
 * Presents an edit-component request to a view. Each entity field becomes a bindable property that
 * writes through to Entity, marks the model dirty only on a real change and raises PropertyChanged
 * every time. The three New* setters also call a handler that raises external changes and then
 * recomputes the matching CanUpdate flag, while EnabilitiesApprovalButtons recomputes all three
 * together. The constructors wrap either a supplied entity or a freshly built one, and every one
 * except the parameterless constructor calls OnInitialised once the base constructor has set
 * Entity up.
 */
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
    public partial class EditComponentRequestViewModel : BaseEntityWrapper<EditComponentRequest>
    {
        #region Properties

        /// <summary>
        /// Reads null when Entity is null, so a binding can't tell a missing entity from an empty
        /// id.
        /// </summary>
        public string ComponentId
        {
            get { return Entity?.ComponentId; }
            set
            {
                // With no entity the set is ignored and no change notification is raised.
                if (Entity == null) return;
                // Static object.Equals compares strings by value, ordinal and case-sensitive, and
                // treats two nulls as equal. So "abc" over "abc" is no change, but "ABC" over
                // "abc" is one.
                if (!Equals(Entity.ComponentId, value))
                {
                    Entity.ComponentId = value;
                    AddConditionalIsDirty();
                }

                // Raised outside the change check, so a binding re-reads the stored value even
                // when the assignment changed nothing.
                RaisePropertyChanged(() => ComponentId);
            }
        }

        /// <summary>
        /// Only NewComponentName triggers the name recheck, so changing the old name leaves
        /// CanUpdateName as it was.
        /// </summary>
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

        /// <summary>
        /// None of the status setters re-runs a CanUpdate check on its own.
        /// </summary>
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
            // Reads false both with no entity and with a stored false, and the setter below does
            // nothing in the first case.
            get { return Entity != null && Entity.OldIsCritical; }
            set
            {
                if (Entity == null) return;
                // The two bools are boxed for object.Equals, which compares their values, so
                // writing the same flag again is not a change.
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
                    // Only a real change reaches the handler, which raises external changes and
                    // then recomputes CanUpdateCritical.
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
                    // Setting NewIsActive to its current value skips both the dirty mark and the
                    // CanUpdateActive recheck, though PropertyChanged still fires.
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
        /// <summary>
        /// The three approval button models and the three CanUpdate flags below live in fields on
        /// the view model, not on Entity, so changing them never calls AddConditionalIsDirty.
        /// </summary>
        public ApprovedJobDetailsButtonsViewModel ComponentNameApproval
        {
            get { return _componentNameApproval; }
            set { Set(() => ComponentNameApproval, ref _componentNameApproval, value); }
        }
        public ApprovedJobDetailsButtonsViewModel ActiveApproval
        {
            get { return _activeApproval; }
            set { Set(() => ActiveApproval, ref _activeApproval, value); }
        }
        public ApprovedJobDetailsButtonsViewModel CriticalApproval
        {
            get { return _criticalApproval; }
            set { Set(() => CriticalApproval, ref _criticalApproval, value); }
        }
        /// <summary>
        /// The public setter lets any caller overwrite the flag directly, without going through
        /// CheckCanUpdateName.
        /// </summary>
        public bool CanUpdateName
        {
            get { return _canUpdateName; }
            set { Set(() => CanUpdateName, ref _canUpdateName, value); }
        }
        public bool CanUpdateActive
        {
            get { return _canUpdateActive; }
            set { Set(() => CanUpdateActive, ref _canUpdateActive, value); }
        }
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

        /// <summary>
        /// Wraps the supplied entity and passes false as the third base flag, where the
        /// fresh-entity constructor passes true.
        /// </summary>
        public EditComponentRequestViewModel(EditComponentRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor, so Entity is already assigned by the time
            // OnInitialised runs.
            OnInitialised();
        }

        /// <summary>
        /// Chains to the two-argument constructor with dirty marking on from the start.
        /// </summary>
        public EditComponentRequestViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Builds on a fresh, empty request, so both names start blank and CanUpdateName stays
        /// false until both are filled.
        /// </summary>
        public EditComponentRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new EditComponentRequest(), context, true, isStartMarkingDirty, true)
        {
            // Called last, once the new empty request is in place as Entity.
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

        /// <summary>
        /// External changes are raised before the recheck, so listeners hear of the name change
        /// before CanUpdateName is recomputed.
        /// </summary>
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

        private bool CheckApprovedStatus(string status)
        {
            // Ordinal, case-sensitive string comparison against the enum's key value.
            return status == EnumsHelper.GetKeyValue(PMSRequestStatus.Approved);
        }

        /// <summary>
        /// A null or unknown status is neither approved nor rejected, so both checks return false
        /// for it.
        /// </summary>
        private bool CheckRejectedStatus(string status)
        {
            return status == EnumsHelper.GetKeyValue(PMSRequestStatus.Rejected);
        }

        /// <summary>
        /// Marks the model dirty unconditionally, even if the same option is picked again.
        /// </summary>
        private void OnRadioButtonChanged()
        {
            // Unlike the property setters, this raises no PropertyChanged of its own, so listeners
            // hear of the change only through RaiseExternalChanges.
            AddIsDirty();
            RaiseExternalChanges();
        }

        /// <summary>
        /// Recomputes all three flags together, in the order name, active, critical, whereas each
        /// New* setter refreshes only its own flag.
        /// </summary>
        private void EnabilitiesApprovalButtons()
        {
            CheckCanUpdateName();
            CheckCanUpdateActive();
            CheckCanUpdateCritical();
        }
    }
}

/*
 * Wraps a VesselPlannedForWODetailRes data contract in a view model that a UI can bind to,
 * exposing each contract field as a property that reads through to Entity and writes back into it.
 * Every entity-backed setter follows one path: it does nothing without an entity, lets a private
 * Changing hook adjust the incoming value, and compares it with the stored one. Only on a real
 * change does it write the value, mark the wrapper dirty and run the Changed hook; PropertyChanged
 * is raised either way. The constructors decide whether the wrapped entity counts as new, and new
 * ones run OnCreated before OnInitialised. Interval is held on the wrapper itself instead of on
 * the entity.
 */
using System;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance
{
    public partial class VesselPlannedForWODetailResViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<DataServiceContracts.Custom.PlannedMaintenance.VesselPlannedForWODetailRes>
    {

        #region Command 
        #endregion
        #region ViewModel Properties
        /// <summary>
        /// Interval lives in a field of this wrapper, not in Entity, so its setter never calls
        /// AddConditionalIsDirty and a change to it is never written into the wrapped contract.
        /// </summary>
        public string Interval
        {
            get { return _interval; }
            // Assignment and notification are left to the base Set helper, which receives the
            // backing field by reference together with an expression naming the property.
            set { Set(() => Interval, ref _interval, value); }
        }

        #endregion

        /****************************************************
           * Wrapper Constructors 
           * Default OnCreated and OnInitialised methods are defined in the constructor
           * 
           ***************************************************/
        #region Constructors
        public VesselPlannedForWODetailResViewModel(DataServiceContracts.Custom.PlannedMaintenance.VesselPlannedForWODetailRes entity, Services.INavigationContext context)
            : this(entity, context, isStartMarkingDirty: true)
        {
        }
        /// <summary>
        /// Wraps an existing entity, so the base is told isNew is false. validateOnPropertyChanged
        /// is fixed at true on every constructor path, while isStartMarkingDirty comes from the
        /// caller; the two-argument overload above passes true.
        /// </summary>
        public VesselPlannedForWODetailResViewModel(DataServiceContracts.Custom.PlannedMaintenance.VesselPlannedForWODetailRes entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, isNew: false, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // OnCreated is skipped on this path, so defaults meant for new records are not applied
            // over data that came with an existing entity.
            OnInitialised();
        }
        /// <summary>
        /// Shortcut for creating a new record whose wrapper starts marking dirty at once.
        /// </summary>
        public VesselPlannedForWODetailResViewModel(Services.INavigationContext context)
          : this(context, isStartMarkingDirty: true)
        {
        }
        /// <summary>
        /// Builds a fresh, empty VesselPlannedForWODetailRes and hands it to the base with isNew
        /// set to true, so this path never starts without an entity.
        /// </summary>
        public VesselPlannedForWODetailResViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new DataServiceContracts.Custom.PlannedMaintenance.VesselPlannedForWODetailRes(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // OnCreated runs before OnInitialised, so the shared initialisation already sees any
            // defaults placed on the new entity.
            OnCreated();
            OnInitialised();
        }
        /// <summary>
        /// Runs neither hook and passes nothing to a base constructor. While Entity is null, every
        /// entity-backed getter below yields null (false for IsCritical) and every setter silently
        /// does nothing.
        /// </summary>
        public VesselPlannedForWODetailResViewModel()
        {

        }
        #endregion

        #region ViewModel property definitions

        /// <summary>
        /// PorId shows the setter sequence that every entity-backed property in this file repeats
        /// for its own contract field.
        /// </summary>
        public string PorId
        {
            // Null-guarded read: with no wrapped entity the property reports null instead of
            // throwing.
            get { return Entity == null ? null : Entity.PorId; }
            set
            {
                // Without an entity the assignment is discarded and no PropertyChanged is raised,
                // so bound controls keep showing their previous value.
                if (Entity != null)
                {
                    // The hook takes the value by ref, so it can replace the incoming value before
                    // the comparison below; whatever it leaves is what gets compared and stored.
                    OnPorIdChanging(ref value);
                    // The static object.Equals treats two nulls as equal and compares strings by
                    // content, so assigning "A" over an existing "A" skips the write, the dirty
                    // mark and the Changed hook.
                    if (!Equals(Entity.PorId, value))
                    {
                        Entity.PorId = value;
                        // Dirty marking happens only on an actual change and only after the entity
                        // already holds the new value.
                        AddConditionalIsDirty();
                        // The Changed hook runs after both the entity and the dirty state are
                        // updated, so it observes the new value.
                        OnPorIdChanged();
                    }
                    // Raised even when the value was equal. A binding that pushes "A" over "A"
                    // still gets a notification while the entity and dirty state stay untouched.
                    RaisePropertyChanged(() => PorId);
                }
            }
        }
        public string PorRequestId
        {
            get { return Entity == null ? null : Entity.PorRequestId; }
            set
            {
                if (Entity != null)
                {
                    OnPorRequestIdChanging(ref value);
                    if (!Equals(Entity.PorRequestId, value))
                    {
                        Entity.PorRequestId = value;
                        AddConditionalIsDirty();
                        OnPorRequestIdChanged();
                    }
                    RaisePropertyChanged(() => PorRequestId);
                }
            }
        }
        public string PwoId
        {
            get { return Entity == null ? null : Entity.PwoId; }
            set
            {
                if (Entity != null)
                {
                    OnPwoIdChanging(ref value);
                    if (!Equals(Entity.PwoId, value))
                    {
                        Entity.PwoId = value;
                        AddConditionalIsDirty();
                        OnPwoIdChanged();
                    }
                    RaisePropertyChanged(() => PwoId);
                }
            }
        }
        public string PstId
        {
            get { return Entity == null ? null : Entity.PstId; }
            set
            {
                if (Entity != null)
                {
                    OnPstIdChanging(ref value);
                    if (!Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        AddConditionalIsDirty();
                        OnPstIdChanged();
                    }
                    RaisePropertyChanged(() => PstId);
                }
            }
        }
        public string RequestedBy
        {
            get { return Entity == null ? null : Entity.RequestedBy; }
            set
            {
                if (Entity != null)
                {
                    OnRequestedByChanging(ref value);
                    if (!Equals(Entity.RequestedBy, value))
                    {
                        Entity.RequestedBy = value;
                        AddConditionalIsDirty();
                        OnRequestedByChanged();
                    }
                    RaisePropertyChanged(() => RequestedBy);
                }
            }
        }
        public string RequesterRoleDescription
        {
            get { return Entity == null ? null : Entity.RequesterRoleDescription; }
            set
            {
                if (Entity != null)
                {
                    OnRequesterRoleDescriptionChanging(ref value);
                    if (!Equals(Entity.RequesterRoleDescription, value))
                    {
                        Entity.RequesterRoleDescription = value;
                        AddConditionalIsDirty();
                        OnRequesterRoleDescriptionChanged();
                    }
                    RaisePropertyChanged(() => RequesterRoleDescription);
                }
            }
        }
        public string RescheduleRequestNumber
        {
            get { return Entity == null ? null : Entity.RescheduleRequestNumber; }
            set
            {
                if (Entity != null)
                {
                    OnRescheduleRequestNumberChanging(ref value);
                    if (!Equals(Entity.RescheduleRequestNumber, value))
                    {
                        Entity.RescheduleRequestNumber = value;
                        AddConditionalIsDirty();
                        OnRescheduleRequestNumberChanged();
                    }
                    RaisePropertyChanged(() => RescheduleRequestNumber);
                }
            }
        }
        /// <summary>
        /// Writes only Entity.ComponentId; ComponentName is a separate contract field, and this
        /// setter neither updates it nor raises a notification for it.
        /// </summary>
        public string ComponentId
        {
            get { return Entity == null ? null : Entity.ComponentId; }
            set
            {
                if (Entity != null)
                {
                    OnComponentIdChanging(ref value);
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                        OnComponentIdChanged();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }
        public string SystemAreaId
        {
            get { return Entity == null ? null : Entity.SystemAreaId; }
            set
            {
                if (Entity != null)
                {
                    OnSystemAreaIdChanging(ref value);
                    if (!Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                        OnSystemAreaIdChanged();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }
        /// <summary>
        /// The only non-string entity-backed property here; it runs the same guard, hook, compare,
        /// write, dirty and notify sequence with a bool.
        /// </summary>
        public bool IsCritical
        {
            // With no entity the getter reports false, which a binding cannot tell apart from an
            // entity whose flag really is false.
            get { return Entity == null ? false : Entity.IsCritical; }
            set
            {
                if (Entity != null)
                {
                    OnIsCriticalChanging(ref value);
                    // Both bools are boxed for object.Equals, which compares their values, so
                    // setting true over true counts as no change and leaves the dirty state alone.
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                        OnIsCriticalChanged();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }
        /// <summary>
        /// FrequencyTypeId, FrequencyType and FrequencyTypeShortCode are three independent contract
        /// fields; changing the id here does not touch or re-notify the other two.
        /// </summary>
        public string FrequencyTypeId
        {
            get { return Entity == null ? null : Entity.FrequencyTypeId; }
            set
            {
                if (Entity != null)
                {
                    OnFrequencyTypeIdChanging(ref value);
                    if (!Equals(Entity.FrequencyTypeId, value))
                    {
                        Entity.FrequencyTypeId = value;
                        AddConditionalIsDirty();
                        OnFrequencyTypeIdChanged();
                    }
                    RaisePropertyChanged(() => FrequencyTypeId);
                }
            }
        }
        public string JobName
        {
            get { return Entity == null ? null : Entity.JobName; }
            set
            {
                if (Entity != null)
                {
                    OnJobNameChanging(ref value);
                    if (!Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                        OnJobNameChanged();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }
        public string ComponentName
        {
            get { return Entity == null ? null : Entity.ComponentName; }
            set
            {
                if (Entity != null)
                {
                    OnComponentNameChanging(ref value);
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                        OnComponentNameChanged();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        /// <summary>
        /// Like the frequency fields, JobTypeId, JobTypeShortCode and JobTypeDescription are stored
        /// and notified separately, so a caller changing the type has to set each one it wants kept
        /// consistent.
        /// </summary>
        public string JobTypeId
        {
            get { return Entity == null ? null : Entity.JobTypeId; }
            set
            {
                if (Entity != null)
                {
                    OnJobTypeIdChanging(ref value);
                    if (!Equals(Entity.JobTypeId, value))
                    {
                        Entity.JobTypeId = value;
                        AddConditionalIsDirty();
                        OnJobTypeIdChanged();
                    }
                    RaisePropertyChanged(() => JobTypeId);
                }
            }
        }
        public string JobTypeShortCode
        {
            get { return Entity == null ? null : Entity.JobTypeShortCode; }
            set
            {
                if (Entity != null)
                {
                    OnJobTypeShortCodeChanging(ref value);
                    if (!Equals(Entity.JobTypeShortCode, value))
                    {
                        Entity.JobTypeShortCode = value;
                        AddConditionalIsDirty();
                        OnJobTypeShortCodeChanged();
                    }
                    RaisePropertyChanged(() => JobTypeShortCode);
                }
            }
        }
        public string JobTypeDescription
        {
            get { return Entity == null ? null : Entity.JobTypeDescription; }
            set
            {
                if (Entity != null)
                {
                    OnJobTypeDescriptionChanging(ref value);
                    if (!Equals(Entity.JobTypeDescription, value))
                    {
                        Entity.JobTypeDescription = value;
                        AddConditionalIsDirty();
                        OnJobTypeDescriptionChanged();
                    }
                    RaisePropertyChanged(() => JobTypeDescription);
                }
            }
        }
        public string FrequencyType
        {
            get { return Entity == null ? null : Entity.FrequencyType; }
            set
            {
                if (Entity != null)
                {
                    OnFrequencyTypeChanging(ref value);
                    if (!Equals(Entity.FrequencyType, value))
                    {
                        Entity.FrequencyType = value;
                        AddConditionalIsDirty();
                        OnFrequencyTypeChanged();
                    }
                    RaisePropertyChanged(() => FrequencyType);
                }
            }
        }
        public string FrequencyTypeShortCode
        {
            get { return Entity == null ? null : Entity.FrequencyTypeShortCode; }
            set
            {
                if (Entity != null)
                {
                    OnFrequencyTypeShortCodeChanging(ref value);
                    if (!Equals(Entity.FrequencyTypeShortCode, value))
                    {
                        Entity.FrequencyTypeShortCode = value;
                        AddConditionalIsDirty();
                        OnFrequencyTypeShortCodeChanged();
                    }
                    RaisePropertyChanged(() => FrequencyTypeShortCode);
                }
            }
        }
        /// <summary>
        /// ResponsibleRankDescription and ResponsibleRankShortCode are written independently of
        /// each other through the same setter sequence.
        /// </summary>
        public string ResponsibleRankDescription
        {
            get { return Entity == null ? null : Entity.ResponsibleRankDescription; }
            set
            {
                if (Entity != null)
                {
                    OnResponsibleRankDescriptionChanging(ref value);
                    if (!Equals(Entity.ResponsibleRankDescription, value))
                    {
                        Entity.ResponsibleRankDescription = value;
                        AddConditionalIsDirty();
                        OnResponsibleRankDescriptionChanged();
                    }
                    RaisePropertyChanged(() => ResponsibleRankDescription);
                }
            }
        }
        public string ResponsibleRankShortCode
        {
            get { return Entity == null ? null : Entity.ResponsibleRankShortCode; }
            set
            {
                if (Entity != null)
                {
                    OnResponsibleRankShortCodeChanging(ref value);
                    if (!Equals(Entity.ResponsibleRankShortCode, value))
                    {
                        Entity.ResponsibleRankShortCode = value;
                        AddConditionalIsDirty();
                        OnResponsibleRankShortCodeChanged();
                    }
                    RaisePropertyChanged(() => ResponsibleRankShortCode);
                }
            }
        }
        /// <summary>
        /// Reason is the last entity-backed property; like the others, it writes into Entity only
        /// when the compared value differs.
        /// </summary>
        public string Reason
        {
            get { return Entity == null ? null : Entity.Reason; }
            set
            {
                if (Entity != null)
                {
                    OnReasonChanging(ref value);
                    if (!Equals(Entity.Reason, value))
                    {
                        Entity.Reason = value;
                        AddConditionalIsDirty();
                        OnReasonChanged();
                    }
                    RaisePropertyChanged(() => Reason);
                }
            }
        }

        #endregion

        /****************************************************************************************
        * Methods defined from Framework code generation to call during initializing ViewModel
        * - OnCreated() only initializes default properies, and will be executed on new viewmodel constructor only.
        * - OnInitialised() will be executed on every viewmodel constructor 
        *****************************************************************************************/
        #region Custom Methods

        private void OnCreated()
        {
        }
        #endregion


        /// <summary>
        /// Each Changing and Changed pair is a private hook with an empty body, called by the
        /// setter of the same name. Code placed in a Changing hook can rewrite the value through
        /// its ref parameter before it is compared and stored.
        /// </summary>
        private void OnPorIdChanging(ref string value) { }
        private void OnPorIdChanged() { }

        private void OnPorRequestIdChanging(ref string value) { }
        private void OnPorRequestIdChanged() { }

        private void OnPwoIdChanging(ref string value) { }
        private void OnPwoIdChanged() { }

        private void OnPstIdChanging(ref string value) { }
        private void OnPstIdChanged() { }

        private void OnRequestedByChanging(ref string value) { }
        private void OnRequestedByChanged() { }

        private void OnRequestedOnChanging(ref DateTime? value) { }
        private void OnRequestedOnChanged() { }

        private void OnRequesterRoleDescriptionChanging(ref string value) { }
        private void OnRequesterRoleDescriptionChanged() { }

        private void OnRescheduleRequestNumberChanging(ref string value) { }
        private void OnRescheduleRequestNumberChanged() { }

        private void OnRescheduleRequestSortIndexChanging(ref Decimal? value) { }
        private void OnRescheduleRequestSortIndexChanged() { }

        private void OnComponentIdChanging(ref string value) { }
        private void OnComponentIdChanged() { }

        private void OnSystemAreaIdChanging(ref string value) { }
        private void OnSystemAreaIdChanged() { }

        private void OnIsCriticalChanging(ref bool value) { }
        private void OnIsCriticalChanged() { }

        private void OnFrequencyTypeIdChanging(ref string value) { }
        private void OnFrequencyTypeIdChanged() { }

        private void OnDueDateChanging(ref DateTime? value) { }
        private void OnDueDateChanged() { }

        private void OnJobNameChanging(ref string value) { }
        private void OnJobNameChanged() { }

        private void OnComponentNameChanging(ref string value) { }
        private void OnComponentNameChanged() { }

        private void OnJobTypeIdChanging(ref string value) { }
        private void OnJobTypeIdChanged() { }

        private void OnJobTypeShortCodeChanging(ref string value) { }
        private void OnJobTypeShortCodeChanged() { }

        private void OnJobTypeDescriptionChanging(ref string value) { }
        private void OnJobTypeDescriptionChanged() { }

        private void OnFrequencyTypeChanging(ref string value) { }
        private void OnFrequencyTypeChanged() { }

        private void OnFrequencyChanging(ref int? value) { }
        private void OnFrequencyChanged() { }

        private void OnFrequencyTypeShortCodeChanging(ref string value) { }
        private void OnFrequencyTypeShortCodeChanged() { }

        private void OnResponsibleRankDescriptionChanging(ref string value) { }
        private void OnResponsibleRankDescriptionChanged() { }

        private void OnResponsibleRankShortCodeChanging(ref string value) { }
        private void OnResponsibleRankShortCodeChanged() { }

        private void OnRescheduledDueDateChanging(ref DateTime? value) { }
        private void OnRescheduledDueDateChanged() { }

        private void OnReasonChanging(ref string value) { }
        private void OnReasonChanged() { }

        private void OnUpdatedOnChanging(ref DateTime? value) { }
        private void OnUpdatedOnChanged() { }

        private void OnOriginalDueDateChanging(ref DateTime? value) { }
        private void OnOriginalDueDateChanged() { }
        /// <summary>
        /// Drops this wrapper's reference to the reschedule-history command, then still calls
        /// base.Cleanup so the base class runs its own teardown.
        /// </summary>
        public override void Cleanup()
        {
            _navigateRescheduleHistoryCommand = null;
            base.Cleanup();
        }
    }
}

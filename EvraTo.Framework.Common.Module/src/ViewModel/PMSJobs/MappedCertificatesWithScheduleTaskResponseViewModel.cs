/*
 * Wraps a mapped-certificates-with-schedule-task response entity in a bindable view model that
 * reads and writes the entity's string fields through delegating properties. Each delegating
 * setter passes the value through a Changing hook, writes the entity and marks it dirty only on a
 * real change, then fires a Changed hook and raises a property notification. One extra description
 * is held only on the view model and is never written to the entity. The constructors either wrap
 * a given response or create an empty new one, and the two three-argument forms run OnCreated and
 * then OnInitialised after the base class is set up.
 */
using EvraTo.Framework.Common.Model.Marine.PMSJobs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModel.PMSJobs
{
    public partial class MappedCertificatesWithScheduleTaskResponseViewModel : BaseEntityWrapper<MappedCertificatesWithScheduleTaskResponse>
    {
        /// <summary>
        /// This form passes only the entity and the context to the base class, so isNew, dirty
        /// marking and validation are left to the base defaults, and neither OnCreated nor
        /// OnInitialised is called.
        /// </summary>
        public MappedCertificatesWithScheduleTaskResponseViewModel(MappedCertificatesWithScheduleTaskResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

        #region View Model Properties
        /// <summary>
        /// The backing field belongs to the view model only. It is not stored on the entity, so it
        /// is not saved with it.
        /// </summary>
        private string _certificatesRequiredByDesc;
        #endregion
        #region Delegating Properties
        public System.String ComponentName
        {
            // With no entity the getter returns null instead of throwing, so a bound field shows
            // as empty.
            get { return Entity == null ? null : Entity.ComponentName; }
            set
            {
                if (Entity != null)
                {
                    // The Changing hook may replace the incoming value by reference. The
                    // comparison and the stored value use the result.
                    OnComponentNameChanging(ref value);
                    // The dirty flag and the Changed hook are triggered only when the component
                    // name really differs from the stored one.
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        // The entity is updated before AddConditionalIsDirty and the Changed hook
                        // run, so both see the new value.
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                        // The Changed hook runs before the notification below. If it sets another
                        // property, that property's setter runs and raises its own notification
                        // first.
                        OnComponentNameChanged();
                    }
                    // The notification is raised even when the value is unchanged, which refreshes
                    // the binding after a coerced input. When Entity is null the setter does
                    // nothing.
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        public System.String CmdId
        {
            get { return Entity == null ? null : Entity.CmdId; }
            set
            {
                if (Entity != null)
                {
                    OnCmdIdChanging(ref value);
                    // object.Equals compares string content, case-sensitively, and treats null and
                    // an empty string as different. Replacing a null CmdId with "" marks the
                    // record dirty, while writing "ABC" over "ABC" does not.
                    if (!object.Equals(Entity.CmdId, value))
                    {
                        Entity.CmdId = value;
                        AddConditionalIsDirty();
                        OnCmdIdChanged();
                    }
                    RaisePropertyChanged(() => CmdId);
                }
            }
        }
        public System.String DocDesc
        {
            get { return Entity == null ? null : Entity.DocDesc; }
            set
            {
                if (Entity != null)
                {
                    OnDocDescChanging(ref value);
                    if (!object.Equals(Entity.DocDesc, value))
                    {
                        Entity.DocDesc = value;
                        AddConditionalIsDirty();
                        OnDocDescChanged();
                    }
                    RaisePropertyChanged(() => DocDesc);
                }
            }
        }
        public System.String DocId
        {
            get { return Entity == null ? null : Entity.DocId; }
            set
            {
                if (Entity != null)
                {
                    OnDocIdChanging(ref value);
                    if (!object.Equals(Entity.DocId, value))
                    {
                        Entity.DocId = value;
                        AddConditionalIsDirty();
                        OnDocIdChanged();
                    }
                    RaisePropertyChanged(() => DocId);
                }
            }
        }
        /// <summary>
        /// This entity field is separate from the view-model-only CertificatesRequiredByDesc.
        /// Setting one neither changes nor announces the other.
        /// </summary>
        public System.String RequiredByDesc
        {
            get { return Entity == null ? null : Entity.RequiredByDesc; }
            set
            {
                if (Entity != null)
                {
                    OnRequiredByDescChanging(ref value);
                    if (!object.Equals(Entity.RequiredByDesc, value))
                    {
                        Entity.RequiredByDesc = value;
                        AddConditionalIsDirty();
                        OnRequiredByDescChanged();
                    }
                    RaisePropertyChanged(() => RequiredByDesc);
                }
            }
        }
        /// <summary>
        /// RequiredById and RequiredByDesc are independent entity fields. Changing the id does not
        /// update the description, so a caller that changes one must set the other itself.
        /// </summary>
        public System.String RequiredById
        {
            get { return Entity == null ? null : Entity.RequiredById; }
            set
            {
                if (Entity != null)
                {
                    OnRequiredByIdChanging(ref value);
                    if (!object.Equals(Entity.RequiredById, value))
                    {
                        Entity.RequiredById = value;
                        AddConditionalIsDirty();
                        OnRequiredByIdChanged();
                    }
                    RaisePropertyChanged(() => RequiredById);
                }
            }
        }
        public System.String ScheduleTaskId
        {
            get { return Entity == null ? null : Entity.ScheduleTaskId; }
            set
            {
                if (Entity != null)
                {
                    OnScheduleTaskIdChanging(ref value);
                    if (!object.Equals(Entity.ScheduleTaskId, value))
                    {
                        Entity.ScheduleTaskId = value;
                        AddConditionalIsDirty();
                        OnScheduleTaskIdChanged();
                    }
                    RaisePropertyChanged(() => ScheduleTaskId);
                }
            }
        }
        public System.String VesselId
        {
            get { return Entity == null ? null : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public System.String Group
        {
            get { return Entity == null ? null : Entity.Group; }
            set
            {
                if (Entity != null)
                {
                    OnGroupChanging(ref value);
                    if (!object.Equals(Entity.Group, value))
                    {
                        Entity.Group = value;
                        AddConditionalIsDirty();
                        OnGroupChanged();
                    }
                    RaisePropertyChanged(() => Group);
                }
            }
        }
        /// <summary>
        /// Unlike the delegating properties, this setter never calls AddConditionalIsDirty, so
        /// editing it does not mark the record as having unsaved edits. Set raises the notification
        /// only when the value changes.
        /// </summary>
        public System.String CertificatesRequiredByDesc
        {
            // The getter reads only the backing field and never touches the entity, so it works
            // even when Entity is null.
            get { return _certificatesRequiredByDesc; }
            set
            {
                // Set compares the old and new values, stores the new one in the backing field and
                // raises the notification only when they differ.
                Set(() => CertificatesRequiredByDesc, ref _certificatesRequiredByDesc, value);
            }
        }
        #endregion
        #region Constructors

        /// <summary>
        /// Wraps the given entity as an existing record, with isNew false and validation on every
        /// property change. isStartMarkingDirty decides whether edits count as unsaved from the
        /// start.
        /// </summary>
        public MappedCertificatesWithScheduleTaskResponseViewModel(MappedCertificatesWithScheduleTaskResponse entity, INavigationContext context, System.Boolean isStartMarkingDirty)
            : base(entity, context, isNew: false, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            // The order matches the new-record constructor: the creation hook runs first and
            // initialisation second, both after the base class holds the entity.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// The base class is built on a new, empty response, with dirty tracking on.
        /// isStartMarkingDirty decides whether edits count as unsaved from the start. OnCreated
        /// runs before OnInitialised, so initialisation sees whatever OnCreated has set.
        /// </summary>
        public MappedCertificatesWithScheduleTaskResponseViewModel(INavigationContext context, System.Boolean isStartMarkingDirty)
            : base(new MappedCertificatesWithScheduleTaskResponse(), context, isNew: true, isStartMarkingDirty: isStartMarkingDirty, validateOnPropertyChanged: true)
        {
            OnCreated();
            OnInitialised();
        }
        #endregion
        /// <summary>
        /// With no implementing part, a partial method and every call to it are removed. A Changing
        /// hook then leaves the value as passed, and a Changed hook does nothing. To intercept a
        /// property, implement its hook in another part of this class.
        /// </summary>
        partial void OnComponentNameChanging(ref System.String value);
        partial void OnComponentNameChanged();
        partial void OnCmdIdChanging(ref System.String value);
        partial void OnCmdIdChanged();
        partial void OnDocDescChanging(ref System.String value);
        partial void OnDocDescChanged();
        partial void OnDocIdChanging(ref System.String value);
        partial void OnDocIdChanged();
        partial void OnRequiredByDescChanging(ref System.String value);
        partial void OnRequiredByDescChanged();
        partial void OnRequiredByIdChanging(ref System.String value);
        partial void OnRequiredByIdChanged();
        partial void OnScheduleTaskIdChanging(ref System.String value);
        partial void OnScheduleTaskIdChanged();
        partial void OnVesselIdChanging(ref System.String value);
        partial void OnVesselIdChanged();
        /// <summary>
        /// Group's hooks follow the same pattern. If an implemented Changing hook sets value back
        /// to the stored Group, the setter skips the write and the dirty mark but still raises the
        /// notification.
        /// </summary>
        partial void OnGroupChanging(ref System.String value);
        partial void OnGroupChanged();
    }
}

/*
 * Wraps one VesselEPermitStatusTrackerResponse entity for data binding, exposing each entity field
 * as a property that reads through to the entity and writes back with change detection. Every
 * model setter follows the same order: a partial Changing hook may rewrite the incoming value,
 * then the entity is updated and AddConditionalIsDirty and a partial Changed hook run only on a
 * real change, and a property-changed notification is raised either way. StatusNumber and
 * CurrentStatus live in fields on the wrapper rather than on the entity. ShowAccessibleRoles is
 * computed from IsCompleted and MlaIdSection on each read. Here it is announced only from
 * OnInitialised, which only the constructor that builds a new empty entity calls.
 */
using System;
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.DataServices.Shared.Enumerations;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Events;
using EvraTo.DataServices.Shared;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselEPermitStatusTrackerResponseViewModel : BaseEntityWrapper<VesselEPermitStatusTrackerResponse>
    {
        /// <summary>
        /// Wraps an entity the caller already has and hands both arguments straight to the base.
        /// Unlike the other constructor, it calls neither OnCreated nor OnInitialised. As a result,
        /// no initial ShowAccessibleRoles notification is raised when a wrapper is built this way.
        /// </summary>
        public VesselEPermitStatusTrackerResponseViewModel(VesselEPermitStatusTrackerResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }

		// ** Custom Properties

        int _statusNumber;

		#region Model Properties

        /// <summary>
        /// Reads and writes pass straight through to the entity property of the same name. The
        /// wrapper keeps no copy of these model values, so a change made directly on the entity
        /// shows up on the next read. Bindings are not told about that change, though, because no
        /// notification is raised for it.
        /// </summary>
        public string EphId
        {
            get
            {
                // With no entity every getter returns the type's empty value, so reads never throw
                // before an entity is attached.
                return this.Entity != null ? this.Entity.EphId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The changing hook takes the value by ref and may replace it. The equality
                    // test and the store below use the value the hook leaves behind, not the value
                    // the caller passed in.
                    OnEphIdChanging(ref value);
                    // The entry is marked dirty and the changed hook runs only when the stored
                    // value really differs. Setting the same value again leaves the dirty state
                    // alone, and two nulls count as equal.
                    if (!object.Equals(this.Entity.EphId, value))
                    {
                        this.Entity.EphId = value;
                        // Runs after the new value is stored, so whatever this call inspects
                        // already sees the updated entity.
                        this.AddConditionalIsDirty();
                        // The Changed hook runs after both the store and the dirty marking. An
                        // implementation that reads EphId therefore gets the new value.
                        OnEphIdChanged();
                    }
                    // The notification is raised even when nothing changed, so bindings refresh
                    // after every set. When there is no entity the whole set is dropped: nothing
                    // is stored and nothing is raised.
                    RaisePropertyChanged(() => this.EphId);
                }
            }
        }

        /// <summary>
        /// Same pass-through pattern as EphId. The comparison below is an ordinal string
        /// comparison, so values that differ only in case count as a change and mark the entry
        /// dirty.
        /// </summary>
        public string VesselId
        {
            get
            {
                return this.Entity != null ? this.Entity.VesselId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnVesselIdChanging(ref value);
                    // Worked case: the entity holds "A" and the caller passes "B". If the Changing
                    // hook rewrites the value back to "A", the test finds them equal. Nothing is
                    // stored, the entry is not marked dirty and OnVesselIdChanged does not run,
                    // yet the notification below is still raised.
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    // The property name for the notification comes from the lambda expression
                    // rather than from a string literal. Renaming the property therefore keeps the
                    // raised name in step with it.
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        public string EpmId
        {
            get
            {
                return this.Entity != null ? this.Entity.EpmId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnEpmIdChanging(ref value);
                    if (!object.Equals(this.Entity.EpmId, value))
                    {
                        this.Entity.EpmId = value;
                        this.AddConditionalIsDirty();
                        OnEpmIdChanged();
                    }
                    RaisePropertyChanged(() => this.EpmId);
                }
            }
        }

        public string MlaIdStatus
        {
            get
            {
                return this.Entity != null ? this.Entity.MlaIdStatus : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnMlaIdStatusChanging(ref value);
                    if (!object.Equals(this.Entity.MlaIdStatus, value))
                    {
                        this.Entity.MlaIdStatus = value;
                        this.AddConditionalIsDirty();
                        OnMlaIdStatusChanged();
                    }
                    RaisePropertyChanged(() => this.MlaIdStatus);
                }
            }
        }

        /// <summary>
        /// The value is stored exactly as given, with no trimming or lookup. An empty string and
        /// null count as different values, so switching between them marks the entry dirty.
        /// </summary>
        public string StatusName
        {
            get
            {
                return this.Entity != null ? this.Entity.StatusName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnStatusNameChanging(ref value);
                    if (!object.Equals(this.Entity.StatusName, value))
                    {
                        this.Entity.StatusName = value;
                        this.AddConditionalIsDirty();
                        OnStatusNameChanged();
                    }
                    RaisePropertyChanged(() => this.StatusName);
                }
            }
        }

        public string UserDisplayName
        {
            get
            {
                return this.Entity != null ? this.Entity.UserDisplayName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnUserDisplayNameChanging(ref value);
                    if (!object.Equals(this.Entity.UserDisplayName, value))
                    {
                        this.Entity.UserDisplayName = value;
                        this.AddConditionalIsDirty();
                        OnUserDisplayNameChanged();
                    }
                    RaisePropertyChanged(() => this.UserDisplayName);
                }
            }
        }

        /// <summary>
        /// Role and RoleIdentifier are separate entity fields. Setting one here never touches the
        /// other, so a caller that changes one must set the other itself if the two must agree.
        /// </summary>
        public string Role
        {
            get
            {
                return this.Entity != null ? this.Entity.Role : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnRoleChanging(ref value);
                    if (!object.Equals(this.Entity.Role, value))
                    {
                        this.Entity.Role = value;
                        this.AddConditionalIsDirty();
                        OnRoleChanged();
                    }
                    RaisePropertyChanged(() => this.Role);
                }
            }
        }

        public DateTime? UpdatedDate
        {
            get
            {
                // Nullable dates are compared through object.Equals. Two nulls count as equal, and
                // two values count as equal only when the dates match.
                return this.Entity != null ? this.Entity.UpdatedDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnUpdatedDateChanging(ref value);
                    // DateTime equality compares ticks only and ignores DateTimeKind. Worked case:
                    // a local and a UTC value with the same ticks count as equal, so the second
                    // set stores nothing and does not mark the entry dirty.
                    if (!object.Equals(this.Entity.UpdatedDate, value))
                    {
                        this.Entity.UpdatedDate = value;
                        this.AddConditionalIsDirty();
                        OnUpdatedDateChanged();
                    }
                    RaisePropertyChanged(() => this.UpdatedDate);
                }
            }
        }

        public VesEPermitStatus Status
        {
            get
            {
                // With no entity the status reads as Pending, not as the enum's zero value. Code
                // that checks for Pending cannot tell an empty wrapper from a pending entry.
                return this.Entity != null ? this.Entity.Status : VesEPermitStatus.Pending;
            }
            set
            {
                if (this.Entity != null)
                {
                    // The hook receives the enum by ref, so an implementation can replace the
                    // requested status before the comparison. The comparison and the store then
                    // use the replaced value.
                    OnStatusChanging(ref value);
                    // The enum is boxed for the comparison, so this is a value comparison. A
                    // status set to its current value does not mark the entry dirty.
                    if (!object.Equals(this.Entity.Status, value))
                    {
                        this.Entity.Status = value;
                        this.AddConditionalIsDirty();
                        OnStatusChanged();
                    }
                    RaisePropertyChanged(() => this.Status);
                }
            }
        }

        public string RoleIdentifier
        {
            get
            {
                return this.Entity != null ? this.Entity.RoleIdentifier : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnRoleIdentifierChanging(ref value);
                    if (!object.Equals(this.Entity.RoleIdentifier, value))
                    {
                        this.Entity.RoleIdentifier = value;
                        this.AddConditionalIsDirty();
                        OnRoleIdentifierChanged();
                    }
                    RaisePropertyChanged(() => this.RoleIdentifier);
                }
            }
        }

        public string EalId
        {
            get
            {
                return this.Entity != null ? this.Entity.EalId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnEalIdChanging(ref value);
                    if (!object.Equals(this.Entity.EalId, value))
                    {
                        this.Entity.EalId = value;
                        this.AddConditionalIsDirty();
                        OnEalIdChanged();
                    }
                    RaisePropertyChanged(() => this.EalId);
                }
            }
        }

        public string EventTypeId
        {
            get
            {
                return this.Entity != null ? this.Entity.EventTypeId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnEventTypeIdChanging(ref value);
                    if (!object.Equals(this.Entity.EventTypeId, value))
                    {
                        this.Entity.EventTypeId = value;
                        this.AddConditionalIsDirty();
                        OnEventTypeIdChanged();
                    }
                    RaisePropertyChanged(() => this.EventTypeId);
                }
            }
        }

        public bool IsReopened
        {
            get
            {
                // With no entity this reads as false, so a wrapper with no entity also reads as
                // not reopened.
                return this.Entity != null ? this.Entity.IsReopened : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnIsReopenedChanging(ref value);
                    if (!object.Equals(this.Entity.IsReopened, value))
                    {
                        this.Entity.IsReopened = value;
                        this.AddConditionalIsDirty();
                        OnIsReopenedChanged();
                    }
                    RaisePropertyChanged(() => this.IsReopened);
                }
            }
        }

        /// <summary>
        /// Nothing in the reopen setters links them to IsReopened. Setting IsReopened to false
        /// leaves ReopenRoleId, ReopenRoleName, ReopenUpdateBy and ReopenedDate as they were.
        /// </summary>
        public string ReopenRoleId
        {
            get
            {
                return this.Entity != null ? this.Entity.ReopenRoleId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnReopenRoleIdChanging(ref value);
                    if (!object.Equals(this.Entity.ReopenRoleId, value))
                    {
                        this.Entity.ReopenRoleId = value;
                        this.AddConditionalIsDirty();
                        OnReopenRoleIdChanged();
                    }
                    RaisePropertyChanged(() => this.ReopenRoleId);
                }
            }
        }

        public string ReopenRoleName
        {
            get
            {
                return this.Entity != null ? this.Entity.ReopenRoleName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnReopenRoleNameChanging(ref value);
                    if (!object.Equals(this.Entity.ReopenRoleName, value))
                    {
                        this.Entity.ReopenRoleName = value;
                        this.AddConditionalIsDirty();
                        OnReopenRoleNameChanged();
                    }
                    RaisePropertyChanged(() => this.ReopenRoleName);
                }
            }
        }

        public string ReopenUpdateBy
        {
            get
            {
                return this.Entity != null ? this.Entity.ReopenUpdateBy : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnReopenUpdateByChanging(ref value);
                    if (!object.Equals(this.Entity.ReopenUpdateBy, value))
                    {
                        this.Entity.ReopenUpdateBy = value;
                        this.AddConditionalIsDirty();
                        OnReopenUpdateByChanged();
                    }
                    RaisePropertyChanged(() => this.ReopenUpdateBy);
                }
            }
        }

        public DateTime? ReopenedDate
        {
            get
            {
                return this.Entity != null ? this.Entity.ReopenedDate : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnReopenedDateChanging(ref value);
                    if (!object.Equals(this.Entity.ReopenedDate, value))
                    {
                        this.Entity.ReopenedDate = value;
                        this.AddConditionalIsDirty();
                        OnReopenedDateChanged();
                    }
                    RaisePropertyChanged(() => this.ReopenedDate);
                }
            }
        }

        public string EspId
        {
            get
            {
                return this.Entity != null ? this.Entity.EspId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnEspIdChanging(ref value);
                    if (!object.Equals(this.Entity.EspId, value))
                    {
                        this.Entity.EspId = value;
                        this.AddConditionalIsDirty();
                        OnEspIdChanged();
                    }
                    RaisePropertyChanged(() => this.EspId);
                }
            }
        }

        public string MlaIdSection
        {
            get
            {
                return this.Entity != null ? this.Entity.MlaIdSection : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnMlaIdSectionChanging(ref value);
                    // ShowAccessibleRoles also depends on this value, and this setter likewise
                    // does not raise a notification for it.
                    if (!object.Equals(this.Entity.MlaIdSection, value))
                    {
                        // Storing a new section can flip the next read of ShowAccessibleRoles. For
                        // example, changing the section to the office-update key makes that
                        // property read false even while IsCompleted is false.
                        this.Entity.MlaIdSection = value;
                        this.AddConditionalIsDirty();
                        OnMlaIdSectionChanged();
                    }
                    RaisePropertyChanged(() => this.MlaIdSection);
                }
            }
        }

        public string SectionName
        {
            get
            {
                return this.Entity != null ? this.Entity.SectionName : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnSectionNameChanging(ref value);
                    if (!object.Equals(this.Entity.SectionName, value))
                    {
                        this.Entity.SectionName = value;
                        this.AddConditionalIsDirty();
                        OnSectionNameChanged();
                    }
                    RaisePropertyChanged(() => this.SectionName);
                }
            }
        }

        public bool IsCompleted
        {
            get
            {
                // With no entity this reads as false. As a result, ShowAccessibleRoles treats a
                // wrapper with no entity as an open entry.
                return this.Entity != null ? this.Entity.IsCompleted : false;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnIsCompletedChanging(ref value);
                    // ShowAccessibleRoles depends on this flag, but this setter raises a
                    // notification only for IsCompleted itself. The computed property refreshes on
                    // screen only when its own name is raised.
                    if (!object.Equals(this.Entity.IsCompleted, value))
                    {
                        // Setting this to true makes the next read of ShowAccessibleRoles false,
                        // whatever the section is. Setting it back to false lets the section
                        // decide again.
                        this.Entity.IsCompleted = value;
                        this.AddConditionalIsDirty();
                        OnIsCompletedChanged();
                    }
                    RaisePropertyChanged(() => this.IsCompleted);
                }
            }
        }

        /// <summary>
        /// This is the last entity-backed property. Any new entity field added to this wrapper
        /// should copy the same hook, compare, store, mark dirty and notify order so that dirty
        /// tracking stays consistent.
        /// </summary>
        public string EsdId
        {
            get
            {
                return this.Entity != null ? this.Entity.EsdId : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    OnEsdIdChanging(ref value);
                    if (!object.Equals(this.Entity.EsdId, value))
                    {
                        this.Entity.EsdId = value;
                        this.AddConditionalIsDirty();
                        OnEsdIdChanged();
                    }
                    RaisePropertyChanged(() => this.EsdId);
                }
            }
        }

        #endregion

        #region Data Structure

		// ** Custom Properties

        private TrackerStatus _currentStatus = TrackerStatus.NotStarted;

		#endregion

        #region Constructor

		/// <summary>
		/// The wrapper always starts on a fresh, empty entry. OnCreated runs before OnInitialised,
		/// so any setup done in OnCreated is already in place when ShowAccessibleRoles is first
		/// raised.
		/// </summary>
		public VesselEPermitStatusTrackerResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselEPermitStatusTrackerResponse(), context, true, isStartMarkingDirty, true)
		{
            // OnCreated is called here, after the base constructor has attached the new empty
            // entity. Property reads inside it therefore go through to that entity rather than
            // falling back to the no-entity defaults.
            OnCreated();
            OnInitialised();
		}

		#endregion

        #region Initialize

        bool _showAccessibleRole;
        /// <summary>
        /// Tells the screen whether accessible roles may be shown. This is only true while the
        /// entry is not completed and its section is not the office-update section.
        /// </summary>
        public bool ShowAccessibleRoles
        {
            // Worked cases: IsCompleted false and a section different from the office-update key
            // gives true, and a completed entry gives false whatever the section. The != on
            // strings is an ordinal, case-sensitive comparison, so a key that differs only in case
            // counts as a different section. A null section also counts as different unless
            // GetKeyValue itself returns null.
            get
            {
                // The value is worked out again on every read, so the backing field only holds the
                // last answer. Bindings pick up a new value only when a change notification for
                // ShowAccessibleRoles is raised, and this class raises one only in OnInitialised.
                _showAccessibleRole = !IsCompleted 
                                      && MlaIdSection != EnumsHelper.GetKeyValue(EPermitMaintainerSection.OfficeUpdate);

                // The answer is returned from the field just written, so each read returns the
                // fresh result and never an earlier one.
                return _showAccessibleRole;
            }
        }
        /// <summary>
        /// Raises the computed property once after construction, so a view bound before this point
        /// reads the first value.
        /// </summary>
        private void OnInitialised()
        {
            // The notification is raised from inside the constructor. Only handlers attached
            // during construction, such as from OnCreated, can receive it at that moment. Views
            // that bind later read the value when they first bind.
            RaisePropertyChanged(() => ShowAccessibleRoles);
        }

        #endregion
        /// <summary>
        /// Each Changing and Changed pair is declared without a body. A partial method that no part
        /// of the class implements is dropped together with every call to it, and the arguments of
        /// those calls are not evaluated. In that case a setter only compares, stores, marks dirty
        /// and notifies.
        /// </summary>
        partial void OnEphIdChanging(ref string value);
        partial void OnEphIdChanged();
        partial void OnVesselIdChanging(ref string value);
        partial void OnVesselIdChanged();
        partial void OnEpmIdChanging(ref string value);
        partial void OnEpmIdChanged();
        partial void OnMlaIdStatusChanging(ref string value);
        partial void OnMlaIdStatusChanged();
        partial void OnStatusNameChanging(ref string value);
        partial void OnStatusNameChanged();
        partial void OnUserDisplayNameChanging(ref string value);
        partial void OnUserDisplayNameChanged();
        partial void OnRoleChanging(ref string value);
        partial void OnRoleChanged();
        partial void OnUpdatedDateChanging(ref DateTime? value);
        partial void OnUpdatedDateChanged();
        partial void OnStatusChanging(ref VesEPermitStatus value);
        partial void OnStatusChanged();
        partial void OnRoleIdentifierChanging(ref string value);
        partial void OnRoleIdentifierChanged();
        partial void OnEalIdChanging(ref string value);
        partial void OnEalIdChanged();
        partial void OnEventTypeIdChanging(ref string value);
        partial void OnEventTypeIdChanged();
        partial void OnIsReopenedChanging(ref bool value);
        partial void OnIsReopenedChanged();
        partial void OnReopenRoleIdChanging(ref string value);
        partial void OnReopenRoleIdChanged();
        partial void OnReopenRoleNameChanging(ref string value);
        partial void OnReopenRoleNameChanged();
        partial void OnReopenUpdateByChanging(ref string value);
        partial void OnReopenUpdateByChanged();
        partial void OnReopenedDateChanging(ref DateTime? value);
        partial void OnReopenedDateChanged();
        partial void OnEspIdChanging(ref string value);
        partial void OnEspIdChanged();
        partial void OnMlaIdSectionChanging(ref string value);
        partial void OnMlaIdSectionChanged();
        partial void OnSectionNameChanging(ref string value);
        partial void OnSectionNameChanged();
        partial void OnIsCompletedChanging(ref bool value);
        partial void OnIsCompletedChanged();
        partial void OnEsdIdChanging(ref string value);
        partial void OnEsdIdChanged();

        /// <summary>
        /// Held on the wrapper rather than the entity. Its setter never calls
        /// AddConditionalIsDirty, so changing it does not mark the entry dirty.
        /// </summary>
        public int StatusNumber
        {
            get { return _statusNumber; }
            // Set receives the field by ref and writes it in place. Unlike the model setters, no
            // Changing or Changed hook runs here.
            set { Set(() => StatusNumber, ref _statusNumber, value); }
        }

        /// <summary>
        /// Backed by _currentStatus, which starts as TrackerStatus.NotStarted on every new wrapper,
        /// including one that wraps an existing entity. It is not read from or written to the
        /// entity.
        /// </summary>
        public TrackerStatus CurrentStatus
        {
            get { return _currentStatus; }
            // As with StatusNumber, this store goes through Set on the wrapper's own field. A new
            // status therefore never reaches the entity and never marks the entry dirty.
            set { Set(() => CurrentStatus, ref _currentStatus, value); }
        }
    }
}

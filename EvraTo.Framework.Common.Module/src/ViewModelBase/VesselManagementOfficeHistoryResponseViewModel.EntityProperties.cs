/*
 * Exposes the fields of a wrapped VesselManagementOfficeHistoryResponse entity as bindable string
 * properties, alongside three flags held on the view model itself. Each string getter reads
 * straight from Entity and yields null when no entity is attached. Each setter does nothing
 * without an entity. Otherwise it lets a private Changing hook rewrite the incoming value, writes
 * it and calls AddConditionalIsDirty only when it differs, and raises a change notification either
 * way. The entity-wrapping and context constructors finish in OnInitialised, which calls
 * CheckUpdatedValues after the base wrapper holds the entity; the context path also calls
 * OnCreated first.
 */
using System;

using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselManagementOfficeHistoryResponseViewModel : BaseEntityWrapper<VesselManagementOfficeHistoryResponse>
    {
        #region Properties

        /// <summary>
        /// The setter here is the template every string property below follows step for step:
        /// entity guard, Changing hook, equality check, write, AddConditionalIsDirty, Changed hook,
        /// notification.
        /// </summary>
        public string VesselId
        {
            get
            {
                // A null here can mean either that no entity is attached or that the entity's
                // VesselId is null; callers cannot tell the two apart from this getter.
                return (Entity != null ? Entity.VesselId : null);
            }
            set
            {
                // With no entity attached the assignment is dropped without error and no
                // notification is raised, so a bound control keeps showing whatever it last had.
                if (Entity != null)
                {
                    // The hook receives the value by ref, so anything it assigns is what gets
                    // compared and stored.
                    OnVesselIdChanging(ref value);
                    // Object.Equals copes with null on either side, so assigning null over null,
                    // or "A" over "A", skips the write, AddConditionalIsDirty and the Changed
                    // hook.
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        // Reached only for a real difference, so re-assigning the current value
                        // never reaches AddConditionalIsDirty.
                        AddConditionalIsDirty();
                        OnVesselIdChanged();
                    }
                    // Raised even when nothing was written, so a binding that pushed a value the
                    // Changing hook altered is re-read from what the entity actually holds.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Written through to Entity.WelnerenId with the same guard, comparison and notification as
        /// VesselId.
        /// </summary>
        public string WelnerenId
        {
            get
            {
                return (Entity != null ? Entity.WelnerenId : null);
            }
            set
            {
                if (Entity != null)
                {
                    OnWelnerenIdChanging(ref value);
                    if (!Object.Equals(Entity.WelnerenId, value))
                    {
                        Entity.WelnerenId = value;
                        AddConditionalIsDirty();
                        OnWelnerenIdChanged();
                    }
                    RaisePropertyChanged(() => WelnerenId);
                }
            }
        }

        /// <summary>
        /// Stored independently of VroServiceId and VroActionId; setting one never updates the
        /// others.
        /// </summary>
        public string VroId
        {
            get
            {
                return (Entity != null ? Entity.VroId : null);
            }
            set
            {
                if (Entity != null)
                {
                    OnVroIdChanging(ref value);
                    if (!Object.Equals(Entity.VroId, value))
                    {
                        Entity.VroId = value;
                        AddConditionalIsDirty();
                        OnVroIdChanged();
                    }
                    RaisePropertyChanged(() => VroId);
                }
            }
        }

        /// <summary>
        /// Holds its value as a string; no parsing or lookup is done here, so any text is accepted
        /// and compared by exact equality.
        /// </summary>
        public string VlkIdServiceType
        {
            get
            {
                return (Entity != null ? Entity.VlkIdServiceType : null);
            }
            set
            {
                if (Entity != null)
                {
                    OnVlkIdServiceTypeChanging(ref value);
                    if (!Object.Equals(Entity.VlkIdServiceType, value))
                    {
                        Entity.VlkIdServiceType = value;
                        AddConditionalIsDirty();
                        OnVlkIdServiceTypeChanged();
                    }
                    RaisePropertyChanged(() => VlkIdServiceType);
                }
            }
        }

        /// <summary>
        /// VroActionId and VroActionName are separate entity fields; changing the id does not
        /// refresh the name, so a caller must set both to keep them matching.
        /// </summary>
        public string VroActionId
        {
            get
            {
                return (Entity != null ? Entity.VroActionId : null);
            }
            set
            {
                if (Entity != null)
                {
                    OnVroActionIdChanging(ref value);
                    if (!Object.Equals(Entity.VroActionId, value))
                    {
                        Entity.VroActionId = value;
                        AddConditionalIsDirty();
                        OnVroActionIdChanged();
                    }
                    RaisePropertyChanged(() => VroActionId);
                }
            }
        }

        public string VroActionName
        {
            get
            {
                return (Entity != null ? Entity.VroActionName : null);
            }
            set
            {
                if (Entity != null)
                {
                    OnVroActionNameChanging(ref value);
                    if (!Object.Equals(Entity.VroActionName, value))
                    {
                        Entity.VroActionName = value;
                        AddConditionalIsDirty();
                        OnVroActionNameChanged();
                    }
                    RaisePropertyChanged(() => VroActionName);
                }
            }
        }

        /// <summary>
        /// PreviousServiceValue and NewServiceValue are stored independently; nothing here compares
        /// them or keeps them consistent.
        /// </summary>
        public string PreviousServiceValue
        {
            get
            {
                return (Entity != null ? Entity.PreviousServiceValue : null);
            }
            set
            {
                if (Entity != null)
                {
                    OnPreviousServiceValueChanging(ref value);
                    if (!Object.Equals(Entity.PreviousServiceValue, value))
                    {
                        Entity.PreviousServiceValue = value;
                        AddConditionalIsDirty();
                        OnPreviousServiceValueChanged();
                    }
                    RaisePropertyChanged(() => PreviousServiceValue);
                }
            }
        }

        public string NewServiceValue
        {
            get
            {
                return (Entity != null ? Entity.NewServiceValue : null);
            }
            set
            {
                if (Entity != null)
                {
                    OnNewServiceValueChanging(ref value);
                    if (!Object.Equals(Entity.NewServiceValue, value))
                    {
                        Entity.NewServiceValue = value;
                        AddConditionalIsDirty();
                        OnNewServiceValueChanged();
                    }
                    RaisePropertyChanged(() => NewServiceValue);
                }
            }
        }

        /// <summary>
        /// The name pair follows the same rule as the service values: setting PreviousName leaves
        /// NewName untouched and vice versa.
        /// </summary>
        public string PreviousName
        {
            get
            {
                return (Entity != null ? Entity.PreviousName : null);
            }
            set
            {
                if (Entity != null)
                {
                    OnPreviousNameChanging(ref value);
                    if (!Object.Equals(Entity.PreviousName, value))
                    {
                        Entity.PreviousName = value;
                        AddConditionalIsDirty();
                        OnPreviousNameChanged();
                    }
                    RaisePropertyChanged(() => PreviousName);
                }
            }
        }

        /// <summary>
        /// Changes here do not set IsNewNameValueUpdated; that flag is only changed through its own
        /// setter or through code outside this property.
        /// </summary>
        public string NewName
        {
            get
            {
                return (Entity != null ? Entity.NewName : null);
            }
            set
            {
                if (Entity != null)
                {
                    OnNewNameChanging(ref value);
                    if (!Object.Equals(Entity.NewName, value))
                    {
                        Entity.NewName = value;
                        AddConditionalIsDirty();
                        OnNewNameChanged();
                    }
                    RaisePropertyChanged(() => NewName);
                }
            }
        }

        /// <summary>
        /// The uploader id and name are not linked in this class; assigning UploadedById leaves
        /// UploadedByName as it was.
        /// </summary>
        public string UploadedById
        {
            get
            {
                return (Entity != null ? Entity.UploadedById : null);
            }
            set
            {
                if (Entity != null)
                {
                    OnUploadedByIdChanging(ref value);
                    if (!Object.Equals(Entity.UploadedById, value))
                    {
                        Entity.UploadedById = value;
                        AddConditionalIsDirty();
                        OnUploadedByIdChanged();
                    }
                    RaisePropertyChanged(() => UploadedById);
                }
            }
        }

        public string UploadedByName
        {
            get
            {
                return (Entity != null ? Entity.UploadedByName : null);
            }
            set
            {
                if (Entity != null)
                {
                    OnUploadedByNameChanging(ref value);
                    if (!Object.Equals(Entity.UploadedByName, value))
                    {
                        Entity.UploadedByName = value;
                        AddConditionalIsDirty();
                        OnUploadedByNameChanged();
                    }
                    RaisePropertyChanged(() => UploadedByName);
                }
            }
        }

        /// <summary>
        /// RoleId and RoleName are written separately, so a role change needs both setters called
        /// to stay in step.
        /// </summary>
        public string RoleId
        {
            get
            {
                return (Entity != null ? Entity.RoleId : null);
            }
            set
            {
                if (Entity != null)
                {
                    OnRoleIdChanging(ref value);
                    if (!Object.Equals(Entity.RoleId, value))
                    {
                        Entity.RoleId = value;
                        AddConditionalIsDirty();
                        OnRoleIdChanged();
                    }
                    RaisePropertyChanged(() => RoleId);
                }
            }
        }

        public string RoleName
        {
            get
            {
                return (Entity != null ? Entity.RoleName : null);
            }
            set
            {
                if (Entity != null)
                {
                    OnRoleNameChanging(ref value);
                    if (!Object.Equals(Entity.RoleName, value))
                    {
                        Entity.RoleName = value;
                        AddConditionalIsDirty();
                        OnRoleNameChanged();
                    }
                    RaisePropertyChanged(() => RoleName);
                }
            }
        }

        /// <summary>
        /// VroServiceId and VroServiceName are likewise independent fields on the entity.
        /// </summary>
        public string VroServiceId
        {
            get
            {
                return (Entity != null ? Entity.VroServiceId : null);
            }
            set
            {
                if (Entity != null)
                {
                    OnVroServiceIdChanging(ref value);
                    if (!Object.Equals(Entity.VroServiceId, value))
                    {
                        Entity.VroServiceId = value;
                        AddConditionalIsDirty();
                        OnVroServiceIdChanged();
                    }
                    RaisePropertyChanged(() => VroServiceId);
                }
            }
        }

        public string VroServiceName
        {
            get
            {
                return (Entity != null ? Entity.VroServiceName : null);
            }
            set
            {
                if (Entity != null)
                {
                    OnVroServiceNameChanging(ref value);
                    if (!Object.Equals(Entity.VroServiceName, value))
                    {
                        Entity.VroServiceName = value;
                        AddConditionalIsDirty();
                        OnVroServiceNameChanged();
                    }
                    RaisePropertyChanged(() => VroServiceName);
                }
            }
        }

        /// <summary>
        /// VlkIdEventType and EventType are separate strings; the setter for one never derives or
        /// clears the other.
        /// </summary>
        public string VlkIdEventType
        {
            get
            {
                return (Entity != null ? Entity.VlkIdEventType : null);
            }
            set
            {
                if (Entity != null)
                {
                    OnVlkIdEventTypeChanging(ref value);
                    if (!Object.Equals(Entity.VlkIdEventType, value))
                    {
                        Entity.VlkIdEventType = value;
                        AddConditionalIsDirty();
                        OnVlkIdEventTypeChanged();
                    }
                    RaisePropertyChanged(() => VlkIdEventType);
                }
            }
        }

        /// <summary>
        /// Compared case-sensitively by Object.Equals, so "Update" and "update" count as different
        /// values and trigger a write.
        /// </summary>
        public string EventType
        {
            get
            {
                return (Entity != null ? Entity.EventType : null);
            }
            set
            {
                if (Entity != null)
                {
                    OnEventTypeChanging(ref value);
                    if (!Object.Equals(Entity.EventType, value))
                    {
                        Entity.EventType = value;
                        AddConditionalIsDirty();
                        OnEventTypeChanged();
                    }
                    RaisePropertyChanged(() => EventType);
                }
            }
        }

        /// <summary>
        /// Unlike the properties above, this flag lives in a view-model field, so it works with no
        /// entity attached, is never written to the entity and never passes through
        /// AddConditionalIsDirty.
        /// </summary>
        public bool IsNewNameValueUpdated
        {
            get
            {
                return this._isNewNameValueUpdated;
            }
            set
            {
                // Set receives the property expression, the backing field by ref and the new
                // value; the assignment is left to it.
                this.Set(() => this.IsNewNameValueUpdated, ref this._isNewNameValueUpdated, value);
            }
        }

        /// <summary>
        /// Its backing field is _isNewValidFromUpdated, spelled differently from the property, so
        /// searching for one name will not find the other.
        /// </summary>
        public bool IsNewVlidFromUpdated
        {
            get
            {
                return this._isNewValidFromUpdated;
            }
            set
            {
                this.Set(() => this.IsNewVlidFromUpdated, ref this._isNewValidFromUpdated, value);
            }
        }

        /// <summary>
        /// Same field-backed pattern as the other two flags, covering the valid-to date.
        /// </summary>
        public bool IsNewValidToDateUpdated
        {
            get
            {
                return this._isNewValidToDateUpdated;
            }
            set
            {
                this.Set(() => this.IsNewValidToDateUpdated, ref this._isNewValidToDateUpdated, value);
            }
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true and forwards to the three-argument overload.
        /// </summary>
        public VesselManagementOfficeHistoryResponseViewModel(VesselManagementOfficeHistoryResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the base's third argument, where the creating constructor passes true;
        /// that argument separates wrapping a supplied entity from a new one, and OnCreated is not
        /// called on this path.
        /// </summary>
        public VesselManagementOfficeHistoryResponseViewModel(VesselManagementOfficeHistoryResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has attached the entity, so CheckUpdatedValues sees
            // the supplied data.
            OnInitialised();
        }
        /// <summary>
        /// Defaults isStartMarkingDirty to true, as the entity-taking overload does.
        /// </summary>
        public VesselManagementOfficeHistoryResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds an empty VesselManagementOfficeHistoryResponse for the wrapper, so Entity is
        /// non-null from the start and every setter takes effect.
        /// </summary>
        public VesselManagementOfficeHistoryResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselManagementOfficeHistoryResponse(), context, true, isStartMarkingDirty, true)
        {

            // OnCreated runs before OnInitialised, so any defaults it placed on the new entity
            // would already be present when CheckUpdatedValues runs.
            OnCreated();

            OnInitialised();
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Calls neither OnCreated nor OnInitialised, so CheckUpdatedValues does not run for a view
        /// model made this way.
        /// </summary>
        public VesselManagementOfficeHistoryResponseViewModel()
            : base()
        {
        }

        #endregion

        /// <summary>
        /// Shared tail of the entity and context constructors, and the only place among them that
        /// calls CheckUpdatedValues.
        /// </summary>
        private void OnInitialised()
        {
            CheckUpdatedValues();
        }

        #region Events

        /// <summary>
        /// Invoked only for a freshly built entity, between the base constructor and OnInitialised;
        /// being empty, the new entity keeps whatever its own constructor set.
        /// </summary>
        private void OnCreated()
        {
        }

        /// <summary>
        /// Each Changing hook may replace the value by ref before the equality check, and each
        /// Changed hook runs only after an actual write; all are empty, so the setters behave as
        /// plain change-checked writes.
        /// </summary>
        private void OnVroServiceNameChanging(ref string value)
        {
        }

        /// <summary>
        /// Runs after Entity.VroServiceName was written and AddConditionalIsDirty called, so code
        /// added here sees the new value in place.
        /// </summary>
        private void OnVroServiceNameChanged()
        {
        }

        private void OnVroServiceIdChanging(ref string value)
        {
        }

        private void OnVroServiceIdChanged()
        {
        }

        private void OnRoleNameChanging(ref string value)
        {
        }

        private void OnRoleNameChanged()
        {
        }

        private void OnRoleIdChanging(ref string value)
        {
        }

        private void OnRoleIdChanged()
        {
        }

        private void OnUploadedByNameChanging(ref string value)
        {
        }

        private void OnUploadedByNameChanged()
        {
        }

        private void OnUploadedByIdChanging(ref string value)
        {
        }

        private void OnUploadedByIdChanged()
        {
        }

        private void OnUploadDateChanging(ref DateTime? value)
        {
        }

        private void OnUploadDateChanged()
        {
        }

        private void OnNewValidToChanging(ref DateTime? value)
        {
        }

        private void OnNewValidToChanged()
        {
        }

        private void OnNewValidFromChanging(ref DateTime? value)
        {
        }

        private void OnNewValidFromChanged()
        {
        }

        private void OnPreviousValidToChanging(ref DateTime? value)
        {
        }

        private void OnPreviousValidToChanged()
        {
        }

        private void OnPreviousValidFromChanging(ref DateTime? value)
        {
        }

        private void OnPreviousValidFromChanged()
        {
        }

        private void OnNewNameChanging(ref string value)
        {
        }

        private void OnNewNameChanged()
        {
        }

        private void OnPreviousNameChanging(ref string value)
        {
        }

        private void OnPreviousNameChanged()
        {
        }

        private void OnNewServiceValueChanging(ref string value)
        {
        }

        private void OnNewServiceValueChanged()
        {
        }

        private void OnPreviousServiceValueChanging(ref string value)
        {
        }

        private void OnPreviousServiceValueChanged()
        {
        }

        private void OnVroActionNameChanging(ref string value)
        {
        }

        private void OnVroActionNameChanged()
        {
        }

        private void OnVroActionIdChanging(ref string value)
        {
        }

        private void OnVroActionIdChanged()
        {
        }

        private void OnVlkIdServiceTypeChanging(ref string value)
        {
        }

        private void OnVlkIdServiceTypeChanged()
        {
        }

        private void OnVroIdChanging(ref string value)
        {
        }

        private void OnVroIdChanged()
        {
        }

        private void OnWelnerenIdChanging(ref string value)
        {
        }

        private void OnWelnerenIdChanged()
        {
        }

        /// <summary>
        /// Called before the comparison in the VesselId setter; reassigning value here changes both
        /// what is compared and what is stored.
        /// </summary>
        private void OnVesselIdChanging(ref string value)
        {
        }

        private void OnVesselIdChanged()
        {
        }

        private void OnVlkIdEventTypeChanging(ref string value)
        {
        }

        private void OnVlkIdEventTypeChanged()
        {
        }

        /// <summary>
        /// Runs even when Entity already holds the same text, since the comparison comes after it;
        /// a normalising change here, such as trimming " A" to "A" against a stored "A", would make
        /// the assignment skip the write.
        /// </summary>
        private void OnEventTypeChanging(ref string value)
        {
        }

        /// <summary>
        /// Runs only after Entity.EventType was actually written, never for an equal assignment,
        /// and before the property notification goes out.
        /// </summary>
        private void OnEventTypeChanged()
        {
        }

        #endregion
    }
}

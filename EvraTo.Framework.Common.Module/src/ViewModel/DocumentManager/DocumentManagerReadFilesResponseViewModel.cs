/*
 * Wraps a DocumentManagerReadFilesResponse entity so its fields can be bound and edited through
 * property-changed notifications. Each getter reads through to the wrapped Entity, or returns a
 * default when there is none. Each setter writes back only when an Entity exists: it runs a
 * partial Changing hook that may rewrite the incoming value, compares the result with the stored
 * value, and on a difference stores it, calls AddConditionalIsDirty and runs the Changed hook. The
 * constructor builds a fresh entity for the base wrapper, then runs OnCreated and OnInitialised,
 * which puts a placeholder into an empty role name.
 */
using System;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.DocumentManager
{
    public partial class DocumentManagerReadFilesResponseViewModel : BaseEntityWrapper<DocumentManagerReadFilesResponse>
    {
        /// <summary>
        /// Nullable, so a missing Entity and an unset version both read as null; callers cannot
        /// tell the two apart.
        /// </summary>
        public Int32? Version
        {
            get
            {
                return this.Entity == null ? default(Int32?) :  this.Entity.Version;
            }
            set
            {
                // With no Entity the assigned value is dropped: no hook runs, nothing is marked
                // dirty and no notification is raised.
                if(this.Entity != null)
                {
                    // The value is passed by ref, so a partial implementation can replace it
                    // before the comparison, and the replacement is what gets stored.
                    this.OnVersionChanging(ref value);
                    // object.Equals compares values, so assigning 3 when 3 is already stored skips
                    // the store, the dirty mark and the Changed hook, as does assigning null over
                    // null.
                    if(!object.Equals(this.Entity.Version, value))
                    {
                        this.Entity.Version = value;
                        this.AddConditionalIsDirty();
                        this.OnVersionChanged();
                    }
                    // This sits outside the equality check, so bindings are notified on every
                    // assignment while an Entity exists, even when nothing changed.
                    this.RaisePropertyChanged(()=>this.Version);
                }
            }
        }
        public String VesId
        {
            get
            {
                // Returns null both when there is no Entity and when the entity's own value is
                // null.
                return this.Entity == null ? null :  this.Entity.VesId;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnVesIdChanging(ref value);
                    // String comparison here is by value and case-sensitive, so "abc" replacing
                    // "ABC" counts as a change and marks the wrapper dirty.
                    if(!object.Equals(this.Entity.VesId, value))
                    {
                        this.Entity.VesId = value;
                        this.AddConditionalIsDirty();
                        this.OnVesIdChanged();
                    }
                    this.RaisePropertyChanged(()=>this.VesId);
                }
            }
        }
        public String VesselName
        {
            get
            {
                // Reads straight from the entity on every get; nothing is cached in the wrapper,
                // so changes made to Entity elsewhere show up here, though no notification is
                // raised for them.
                return this.Entity == null ? null :  this.Entity.VesselName;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnVesselNameChanging(ref value);
                    if(!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                        this.OnVesselNameChanged();
                    }
                    this.RaisePropertyChanged(()=>this.VesselName);
                }
            }
        }
        public String ViewedBy
        {
            get
            {
                return this.Entity == null ? null :  this.Entity.ViewedBy;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnViewedByChanging(ref value);
                    if(!object.Equals(this.Entity.ViewedBy, value))
                    {
                        this.Entity.ViewedBy = value;
                        this.AddConditionalIsDirty();
                        this.OnViewedByChanged();
                    }
                    this.RaisePropertyChanged(()=>this.ViewedBy);
                }
            }
        }
        public DateTime ViewedOn
        {
            get
            {
                // default(DateTime) is DateTime.MinValue, so a missing Entity reads as that
                // minimum value rather than as an absent date.
                return this.Entity == null ? default(DateTime) :  this.Entity.ViewedOn;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnViewedOnChanging(ref value);
                    // DateTime equality compares ticks only and ignores Kind, so assigning the
                    // same instant with a different Kind is treated as unchanged and the stored
                    // Kind is kept.
                    if(!object.Equals(this.Entity.ViewedOn, value))
                    {
                        this.Entity.ViewedOn = value;
                        this.AddConditionalIsDirty();
                        this.OnViewedOnChanged();
                    }
                    this.RaisePropertyChanged(()=>this.ViewedOn);
                }
            }
        }
        public String Comments
        {
            get
            {
                // Comments follows the same read-through pattern; an empty string and null are
                // distinct here and switching between them counts as a change.
                return this.Entity == null ? null :  this.Entity.Comments;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnCommentsChanging(ref value);
                    if(!object.Equals(this.Entity.Comments, value))
                    {
                        this.Entity.Comments = value;
                        this.AddConditionalIsDirty();
                        this.OnCommentsChanged();
                    }
                    this.RaisePropertyChanged(()=>this.Comments);
                }
            }
        }
        public String CreatedBy
        {
            get
            {
                return this.Entity == null ? null :  this.Entity.CreatedBy;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnCreatedByChanging(ref value);
                    if(!object.Equals(this.Entity.CreatedBy, value))
                    {
                        this.Entity.CreatedBy = value;
                        this.AddConditionalIsDirty();
                        this.OnCreatedByChanged();
                    }
                    this.RaisePropertyChanged(()=>this.CreatedBy);
                }
            }
        }
        public DateTime CreatedOn
        {
            get
            {
                // Like ViewedOn, a missing Entity yields DateTime.MinValue.
                return this.Entity == null ? default(DateTime) :  this.Entity.CreatedOn;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnCreatedOnChanging(ref value);
                    if(!object.Equals(this.Entity.CreatedOn, value))
                    {
                        this.Entity.CreatedOn = value;
                        this.AddConditionalIsDirty();
                        this.OnCreatedOnChanged();
                    }
                    this.RaisePropertyChanged(()=>this.CreatedOn);
                }
            }
        }
        public String DmcId
        {
            get
            {
                // Same read-through rule as the other string properties: null when the Entity is
                // missing.
                return this.Entity == null ? null :  this.Entity.DmcId;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnDmcIdChanging(ref value);
                    if(!object.Equals(this.Entity.DmcId, value))
                    {
                        this.Entity.DmcId = value;
                        this.AddConditionalIsDirty();
                        this.OnDmcIdChanged();
                    }
                    this.RaisePropertyChanged(()=>this.DmcId);
                }
            }
        }
        /// <summary>
        /// The setter itself does no time zone conversion; whatever value comes out of
        /// OnUtcDateChanging is stored as given.
        /// </summary>
        public DateTime UtcDate
        {
            get
            {
                return this.Entity == null ? default(DateTime) :  this.Entity.UtcDate;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnUtcDateChanging(ref value);
                    if(!object.Equals(this.Entity.UtcDate, value))
                    {
                        this.Entity.UtcDate = value;
                        this.AddConditionalIsDirty();
                        this.OnUtcDateChanged();
                    }
                    this.RaisePropertyChanged(()=>this.UtcDate);
                }
            }
        }
        /// <summary>
        /// VersionNumber is a separate string from the numeric Version; setting one never updates
        /// the other in this class.
        /// </summary>
        public String VersionNumber
        {
            get
            {
                return this.Entity == null ? null :  this.Entity.VersionNumber;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnVersionNumberChanging(ref value);
                    if(!object.Equals(this.Entity.VersionNumber, value))
                    {
                        this.Entity.VersionNumber = value;
                        this.AddConditionalIsDirty();
                        this.OnVersionNumberChanged();
                    }
                    this.RaisePropertyChanged(()=>this.VersionNumber);
                }
            }
        }
        public String RoleIdentifier
        {
            get
            {
                // The role properties are stored independently; changing RoleIdentifier does not
                // refresh RoleName.
                return this.Entity == null ? null :  this.Entity.RoleIdentifier;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnRoleIdentifierChanging(ref value);
                    if(!object.Equals(this.Entity.RoleIdentifier, value))
                    {
                        this.Entity.RoleIdentifier = value;
                        this.AddConditionalIsDirty();
                        this.OnRoleIdentifierChanged();
                    }
                    this.RaisePropertyChanged(()=>this.RoleIdentifier);
                }
            }
        }
        public String RoleName
        {
            get
            {
                // Empty or whitespace names read back unchanged here; only OnInitialised swaps
                // them for the placeholder.
                return this.Entity == null ? null :  this.Entity.RoleName;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnRoleNameChanging(ref value);
                    if(!object.Equals(this.Entity.RoleName, value))
                    {
                        this.Entity.RoleName = value;
                        this.AddConditionalIsDirty();
                        this.OnRoleNameChanged();
                    }
                    this.RaisePropertyChanged(()=>this.RoleName);
                }
            }
        }
        public String LogId
        {
            get
            {
                // LogId follows the same read-through pattern: null with no Entity.
                return this.Entity == null ? null :  this.Entity.LogId;
            }
            set
            {
                if(this.Entity != null)
                {
                    this.OnLogIdChanging(ref value);
                    if(!object.Equals(this.Entity.LogId, value))
                    {
                        this.Entity.LogId = value;
                        this.AddConditionalIsDirty();
                        this.OnLogIdChanged();
                    }
                    this.RaisePropertyChanged(()=>this.LogId);
                }
            }
        }
        
        /// <summary>
        /// Always starts from a new, empty DocumentManagerReadFilesResponse; isStartMarkingDirty is
        /// forwarded to the base together with the context and three fixed true flags.
        /// </summary>
        public DocumentManagerReadFilesResponseViewModel(INavigationContext context, bool isStartMarkingDirty ):base(new DocumentManagerReadFilesResponse(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs before OnInitialised, so a role name it assigns is already present
            // when the placeholder check runs.
            this.OnCreated();
            this.OnInitialised();
        }
        
        /// <summary>
        /// Assigns through the RoleName property rather than the entity, so the placeholder passes
        /// through OnRoleNameChanging, the equality check, AddConditionalIsDirty and a change
        /// notification just like a user edit.
        /// </summary>
        public void OnInitialised()
        {
            // IsNullOrWhiteSpace covers null, empty and blank names; with no Entity the getter
            // returns null, so the setter is reached but then does nothing.
            if(string.IsNullOrWhiteSpace(RoleName))
            {
                // For example, a RoleName of "   " becomes "Role not available", while a name such
                // as "Master" is left untouched.
                this.RoleName = "Role not available";
            }
        }
        /// <summary>
        /// Each Changing hook takes the incoming value by ref and each Changed hook runs only after
        /// a real change; if a hook has no implementing part, its call has no effect and the value
        /// passes through as assigned.
        /// </summary>
        partial void OnVersionChanging(ref Int32? value);
        partial void OnVersionChanged();
        partial void OnVesIdChanging(ref String value);
        partial void OnVesIdChanged();
        partial void OnVesselNameChanging(ref String value);
        partial void OnVesselNameChanged();
        partial void OnViewedByChanging(ref String value);
        partial void OnViewedByChanged();
        /// <summary>
        /// The DateTime hooks receive the value before the tick comparison, so one that normalises
        /// the value can turn an apparent change into no change.
        /// </summary>
        partial void OnViewedOnChanging(ref DateTime value);
        partial void OnViewedOnChanged();
        partial void OnCommentsChanging(ref String value);
        partial void OnCommentsChanged();
        partial void OnCreatedByChanging(ref String value);
        partial void OnCreatedByChanged();
        partial void OnCreatedOnChanging(ref DateTime value);
        partial void OnCreatedOnChanged();
        partial void OnDmcIdChanging(ref String value);
        partial void OnDmcIdChanged();
        partial void OnUtcDateChanging(ref DateTime value);
        partial void OnUtcDateChanged();
        partial void OnVersionNumberChanging(ref String value);
        partial void OnVersionNumberChanged();
        partial void OnRoleIdentifierChanging(ref String value);
        partial void OnRoleIdentifierChanged();
        /// <summary>
        /// These also fire for the placeholder assigned in OnInitialised, so an implementation sees
        /// "Role not available" like any other name.
        /// </summary>
        partial void OnRoleNameChanging(ref String value);
        partial void OnRoleNameChanged();
        /// <summary>
        /// LogId is the last property given this Changing and Changed pair.
        /// </summary>
        partial void OnLogIdChanging(ref String value);
        partial void OnLogIdChanged();
    }
}

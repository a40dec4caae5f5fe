/*
 * Exposes a PortInadequacyResponse entity to the screen through properties that read from and
 * write to the wrapped entity. Each setter compares the new value with the stored one using
 * Equals. Only when they differ does it write the value and call AddConditionalIsDirty, but it
 * raises a property-changed notification either way, so bindings re-read the value. The crew name
 * setters also call change hooks, which are empty here. The constructors either wrap a supplied
 * entity or create a new one, passing the third base flag as false or true to match, and then call
 * OnInitialised. The parameterless constructor does neither.
 */
using System;
using System.Linq.Expressions;
using Unity;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Screen model over a PortInadequacyResponse. Wrapped properties read and write straight
    /// through to Entity. While Entity is null, getters return defaults and setters do nothing,
    /// raising no change notification either.
    /// </summary>
    public partial class PortInadequacyResponseViewModel : BaseEntityWrapper<PortInadequacyResponse>
    {

        #region properties
        #region calculated properties
        #endregion
        #region wrapped properties
        /// <summary>
        /// String setters use the static Equals, which for strings compares ordinally, so a value
        /// that differs only in case or surrounding whitespace counts as a change and marks the
        /// wrapper dirty.
        /// </summary>
        public string EnpId
        {
            get { return this.Entity != null ? this.Entity.EnpId : null; }
            set
            {
                if (this.Entity != null)
                {
                    // Null and an empty string are not equal here, so clearing a bound text box
                    // that then supplies an empty string still records a change.
                    if (!Equals(this.Entity.EnpId, value))
                    {
                        this.Entity.EnpId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EnpId);
                }
            }
        }
        /// <summary>
        /// The value is stored exactly as given, with no trimming or blank-to-null handling in this
        /// setter.
        /// </summary>
        public string Location
        {
            get { return this.Entity != null ? this.Entity.Location : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.Location, value))
                    {
                        this.Entity.Location = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Location);
                }
            }
        }
        public string PortName
        {
            get { return this.Entity != null ? this.Entity.PortName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.PortName, value))
                    {
                        this.Entity.PortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortName);
                }
            }
        }
        public string VesselName
        {
            get { return this.Entity != null ? this.Entity.VesselName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }
        public string CrewForeName
        {
            get { return this.Entity != null ? this.Entity.CrewForeName : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CrewForeName, value))
                    {
                        this.Entity.CrewForeName = value;
                        AddConditionalIsDirty();
                        // Runs only on an actual change, after the entity already holds the new
                        // value.
                        OnCrewForeNameChanged();
                    }
                    // Raised after the hook, so anything the hook changes is already in place when
                    // bindings re-read CrewForeName.
                    RaisePropertyChanged(() => CrewForeName);
                }
            }
        }
        public string CrewSurname
        {
            get { return this.Entity != null ? this.Entity.CrewSurname : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CrewSurname, value))
                    {
                        this.Entity.CrewSurname = value;
                        AddConditionalIsDirty();
                        // Runs only on an actual change, after the entity already holds the new
                        // value.
                        OnCrewSurnameChanged();
                    }
                    RaisePropertyChanged(() => CrewSurname);
                }
            }
        }
        /// <summary>
        /// Only stored, marked dirty and notified here; no logic in this class reads the flag.
        /// </summary>
        public bool IsDeleted
        {
            // With no entity the getter reports false, so a missing entity reads the same as an
            // entity whose flag is off.
            get { return this.Entity != null ? this.Entity.IsDeleted : false; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }
        public EnvironmentalStatus Status
        {
            // Without an entity this returns default(EnvironmentalStatus), the enum value with
            // underlying number zero, whether or not a member of that value is defined.
            get { return this.Entity != null ? this.Entity.Status : default(EnvironmentalStatus); }
            set
            {
                if (this.Entity != null)
                {
                    // Both enum values are boxed for Equals, so they compare equal only when their
                    // type and underlying value match.
                    if (!Equals(this.Entity.Status, value))
                    {
                        this.Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }
        public string InitiatorRole
        {
            get { return this.Entity != null ? this.Entity.InitiatorRole : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.InitiatorRole, value))
                    {
                        this.Entity.InitiatorRole = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InitiatorRole);
                }
            }
        }
        public string VesId
        {
            get { return this.Entity != null ? this.Entity.VesId : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VesId, value))
                    {
                        this.Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        public string CertifiedByRankDescription
        {
            get { return this.Entity != null ? this.Entity.CertifiedByRankDescription : null; }
            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CertifiedByRankDescription, value))
                    {
                        this.Entity.CertifiedByRankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CertifiedByRankDescription);
                }
            }
        }
        #endregion
        #endregion

        #region constructors
        /// <summary>
        /// Existing entity with dirty marking on by default.
        /// </summary>
        public PortInadequacyResponseViewModel(PortInadequacyResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// The third base argument is false here and true in the constructor that creates a new
        /// entity. Everything else passed to base is the same.
        /// </summary>
        public PortInadequacyResponseViewModel(PortInadequacyResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has taken the entity, so anything added to
            // OnInitialised can read the wrapped properties.
            this.OnInitialised();
        }

        /// <summary>
        /// Chains to the new-entity constructor with dirty marking switched on.
        /// </summary>
        public PortInadequacyResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Wraps a freshly created PortInadequacyResponse, so the wrapped getters return that
        /// entity's initial values.
        /// </summary>
        public PortInadequacyResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new PortInadequacyResponse(), context, true, isStartMarkingDirty, true)
        {
            // Any set-up added to OnInitialised therefore sees a brand-new entity here, and a
            // supplied one in the other constructor.
            this.OnInitialised();
        }

        /// <summary>
        /// Passes nothing to base and does not call OnInitialised.
        /// </summary>
        public PortInadequacyResponseViewModel()
        {
        }

        #endregion

        #region initialization
        /// <summary>
        /// Empty at present; set-up added here runs once per wrapper built by the entity or context
        /// constructors, before the caller receives the object.
        /// </summary>
        private void OnInitialised()
        {
        }
        #endregion

        #region event handlers
        /// <summary>
        /// Empty, so changing the forename currently has no effect beyond writing the entity, dirty
        /// marking and notification.
        /// </summary>
        private void OnCrewForeNameChanged() { }

        /// <summary>
        /// Empty, like the forename hook, so a surname change only writes the entity, marks dirty
        /// and notifies.
        /// </summary>
        private void OnCrewSurnameChanged() { }

        
        #endregion
    }
}

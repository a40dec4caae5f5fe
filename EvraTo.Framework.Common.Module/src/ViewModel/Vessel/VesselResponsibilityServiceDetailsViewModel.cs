/*
 * Wraps a VesselResponsibilityServiceDetails entity so a view can edit it through change-notifying
 * properties. Every property reads from Entity. Each setter runs a Changing hook that may rewrite
 * the incoming value, then writes the entity and marks the wrapper dirty only when the value
 * really differs, then runs a Changed hook, and finally raises PropertyChanged. Constructors
 * either build a fresh entity and run OnCreated before OnInitialised, or wrap an existing one and
 * run only OnInitialised. All hooks are partial methods, so any without an implementing part do
 * nothing.
 */
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{
    /// <summary>
    /// Defines the <see cref="VesselResponsibilityServiceDetailsViewModel" />
    /// </summary>
    public partial class VesselResponsibilityServiceDetailsViewModel : BaseEntityWrapper<VesselResponsibilityServiceDetails>
    {
        /// <summary>
        /// Gets or sets the VrsId
        /// </summary>
        public string VrsId
        {
            // The null-conditional read returns null instead of throwing while no entity is
            // wrapped; every getter in this class behaves the same way.
            get { return Entity?.VrsId; }
            set
            {
                // With no entity the assignment is dropped silently: no hook runs and no
                // notification is raised.
                if (Entity != null)
                {
                    // The hook receives the value by ref and runs before the comparison, so a
                    // rewritten value is what gets compared and stored.
                    OnVrsIdChanging(ref value);
                    // Comparing first keeps the dirty mark and the Changed hook from firing when
                    // the same value is assigned again, e.g. setting "A" over "A".
                    if (!Equals(Entity.VrsId, value))
                    {
                        Entity.VrsId = value;
                        // Called only on a real change, after the entity already holds the new
                        // value.
                        AddConditionalIsDirty();
                        OnVrsIdChanged();
                    }

                    // Raised even when the value was unchanged, so bound views refresh on every
                    // assignment that reaches an entity, including one the Changing hook rewrote.
                    RaisePropertyChanged(() => VrsId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the UsrId
        /// </summary>
        public string UsrId
        {
            get { return Entity?.UsrId; }
            set
            {
                if (Entity != null)
                {
                    OnUsrIdChanging(ref value);
                    if (!Equals(Entity.UsrId, value))
                    {
                        Entity.UsrId = value;
                        AddConditionalIsDirty();
                        OnUsrIdChanged();
                    }

                    RaisePropertyChanged(() => UsrId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the WelnerenId
        /// </summary>
        public string WelnerenId
        {
            get { return Entity?.WelnerenId; }
            set
            {
                if (Entity != null)
                {
                    OnWelnerenIdChanging(ref value);
                    if (!Equals(Entity.WelnerenId, value))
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
        /// Gets or sets the VrtId
        /// </summary>
        public string VrtId
        {
            get { return Entity?.VrtId; }
            set
            {
                if (Entity != null)
                {
                    OnVrtIdChanging(ref value);
                    if (!Equals(Entity.VrtId, value))
                    {
                        Entity.VrtId = value;
                        AddConditionalIsDirty();
                        OnVrtIdChanged();
                    }

                    RaisePropertyChanged(() => VrtId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VrsDeleted
        /// </summary>
        public bool? VrsDeleted
        {
            get { return Entity?.VrsDeleted; }
            set
            {
                if (Entity != null)
                {
                    OnVrsDeletedChanging(ref value);
                    // For bool? the comparison treats null and false as different values, so
                    // moving from null to false counts as a change and marks the wrapper dirty.
                    if (!Equals(Entity.VrsDeleted, value))
                    {
                        Entity.VrsDeleted = value;
                        AddConditionalIsDirty();
                        OnVrsDeletedChanged();
                    }

                    RaisePropertyChanged(() => VrsDeleted);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VrsKeyContact
        /// </summary>
        public bool? VrsKeyContact
        {
            get { return Entity?.VrsKeyContact; }
            set
            {
                if (Entity != null)
                {
                    OnVrsKeyContactChanging(ref value);
                    if (!Equals(Entity.VrsKeyContact, value))
                    {
                        Entity.VrsKeyContact = value;
                        AddConditionalIsDirty();
                        OnVrsKeyContactChanged();
                    }

                    RaisePropertyChanged(() => VrsKeyContact);
                }
            }
        }

        /// <summary>
        /// Gets or sets the UserDetail
        /// </summary>
        public UserDetail UserDetail
        {
            get { return Entity?.UserDetail; }
            set
            {
                if (Entity != null)
                {
                    OnUserDetailChanging(ref value);
                    // Equals on the detail object uses that type's own equality, which is
                    // reference identity unless it overrides Equals, so a new instance with equal
                    // contents can still count as a change.
                    if (!Equals(Entity.UserDetail, value))
                    {
                        Entity.UserDetail = value;
                        AddConditionalIsDirty();
                        OnUserDetailChanged();
                    }

                    RaisePropertyChanged(() => UserDetail);
                }
            }
        }

        /// <summary>
        /// Exposes the linked responsibility type object with the same guarded, hook-then-compare
        /// setter pattern as the scalar properties.
        /// </summary>
        public VesselResponsibilityTypeDetails VesselResponsibilityType
        {
            get { return Entity?.VesselResponsibilityType; }
            set
            {
                if (Entity != null)
                {
                    OnVesselResponsibilityTypeChanging(ref value);
                    if (!Equals(Entity.VesselResponsibilityType, value))
                    {
                        Entity.VesselResponsibilityType = value;
                        AddConditionalIsDirty();
                        OnVesselResponsibilityTypeChanged();
                    }

                    RaisePropertyChanged(() => VesselResponsibilityType);
                }
            }
        }

        /// <summary>
        /// Creates a wrapper around a new entity with isStartMarkingDirty set to true.
        /// </summary>
        public VesselResponsibilityServiceDetailsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Relies on the base's parameterless constructor and runs neither OnCreated nor
        /// OnInitialised; while no entity is set, getters return null and setters ignore
        /// assignments.
        /// </summary>
        public VesselResponsibilityServiceDetailsViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VesselResponsibilityServiceDetailsViewModel"/> class.
        /// </summary>
        /// <param name="context">The context<see cref="INavigationContext"/></param>
        /// <param name="isStartMarkingDirty">The isStartMarkingDirty<see cref="bool"/></param>
        public VesselResponsibilityServiceDetailsViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselResponsibilityServiceDetails(), context, true, isStartMarkingDirty, true)
        {
            // OnCreated runs only in this new-entity path, and always before OnInitialised; the
            // third base argument is true here and false in the constructors that take an existing
            // entity.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity with isStartMarkingDirty set to true.
        /// </summary>
        public VesselResponsibilityServiceDetailsViewModel(VesselResponsibilityServiceDetails entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public VesselResponsibilityServiceDetailsViewModel(VesselResponsibilityServiceDetails entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // An existing entity skips OnCreated; only OnInitialised runs after the base has taken
            // the entity.
            OnInitialised();
        }
        /// <summary>
        /// Each Changing hook may replace the value by ref before it is compared, and each Changed
        /// hook runs only after the entity field was actually updated.
        /// </summary>
        partial void OnVrsIdChanging(ref string value);
        partial void OnVrsIdChanged();
        partial void OnUsrIdChanging(ref string value);
        partial void OnUsrIdChanged();
        partial void OnWelnerenIdChanging(ref string value);
        partial void OnWelnerenIdChanged();
        partial void OnVrtIdChanging(ref string value);
        partial void OnVrtIdChanged();
        partial void OnVrsDeletedChanging(ref bool? value);
        partial void OnVrsDeletedChanged();
        partial void OnVrsKeyContactChanging(ref bool? value);
        partial void OnVrsKeyContactChanged();
        partial void OnUserDetailChanging(ref UserDetail value);
        partial void OnUserDetailChanged();
        partial void OnVesselResponsibilityTypeChanging(ref VesselResponsibilityTypeDetails value);
        partial void OnVesselResponsibilityTypeChanged();
    }
}

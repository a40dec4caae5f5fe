/*
 * Adapts a ComponentRotationResponse for binding: identifiers, names, models and position as
 * strings, plus two counter flags, each read from and written to Entity. An edit from a bound
 * control passes through a value comparison, then AddConditionalIsDirty, then
 * RaisePropertyChanged. The wrapped entity is the only state these wrappers share. Both
 * constructors that take a navigation context call OnInitialised after the base constructor has
 * run, whether they wrap a supplied entity or create a new one. GetSuccessCreateMessage overrides
 * a base hook to supply a fixed text for a successful create.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a ComponentRotationResponse for editing. Every wrapper below writes straight into
    /// Entity, flags the view model dirty only on a real change, and then raises PropertyChanged.
    /// </summary>
    public partial class ComponentRotationResponseViewModel : BaseEntityWrapper<ComponentRotationResponse>
    {

        #region Public Properties

        #endregion

        #region Property Wrappers
        /// <summary>
        /// The null-conditional read returns null both when Entity is missing and when the entity's
        /// own PvrId is null, so this value alone cannot tell a caller which case applies.
        /// </summary>
        public string PvrId
        {
            get => Entity?.PvrId;
            set
            {
                // With no entity, the value is dropped and nothing is raised. The getters then
                // return null, or false for the two flags.
                if (Entity != null)
                {
                    // Comparing before assigning means that re-entering the current text, for
                    // example "P1" over "P1", leaves the entity untouched and does not call
                    // AddConditionalIsDirty.
                    if (!Equals(Entity.PvrId, value))
                    {
                        // The entity is updated before AddConditionalIsDirty runs, so anything
                        // that method reads already sees the new value.
                        Entity.PvrId = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised even when the value is unchanged, so bound controls refresh
                    // on every assignment.
                    RaisePropertyChanged(() => PvrId);
                }
            }
        }

        /// <summary>
        /// Nothing here keeps DismountedComponent and DismountedComponentId in step. Each setter
        /// writes only its own entity field and raises only its own property name, so changing one
        /// leaves the other as it was.
        /// </summary>
        public string DismountedComponent
        {
            get => Entity?.DismountedComponent;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DismountedComponent, value))
                    {
                        Entity.DismountedComponent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DismountedComponent);
                }
            }
        }

        public string DismountedComponentId
        {
            get => Entity?.DismountedComponentId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DismountedComponentId, value))
                    {
                        Entity.DismountedComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DismountedComponentId);
                }
            }
        }

        /// <summary>
        /// Like the dismounted pair, MountedComponent and MountedComponentId are separate fields
        /// with separate change checks, and bindings to one are not refreshed when the other is
        /// set.
        /// </summary>
        public string MountedComponent
        {
            get => Entity?.MountedComponent;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MountedComponent, value))
                    {
                        Entity.MountedComponent = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MountedComponent);
                }
            }
        }

        public string MountedComponentId
        {
            get => Entity?.MountedComponentId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MountedComponentId, value))
                    {
                        Entity.MountedComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MountedComponentId);
                }
            }
        }

        /// <summary>
        /// Position is stored as whatever string is assigned. This setter does no format, trimming
        /// or range check, so an empty string and null are both accepted and count as different
        /// values.
        /// </summary>
        public string Position
        {
            get => Entity?.Position;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Position);
                }
            }
        }

        /// <summary>
        /// ParentComponentPprId and ParentComponentId below are separate entity fields, and setting
        /// one neither fills nor checks the other.
        /// </summary>
        public string ParentComponentPprId
        {
            get => Entity?.ParentComponentPprId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentComponentPprId, value))
                    {
                        Entity.ParentComponentPprId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentComponentPprId);
                }
            }
        }

        public string ParentComponentId
        {
            get => Entity?.ParentComponentId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentComponentId, value))
                    {
                        Entity.ParentComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentComponentId);
                }
            }
        }

        /// <summary>
        /// VesselId follows the same pattern. Assigning null to a loaded entity whose value is
        /// non-null stores the null and counts as a change.
        /// </summary>
        public string VesselId
        {
            get => Entity?.VesselId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string ParentComponentName
        {
            get => Entity?.ParentComponentName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ParentComponentName, value))
                    {
                        Entity.ParentComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ParentComponentName);
                }
            }
        }

        public string DismountedComponentModel
        {
            get => Entity?.DismountedComponentModel;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DismountedComponentModel, value))
                    {
                        Entity.DismountedComponentModel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DismountedComponentModel);
                }
            }
        }

        public string MountedComponentModel
        {
            get => Entity?.MountedComponentModel;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MountedComponentModel, value))
                    {
                        Entity.MountedComponentModel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MountedComponentModel);
                }
            }
        }

        /// <summary>
        /// For the flags, the comparison is between two bools, so only a true-to-false or
        /// false-to-true flip marks the view model dirty. Repeated clicks that set the same value
        /// only raise PropertyChanged.
        /// </summary>
        public bool ResetCounterToZero
        {
            // With no entity, this falls back to false so that bindings to a non-nullable bool get
            // a value.
            get => Entity?.ResetCounterToZero ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResetCounterToZero, value))
                    {
                        Entity.ResetCounterToZero = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResetCounterToZero);
                }
            }
        }

        /// <summary>
        /// ResetCounterToZero and RetainLastCounterReading are independent here. Setting one to
        /// true does not clear the other, so both can be true at the same time.
        /// </summary>
        public bool RetainLastCounterReading
        {
            get => Entity?.RetainLastCounterReading ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RetainLastCounterReading, value))
                    {
                        Entity.RetainLastCounterReading = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RetainLastCounterReading);
                }
            }
        }
        #endregion

        /// <summary>
        /// Public constructors
        /// </summary>
        #region Constructors

        public ComponentRotationResponseViewModel(ComponentRotationResponse entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, where the creating overload passes true.
        /// isStartMarkingDirty is passed straight through, and the fifth argument is true on both
        /// paths.
        /// </summary>
        public ComponentRotationResponseViewModel(ComponentRotationResponse entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Validations must be registered after the base constructor has set Entity, because
            // they read its values through the wrappers.
            OnInitialised();
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true and then takes the creating path below, which also
        /// ends in OnInitialised.
        /// </summary>
        public ComponentRotationResponseViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// A fresh ComponentRotationResponse is created here, so Entity is never null on this path.
        /// </summary>
        public ComponentRotationResponseViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ComponentRotationResponse(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has received the new entity, the same order as in
            // the wrapping constructor, so the registered validations see an entity on either
            // path.
            OnInitialised();
        }

        /// <summary>
        /// This constructor skips OnInitialised, so instances built this way have no property
        /// validations registered.
        /// </summary>
        public ComponentRotationResponseViewModel() : base()
        {

        }

        #endregion

        #region Private Methods

        /// <summary>
        /// OnInitialised is the single setup hook shared by both constructors that take a context.
        /// Setup added here reaches instances from either path, but not ones built with the
        /// parameterless constructor.
        /// </summary>
        private void OnInitialised()
        {
            CreateValidations();
        }

        #endregion
        #region Abstract Methods

        #endregion

        #region Override Methods

        /// <summary>
        /// The entity argument is not read. Every successful create yields this fixed literal,
        /// whatever the rotation's components or flags hold.
        /// </summary>
        protected override string GetSuccessCreateMessage(ComponentRotationResponse entity)
        {
            // The same message is used regardless of the entity's contents.
            return "Component rotation saved successfully.";
        }

        #endregion
        #region Private Methods
        #endregion
    }
}

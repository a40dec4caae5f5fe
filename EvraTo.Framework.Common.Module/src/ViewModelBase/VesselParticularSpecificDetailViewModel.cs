using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps a VesselParticularSpecificDetail, which holds a named value. There are no validation
    /// rules and no extra state beyond the entity.
    /// </summary>
    public class VesselParticularSpecificDetailViewModel : BaseEntityWrapper<VesselParticularSpecificDetail>
    {
        #region Properties
        public string VesselParticularSpecificName
        {
            get
            {
                return Entity?.VesselParticularSpecificName;
            }
            set
            {
                if (Entity != null)
                {
                    // Equals on strings is ordinal, so a change of case alone counts as a change
                    // and marks the entity dirty.
                    if (!Equals(Entity.VesselParticularSpecificName, value))
                    {
                        Entity.VesselParticularSpecificName = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value did not change, so bound views still refresh
                    // after a rejected or repeated write.
                    RaisePropertyChanged(() => this.VesselParticularSpecificName);
                }
            }
        }

        public string VesselParticularSpecificValue
        {
            get
            {
                return Entity?.VesselParticularSpecificValue;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselParticularSpecificValue, value))
                    {
                        Entity.VesselParticularSpecificValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselParticularSpecificValue);
                }
            }
        }
        #endregion

        #region contructor 
        /// <summary>Initializes a new instance of the VesselParticularSpecificDetailViewModel class.  Wraps the specified VesselParticularSpecificDetail entity
        /// within this view model base.</summary>
        /// <param name="entity">The VesselParticularSpecificDetail entity to wrap within this view model base.</param>
        /// <param name="context">The navigation context that sits between the code behind of a view and view model base.</param>
        public VesselParticularSpecificDetailViewModel(VesselParticularSpecificDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }
        /// <summary>Initializes a new instance of the VesselParticularSpecificDetailViewModel class.  Wraps the specified VesselParticularSpecificDetail entity
        /// within this view model base.</summary>
        /// <param name="entity">The VesselParticularSpecificDetail entity to wrap within this view model base.</param>
        /// <param name="context">The navigation context that sits between the code behind of a view and view model base.</param>
        /// <param name="isStartMarkingDirty">Indicates if the entity will start being monitored as dirty after initialized.</param>
        public VesselParticularSpecificDetailViewModel(VesselParticularSpecificDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        /// <summary>Initializes a new instance of the VesselParticularSpecificDetailViewModel class.  Wraps a new VesselParticularSpecificDetail entity
        /// within this view model base.</summary>
        /// <param name="context">The navigation context that sits between the code behind of a view and view model base.</param>
        public VesselParticularSpecificDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }
        /// <summary>
        /// Wraps a freshly created entity and passes true as the third base argument, unlike the
        /// constructors that take an existing entity.
        /// </summary>
        public VesselParticularSpecificDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new VesselParticularSpecificDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Does not call any base constructor that takes an entity. The setters above then ignore
        /// writes while Entity is null.
        /// </summary>
        public VesselParticularSpecificDetailViewModel()
        {}
        #endregion
    }
}

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using GalaSoft.MvvmLight;
    using System;
    using EvraTo.Contracts.Custom.VoyageReporting.TRES;

    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Entity wrapper class for TresRequest.
    /// </summary>		
    public partial class TresRequestViewModel : BaseEntityWrapper<TresRequest>
    {

        #region Model properties

        /// <summary>
        /// Sets and gets the VesselReferenceId property. Setting this property will mark the entity as dirty.
        /// </summary>
        public string VesselReferenceId
        {
            // With no wrapped entity this reads as null, the same as an entity whose field is
            // unset, so the screen cannot tell the two apart.
            get	{ return Entity == null ? default(string) : Entity.VesselReferenceId; }
            set
            {
                // Writes made while no entity is wrapped are dropped without any change notice.
                if (Entity != null)
                {
                    // Plain ordinal string comparison. Case-only edits count as changes, and so
                    // does an empty string replacing null, so clearing an already empty box can
                    // mark the record dirty.
                    if(!object.Equals(Entity.VesselReferenceId, value))
                    {
                        Entity.VesselReferenceId = value;
                        AddConditionalIsDirty();
                    }

                    // Raised on every write while an entity exists, even when the value was equal
                    // and nothing was stored.
                    RaisePropertyChanged(() => VesselReferenceId);
                }
            }
        }


        /// <summary>
        /// Sets and gets the VesselId property. Setting this property will mark the entity as dirty.
        /// </summary>
        public string VesselId
        {
            get	{ return Entity == null ? default(string) : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesselId);
                }
            }
        }


        /// <summary>
        /// Sets and gets the ActivityId property. Setting this property will mark the entity as dirty.
        /// </summary>
        public string ActivityId
        {
            get	{ return Entity == null ? default(string) : Entity.ActivityId; }
            set
            {
                if (Entity != null)
                {
                    if(!object.Equals(Entity.ActivityId, value))
                    {
                        Entity.ActivityId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ActivityId);
                }
            }
        }


        #endregion

        #region ctors

        /// <summary>
        /// Initializes a new instance of the TresRequestViewModel class.
        /// </summary>
        public TresRequestViewModel(TresRequest entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// Initializes a new instance of the TresRequestViewModel class.
        /// </summary>
        public TresRequestViewModel(TresRequest entity, INavigationContext context, bool isStartMarkingDirty) 
            : base(entity, context, false, isStartMarkingDirty, true)
		{
        }

        /// <summary>
        /// Initializes a new instance of the TresRequestViewModel class.
        /// </summary>
        public TresRequestViewModel(INavigationContext context)
            : this(context, true)
        { }

        /// <summary>
        /// Initializes a new instance of the TresRequestViewModel class.
        /// </summary>
        public TresRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new TresRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Default constructor, used by the IoC.
        /// </summary>
        public TresRequestViewModel() { }

        #endregion

    }

}

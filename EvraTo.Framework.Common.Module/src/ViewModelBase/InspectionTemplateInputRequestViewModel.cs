namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.Custom;
    using EvraTo.Contracts.Custom.Inspections;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource;


    /// <summary>
    /// Bindable wrapper over an InspectionTemplateInputRequest. Every property reads and writes the
    /// wrapped entity directly, so the screen and the entity hold one value.
    /// </summary>
    public class InspectionTemplateInputRequestViewModel : BaseEntityWrapper<InspectionTemplateInputRequest>
    {
        public string InspectionTypeId
        {
            // With no entity the getter returns null, so a bound field shows empty instead of
            // throwing.
            get { return (Entity == null) ? null : Entity.InspectionTypeId; }
            set
            {
                // With no entity the assigned value is dropped and no change is announced.
                if (Entity != null)
                {
                    // object.Equals compares strings by value and treats two nulls as equal.
                    // Assigning the same text again, or null over null, therefore leaves the dirty
                    // state alone.
                    if (!object.Equals(Entity.InspectionTypeId, value))
                    {
                        Entity.InspectionTypeId = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised even when the value did not change, so bound controls re-read
                    // the stored value after every set. The lambda form ties the notified name to
                    // the property at compile time, so a rename keeps the notification in step.
                    RaisePropertyChanged(() => InspectionTypeId);
                }
            }
        }
        public string VesselId
        {
            get { return (Entity == null) ? null : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        public string InspectionId
        {
            get { return (Entity == null) ? null : Entity.InspectionId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InspectionId, value))
                    {
                        Entity.InspectionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionId);
                }
            }
        }

        #region Constructor
        /// <summary>
        /// Initialize a viewmodel that wraps the entity.
        /// </summary>
        /// <param name="entity">Entity to wrap.</param>
        /// <param name="context">Context which allow you to know what kind of goal that this entity will be display.</param>
        public InspectionTemplateInputRequestViewModel(InspectionTemplateInputRequest entity, INavigationContext context)
                : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initialize a viewmodel that wraps the entity.
        /// </summary>
        /// <param name="entity">Entity to wrap.</param>
        /// <param name="context">Context which allow you to know what kind of goal that this entity will be display.</param>
        /// <param name="isStartMarkingDirty">Start marking the viewmodel as dirty when value changed.</param>
        public InspectionTemplateInputRequestViewModel(InspectionTemplateInputRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Initialize a new viewmodel with a new instance of the entity.
        /// </summary>
        /// <param name="context">Context which allow you to know what kind of goal that this entity will be display.</param>
        public InspectionTemplateInputRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Initialize a new viewmodel with a new instance of the entity.
        /// </summary>
        /// <param name="context">Context which allow you to know what kind of goal that this entity will be display.</param>
        /// <param name="isStartMarkingDirty">Start marking the viewmodel as dirty when value changed.</param>
        public InspectionTemplateInputRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InspectionTemplateInputRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Unlike the other constructors, this passes no entity to the base.
        /// </summary>
        public InspectionTemplateInputRequestViewModel()
        {
        }
        #endregion

    }
}

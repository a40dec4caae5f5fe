namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.Custom;
    using EvraTo.Contracts.Custom.Maintainer;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource;


    /// <summary>
    /// Bindable wrapper over an InspectionTemplateSectionRequest. Every property reads and writes
    /// the wrapped entity directly.
    /// </summary>
    public class InspectionTemplateSectionRequestViewModel : BaseEntityWrapper<InspectionTemplateSectionRequest>
    {
        public string TemplateId
        {
            // A missing entity reads as null, the same as an unset template id.
            get { return (Entity == null) ? null : Entity.TemplateId; }
            set
            {
                if (Entity != null)
                {
                    // Only a real change reaches AddConditionalIsDirty. Assigning the current id
                    // again just re-announces the property.
                    if (!object.Equals(Entity.TemplateId, value))
                    {
                        Entity.TemplateId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemplateId);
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
        public bool GetMappedComponents
        {
            // A missing entity reads as false, which a bound check box cannot tell apart from a
            // request whose GetMappedComponents is false.
            get { return (Entity == null) ? false : Entity.GetMappedComponents; }
            set
            {
                // Before an entity exists the flag is discarded without notification.
                if (Entity != null)
                {
                    // The bool is boxed for object.Equals, which still compares by value, so
                    // setting true over true is not a change.
                    if (!object.Equals(Entity.GetMappedComponents, value))
                    {
                        Entity.GetMappedComponents = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised whether or not the value changed, so the check box always
                    // re-reads the stored flag.
                    RaisePropertyChanged(() => GetMappedComponents);
                }
            }
        }

        #region Constructor
        /// <summary>
        /// Initialize a viewmodel that wraps the entity.
        /// </summary>
        /// <param name="entity">Entity to wrap.</param>
        /// <param name="context">Context which allow you to know what kind of goal that this entity will be display.</param>
        public InspectionTemplateSectionRequestViewModel(InspectionTemplateSectionRequest entity, INavigationContext context)
                : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initialize a viewmodel that wraps the entity.
        /// </summary>
        /// <param name="entity">Entity to wrap.</param>
        /// <param name="context">Context which allow you to know what kind of goal that this entity will be display.</param>
        /// <param name="isStartMarkingDirty">Start marking the viewmodel as dirty when value changed.</param>
        public InspectionTemplateSectionRequestViewModel(InspectionTemplateSectionRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Initialize a new viewmodel with a new instance of the entity.
        /// </summary>
        /// <param name="context">Context which allow you to know what kind of goal that this entity will be display.</param>
        public InspectionTemplateSectionRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Initialize a new viewmodel with a new instance of the entity.
        /// </summary>
        /// <param name="context">Context which allow you to know what kind of goal that this entity will be display.</param>
        /// <param name="isStartMarkingDirty">Start marking the viewmodel as dirty when value changed.</param>
        public InspectionTemplateSectionRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InspectionTemplateSectionRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Unlike the other constructors, this passes no entity to the base.
        /// </summary>
        public InspectionTemplateSectionRequestViewModel()
        {
        }
        #endregion

    }
}

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.Custom;
    using EvraTo.Contracts.Custom.Inspections;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource;


    /// <summary>
    /// Bindable wrapper over an InspectionTypeDetailRequest. Ves_Id keeps the entity's own member
    /// name, and binding paths must use that spelling.
    /// </summary>
    public class InspectionTypeDetailRequestViewModel : BaseEntityWrapper<InspectionTypeDetailRequest>
    {
        public string Ves_Id
        {
            // A missing entity reads as null.
            get { return (Entity == null) ? null : Entity.Ves_Id; }
            set
            {
                // With no entity the value is discarded and nothing is announced.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Ves_Id, value))
                    {
                        Entity.Ves_Id = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Ves_Id);
                }
            }
        }
        public bool IsManualCreation
        {
            // A plain bool has no unset state, so a missing entity reads as false.
            get { return (Entity == null) ? false : Entity.IsManualCreation; }
            set
            {
                if (Entity != null)
                {
                    // The boxed bools compare by value, so re-assigning the current flag does not
                    // mark the wrapper dirty.
                    if (!object.Equals(Entity.IsManualCreation, value))
                    {
                        Entity.IsManualCreation = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised even when nothing changed, so the bound control re-reads the
                    // stored flag.
                    RaisePropertyChanged(() => IsManualCreation);
                }
            }
        }

        #region Constructor
        /// <summary>
        /// Initialize a viewmodel that wraps the entity.
        /// </summary>
        /// <param name="entity">Entity to wrap.</param>
        /// <param name="context">Context which allow you to know what kind of goal that this entity will be display.</param>
        public InspectionTypeDetailRequestViewModel(InspectionTypeDetailRequest entity, INavigationContext context)
                : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initialize a viewmodel that wraps the entity.
        /// </summary>
        /// <param name="entity">Entity to wrap.</param>
        /// <param name="context">Context which allow you to know what kind of goal that this entity will be display.</param>
        /// <param name="isStartMarkingDirty">Start marking the viewmodel as dirty when value changed.</param>
        public InspectionTypeDetailRequestViewModel(InspectionTypeDetailRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Initialize a new viewmodel with a new instance of the entity.
        /// </summary>
        /// <param name="context">Context which allow you to know what kind of goal that this entity will be display.</param>
        public InspectionTypeDetailRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Initialize a new viewmodel with a new instance of the entity.
        /// </summary>
        /// <param name="context">Context which allow you to know what kind of goal that this entity will be display.</param>
        /// <param name="isStartMarkingDirty">Start marking the viewmodel as dirty when value changed.</param>
        public InspectionTypeDetailRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InspectionTypeDetailRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Unlike the other constructors, this passes no entity to the base.
        /// </summary>
        public InspectionTypeDetailRequestViewModel()
        {
        }
        #endregion

    }
}

/*
 * Presents an InspectionTypeDetail entity to the UI as bindable properties, each reading and
 * writing the entity held by BaseEntityWrapper rather than a local copy. Reads return null or
 * false when no entity is wrapped, and writes are dropped in that case. Otherwise a write updates
 * the entity, requests dirty tracking only for a real change, and then raises PropertyChanged. The
 * shorter constructor overloads chain to the longer ones, passing isStartMarkingDirty as true. The
 * entity-less overloads create a new InspectionTypeDetail and pass true as the third base
 * argument, where the wrapping overloads pass false.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.Custom;
    using EvraTo.Contracts.Custom.Inspections;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Resource;


    /// <summary>
    /// Holds no fields of its own, since all state lives on Entity. Mutating the entity directly
    /// changes what these properties return, but without a PropertyChanged notification.
    /// </summary>
    public class InspectionTypeDetailViewModel : BaseEntityWrapper<InspectionTypeDetail>
    {
        /// <summary>
        /// The identifier is a string compared ordinally, so ids that differ only in letter case or
        /// surrounding spaces count as different values and mark a change.
        /// </summary>
        public string InspectionTypeId
        {
            get { return (Entity == null) ? null : Entity.InspectionTypeId; }
            set
            {
                // This guard ensures a missing entity neither throws nor raises a notification;
                // the incoming value is simply discarded.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InspectionTypeId, value))
                    {
                        Entity.InspectionTypeId = value;
                        // Reached only when object.Equals reports a difference. For example, null
                        // to "A" counts as a change, while "A" to "A" does not.
                        AddConditionalIsDirty();
                    }
                    // This fires even when the value was unchanged, so any setter call refreshes
                    // the binding while an entity exists.
                    RaisePropertyChanged(() => InspectionTypeId);
                }
            }
        }
        public string InspectionType
        {
            get { return (Entity == null) ? null : Entity.InspectionType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InspectionType, value))
                    {
                        Entity.InspectionType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionType);
                }
            }
        }
        /// <summary>
        /// Bool properties report false without an entity, and a binding cannot tell that apart
        /// from a real false value.
        /// </summary>
        public bool IsInternal
        {
            get { return (Entity == null) ? false : Entity.IsInternal; }
            set
            {
                if (Entity != null)
                {
                    // Boxed bools compare by value here, so reassigning the current flag leaves
                    // dirty state alone.
                    if (!object.Equals(Entity.IsInternal, value))
                    {
                        Entity.IsInternal = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsInternal);
                }
            }
        }
        public string InspectionHeaderType
        {
            get { return (Entity == null) ? null : Entity.InspectionHeaderType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.InspectionHeaderType, value))
                    {
                        Entity.InspectionHeaderType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InspectionHeaderType);
                }
            }
        }
        public bool IsAuditType
        {
            get { return (Entity == null) ? false : Entity.IsAuditType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsAuditType, value))
                    {
                        Entity.IsAuditType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAuditType);
                }
            }
        }
        /// <summary>
        /// Type is a separate string member from InspectionType and InspectionHeaderType, and each
        /// is stored and notified on its own.
        /// </summary>
        public string Type
        {
            get { return (Entity == null) ? null : Entity.Type; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Type);
                }
            }
        }
        /// <summary>
        /// IsCompanyReplyRequired and IsChapterReferenceRequired are independent flags. These
        /// setters enforce no relation between them or with IsAuditType.
        /// </summary>
        public bool IsCompanyReplyRequired
        {
            get { return (Entity == null) ? false : Entity.IsCompanyReplyRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCompanyReplyRequired, value))
                    {
                        Entity.IsCompanyReplyRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCompanyReplyRequired);
                }
            }
        }
        public bool IsChapterReferenceRequired
        {
            get { return (Entity == null) ? false : Entity.IsChapterReferenceRequired; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsChapterReferenceRequired, value))
                    {
                        Entity.IsChapterReferenceRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsChapterReferenceRequired);
                }
            }
        }
        /// <summary>
        /// This value is held as a string, and the wrapper neither parses it nor checks it against
        /// any set of allowed values.
        /// </summary>
        public string IalIdInspectionRequiredDateType
        {
            get { return (Entity == null) ? null : Entity.IalIdInspectionRequiredDateType; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IalIdInspectionRequiredDateType, value))
                    {
                        Entity.IalIdInspectionRequiredDateType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IalIdInspectionRequiredDateType);
                }
            }
        }
        /// <summary>
        /// A plain flag copied to and from the entity's member of the same name, with false as the
        /// fallback.
        /// </summary>
        public bool VrpRequiredVettingCategory
        {
            get { return (Entity == null) ? false : Entity.VrpRequiredVettingCategory; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VrpRequiredVettingCategory, value))
                    {
                        Entity.VrpRequiredVettingCategory = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VrpRequiredVettingCategory);
                }
            }
        }

        #region Constructor
        /// <summary>
        /// Initialize a viewmodel that wraps the entity.
        /// </summary>
        /// <param name="entity">Entity to wrap.</param>
        /// <param name="context">Context which allow you to know what kind of goal that this entity will be display.</param>
        public InspectionTypeDetailViewModel(InspectionTypeDetail entity, INavigationContext context)
                : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initialize a viewmodel that wraps the entity.
        /// </summary>
        /// <param name="entity">Entity to wrap.</param>
        /// <param name="context">Context which allow you to know what kind of goal that this entity will be display.</param>
        /// <param name="isStartMarkingDirty">Start marking the viewmodel as dirty when value changed.</param>
        public InspectionTypeDetailViewModel(InspectionTypeDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Initialize a new viewmodel with a new instance of the entity.
        /// </summary>
        /// <param name="context">Context which allow you to know what kind of goal that this entity will be display.</param>
        public InspectionTypeDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Initialize a new viewmodel with a new instance of the entity.
        /// </summary>
        /// <param name="context">Context which allow you to know what kind of goal that this entity will be display.</param>
        /// <param name="isStartMarkingDirty">Start marking the viewmodel as dirty when value changed.</param>
        public InspectionTypeDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new InspectionTypeDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// This calls the base without an entity or context. The null guards in each accessor then
        /// govern reads and writes until an entity is in place.
        /// </summary>
        public InspectionTypeDetailViewModel()
        {
        }
        #endregion

    }
}

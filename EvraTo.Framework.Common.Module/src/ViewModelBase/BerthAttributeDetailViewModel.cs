namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using EvraTo.Contracts.Custom.Crew;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;

    /// <summary>
    /// View model for  - <see cref="BerthAttributeDetail"/>.
    /// </summary>
    public class BerthAttributeDetailViewModel : BaseEntityWrapper<BerthAttributeDetail>
    {
        public BerthAttributeDetailViewModel()
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public BerthAttributeDetailViewModel(BerthAttributeDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>Creates a wrapper for an existing entity.</summary>
        public BerthAttributeDetailViewModel(BerthAttributeDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public BerthAttributeDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>Creates a wrapper for a new entity.</summary>
        public BerthAttributeDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new BerthAttributeDetail(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Gets or sets the value of AttributeGroupId which is mapped to <see name= "BerthAttributeDetail.AttributeGroupId"/>.
        /// </summary>
        public string AttributeGroupId
        {
            // This wrapper declares no constructor of its own, so the entity and dirty tracking
            // come entirely from the base class.
            get => Entity?.AttributeGroupId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttributeGroupId, value))
                    {
                        Entity.AttributeGroupId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttributeGroupId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of AttributeGroupDescription which is mapped to <see name= "BerthAttributeDetail.AttributeGroupDescription"/>.
        /// </summary>
        public string AttributeGroupDescription
        {
            get => Entity?.AttributeGroupDescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttributeGroupDescription, value))
                    {
                        Entity.AttributeGroupDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttributeGroupDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of AttributeTypeId which is mapped to <see name= "BerthAttributeDetail.AttributeTypeId"/>.
        /// </summary>
        public string AttributeTypeId
        {
            get => Entity?.AttributeTypeId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttributeTypeId, value))
                    {
                        Entity.AttributeTypeId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttributeTypeId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of AttributeTypeDescription which is mapped to <see name= "BerthAttributeDetail.AttributeTypeDescription"/>.
        /// </summary>
        public string AttributeTypeDescription
        {
            get => Entity?.AttributeTypeDescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AttributeTypeDescription, value))
                    {
                        Entity.AttributeTypeDescription = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AttributeTypeDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of CbaId which is mapped to <see name= "BerthAttributeDetail.CbaId"/>.
        /// </summary>
        public string CbaId
        {
            get => Entity?.CbaId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CbaId, value))
                    {
                        Entity.CbaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CbaId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of BerthId which is mapped to <see name= "BerthAttributeDetail.BerthId"/>.
        /// </summary>
        public string BerthId
        {
            get => Entity?.BerthId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BerthId, value))
                    {
                        Entity.BerthId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => BerthId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value of BerthAttributeValue which is mapped to <see name= "BerthAttributeDetail.BerthAttributeValue"/>.
        /// </summary>
        public bool BerthAttributeValue
        {
            // Without an entity this reads as false, which looks the same as an attribute stored
            // as false.
            get => Entity?.BerthAttributeValue ?? false;
            set
            {
                if (Entity != null)
                {
                    // The boolean values are boxed and compared by value, so toggling to the same
                    // state does not mark the record dirty.
                    if (!object.Equals(Entity.BerthAttributeValue, value))
                    {
                        Entity.BerthAttributeValue = value;
                        AddConditionalIsDirty();
                    }

                    // Notification is raised on every set, so a bound checkbox re-reads the value
                    // even when nothing changed.
                    RaisePropertyChanged(() => BerthAttributeValue);
                }
            }
        }
    }
}

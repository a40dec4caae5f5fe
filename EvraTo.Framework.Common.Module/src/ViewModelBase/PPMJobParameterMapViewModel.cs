/*
 * Wraps a PPMJobParameterMap entity so its fields can be bound and edited through property-change
 * notification. Each property reads straight from the wrapped Entity and writes back to it. A
 * write flags the wrapper through AddConditionalIsDirty only when the value actually changes. When
 * no entity is present, reads return defaults and writes are ignored. The constructors either wrap
 * a supplied entity or create a new one, and both paths pass through to the base wrapper.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PPMJobParameterMapViewModel : BaseEntityWrapper<PPMJobParameterMap>
    {
        public string JobId
        {
            // Returns null rather than throwing when no entity is wrapped.
            get => Entity?.JobId;
            set
            {
                if (Entity != null)
                {
                    // The static Equals handles null on either side. The check stops a binding
                    // that writes back the same value from marking the wrapper dirty.
                    if (!Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }
                    // Change notification is raised even when the value was unchanged, but only
                    // while an entity exists.
                    RaisePropertyChanged(() => JobId);
                }
            }
        }

        public string AttributeType
        {
            get => Entity?.AttributeType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AttributeType, value))
                    {
                        Entity.AttributeType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AttributeType);
                }
            }
        }

        public string PermitId
        {
            get => Entity?.PermitId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PermitId, value))
                    {
                        Entity.PermitId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PermitId);
                }
            }
        }

        public string PermitName
        {
            get => Entity?.PermitName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PermitName, value))
                    {
                        Entity.PermitName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PermitName);
                }
            }
        }

        public bool Isdeleted
        {
            // Falls back to false when no entity is wrapped, because a bool cannot carry null.
            get => Entity != null && Entity.Isdeleted;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Isdeleted, value))
                    {
                        Entity.Isdeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Isdeleted);
                }
            }
        }

        public string JobPermitMapId
        {
            get => Entity?.JobPermitMapId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobPermitMapId, value))
                    {
                        Entity.JobPermitMapId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobPermitMapId);
                }
            }
        }
        #region Constructors
        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public PPMJobParameterMapViewModel(PPMJobParameterMap entity, INavigationContext context) : this(entity, context, true)
        {
            
        }

        /// <summary>
        /// Wrapping an existing entity passes false as the third base argument. The new-entity
        /// constructor below passes true.
        /// </summary>
        public PPMJobParameterMapViewModel(PPMJobParameterMap entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
           
        }

        /// <summary>
        /// Defaults isStartMarkingDirty to true and creates a fresh entity.
        /// </summary>
        public PPMJobParameterMapViewModel(INavigationContext context) : this(context, true)
        {
           
        }

        /// <summary>
        /// Builds an empty PPMJobParameterMap, so every string property starts at its default until
        /// set.
        /// </summary>
        public PPMJobParameterMapViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PPMJobParameterMap(), context, true, isStartMarkingDirty, true)
        {
           
        }
        #endregion

        /// <summary>
        /// Supplies no entity or context here.
        /// </summary>
        public PPMJobParameterMapViewModel() { }
    }
}

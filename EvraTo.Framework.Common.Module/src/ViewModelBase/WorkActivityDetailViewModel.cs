/*
 * Exposes a WorkActivityDetail entity as four bindable properties for a view. Each getter reads
 * through to the wrapped Entity. Each setter writes to the entity only when one is present and the
 * value differs, then asks the base wrapper to handle dirtiness. Constructors either wrap a
 * supplied entity or create a new one, and they default the dirty-marking flag to true.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class WorkActivityDetailViewModel : BaseEntityWrapper<WorkActivityDetail>
    {
        #region Properties
        [PropertyDependency("Entity")]
        public string ActivityId
        {
            get
            {
                return Entity?.ActivityId;
            }
            set
            {
                // With no entity, the assignment is dropped and no change notification is raised.
                if (Entity != null)
                {
                    // object.Equals handles null on either side, so setting null over null counts
                    // as unchanged and does not call AddConditionalIsDirty.
                    if (!object.Equals(Entity.ActivityId, value))
                    {
                        Entity.ActivityId = value;

                        AddConditionalIsDirty();
                    }

                    // This runs even when the value was unchanged, so listeners are notified on
                    // every set made while an entity is present.
                    RaisePropertyChanged(() => ActivityId);
                }
            }
        }
        [PropertyDependency("Entity")]
        public string ActivityDescription
        {
            get
            {
                return Entity?.ActivityDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ActivityDescription, value))
                    {
                        Entity.ActivityDescription = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ActivityDescription);
                }
            }
        }
        [PropertyDependency("Entity")]
        public int Interval
        {
            get
            {
                // Without an entity the getter returns 0 rather than failing.
                return Entity != null ? Entity.Interval : 0;
            }
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed for the comparison, so setting 5 over 5 is equal and
                    // skips the dirty call.
                    if (!object.Equals(Entity.Interval, value))
                    {
                        Entity.Interval = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Interval);
                }
            }
        }
        [PropertyDependency("Entity")]
        public string SystemAreaId
        {
            get
            {
                return Entity?.SystemAreaId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Wraps an existing entity with isStartMarkingDirty passed as true.
        /// </summary>
        public WorkActivityDetailViewModel(WorkActivityDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        public WorkActivityDetailViewModel(WorkActivityDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public WorkActivityDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates an empty entity and passes true instead of false as the third base argument,
        /// unlike the entity-taking constructor.
        /// </summary>
        public WorkActivityDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new WorkActivityDetail(), context, true, isStartMarkingDirty, true)
        {
        }
        /// <summary>
        /// if you are using this constructor you have to pass entity to model yourself, standard view service will not do it.
        /// </summary>
        public WorkActivityDetailViewModel()
        {

        }
        #endregion Constructors
    }
}

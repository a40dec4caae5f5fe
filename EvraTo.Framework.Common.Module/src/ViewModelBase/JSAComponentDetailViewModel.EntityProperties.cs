/*
 * Wraps a JSAComponentDetail entity as a view model, exposing its component, job and work-order
 * fields as properties that read from and write through to the entity. Each getter returns its
 * type's default, null or false, when no entity is wrapped, and each setter ignores the assignment
 * in that case. With an entity present, a setter stores the value and calls AddConditionalIsDirty
 * only when object.Equals reports a difference, and it raises the property notification whether or
 * not anything changed. One constructor path wraps a caller-supplied entity and passes false as
 * the base's third argument; the other creates a new JSAComponentDetail and passes true.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class JSAComponentDetailViewModel : BaseEntityWrapper<JSAComponentDetail>
    {
        #region Constructors

        /// <summary>
        /// Existing-entity shortcut that fixes isStartMarkingDirty at true.
        /// </summary>
        public JSAComponentDetailViewModel(JSAComponentDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Forwards the caller's entity with false as the third base argument, the one base
        /// argument that differs from the new-entity path.
        /// </summary>
        public JSAComponentDetailViewModel(JSAComponentDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // This is an existing entity...
        }

        /// <summary>
        /// New-entity shortcut; isStartMarkingDirty defaults to true.
        /// </summary>
        public JSAComponentDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Builds its own JSAComponentDetail and passes true as the third base argument instead of
        /// false.
        /// </summary>
        public JSAComponentDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new JSAComponentDetail(), context, true, isStartMarkingDirty, true)
        {
            // This is a new entity...

        }

        /// <summary>
        /// Chains to the base's parameterless constructor, so no entity is supplied through this
        /// path.
        /// </summary>
        public JSAComponentDetailViewModel()
        {
        }
        #endregion //Constructors

        #region Properties

        /// <summary>
		/// Sets and gets the JobId. 
        /// </summary>
        public string JobId
        {
            get
            {
                // Yields null when no entity is wrapped, so callers must allow for a null JobId.
                return Entity == null ? default(string) : Entity.JobId;
            }
            set
            {
                // With no entity the value is discarded and no notification is raised, so a later
                // read still returns null.
                if (Entity != null)
                {
                    // Example: with JobId "7", assigning "7" leaves the entity and the
                    // AddConditionalIsDirty call untouched, while assigning "8" stores it and
                    // calls AddConditionalIsDirty.
                    if (!object.Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised on every assignment while an entity is wrapped, even when JobId did
                    // not change.
                    RaisePropertyChanged(() => JobId);
                }
            }
        }

        /// <summary>
		/// Sets and gets the PtrId. 
        /// </summary>
        public string PtrId
        {
            get
            {
                return Entity == null ? default(string) : Entity.PtrId;
            }
            set
            {
                if (Entity != null)
                {
                    // No hook runs before the comparison, so the value compared is exactly the one
                    // the caller passed.
                    if (!object.Equals(Entity.PtrId, value))
                    {
                        Entity.PtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PtrId);
                }
            }
        }

        /// <summary>
		/// Sets and gets the JcdId. 
        /// </summary>
        public string JcdId
        {
            get
            {
                return Entity == null ? default(string) : Entity.JcdId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JcdId, value))
                    {
                        Entity.JcdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JcdId);
                }
            }
        }

        /// <summary>
		/// Sets and gets the ComponentActive. 
        /// </summary>
        public bool ComponentActive
        {
            get
            {
                // Reads false when no entity is wrapped, the same as a wrapped component whose
                // flag is false.
                return Entity == null ? default(bool) : Entity.ComponentActive;
            }
            set
            {
                if (Entity != null)
                {
                    // Example: with ComponentActive false, setting true stores it and calls
                    // AddConditionalIsDirty; setting false again compares equal and only notifies.
                    if (!object.Equals(Entity.ComponentActive, value))
                    {
                        Entity.ComponentActive = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentActive);
                }
            }
        }

        /// <summary>
		/// Sets and gets the ComponentName. 
        /// </summary>
        public string ComponentName
        {
            get
            {
                return Entity == null ? default(string) : Entity.ComponentName;
            }
            set
            {
                if (Entity != null)
                {
                    // Strings are compared by content, so a different instance with the same text
                    // does not count as a change.
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        /// <summary>
		/// Sets and gets the Position. 
        /// </summary>
        public string Position
        {
            get
            {
                return Entity == null ? default(string) : Entity.Position;
            }
            set
            {
                if (Entity != null)
                {
                    // Replacing null with "" counts as a change, because object.Equals treats null
                    // and an empty string as different.
                    if (!object.Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Position);
                }
            }
        }

        /// <summary>
		/// Sets and gets the Maker. 
        /// </summary>
        public string Maker
        {
            get
            {
                return Entity == null ? default(string) : Entity.Maker;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Maker, value))
                    {
                        Entity.Maker = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Maker);
                }
            }
        }

        /// <summary>
		/// Sets and gets the Model. 
        /// </summary>
        public string Model
        {
            get
            {
                return Entity == null ? default(string) : Entity.Model;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Model, value))
                    {
                        Entity.Model = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Model);
                }
            }
        }

        /// <summary>
		/// Sets and gets the ClassCode. 
        /// </summary>
        public string ClassCode
        {
            get
            {
                return Entity == null ? default(string) : Entity.ClassCode;
            }
            set
            {
                if (Entity != null)
                {
                    // Two null values compare equal, so clearing an already null ClassCode neither
                    // stores anything nor calls AddConditionalIsDirty.
                    if (!object.Equals(Entity.ClassCode, value))
                    {
                        Entity.ClassCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClassCode);
                }
            }
        }

        /// <summary>
		/// Sets and gets the IsDeleted. 
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                // Without an entity this reports false, so an unwrapped view model never reads as
                // deleted.
                return Entity == null ? default(bool) : Entity.IsDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    // The flag is only stored here; nothing else in this class reacts when
                    // IsDeleted changes.
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
		/// Sets and gets the WorkOrderId. 
        /// </summary>
        public string WorkOrderId
        {
            get
            {
                return Entity == null ? default(string) : Entity.WorkOrderId;
            }
            set
            {
                if (Entity != null)
                {
                    // This setter touches only Entity.WorkOrderId and raises no notification for
                    // WorkOrderHistoryId or the status fields.
                    if (!object.Equals(Entity.WorkOrderId, value))
                    {
                        Entity.WorkOrderId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderId);
                }
            }
        }

        /// <summary>
		/// Sets and gets the WorkOrderHistoryId. 
        /// </summary>
        public string WorkOrderHistoryId
        {
            get
            {
                return Entity == null ? default(string) : Entity.WorkOrderHistoryId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkOrderHistoryId, value))
                    {
                        Entity.WorkOrderHistoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderHistoryId);
                }
            }
        }

        /// <summary>
		/// Sets and gets the JobName. 
        /// </summary>
        public string JobName
        {
            get
            {
                return Entity == null ? default(string) : Entity.JobName;
            }
            set
            {
                if (Entity != null)
                {
                    // Setting JobName does not alter JobId; each is stored and notified on its
                    // own.
                    if (!object.Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        /// <summary>
		/// Sets and gets the WorkOrderStatusId. 
        /// </summary>
        public string WorkOrderStatusId
        {
            get
            {
                return Entity == null ? default(string) : Entity.WorkOrderStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    // Only Entity.WorkOrderStatusId is written here; WorkOrderStatusShortCode and
                    // WorkOrderStatusDescription keep their values and get no notification from
                    // this assignment.
                    if (!object.Equals(Entity.WorkOrderStatusId, value))
                    {
                        Entity.WorkOrderStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderStatusId);
                }
            }
        }

        /// <summary>
		/// Sets and gets the WorkOrderStatusShortCode. 
        /// </summary>
        public string WorkOrderStatusShortCode
        {
            get
            {
                return Entity == null ? default(string) : Entity.WorkOrderStatusShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    // Stored independently of WorkOrderStatusId, so the two can disagree unless
                    // both are assigned.
                    if (!object.Equals(Entity.WorkOrderStatusShortCode, value))
                    {
                        Entity.WorkOrderStatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderStatusShortCode);
                }
            }
        }

        /// <summary>
		/// Sets and gets the WorkOrderStatusDescription. 
        /// </summary>
        public string WorkOrderStatusDescription
        {
            get
            {
                return Entity == null ? default(string) : Entity.WorkOrderStatusDescription;
            }
            set
            {
                if (Entity != null)
                {
                    // Same compare-then-store rule: "Open" over "Open" stores nothing and skips
                    // AddConditionalIsDirty.
                    if (!object.Equals(Entity.WorkOrderStatusDescription, value))
                    {
                        Entity.WorkOrderStatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    // Raised whether or not the description changed, as long as an entity is
                    // wrapped.
                    RaisePropertyChanged(() => WorkOrderStatusDescription);
                }
            }
        }
        #endregion //Properties
    }
}

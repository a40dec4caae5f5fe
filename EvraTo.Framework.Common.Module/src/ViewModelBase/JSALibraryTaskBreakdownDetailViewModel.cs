/*
 * Wraps one task-breakdown entity of a JSA library job so a view can bind to its task id, job id,
 * step, description, deleted flag and sequence number. Each property reads straight from the
 * wrapped entity and writes back to it. A write marks the wrapper dirty only when the value really
 * changes, and it then raises PropertyChanged for that property.
 */
using EvraTo.Contracts.Custom.JSALibrary;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class JSALibraryTaskBreakdownDetailViewModel : BaseEntityWrapper<JSALibraryTaskBreakdownDetail>
    {
        /// <summary>
        /// The flag passed in goes straight to the base wrapper as its start-marking-dirty
        /// argument, and the other base arguments are fixed as false and true. No extra setup runs
        /// here.
        /// </summary>
        public JSALibraryTaskBreakdownDetailViewModel(JSALibraryTaskBreakdownDetail entity, Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// Convenience overload that chains to the three-argument constructor with
        /// isStartMarkingDirty set to true.
        /// </summary>
        public JSALibraryTaskBreakdownDetailViewModel(JSALibraryTaskBreakdownDetail entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        #region Fields
        private JSALibraryTaskBreakdownDetailViewModel _previousTask;
        private JSALibraryTaskBreakdownDetailViewModel _nextTask;
        #endregion
        

        /// <summary>
        /// Same pattern as every property here: the getter returns null when there is no entity.
        /// The setter is ignored silently, with no event, when the entity is null.
        /// </summary>
        public string TaskId
        {
            get { return Entity == null ? null : Entity.TaskId; }
            set
            {
                if (Entity != null)
                {
                    // Equals compares by value, so writing the same text again skips
                    // AddConditionalIsDirty but still raises PropertyChanged below.
                    if (!Equals(Entity.TaskId, value))
                    {
                        Entity.TaskId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TaskId);
                }
            }
        }

        public string JobId
        {
            get { return Entity == null ? null : Entity.JobId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobId);
                }
            }
        }

        public string Step
        {
            get { return Entity == null ? null : Entity.Step; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Step, value))
                    {
                        Entity.Step = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Step);
                }
            }
        }

        public string TaskDescription
        {
            get { return Entity == null ? null : Entity.TaskDescription; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TaskDescription, value))
                    {
                        Entity.TaskDescription = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TaskDescription);
                }
            }
        }

        public bool IsDeleted
        {
            get { return Entity == null ? false : Entity.IsDeleted; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// With no entity this reads 0, so a missing entity and a first step numbered 0 look the
        /// same to callers.
        /// </summary>
        public int SequenceNo
        {
            get { return Entity == null ? 0 : Entity.SequenceNo; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SequenceNo, value))
                    {
                        Entity.SequenceNo = value; AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SequenceNo);
                }
            }
        }
    }
}

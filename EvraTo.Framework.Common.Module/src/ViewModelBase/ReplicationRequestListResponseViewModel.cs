/*
 * Wraps one entry of a replication request list response for binding: request number and type,
 * final status, start and end dates, and a message. Every property reads through to the entity,
 * returning 0 or null when there is none. A write updates the entity, calls AddConditionalIsDirty
 * only when the value changed, and raises a change notification on each write while an entity
 * exists.
 */
using System.Diagnostics.CodeAnalysis;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class ReplicationRequestListResponseViewModel : BaseEntityWrapper<ReplicationRequestListResponse>
    {
        public int RequestNo
        {
            // A missing entity reads as 0, which cannot be told apart from a request numbered 0.
            get { return Entity == null ? 0 : Entity.RequestNo; }
            set
            {
                if (Entity != null)
                {
                    // Equals boxes both ints and compares them by value, so writing 12 over 12
                    // skips AddConditionalIsDirty yet still notifies.
                    if (!Equals(Entity.RequestNo, value))
                    {
                        Entity.RequestNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequestNo);
                }
            }
        }

        public string RequestType
        {
            get { return Entity?.RequestType; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestType, value))
                    {
                        Entity.RequestType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequestType);
                }
            }
        }

        public string FinalStatus
        {
            get { return Entity?.FinalStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FinalStatus, value))
                    {
                        Entity.FinalStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FinalStatus);
                }
            }
        }

        public global::System.Nullable<global::System.DateTime> RequestStartDate
        {
            // Null when there is no entity, the same as a request without a start date.
            get { return Entity == null ? default(global::System.Nullable<global::System.DateTime>) : Entity.RequestStartDate; }
            set
            {
                if (Entity != null)
                {
                    // Static Equals treats two nulls as equal and a null against a date as
                    // different, so clearing a set start date counts as a change.
                    if (!Equals(Entity.RequestStartDate, value))
                    {
                        Entity.RequestStartDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequestStartDate);
                }
            }
        }

        public global::System.Nullable<global::System.DateTime> RequestEndDate
        {
            get { return Entity == null ? default(global::System.Nullable<global::System.DateTime>) : Entity.RequestEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestEndDate, value))
                    {
                        Entity.RequestEndDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RequestEndDate);
                }
            }
        }

        public string Message
        {
            get { return Entity?.Message; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Message, value))
                    {
                        Entity.Message = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Message);
                }
            }
        }

        #region Constructors

        /// <summary>
        /// Wraps an existing entity; isStartMarkingDirty is passed as true through the
        /// three-argument constructor.
        /// </summary>
        public ReplicationRequestListResponseViewModel(ReplicationRequestListResponse entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, where the context-only constructors pass true
        /// along with a fresh entity.
        /// </summary>
        public ReplicationRequestListResponseViewModel(ReplicationRequestListResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        public ReplicationRequestListResponseViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates a new empty ReplicationRequestListResponse to wrap, so the accessors have an
        /// entity to work on.
        /// </summary>
        public ReplicationRequestListResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new ReplicationRequestListResponse(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        /// No base arguments; while Entity is unset the accessors return 0 or null and ignore
        /// writes.
        /// </summary>
        public ReplicationRequestListResponseViewModel()
        {
        }

        #endregion
    }
}

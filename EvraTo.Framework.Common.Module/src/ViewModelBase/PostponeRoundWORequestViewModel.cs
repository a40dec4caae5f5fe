/*
 * Wraps a PostponeRoundWORequest for view binding and exposes its vessel, work order and job
 * identifiers as properties that read and write the wrapped entity directly. Each setter copies a
 * changed value into the entity, calls AddConditionalIsDirty, and then raises change notification.
 * The constructors choose between wrapping an existing request and wrapping a new one.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PostponeRoundWORequestViewModel : BaseEntityWrapper<PostponeRoundWORequest>
    {
        /// <summary>
        /// While no entity is wrapped, this reads as null and assignments are ignored. Strings
        /// compare by value, so assigning the same text again, or null over null, skips
        /// AddConditionalIsDirty.
        /// </summary>
        public string VesselId
        {
            get { return Entity != null ? Entity.VesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }

                    // This is raised on every assignment while an entity is present, even when the
                    // value was unchanged and nothing was marked.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        public string WorkOrderId
        {
            get { return Entity != null ? Entity.WorkOrderId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkOrderId, value))
                    {
                        Entity.WorkOrderId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkOrderId);
                }
            }
        }
        public string JobId
        {
            get { return Entity != null ? Entity.JobId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobId);
                }
            }
        }

        /// <summary>
        /// This overload fixes isStartMarkingDirty to true. Wrapping a supplied entity passes false
        /// as the base's third argument.
        /// </summary>
        public PostponeRoundWORequestViewModel(PostponeRoundWORequest entity , INavigationContext context) : this(entity, context, true)
        {}

        public PostponeRoundWORequestViewModel(PostponeRoundWORequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {}

        public PostponeRoundWORequestViewModel(INavigationContext context) : this(context, true)
        {}

        /// <summary>
        /// This builds an empty PostponeRoundWORequest to wrap and passes true as the base's third
        /// argument, unlike the entity-taking overloads.
        /// </summary>
        public PostponeRoundWORequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PostponeRoundWORequest(), context, true, isStartMarkingDirty)
        {}
        public PostponeRoundWORequestViewModel()
        {}
    }
}

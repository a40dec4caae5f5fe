/*
 * Wraps a SupportingJobHistoryRequest so that its four fields can be bound and edited through a
 * view model. Each getter reads the wrapped entity and returns null when there is none. Each
 * setter is ignored without an entity. Otherwise it writes and calls AddConditionalIsDirty only
 * when the value differs by object.Equals, and then raises a change notification even if nothing
 * changed. The constructors choose between a caller's entity, a new SupportingJobHistoryRequest,
 * or no entity passed to the base.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SupportingJobHistoryRequestViewModel : BaseEntityWrapper<SupportingJobHistoryRequest>
    {
        #region Properties

        /// <summary>
        /// Gets or sets the ParentComponentId.
        /// </summary>
        public string ParentComponentId
        {
            get
            {
                return Entity == null ? null : Entity.ParentComponentId;
            }
            set
            {
                if (Entity != null)
                {
                    // This is an ordinal string comparison in which two nulls are equal, so
                    // re-assigning the same parent id is not treated as an edit.
                    if (!object.Equals(Entity.ParentComponentId, value))
                    {
                        Entity.ParentComponentId = value;
                        AddConditionalIsDirty();
                    }
                    // Fires even when the guard above found no change.
                    RaisePropertyChanged(() => ParentComponentId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesselId.
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity == null ? null : Entity.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        // Marks the wrapper only after VesselId has already been written to the
                        // entity.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the JobName.
        /// </summary>
        public string JobName
        {
            get
            {
                return Entity == null ? null : Entity.JobName;
            }
            set
            {
                if (Entity != null)
                {
                    // "Pump" and "pump" differ here, so a case-only change is written and flagged
                    // as dirty.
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
        /// Gets or sets the JobTypeId.
        /// </summary>
        public string JobTypeId
        {
            get
            {
                return Entity == null ? null : Entity.JobTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobTypeId, value))
                    {
                        Entity.JobTypeId = value;
                        AddConditionalIsDirty();
                    }
                    // Notifies whether or not JobTypeId actually changed.
                    RaisePropertyChanged(() => JobTypeId);
                }
            }
        }
        #endregion  Properties

        #region Constructors

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public SupportingJobHistoryRequestViewModel(SupportingJobHistoryRequest entity, INavigationContext context) : this(entity, context, true) { }

        /// <summary>
        /// Forwards the caller's entity with false as the third base argument.
        /// </summary>
        public SupportingJobHistoryRequestViewModel(SupportingJobHistoryRequest entity, INavigationContext context, bool isStartMarkingDirty)
        : base(entity, context, false, isStartMarkingDirty, true)
        {
            ;
        }

        public SupportingJobHistoryRequestViewModel(INavigationContext context) : this(context, true) { }

        /// <summary>
        /// Builds a new SupportingJobHistoryRequest and passes true as the third base argument,
        /// which is the only difference from the entity overload.
        /// </summary>
        public SupportingJobHistoryRequestViewModel(INavigationContext context, bool isStartMarkingDirty) :
            base(new SupportingJobHistoryRequest(), context, true, isStartMarkingDirty, true)
        {
            ;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SupportingJobHistoryRequestViewModel"/> class.
        /// </summary>
        public SupportingJobHistoryRequestViewModel()
        {
            // Passes nothing to the base, so any setter called while Entity is null is silently
            // ignored.
            ;
        }

        #endregion Constructors
    }
}

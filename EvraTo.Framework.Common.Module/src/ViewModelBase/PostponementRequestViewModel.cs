/*
 * Wraps a PostponementRequest for binding and exposes its VesselId as a property that reads and
 * writes the wrapped entity directly. The constructors either wrap a supplied entity or create a
 * new one, and all but the parameterless one pass the entity and context on to the base wrapper.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PostponementRequestViewModel : BaseEntityWrapper<PostponementRequest>
    {
        #region Public Properties

        public System.String VesselId
        {
            get { return this.Entity != null ? this.Entity.VesselId : null; }
            // The entity is written, and AddConditionalIsDirty called, only when the value
            // actually differs, but the change notification is raised either way. With no entity,
            // the assignment is dropped silently.
            set
            {
                if (this.Entity != null)
                {
                    if (!Object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        #endregion

        #region Constructors
        public PostponementRequestViewModel(PostponementRequest entity, INavigationContext context) : this(entity, context, true) { }
        public PostponementRequestViewModel(PostponementRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }

        public PostponementRequestViewModel(INavigationContext context) : this(context, true) { }
        public PostponementRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PostponementRequest(), context, true, isStartMarkingDirty, true) { }
        public PostponementRequestViewModel() { }

        #endregion
    }
}

/*
 * Wraps a PostponementSetupRequest so its VesselId can be bound and edited through the base
 * wrapper. Reads return null when no entity is held. Writes update the entity, call
 * AddConditionalIsDirty only when the value changed, and then raise the change notification.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PostponementSetupRequestViewModel : BaseEntityWrapper<PostponementSetupRequest>
    {
        #region Public Properties

        public System.String VesselId
        {
            get { return this.Entity != null ? this.Entity.VesselId : null; }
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

        #region Initialize Constructors

        /// <summary>
        /// The two-argument overloads default isStartMarkingDirty to true. The entity overload
        /// passes false as the third base argument, while the context-only overload creates a new
        /// entity and passes true.
        /// </summary>
        public PostponementSetupRequestViewModel(PostponementSetupRequest entity, INavigationContext context) : this(entity, context, true) { }
        public PostponementSetupRequestViewModel(PostponementSetupRequest entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { }

        public PostponementSetupRequestViewModel(INavigationContext context) : this(context, true) { }
        public PostponementSetupRequestViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new PostponementSetupRequest(), context, true, isStartMarkingDirty, true) { }
        public PostponementSetupRequestViewModel() { }

        #endregion

        #endregion
    }
}

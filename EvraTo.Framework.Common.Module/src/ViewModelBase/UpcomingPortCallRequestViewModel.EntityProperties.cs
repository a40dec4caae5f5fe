using System;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModelBase class for UpcomingPortCallRequestViewModel.
    /// </summary>
    public partial class UpcomingPortCallRequestViewModel : BaseEntityWrapper<UpcomingPortCallRequest>
    {
        #region Constructors

        /// <summary>
        //// Create  a new instance of the <see cref="UpcomingPortCallRequestViewModel"/> class.
        /// </summary>
        /// <param name="entity">Associated Data entity object instance.</param>
        /// <param name="context">The navigation context instance object.</param>
        public UpcomingPortCallRequestViewModel(UpcomingPortCallRequest entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        //// Create  a new instance of the <see cref="UpcomingPortCallRequestViewModel"/> class.
        /// </summary>
        /// <param name="entity">Associated Data entity object instance.</param>
        /// <param name="context">The navigation context instance object.</param>
        /// <param name="isStartMarkingDirty">To enable and disable dirty tracking mode for given instance.</param>
        public UpcomingPortCallRequestViewModel(UpcomingPortCallRequest entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        //// Create  a new instance of the <see cref="UpcomingPortCallRequestViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context instance object.</param>
        public UpcomingPortCallRequestViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        //// Create  a new instance of the <see cref="UpcomingPortCallRequestViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context instance object.</param>
        /// <param name="isStartMarkingDirty">To enable and disable dirty tracking mode for given instance.</param>
        public UpcomingPortCallRequestViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new UpcomingPortCallRequest(), context, true, isStartMarkingDirty, true)
        {
        }

        /// <summary>
        //// Create  a new instance of the <see cref="UpcomingPortCallRequestViewModel"/> class.
        /// </summary>
        public UpcomingPortCallRequestViewModel()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the value of <see cref="UpcomingPortCallRequest.VesselId"/> property.
        /// </summary>
        public string VesselId
        {
            get
            {
                // With no entity this reads null instead of throwing.
                return Entity != null ? Entity.VesselId : null;
            }
            set
            {
                // Without an entity the assignment is dropped and nothing is raised.
                if (Entity != null)
                {
                    // Only a real change marks the request dirty. The comparison is ordinal and
                    // case-sensitive, and null and empty are different values.
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised on every assignment while an entity exists, whether or not the value
                    // changed.
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }
        /// <summary>
        /// Gets or sets the value of <see cref="UpcomingPortCallRequest.PortId"/> property.
        /// </summary>
        public string PortId
        {
            get
            {
                return Entity != null ? Entity.PortId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortId, value))
                    {
                        Entity.PortId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortId);
                }
            }
        }

        #endregion
    }
}

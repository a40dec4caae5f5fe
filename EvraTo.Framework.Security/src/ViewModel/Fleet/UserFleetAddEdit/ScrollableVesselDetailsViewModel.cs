using System;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Security.ViewModel.Fleet.UserFleetAddEdit
{
    /// <summary>
    /// Represents a view model for a scrollable vessel details.
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseScrollItem{EvraTo.Framework.Common.Module.ViewModelBase.VesselManagementDetailForUserFleetViewModel}" />
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.IDragData" />
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseWrapper{EvraTo.Framework.Common.Module.ViewModelBase.VesselManagementDetailForUserFleetViewModel}" />
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseViewModel" />
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.ITracking" />
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.ICleanup" />
    /// <seealso cref="System.ICloneable" />
    public class ScrollableVesselDetailsViewModel : BaseScrollItem<VesselManagementDetailForUserFleetViewModel>, IDragData
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ScrollableVesselDetailsViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The context.</param>
        public ScrollableVesselDetailsViewModel(VesselManagementDetailForUserFleetViewModel entity, INavigationContext context) : base(entity, context)
        {

        }

        /// <summary>
        /// Gets the drag title.
        /// </summary>
        /// <value>
        /// The drag title.
        /// </value>
        public string DragTitle
        {
            // Every dragged vessel shows the same fixed caption, whatever the vessel is.
            get { return "Select Vessels"; }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ScrollableVesselDetailsViewModel"/> class.
        /// </summary>
        public ScrollableVesselDetailsViewModel() { }
    }
}

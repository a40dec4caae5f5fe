/*
 * Wraps a ManagementVesselDetailViewModel as an item that both vessel collections can page, select
 * and drag.
 */
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.VesselSharedService;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Security.ViewModel.Fleet.TechnicalFleetAddEdit
{
    public class ScrollableManagementVesselDetailViewModel : BaseScrollItem<ManagementVesselDetailViewModel>, IDragData
    {
        public ScrollableManagementVesselDetailViewModel(ManagementVesselDetailViewModel entity,
            INavigationContext context) : base(entity, context)
        {
        }

        public ScrollableManagementVesselDetailViewModel()
        {

        }

        /// <summary>
        /// Every instance shows the same drag title, whichever vessel it wraps.
        /// </summary>
        public string DragTitle { get { return "Select Vessels"; } }
    }
}

using EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.ManageHierarchy
{
    /// <summary>
    /// Side filter of the manage hierarchy list: the vessel lookup and vessel tree of the hotel defect side filter,
    /// applied to the given start parameter.
    /// </summary>
    public class HdmManageHierarchySideFilterViewModel : HotelDefectManagerSideFilterViewModel
    {
        public HdmManageHierarchySideFilterViewModel(HotelDefectManagerStartParameter filter, INavigationContext context)
            : base(context, filter)
        {
        }

        /// <summary>
        /// Design-time constructor.
        /// </summary>
        public HdmManageHierarchySideFilterViewModel()
        {
        }
    }
}

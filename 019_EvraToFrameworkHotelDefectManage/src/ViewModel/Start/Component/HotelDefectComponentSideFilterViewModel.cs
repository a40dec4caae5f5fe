using EvraTo.Framework.Common.ModuleNavigation.HotelDefectManager;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.Component
{
    /// <summary>
    /// Side filter of the component list: the vessel lookup and vessel tree of the hotel defect side filter,
    /// applied to the given start parameter.
    /// </summary>
    public class HotelDefectComponentSideFilterViewModel : HotelDefectManagerSideFilterViewModel
    {
        public HotelDefectComponentSideFilterViewModel(HotelDefectManagerStartParameter filter, INavigationContext context)
            : base(context, filter)
        {
        }

        /// <summary>
        /// Design-time constructor.
        /// </summary>
        public HotelDefectComponentSideFilterViewModel()
        {
        }
    }
}

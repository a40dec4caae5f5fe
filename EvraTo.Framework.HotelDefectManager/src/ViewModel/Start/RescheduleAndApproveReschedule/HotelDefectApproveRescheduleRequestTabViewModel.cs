/*
 * View model for the approve-reschedule request tab; it stores the injected service and hands the
 * Unity container to its base class.
 */
using GalaSoft.MvvmLight.Command;
using Unity;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common;
using DevExpress.Mvvm;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.RescheduleAndApproveReschedule
{
    public partial class HotelDefectApproveRescheduleRequestTabViewModel : ViewModelBase
    {
        #region Class Members

        /// <summary>
        /// Service supplied to the constructor, stored without a null check.
        /// </summary>
        private IHotelDefectManagerService _service;

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="service">Hotel Defect Manager Service</param>
        /// <param name="unityContainer">Unity Container</param>
        public HotelDefectApproveRescheduleRequestTabViewModel(IHotelDefectManagerService service, IUnityContainer unityContainer) : base(unityContainer)
        {
            _service = service;
        }
    }
}

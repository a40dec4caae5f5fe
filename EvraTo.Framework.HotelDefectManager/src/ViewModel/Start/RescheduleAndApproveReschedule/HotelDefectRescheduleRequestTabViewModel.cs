/*
 * Backs the reschedule-request tab with one bindable request model and the injected service, which
 * the constructor stores after handing the Unity container to its base class.
 */
using GalaSoft.MvvmLight.Command;
using Unity;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common;
using DevExpress.Mvvm;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.RescheduleAndApproveReschedule
{
    public partial class HotelDefectRescheduleRequestTabViewModel : ViewModelBase
    {
        #region Class Members

        /// <summary>
        /// Backing field for RescheduleRequestModel; assigning it directly bypasses the change
        /// notification raised by the property setter.
        /// </summary>
        private HotelDefectRescheduleRequestModel _rescheduleRequestModel;
        /// <summary>
        /// Stored as given, with no null check.
        /// </summary>
        private IHotelDefectManagerService _service;

        #endregion

        #region ViewModel Members

        /// <summary>
        /// Get/Set Reschedule Request Model
        /// </summary>
        public HotelDefectRescheduleRequestModel RescheduleRequestModel
        {
            get { return _rescheduleRequestModel; }
            set
            {
                // Only a value that differs under != replaces the field and notifies bindings;
                // setting null when the field is already null does nothing.
                if (_rescheduleRequestModel!= value)
                {
                    _rescheduleRequestModel = value;
                    RaisePropertyChanged(nameof(RescheduleRequestModel));
                }
            }
        }

        #endregion

        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="service">Hotel Defect Manager Service</param>
        /// <param name="unityContainer">Unity Container</param>
        public HotelDefectRescheduleRequestTabViewModel(IHotelDefectManagerService service, IUnityContainer unityContainer) : base(unityContainer)
        {
            _service = service;
        }

        #endregion
    }
}

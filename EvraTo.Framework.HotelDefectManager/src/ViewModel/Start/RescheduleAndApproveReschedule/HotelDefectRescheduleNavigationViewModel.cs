/*
 * Backs the reschedule-request navigation view with one bindable navigation model and two command
 * properties, one for sending the reschedule request and one for cancelling. The constructor
 * passes the Unity container to the base class and stores the injected service. It assigns neither
 * the commands nor the model. Views bind to RescheduleNavigationModel and are notified only when a
 * different instance is set.
 */
using GalaSoft.MvvmLight.Command;
using Unity;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;
using EvraTo.Framework.HotelDefectManager.View.Start.RescheduleAndApproveReschedule;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.HotelDefectManager;
using EvraTo.Framework.Common;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls.ControlModel;
using EvraTo.Framework.Resource.Messages;
using EvraTo.Framework.Resource.Resources.ModuleResource;
using EvraTo.Framework.Resource.Util;
using DevExpress.Mvvm;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.RescheduleAndApproveReschedule
{
    public partial class HotelDefectRescheduleNavigationViewModel : ViewModelBase
    {
        #region Class Members

        private HotelDefectRescheduleNavigationModel _rescheduleNavigationModel;
        /// <summary>
        /// Service handed to the constructor, kept as passed, null included.
        /// </summary>
        private IHotelDefectManagerService _service;

        #endregion

        #region Command

        //SendReschedule Request
        public ICommand ButtonSendRescheduleRequestCommand { get; set; }
        /// <summary>
        /// Cancel command; like the send command, a public auto-property that any caller may
        /// replace.
        /// </summary>
        public ICommand ButtonCancelCommand { get; set; }

        #endregion

        #region ViewModel Members

        /// <summary>
        /// Get/Set Reschedule Navigation model
        /// </summary>
        public HotelDefectRescheduleNavigationModel RescheduleNavigationModel
        {
            get
            {
                return _rescheduleNavigationModel;
            }
            set
            {
                // Reassigning the same instance changes nothing, so no redundant notification is
                // raised.
                if (_rescheduleNavigationModel != value)
                {
                    _rescheduleNavigationModel = value;
                    RaisePropertyChanged(nameof(RescheduleNavigationModel));
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="service">Hotel Defect Manager Service</param>
        /// <param name="unityContainer">Unity Container</param>
        public HotelDefectRescheduleNavigationViewModel(IHotelDefectManagerService service, IUnityContainer unityContainer) : base(unityContainer)
        {
            _service = service;            
        }

        #endregion
    }
}

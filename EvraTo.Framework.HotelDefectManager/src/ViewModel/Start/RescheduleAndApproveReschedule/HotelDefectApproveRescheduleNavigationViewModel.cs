/*
 * Holds the state for an approve-reschedule navigation view: one navigation model exposed as a
 * bindable property, plus eight command properties for the view to bind, covering build
 * completion, plus and minus buttons, quotation and service-history rows, and approve, cancel and
 * reject. The constructor passes the Unity container to the base class and keeps the injected
 * service. It sets only the service field, leaving the model and commands to be assigned elsewhere
 * before the view uses them.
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
    public partial class HotelDefectApproveRescheduleNavigationViewModel : ViewModelBase
    {
        #region Class Members

        /// <summary>
        /// Backing store for ApproveRescheduleNavigationModel; write through the property rather
        /// than here so bound views are notified.
        /// </summary>
        private HotelDefectApproveRescheduleNavigationModel _approveRescheduleNavigationModel;
        /// <summary>
        /// Service handed to the constructor, kept exactly as passed with no null check.
        /// </summary>
        private IHotelDefectManagerService _service;

        #endregion

        #region ViewModel Members

        /// <summary>
        /// Get/Set Approve Reschedule Navigation Model
        /// </summary>
        public HotelDefectApproveRescheduleNavigationModel ApproveRescheduleNavigationModel
        {
            get { return _approveRescheduleNavigationModel; }
            set
            {
                // The != test skips both the assignment and the notification when the same
                // instance is assigned again, or an equal one if the model overloads the operator,
                // so bindings are not refreshed needlessly.
                if (_approveRescheduleNavigationModel != value)
                {
                    _approveRescheduleNavigationModel = value;
                    // nameof keeps the notified name in step with the property if it is ever
                    // renamed.
                    RaisePropertyChanged(nameof(ApproveRescheduleNavigationModel));
                }
            }
        }

        #endregion

        #region Command

        //View Model Built Complete Command
        public ICommand ViewModelBuiltCompleteCommand { get; set; }

        //Plus Button Click Command
        public ICommand PlusButtonClickCommand { get; set; }

        //Minus Button Click Command
        public ICommand MinusButtonClickCommand { get; set; }

        //Quotation Row Loading Command
        public ICommand QuotationRowLoadingCommand { get; set; }

        //Service History Row Loaded Command
        public ICommand ServiceHistoryRowLoadedCommand { get; set; }

        //Approve Button Click Command
        public ICommand ApproveButtonClickCommand { get; set; }

        //Cancel Button Click Command
        public ICommand CancelButtonClickCommand { get; set; }

        //Reject Button Click Command
        public ICommand RejectButtonClickCommand { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="service">Hotel Defect Manager Service</param>
        /// <param name="unityContainer">Unity Container</param>
        public HotelDefectApproveRescheduleNavigationViewModel(IHotelDefectManagerService service, IUnityContainer unityContainer) : base(unityContainer)
        {
            _service = service;   
        }

        #endregion
    }
}

/*
 * Holds the reschedule audit-log model for its view; the constructor only forwards the Unity
 * container to the base class and takes no service.
 */
using Unity;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common;
using DevExpress.Mvvm;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.RescheduleAndApproveReschedule
{
    public partial class HotelDefectRescheduleApproveRescheduleLogsViewModel : ViewModelBase
    {
        #region Class Members

        private HotelDefectRescheduleApproveRescheduleLogsModel _auditModel;

        #endregion

        #region ViewModel Members

        //Reschedule Audit Model
        public HotelDefectRescheduleApproveRescheduleLogsModel AuditModel
        {
            get { return _auditModel; }
            // Plain setter with no change notification, unlike the other view models here, so a
            // replacement assigned after the view has bound is not pushed to it by this property.
            set { _auditModel = value; }
        }

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="unityContainer">Unity Container</param>
        public HotelDefectRescheduleApproveRescheduleLogsViewModel(IUnityContainer unityContainer) : base(unityContainer)
        {

        }
    }
}

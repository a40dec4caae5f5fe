/*
 * Exposes one bindable reschedule-details model for the details tab; setting a different model
 * raises a change notification so the tab refreshes. The constructor only forwards the Unity
 * container to the base class, and no service is held.
 */
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using Unity;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.HotelDefectManager;
using EvraTo.Framework.Common;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Messages;
using EvraTo.Framework.Resource.Resources.ModuleResource;
using DevExpress.Mvvm;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.RescheduleAndApproveReschedule
{
    /// <summary>
    /// This class is not declared partial, so all of its members are in this one declaration.
    /// </summary>
    public class HotelDefectRescheduleDetailTabViewModel : ViewModelBase
    {
        #region Class Members

        private HotelDefectRescheduleDetailsModel _rescheduleDetailsModel;

        #endregion

        #region ViewModel Members

        /// <summary>
        /// Get/Set Reschedule Details Model
        /// </summary>
        public HotelDefectRescheduleDetailsModel RescheduleDetailsModel
        {
            get { return _rescheduleDetailsModel; }
            set
            {
                // Assignments that compare equal under != return early, so no notification fires.
                if (_rescheduleDetailsModel != value)
                {
                    _rescheduleDetailsModel = value;
                    RaisePropertyChanged(nameof(RescheduleDetailsModel));
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="unityContainer">Unity Container</param>
        public HotelDefectRescheduleDetailTabViewModel(IUnityContainer unityContainer) : base(unityContainer)
        {
            
        }
        #endregion

    }
}

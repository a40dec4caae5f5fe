/*
 * Backs the HmmRoundsEditRwd navigation view with one model, the injected service and four command
 * properties: focus, built-complete, finish/save and cancel. The constructor stores the service
 * and passes the Unity container to its base class, and initialises nothing else.
 */
using GalaSoft.MvvmLight.Command;
using Unity;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Messages;
using EvraTo.Framework.Resource.Resources.ModuleResource;
using EvraTo.Framework.HotelDefectManager.View.Start.RoundWorkOrder;
using DevExpress.Mvvm;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.RoundWorkOrder
{
    public partial class HmmRoundsEditRwdNavigationViewModel : ViewModelBase
    {
        #region Class Members

        /// <summary>
        /// Backing field exposed through HmmRoundsEditRwdNavigationModel, which raises no change
        /// notification.
        /// </summary>
        private HmmRoundsEditRwdNavigationModel _hmmRoundsEditRwdNavigationModel;
        /// <summary>
        /// Service from the constructor, stored unchecked.
        /// </summary>
        private IHotelDefectManagerService _service;

        #endregion

        #region Commands

        //Focus Button
        public ICommand FocusButtonReportCommand { get; set; }

        //View Model Built Complete
        public ICommand ViewModelBuiltCompleteCommand { get; set; }

        //Finish / Save
        public ICommand FinishCommand { get; set; }

        //Cancel
        public ICommand CancelCommand { get; set; }

        #endregion

        #region ViewModel Members

        //HmmRound or Rwd Navigation Model for Report Work Done
        public HmmRoundsEditRwdNavigationModel HmmRoundsEditRwdNavigationModel
        {
            get { return _hmmRoundsEditRwdNavigationModel; }
            // Assigning here raises no property-changed event, so a view already bound keeps
            // showing the previous model until its binding is re-evaluated.
            set { _hmmRoundsEditRwdNavigationModel = value; }
        }

        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="service"></param>
        /// <param name="unityContainer"></param>
        public HmmRoundsEditRwdNavigationViewModel(IHotelDefectManagerService service, IUnityContainer unityContainer) : base(unityContainer)
        {
            _service = service;
        }
    }
}

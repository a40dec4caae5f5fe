/*
 * A popup view model that keeps the environmental-management parameter passed in on refresh. When
 * its command runs, it sends a true message keyed by that parameter's parent id and closes itself.
 * A refresh with such a parameter has to come before the command, because NavigateSpareView reads
 * _param.ParentId.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Common;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement
{
    public class NavigateSpareViewAlertPopupModel : BaseNavigationViewModel
    {

        #region Private Fields

        private EnvironmentalManagementParameter _param;
        private RelayCommand _navigateSparesViewCommand;

        #endregion Private Fields

        #region Commands
        public RelayCommand NavigateSparesViewCommand
        {
            get { return _navigateSparesViewCommand ?? (_navigateSparesViewCommand = new RelayCommand(
              NavigateSpareView)); }
        }



        #endregion Commands

        #region Constructors
        public NavigateSpareViewAlertPopupModel() : base("Alert", "Alert", null)
        {
        }
        #endregion Constructors

        #region Protected Methods

        protected override void Refresh(object parameter)
        {
            // The parameter is stored before base.Refresh runs.
            SetAlertMessages(parameter);
            base.Refresh(parameter);
        }

        private void SetAlertMessages(object parameter)
        {
            // A null parameter or one of another type leaves _param unchanged, so it keeps any
            // value from an earlier refresh.
            if (parameter != null && parameter is EnvironmentalManagementParameter)
            {
                _param = parameter as EnvironmentalManagementParameter;
            }
        }

        private void NavigateSpareView()
        {
            // The token is the parent id followed by "NavigateSpareViewAlertPopup", for example
            // "7NavigateSpareViewAlertPopup" for ParentId 7. The message is sent before the popup
            // closes.
            Messenger.Default.Send(true, _param.ParentId + "NavigateSpareViewAlertPopup");
            Close();
        }

        #endregion Protected Methods

        #region Public Methods

        /// <summary>
        /// Only delegates to the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();
        }

        #endregion Public Methods
    }
}

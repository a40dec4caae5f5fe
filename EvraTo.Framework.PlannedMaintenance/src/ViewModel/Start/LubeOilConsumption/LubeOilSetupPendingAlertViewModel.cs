/*
 * Works as an alert screen that sends the user on to lube oil vessel setup. Refresh stores the
 * vessel from a PMSNavigationParameter. The command passes that same vessel to the lube oil vessel
 * setup screen and then closes this screen. Cleanup drops the stored vessel and the command.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.LubeOilConsumption
{
    public class LubeOilSetupPendingAlertViewModel : BaseNavigationViewModel
    {
        private UserMenuItem _usermenuItem;

        #region Commands

        private RelayCommand _lubeOilComponentSetupCommand;
        public RelayCommand LubeOilComponentSetupCommand
        {
            get
            {
                return _lubeOilComponentSetupCommand ?? (_lubeOilComponentSetupCommand = new RelayCommand(
                    NavigateLubeOilComponentSetup));
            }
        }

        #endregion

        public LubeOilSetupPendingAlertViewModel()
            : base("Lube Oil (LO) Setup Pending", "Lube Oil (LO) Setup Pending", null)
        {

            #region InDesignMode

            if (IsInDesignMode)
            {

                // Code runs in Blend --> create design time data.

            }

            #endregion
        }

        protected override void Refresh(object parameter)
        {
            // Any other parameter type leaves the vessel from an earlier refresh in place, and a
            // null vessel is passed on if none was ever set.
            if (parameter is PMSNavigationParameter param)
            {
                _usermenuItem = param.SelectedVessel;
            }
        }

        private void NavigateLubeOilComponentSetup()
        {
            var navParam = new PMSNavigationParameter()
            {
                SelectedVessel = _usermenuItem
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToLubeOilVesselSetup(NavigationContext, navParam);
            // The alert closes only after the navigation call has been made, so the setup screen
            // has already been requested when this view goes away.
            Close();
        }

        public override void Cleanup()
        {
            if (_usermenuItem != null)
            {
                _usermenuItem = null;
            }
            _lubeOilComponentSetupCommand = null;
            base.Cleanup();
        }
    }
}

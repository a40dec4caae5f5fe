/*
 * Landing page for the general maintenance module, offering two commands that hand off to the
 * module navigation service: one opens global settings maintenance and the other the vessel
 * maintenance screen under settings navigation.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel
{
    public class StartViewModel : BaseNavigationViewModel
    {

        #region Constructor

        public StartViewModel() : base("GeneralMaintenance","General Maintenance", new ResourceIcon("MaintenanceGeometry"))
        {
     
        }

        #endregion Constructor

        #region Commands

        private RelayCommand _openGlobalSettingsMaintenance;
        private RelayCommand _openFleetManagement;

        public RelayCommand OpenGlobalSettingsMaintenance
        {
            // Each command is created on first read and then reused, so bindings see the same
            // instance.
            get { return this._openGlobalSettingsMaintenance ?? (this._openGlobalSettingsMaintenance = new RelayCommand(this.GlobalSettingsMain)); }
        }
        public RelayCommand OpenFleetManagement
        {
            get { return this._openFleetManagement ?? (this._openFleetManagement = new RelayCommand(this.FleetManagementMain)); }
        }
        /// <summary>
        /// Global settingses the main.
        /// </summary>
        private void GlobalSettingsMain()
        {
            this.VMService.ModuleNavigationService.GeneralMaintenance.CreateGlobalSettingsMaintenance();
        }

        private void FleetManagementMain()
        {
            // Navigates through the Settings navigator rather than the GeneralMaintenance one used
            // by GlobalSettingsMain.
            VMService.ModuleNavigationService.Settings.SettingNavigationVesselMaintenance();
        }
        #endregion Commands

        #region Cleanup

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            
          
            // Nothing of its own to release; the lazily created commands are left in place.
            base.Cleanup();

        }

        #endregion Cleanup

    }
}

/*
 * Backs the Settings start page. On first access it builds an actions menu holding one Vessel
 * Maintenance entry. That entry's command asks the module navigation service to open the vessel
 * maintenance settings. The menu and the command are both created lazily and cached in their
 * fields.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Settings.ViewModel
{
    public class StartViewModel : BaseNavigationViewModel
    {
        private MenuItem _actions;
        public MenuItem Actions => _actions ?? (_actions = GetActions());

        private RelayCommand _vesselMaintenanceCommand;
        public RelayCommand VesselMaintenanceCommand => _vesselMaintenanceCommand ?? (_vesselMaintenanceCommand = new RelayCommand(ShowVesselMaintenanceSettings));

        public StartViewModel()
            : base("Settings", "Settings", new ResourceIcon("ReportGeometry"))
        {
        }

        private MenuItem GetActions()
        {
            var menuItem = new MenuItem();

            // The entry reuses the cached VesselMaintenanceCommand, so this menu entry and any
            // binding to that property share one command instance.
            menuItem.Items.Add(new MenuItem("Vessel Maintenance",
                                            "Vessel Maintenance",
                                            "VesselGeometry",
                                            VesselMaintenanceCommand)
                                            
            {
                DisplaySize = Common.ViewModel.Menu.DisplaySize.Always
            });

            return menuItem;
        }

        private  void ShowVesselMaintenanceSettings()
        {
            VMService.ModuleNavigationService.Settings.SettingNavigationVesselMaintenance();
        }
    }
}

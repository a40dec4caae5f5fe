/*
 * Builds a menu of dashboard modules: the constructor starts an asynchronous load that asks the
 * module service for installed modules, keeps those whose file name contains "Dashboard", sorted
 * by module name, and turns each into a menu entry whose command navigates to that module's
 * default view. The entries go into one expanded drop-down, which is published through the
 * Dashboard property so bindings pick it up once loading finishes. Cleanup drops the stored
 * actions and the menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

namespace EvraTo.Framework.Common.Module.ViewModel.Dashboard
{
    public partial class AvailableDashboardsMenuViewModel : BaseViewModel
    {
        private List<Action> dashboardActions;
        private MenuItem _dashboard;

        /// <summary>
        /// Creates the menu and starts filling it from the installed modules.
        /// </summary>
        public AvailableDashboardsMenuViewModel()
        {
            // The task is not awaited, so the constructor returns before the menu exists, and
            // Dashboard stays null until the load sets it.
            var loadTask = GetNavigationDashboards();
        }

        public async Task GetNavigationDashboards()
        {
            var dashboards = new MenuItem();
            var dashboardsItems = new List<MenuItem>();
            var modules = await VMService.ModuleService.GetModules();

            if (null != modules && modules.Any())
            {
                // The match on file name is case-sensitive, so a file name with "dashboard" in
                // lower case is left out.
                var filterModules = modules.Where(x => x.ModuleFilename.Contains("Dashboard"))
                    .OrderBy(x => x.ModuleName)
                    .ToList();
                dashboardActions = new List<Action>();

                if (null != filterModules && filterModules.Any())
                {
                    foreach (var module in filterModules)
                    {
                        // Inserts a space before each capital that starts a new word, never at the
                        // start and not inside a run of capitals, so "SalesDashboard" becomes
                        // "Sales Dashboard".
                        var label = string.Join(" ", Regex.Split(module.NavigatorText, "(?<!^)(?=[A-Z](?![A-Z]|$))"));

                        // Each foreach iteration has its own module variable, so each lambda
                        // navigates to its own module.
                        var dashboardCommand = new Action(() => NavigateDashboard(module.ModuleName, module.DefaultView));
                        dashboardActions.Add(dashboardCommand);

                        dashboardsItems.Add(new MenuItem
                        {
                            Command = new RelayCommand(dashboardCommand),
                            Label = label,
                            Icon = "ArrowRightGeometry"
                        });
                    }
                }
            }

            if (dashboardsItems.Any())
            {
                // Only the first item with each exact label is renamed.
                if (dashboardsItems.Any(x => x.Label.Equals("Entity  R2 R  Dashboard")))
                    dashboardsItems.FirstOrDefault(x => x.Label.Equals("Entity  R2 R  Dashboard")).Label =
                        "Entity R2R Dashboard";

                if (dashboardsItems.Any(x => x.Label.Equals("Entity  P2 P  Dashboard")))
                    dashboardsItems.FirstOrDefault(x => x.Label.Equals("Entity  P2 P  Dashboard")).Label =
                        "Entity P2P Dashboard";

                if (dashboardsItems.Any(x => x.Label.Equals("Entity  O2 C  Dashboard")))
                    dashboardsItems.FirstOrDefault(x => x.Label.Equals("Entity  O2 C  Dashboard")).Label =
                        "Entity O2C Dashboard";

                dashboards.Items.Add(new MenuItemDropDownButton("Available Dashboards",
                    "PeriodEndOverviewGeometry",
                    dashboardsItems.ToArray())
                {
                    DisplaySize = DisplaySize.Expanded
                });
            }

            // Set even when no dashboard module is found, which gives an empty menu rather than
            // null.
            Dashboard = dashboards;
        }

        public void NavigateDashboard(string module, string view)
        {
            VMService.ModuleNavigationService.SuperintendentDashboardNavigation.NavigateToModule(module, view);
        }

        public override void Cleanup()
        {
            dashboardActions = null;

            if (Dashboard != null)
            {
                Dashboard.Cleanup();
                Dashboard = null;
            }

            base.Cleanup();
        }

        public MenuItem Dashboard
        {
            get { return _dashboard; }
            set
            {
                _dashboard = value;
                RaisePropertyChanged(() => Dashboard);
            }
        }
    }
}

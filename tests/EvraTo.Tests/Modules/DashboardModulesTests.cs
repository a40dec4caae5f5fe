using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Framework.Common.Module.ViewModel.Dashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel.Menu;
using Xunit;
using HSEQManagerStartViewModel = EvraTo.Framework.Dashboard.HSEQManager.ViewModel.StartViewModel;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// The dashboard parts as the start loads their ModuleInits: the HSEQ manager dashboard (014) among the
    /// modules, and the "Available dashboards" menu that every dashboard's start view offers.
    /// </summary>
    public class DashboardModulesTests
    {
        /// <summary>
        /// Loads the ModuleInits of three dashboards and of a part that is no dashboard. Their view types need
        /// WPF, so each registers its module and stops at its views; the start views are registered here as
        /// the ModuleInits register them.
        /// </summary>
        private static IModuleService LoadModules(ModuleHost host)
        {
            host.Bootstrapper.LoadModules(new[]
            {
                typeof(EvraTo.Framework.Dashboard.HSEQManager.ModuleInit),
                typeof(EvraTo.Framework.Dashboard.HSEQSuperintendent.ModuleInit),
                typeof(EvraTo.Framework.Dashboard.CMP.ModuleInit),
                typeof(EvraTo.Framework.Reports.ModuleInit)
            });
            var modules = ServiceLocator.Current.GetInstance<IModuleService>();
            modules.RegisterView<object, HSEQManagerStartViewModel>("HSEQManagerDashboard", "HSEQManagerDashboardStartView");
            modules.RegisterView<object>("HSEQSuperintendentDashboard", "HSEQSuperintendentDashboardStartView");
            return modules;
        }

        [Fact]
        public async Task TheHSEQManagerDashboardIsAmongTheModulesAndItsStartViewOpensUnderItsName()
        {
            using (var host = new ModuleHost())
            {
                var modules = LoadModules(host);

                var module = (await modules.GetModules()).Single(m => m.ModuleName == "HSEQManagerDashboard");
                Assert.Equal("EvraTo.Framework.Dashboard.HSEQManager.dll", module.ModuleFilename);
                Assert.Equal("HSEQManagerDashboardStartView", module.DefaultView);
                var start = (HSEQManagerStartViewModel)modules.CreateViewModel(module.ModuleName, module.DefaultView, new NavigationContext(module.ModuleName, module.DefaultView), null);
                await ModuleHost.Until(() => start.HeaderForDashboard != null);
                Assert.Equal("HSEQ Manager Dashboard", start.HeaderForDashboard);
            }
        }

        [Fact]
        public async Task TheDashboardsMenuListsTheDashboardPartsAndOpensTheChosenOnesStartView()
        {
            using (var host = new ModuleHost())
            {
                LoadModules(host);
                var opened = host.UseShell();

                var menu = new AvailableDashboardsMenuViewModel();
                await ModuleHost.Until(() => menu.Dashboard != null);

                var dashboards = Assert.IsType<MenuItemDropDownButton>(Assert.Single(menu.Dashboard.Items));
                Assert.Equal(new[] { "CMP Dashboard", "HSEQ Manager Dashboard", "HSEQ Superintendent Dashboard" }, dashboards.Items.Select(i => i.Label));
                dashboards.Items[1].Command.Execute(null);
                Assert.Equal("HSEQManagerDashboard/HSEQManagerDashboardStartView", Assert.Single(opened).Item1);
            }
        }
    }
}

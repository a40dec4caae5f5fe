/*
 * Registers the monitor module's two views the way the module would, with object standing in for
 * the WPF view types. It then calls the file contents navigation with one RFQ text. The dialog
 * service records the shown view and its parameters. The test builds the dialog's view model from
 * those same parameters and waits for it to expose the text it was given, showing that the
 * contents pass from the navigation call to the dialog unchanged.
 */
using System.Linq;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Dashboard.PurchasingInterfacesMonitor.ViewModel;
using Xunit;

namespace EvraTo.Tests.Modules
{
    /// <summary>
    /// Part 044: a sent RFQ file's contents, opened from the monitor's list.
    /// </summary>
    public class PurchasingInterfacesFileContentsTests
    {
        [Fact]
        public async Task AFilesContentsOpenInTheFileContentsDialogAndShowThatFile()
        {
            using (var host = new ModuleHost())
            {
                // The part's views as its ModuleInit registers them (the view types need WPF).
                var views = ServiceLocator.Current.GetInstance<IModuleService>();
                views.RegisterModule(new ModuleInfo("PurchasingInterfacesMonitorDashboard", null));
                views.RegisterView<object>("PurchasingInterfacesMonitorDashboard", "PurchasingInterfacesMonitorStartView");
                // DialogFileContentsModel is the view model the module service creates for this
                // view.
                views.RegisterView<object, DialogFileContentsModel>("PurchasingInterfacesMonitorDashboard", "DialogFileContents");
                var monitor = new NavigationContext("PurchasingInterfacesMonitorDashboard", "PurchasingInterfacesMonitorStartView");

                // What SendRFQsModel's popup command does with the row's file contents.
                ServiceLocator.Current.GetInstance<IModuleNavigationService>().PurchasingInterfaceMonitoring.FileContentsNavigation(monitor, "<RFQ>R-1</RFQ>");

                // Shown entries read "module/view", and exactly one dialog is opened.
                Assert.Equal("PurchasingInterfacesMonitorDashboard/DialogFileContents", host.Dialogs.Shown.Single());
                var dialog = (DialogFileContentsModel)views.CreateViewModel("PurchasingInterfacesMonitorDashboard", "DialogFileContents", new NavigationContext("PurchasingInterfacesMonitorDashboard", "DialogFileContents"), host.Dialogs.ShownParameters.Single());
                // The contents are set after creation, so the test waits for them.
                await ModuleHost.Until(() => dialog.FileContents != null);
                Assert.Equal("<RFQ>R-1</RFQ>", dialog.FileContents);
            }
        }
    }
}

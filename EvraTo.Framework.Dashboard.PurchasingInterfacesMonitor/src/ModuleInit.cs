/*
 * Describes the dashboard module by a key and a resource icon. It registers two views with the
 * module service under that same key: the start view, and a file-contents dialog.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using Unity;

namespace EvraTo.Framework.Dashboard.PurchasingInterfacesMonitor
{
    public class ModuleInit : BaseModuleInit
    {
        protected override ModuleInfo GetModuleInfo()
        {
            return new ModuleInfo("PurchasingInterfacesMonitorDashboard", new ResourceIcon("FinanceGeometry"), false);
        }

        public override void RegisterViews(IModuleService moduleService)
        {
            moduleService.RegisterView<View.PurchasingInterfacesMonitorStartView>("PurchasingInterfacesMonitorDashboard", "PurchasingInterfacesMonitorStartView");
            // Unlike the start view, this registration pairs the dialog with a view model type, so
            // the dialog's code-behind never sets its own DataContext.
            moduleService.RegisterView<View.DialogFileContents, ViewModel.DialogFileContentsModel>("PurchasingInterfacesMonitorDashboard", "DialogFileContents");
        }
    }
}

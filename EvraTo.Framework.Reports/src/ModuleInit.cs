/*
 * Registers the reports module with the host. Its descriptor holds the name "Reports", a resource
 * icon and a false flag. Its two views go under the "Reports" group, and only the dialog view is
 * paired with a view model.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Reports.View;
using EvraTo.Framework.Reports.View.Report;
using EvraTo.Framework.Reports.ViewModel;
using EvraTo.Framework.Reports.ViewModel.Report;

namespace EvraTo.Framework.Reports
{
    public class ModuleInit : BaseModuleInit
    {
        protected override ModuleInfo GetModuleInfo()
        {
            return new ModuleInfo(
                    "Reports",
                    new ResourceIcon("ReportGeometry"), false
                );
        }

        public override void RegisterViews(IModuleService moduleService)
        {
            moduleService.RegisterView<StartView>("Reports", "ReportsStartView");
            moduleService.RegisterView<ReportDialogView, ReportDialogViewModel>("Reports", "ReportView");
        }


    }
}

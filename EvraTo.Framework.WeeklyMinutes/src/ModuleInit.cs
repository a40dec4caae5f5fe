/*
 * Registers the weekly minutes module with the host framework. The base class asks for the
 * module's title and icon through GetModuleInfo, then calls RegisterViews so the module's views
 * can be found by key.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.WeeklyMinutes.View;
using EvraTo.Framework.WeeklyMinutes.View.Start.WeeklyMinutes;
using EvraTo.Framework.WeeklyMinutes.ViewModel.Start.WeeklyMinutes;

namespace EvraTo.Framework.WeeklyMinutes
{
    public class ModuleInit : BaseModuleInit
    {
        protected override ModuleInfo GetModuleInfo()
        {
            // Title, icon resource key and a false flag. The flag's meaning is set by ModuleInfo.
            return new ModuleInfo(
                "Weekly Minutes or Handover Notes",
                new ResourceIcon("DefaultGeometry"),
                false);
        }

        public override void RegisterViews(IModuleService moduleService)
        {
            // Both views are registered under the same module title and told apart by their string
            // keys. The start view is registered without a paired view model type.
            moduleService.RegisterView<WeeklyMinutesStartView>("Weekly Minutes or Handover Notes", "WeeklyMinutesStartView");
            // The audit log dialog is registered together with its view model type.
            moduleService.RegisterView<WeeklyMinutesAuditLogsDialogView, WeeklyMinutesAuditLogsDialogViewModel>("Weekly Minutes or Handover Notes", "WeeklyMinutesAuditLogsDialogView");
        }
    }
}

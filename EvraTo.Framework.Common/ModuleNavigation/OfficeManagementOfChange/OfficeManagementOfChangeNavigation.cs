using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.OfficeManagementOfChange
{
    /// <summary>
    /// The navigation of the OfficeManagementOfChange area: each method opens the registered view its name stands for.
    /// </summary>
    public class OfficeManagementOfChangeNavigation : BaseModuleNavigation, IOfficeManagementOfChangeNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public OfficeManagementOfChangeNavigation(IModuleService moduleService)
            : base("OfficeManagementOfChange", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigateCompleteTaskDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateCompleteTaskDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateOfficeAddEditTaskPermitView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateOfficeAddEditTaskPermitView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateOfficeChecklistDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateOfficeChecklistDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateOfficeManageActionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateOfficeManageActionView), navigationContext, items);
        }

        /// <inheritdoc />
        public void OfficeManagementOfChangeNavigationEscalate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.OfficeManagementOfChange.OfficeManagementOfChangeParameter parameter)
        {
            Navigate(nameof(OfficeManagementOfChangeNavigationEscalate), navigationContext, parameter);
        }
    }
}

using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.ManagementOfChange
{
    /// <summary>
    /// The navigation of the ManagementOfChange area: each method opens the registered view its name stands for.
    /// </summary>
    public class ManagementOfChangeNavigation : BaseModuleNavigation, IManagementOfChangeNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public ManagementOfChangeNavigation(IModuleService moduleService)
            : base("ManagementOfChange", moduleService)
        {
        }

        /// <inheritdoc />
        public void ManagementOfChangeNavigationAddMOC(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.ManagementOfChange.ManagementOfChangeParameter parameter)
        {
            Navigate(nameof(ManagementOfChangeNavigationAddMOC), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void ManagementOfChangeNavigationAddNewMOC(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.ManagementOfChange.ManagementOfChangeParameter parameter)
        {
            Navigate(nameof(ManagementOfChangeNavigationAddNewMOC), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void ManagementOfChangeNavigationEscalate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.ManagementOfChange.ManagementOfChangeParameter parameter)
        {
            Navigate(nameof(ManagementOfChangeNavigationEscalate), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void ManagementOfChangeNavigationMOC(System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(ManagementOfChangeNavigationMOC), items);
        }

        /// <inheritdoc />
        public void NavigateAddEditTaskPermitView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateAddEditTaskPermitView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateChecklistDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateChecklistDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateCompleteTaskDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateCompleteTaskDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateManageActionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateManageActionView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateStart()
        {
            Navigate(nameof(NavigateStart));
        }
    }
}

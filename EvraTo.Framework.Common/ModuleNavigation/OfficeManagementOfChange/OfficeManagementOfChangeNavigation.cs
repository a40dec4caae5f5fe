/*
 * Opens each view of this area by passing a module name, a view name and the caller's navigation
 * context and values to the inherited NavigateToView. The module name given to the base
 * constructor is written again as the first argument of every call. The two copies are separate
 * literals, so a rename has to change both.
 */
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
        public void NavigateCompleteTaskDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The view name passed is "CompleteTaskDialogView", not the method name, so renaming
            // the method leaves the target view as it is.
            NavigateToView("OfficeManagementOfChange", "CompleteTaskDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateOfficeAddEditTaskPermitView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The dictionary is handed on unchanged; this method does not check it for null or
            // empty contents.
            NavigateToView("OfficeManagementOfChange", "OfficeAddEditTaskPermitView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateOfficeChecklistDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The view name is the method name without its Navigate prefix.
            NavigateToView("OfficeManagementOfChange", "OfficeChecklistDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateOfficeManageActionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("OfficeManagementOfChange", "OfficeManageActionView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void OfficeManagementOfChangeNavigationEscalate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.OfficeManagementOfChange.OfficeManagementOfChangeParameter parameter)
        {
            // Unlike the other four methods here, this one passes a typed
            // OfficeManagementOfChangeParameter instead of a dictionary. Its view name adds a View
            // suffix to the method name.
            NavigateToView("OfficeManagementOfChange", "OfficeManagementOfChangeNavigationEscalateView", navigationContext, parameter);
        }
    }
}

/*
 * Maps each call of the ManagementOfChange navigation interface to a named view of the same area.
 * The constructor hands the area name "ManagementOfChange" to the base class together with the
 * module service. Every method then forwards that area name, a fixed view name, and whatever
 * navigation context and parameter it received to the inherited NavigateToView, so this class
 * keeps no state of its own and needs no call order.
 */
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
            // The view name is the method name with "View" appended, a pattern shared by the next
            // three methods.
            NavigateToView("ManagementOfChange", "ManagementOfChangeNavigationAddMOCView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void ManagementOfChangeNavigationAddNewMOC(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.ManagementOfChange.ManagementOfChangeParameter parameter)
        {
            NavigateToView("ManagementOfChange", "ManagementOfChangeNavigationAddNewMOCView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void ManagementOfChangeNavigationEscalate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.ManagementOfChange.ManagementOfChangeParameter parameter)
        {
            // Receives a ManagementOfChangeParameter, unlike the dictionary-based methods further
            // down.
            NavigateToView("ManagementOfChange", "ManagementOfChangeNavigationEscalateView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void ManagementOfChangeNavigationMOC(System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // No navigation context is given here, so this call uses the NavigateToView overload
            // that takes only the area, the view and the dictionary.
            NavigateToView("ManagementOfChange", "ManagementOfChangeNavigationMOCView", parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditTaskPermitView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // From here on, the view name drops the "Navigate" prefix of the method name.
            NavigateToView("ManagementOfChange", "AddEditTaskPermitView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateChecklistDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("ManagementOfChange", "ChecklistDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCompleteTaskDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The method name lacks the "View" suffix, but the registered name ends with "View".
            NavigateToView("ManagementOfChange", "CompleteTaskDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateManageActionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("ManagementOfChange", "ManageActionView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateStart()
        {
            // Neither a context nor a parameter is passed, so the start view opens with only the
            // area and view names.
            NavigateToView("ManagementOfChange", "StartView");
        }
    }
}

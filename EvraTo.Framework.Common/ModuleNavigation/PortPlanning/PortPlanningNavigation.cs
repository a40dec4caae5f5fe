/*
 * Maps each PortPlanning navigation request onto a call of the inherited NavigateToView, with the
 * area name "PortPlanning", a fixed view name and the caller's arguments passed through unchanged.
 * The class keeps no state of its own, and the module service goes straight to the base
 * constructor. Most methods forward a navigation context and a dictionary. NavigateCrewLineupList
 * forwards a PortPlanningStartParameter instead, and NavigatePortPlanning forwards no context at
 * all.
 */
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.PortPlanning
{
    /// <summary>
    /// The navigation of the PortPlanning area: each method opens the registered view its name stands for, or the view it names
    /// where the method name and the view name differ.
    /// </summary>
    public class PortPlanningNavigation : BaseModuleNavigation, IPortPlanningNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public PortPlanningNavigation(IModuleService moduleService)
            : base("PortPlanning", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigateAddCountriesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The area string is written out in every call rather than taken from the base, so if
            // the area is renamed it has to be changed here as well as in the constructor.
            NavigateToView("PortPlanning", "AddCountriesDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditPortActivity(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // This opens a different view from NavigateEditPortActivity below, so the add-or-edit
            // flow and the edit-only flow do not share a view.
            NavigateToView("PortPlanning", "AddEditPortActivityDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddPortsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("PortPlanning", "AddPortsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCrewLineupList(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PortPlanning.PortPlanningStartParameter parameter)
        {
            // The view name reverses the method's word order. The argument is the typed start
            // parameter rather than a dictionary, so the receiving view gets that object as it is.
            NavigateToView("PortPlanning", "LineupCrewListView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEditPortActivity(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("PortPlanning", "EditPortActivityDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateLoadSearchTemplatesDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The method name ends in Dialog but the view name does not, so use the view string
            // when tracing which view opens.
            NavigateToView("PortPlanning", "LoadSearchTemplatesView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateOverviewSeachDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The view name is spelled differently from the method name, so search for the view
            // string, not the method name, to find the receiving view.
            NavigateToView("PortPlanning", "OverviewSearchDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigatePortPlanning(System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // This is the only call here without a navigation context, so it uses the
            // NavigateToView overload that takes just the view and the parameter.
            NavigateToView("PortPlanning", "PortPlanningStartView", parameter);
        }

        /// <inheritdoc />
        public void NavigatePortPlanningOverviewFromPositionList(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("PortPlanning", "PortPlanningOverviewView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateSelectPortDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("PortPlanning", "SelectPortDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewPortDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The view opened is ViewSelectedPortsView, whose name is not derived from the method
            // name.
            NavigateToView("PortPlanning", "ViewSelectedPortsView", navigationContext, parameter);
        }
    }
}

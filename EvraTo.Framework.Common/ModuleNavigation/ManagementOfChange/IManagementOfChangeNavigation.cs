namespace EvraTo.Framework.Common.ModuleNavigation.ManagementOfChange
{
    /// <summary>
    /// Opens the views of the ManagementOfChange area.
    /// </summary>
    public interface IManagementOfChangeNavigation
    {
        /// <summary>
        /// Opens the view ManagementOfChangeNavigationAddMOC stands for.
        /// </summary>
        void ManagementOfChangeNavigationAddMOC(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.ManagementOfChange.ManagementOfChangeParameter parameter);

        /// <summary>
        /// Opens the view ManagementOfChangeNavigationAddNewMOC stands for.
        /// </summary>
        void ManagementOfChangeNavigationAddNewMOC(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.ManagementOfChange.ManagementOfChangeParameter parameter);

        /// <summary>
        /// Opens the view ManagementOfChangeNavigationEscalate stands for.
        /// </summary>
        void ManagementOfChangeNavigationEscalate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.ManagementOfChange.ManagementOfChangeParameter parameter);

        /// <summary>
        /// Opens the view ManagementOfChangeNavigationMOC stands for.
        /// </summary>
        void ManagementOfChangeNavigationMOC(System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateAddEditTaskPermitView stands for.
        /// </summary>
        void NavigateAddEditTaskPermitView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateChecklistDialogView stands for.
        /// </summary>
        void NavigateChecklistDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateCompleteTaskDialog stands for.
        /// </summary>
        void NavigateCompleteTaskDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateManageActionView stands for.
        /// </summary>
        void NavigateManageActionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateStart stands for.
        /// </summary>
        void NavigateStart();
    }
}

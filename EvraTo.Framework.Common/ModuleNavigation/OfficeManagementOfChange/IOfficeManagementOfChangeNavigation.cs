namespace EvraTo.Framework.Common.ModuleNavigation.OfficeManagementOfChange
{
    /// <summary>
    /// Opens the views of the OfficeManagementOfChange area.
    /// </summary>
    public interface IOfficeManagementOfChangeNavigation
    {
        /// <summary>
        /// Opens the view NavigateCompleteTaskDialog stands for.
        /// </summary>
        void NavigateCompleteTaskDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateOfficeAddEditTaskPermitView stands for.
        /// </summary>
        void NavigateOfficeAddEditTaskPermitView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateOfficeChecklistDialogView stands for.
        /// </summary>
        void NavigateOfficeChecklistDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateOfficeManageActionView stands for.
        /// </summary>
        void NavigateOfficeManageActionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view OfficeManagementOfChangeNavigationEscalate stands for.
        /// </summary>
        void OfficeManagementOfChangeNavigationEscalate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.OfficeManagementOfChange.OfficeManagementOfChangeParameter parameter);
    }
}

namespace EvraTo.Framework.Common.ModuleNavigation.GeneralMaintenance
{
    /// <summary>
    /// Opens the views of the GeneralMaintenance area.
    /// </summary>
    public interface IGeneralMaintenanceNavigation
    {
        /// <summary>
        /// Opens the view AddEditReportNavigate stands for.
        /// </summary>
        void AddEditReportNavigate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string reportId, bool isView);

        /// <summary>
        /// Opens the view AddReportGoupNavigate stands for.
        /// </summary>
        void AddReportGoupNavigate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback);

        /// <summary>
        /// Opens the view CreateGlobalSettingsMaintenance stands for.
        /// </summary>
        void CreateGlobalSettingsMaintenance();

        /// <summary>
        /// Opens the view InvoicePaygroupAddEditView stands for.
        /// </summary>
        void InvoicePaygroupAddEditView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateToAddEditReportParameterView stands for.
        /// </summary>
        void NavigateToAddEditReportParameterView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToAddStakeholdersDialogView stands for.
        /// </summary>
        void NavigateToAddStakeholdersDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateToMapModuleDialoView stands for.
        /// </summary>
        void NavigateToMapModuleDialoView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object reportId, object reportName);

        /// <summary>
        /// Opens the view NavigateToMapReportFilesDialogView stands for.
        /// </summary>
        void NavigateToMapReportFilesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object reportId, object reportName);

        /// <summary>
        /// Opens the view NavigateToMapRoleDialoView stands for.
        /// </summary>
        void NavigateToMapRoleDialoView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object reportId, object reportName);

        /// <summary>
        /// Opens the view NavigateToPackageSplitter stands for.
        /// </summary>
        void NavigateToPackageSplitter(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateToReportLogDialogView stands for.
        /// </summary>
        void NavigateToReportLogDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object reportId, object reportName);

        /// <summary>
        /// Opens the view OpenMapParameters stands for.
        /// </summary>
        void OpenMapParameters(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object reportId, object reportName);
    }
}

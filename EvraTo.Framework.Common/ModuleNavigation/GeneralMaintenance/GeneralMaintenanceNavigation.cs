/*
 * Turns each request of the GeneralMaintenance area into one call of the inherited NavigateToView,
 * always with "GeneralMaintenance" as the area, the same string the constructor hands the base
 * class. Methods differ only in the view name and in how they shape the parameter: a dictionary
 * built from separate arguments, a caller's dictionary copied or passed through, or no parameter.
 * The class has no fields, so each call depends only on its arguments.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.GeneralMaintenance
{
    /// <summary>
    /// The navigation of the GeneralMaintenance area: each method opens the registered view its name stands for, or the view it names
    /// where the method name and the view name differ.
    /// </summary>
    public class GeneralMaintenanceNavigation : BaseModuleNavigation, IGeneralMaintenanceNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public GeneralMaintenanceNavigation(IModuleService moduleService)
            : base("GeneralMaintenance", moduleService)
        {
        }

        /// <inheritdoc />
        public void AddEditReportNavigate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string reportId, bool isView)
        {
            // The two keys are distinct literals, so the collection initializer's Add calls cannot
            // collide. isView is boxed because the dictionary is object-valued.
            NavigateToView("GeneralMaintenance", "AddEditReportView", navigationContext, new Dictionary<string, object> { { "ReportId", reportId }, { "IsView", isView } });
        }

        /// <inheritdoc />
        public void AddReportGoupNavigate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Delegate callback)
        {
            // The delegate itself goes in under "Action", not the result of calling it. Any
            // Delegate type is accepted, so its signature is not checked here.
            NavigateToView("GeneralMaintenance", "AddReportGroupView", navigationContext, new Dictionary<string, object> { { "Action", callback } });
        }

        /// <inheritdoc />
        public void CreateGlobalSettingsMaintenance()
        {
            // Uses the two-argument overload with no context or parameter. The view name is
            // "Global Settings", with a space.
            NavigateToView("GeneralMaintenance", "Global Settings");
        }

        /// <inheritdoc />
        public void InvoicePaygroupAddEditView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter, System.Delegate callback)
        {
            // Copies the caller's parameter when it is a Dictionary<string, object>. Anything
            // else, null or an anonymous object, gives an empty dictionary and only the callback.
            // The indexer replaces an existing "Action" entry rather than throwing, and the
            // caller's dictionary stays unmodified. Example: {"Id":"7","Action":old} is sent as
            // {"Id":"7","Action":callback}.
            NavigateToView("GeneralMaintenance", "AddEditAccountPaygroupView", navigationContext, new Dictionary<string, object>(parameter as Dictionary<string, object> ?? new Dictionary<string, object>()) { ["Action"] = callback });
        }

        /// <inheritdoc />
        public void NavigateToAddEditReportParameterView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("GeneralMaintenance", "AddEditReportParameterView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddStakeholdersDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            NavigateToView("GeneralMaintenance", "AddStakeholdersDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMapModuleDialoView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object reportId, object reportName)
        {
            // Both values go through ?.ToString(), so a null id or name is stored as null and an
            // int 42 becomes "42". This dictionary is string-valued, unlike the object-valued ones
            // above.
            NavigateToView("GeneralMaintenance", "MapModuleDialogView", navigationContext, new Dictionary<string, string> { { "ReportId", reportId?.ToString() }, { "ReportName", reportName?.ToString() } });
        }

        /// <inheritdoc />
        public void NavigateToMapReportFilesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object reportId, object reportName)
        {
            // Same ReportId/ReportName shape, but the view opened is named for export types, not
            // report files.
            NavigateToView("GeneralMaintenance", "MapReportExportyTypeDialogView", navigationContext, new Dictionary<string, string> { { "ReportId", reportId?.ToString() }, { "ReportName", reportName?.ToString() } });
        }

        /// <inheritdoc />
        public void NavigateToMapRoleDialoView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object reportId, object reportName)
        {
            NavigateToView("GeneralMaintenance", "MapRoleDialogView", navigationContext, new Dictionary<string, string> { { "ReportId", reportId?.ToString() }, { "ReportName", reportName?.ToString() } });
        }

        /// <inheritdoc />
        public void NavigateToPackageSplitter(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // Sends only the context, with no parameter.
            NavigateToView("GeneralMaintenance", "PackageSplitterView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateToReportLogDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object reportId, object reportName)
        {
            // Same two string keys; the view opened is the report logs dialog.
            NavigateToView("GeneralMaintenance", "ReportLogsDialogView", navigationContext, new Dictionary<string, string> { { "ReportId", reportId?.ToString() }, { "ReportName", reportName?.ToString() } });
        }

        /// <inheritdoc />
        public void OpenMapParameters(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object reportId, object reportName)
        {
            // Same two-key shape as the dialog methods, opened into
            // "ReportMaintainerMapParametersView".
            NavigateToView("GeneralMaintenance", "ReportMaintainerMapParametersView", navigationContext, new Dictionary<string, string> { { "ReportId", reportId?.ToString() }, { "ReportName", reportName?.ToString() } });
        }
    }
}

using System.Collections.Generic;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.WorkAndRest
{
    /// <summary>
    /// The navigation of the WorkAndRest area: each method opens the registered view its name stands for.
    /// </summary>
    public class WorkAndRestNavigation : BaseModuleNavigation, IWorkAndRestNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public WorkAndRestNavigation(IModuleService moduleService)
            : base("WorkAndRest", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigatToSetDefaultHoursView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, System.DateTime dateTime)
        {
            NavigateToView("WorkAndRest", "SetDefaultHoursView", navigationContext, value, value2, dateTime);
        }

        /// <inheritdoc />
        public void NavigatToWatchHours(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("WorkAndRest", "WatchHoursView", navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateAdminCrewILOReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, bool flag)
        {
            NavigateToView("WorkAndRest", "AdminCrewILOReportView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "IsCrewILORest", flag } });
        }

        /// <inheritdoc />
        public void NavigateMedicalLeaveDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.WorkAndRest.RestAndWorkStartParameters parameter)
        {
            NavigateToView("WorkAndRest", "MedicalLeaveDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCrewClearHoursAfterSignOff(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.WorkAndRest.RestAndWorkStartParameters parameter)
        {
            NavigateToView("WorkAndRest", "ClearCrewHoursAfterSignOffView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToRemoveDrillHoursDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.WorkAndRest.RestAndWorkStartParameters parameter)
        {
            NavigateToView("WorkAndRest", "RemoveDrillsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void WorkAndRestAddDeleteComments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.DateTime dateTime, string text, string text2)
        {
            NavigateToView("WorkAndRest", "CrewAddDeleteCommentDialogView", navigationContext, new Dictionary<string, object> { { "SelectedCell", value }, { "TransactionDate", dateTime }, { "VesselId", text }, { "WktId", text2 } });
        }

        /// <inheritdoc />
        public void WorkAndRestAdminReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("WorkAndRest", "AdminReportView", navigationContext, new Dictionary<string, object> { { "VesselId", text } });
        }

        /// <inheritdoc />
        public void WorkAndRestAdminView()
        {
            NavigateToView("WorkAndRest", "WorkAndRestAdminView");
        }

        /// <inheritdoc />
        public void WorkAndRestChangeRegime(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("WorkAndRest", "ChangeRegimeDialogView", navigationContext, text);
        }

        /// <inheritdoc />
        public void WorkAndRestCrewAddComment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, bool flag)
        {
            NavigateToView("WorkAndRest", "CrewAddCommentDialogView", navigationContext, new Dictionary<string, object> { { "SeafarerName", text }, { "CrewDetails", value } });
        }

        /// <inheritdoc />
        public void WorkAndRestCrewCombine(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            NavigateToView("WorkAndRest", "CrewCombineDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", value }, { "wrkId", value2 } });
        }

        /// <inheritdoc />
        public void WorkAndRestCrewCombineConfirmation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, bool flag)
        {
            NavigateToView("WorkAndRest", "CombineConfirmationDialogView", navigationContext, new Dictionary<string, object> { { "OldCrewDeatils", value }, { "NewCrewDeatils", value2 }, { "FromOffice", flag } });
        }

        /// <inheritdoc />
        public void WorkAndRestCrewMonthlySummary(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("WorkAndRest", "CrewMonthlySummaryView", navigationContext, new Dictionary<string, object> { { "VesselId", text } });
        }

        /// <inheritdoc />
        public void WorkAndRestCrewMonthlySummaryExcel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("WorkAndRest", "CrewMonthlySummaryExcelView", navigationContext, new Dictionary<string, object> { { "VesselId", text } });
        }

        /// <inheritdoc />
        public void WorkAndRestCrewSchedule(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, System.Delegate callback)
        {
            NavigateToView("WorkAndRest", "CrewScheduleDialogView", navigationContext, new Dictionary<string, object> { { "CrewDetails", value }, { "WorkAndRestDetails", value2 }, { "IsCrewHoursRecordsChanged", callback } });
        }

        /// <inheritdoc />
        public void WorkAndRestCrewSignOff(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("WorkAndRest", "CrewSignOffDialogView", navigationContext, text);
        }

        /// <inheritdoc />
        public void WorkAndRestCrewSignOn(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("WorkAndRest", "CrewSignOnDialogView", navigationContext, text);
        }

        /// <inheritdoc />
        public void WorkAndRestCrewView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3 = default)
        {
            NavigateToView("WorkAndRest", "WorkAndRestCrewView", navigationContext, new Dictionary<string, object> { { "CrewDetails", value }, { "SelectedVessel", value2 }, { "wktDat", value3 } });
        }

        /// <inheritdoc />
        public void WorkAndRestDailyHours(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.DateTime dateTime, System.DateTime dateTime2)
        {
            NavigateToView("WorkAndRest", "CrewDailyHoursView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", value }, { "FromDate", dateTime }, { "ToDate", dateTime2 } });
        }

        /// <inheritdoc />
        public void WorkAndRestEditCrew(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("WorkAndRest", "EditCrewDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void WorkAndRestHoursVarianceReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            NavigateToView("WorkAndRest", "HoursVarianceReportDialogueView", navigationContext, new Dictionary<string, object> { { "SeafarerName", text }, { "SelectedCell", value } });
        }

        /// <inheritdoc />
        public void WorkAndRestImportDrill(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("WorkAndRest", "ImportDrillDialogView", navigationContext, text);
        }

        /// <inheritdoc />
        public void WorkAndRestLoginView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("WorkAndRest", "WorkAndRestLoginView", navigationContext);
        }

        /// <inheritdoc />
        public void WorkAndRestMonthlyHoursView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, System.DateTime dateTime, object value3)
        {
            NavigateToView("WorkAndRest", "CrewMonthlyHoursView", navigationContext, new Dictionary<string, object> { { "CrewDetails", value }, { "SelectedVessel", value2 }, { "TransactionDate", dateTime }, { "IsActive", value3 } });
        }

        /// <inheritdoc />
        public void WorkAndRestReportCrewDailyHours(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("WorkAndRest", "ReportCrewDailyHoursView", navigationContext, new Dictionary<string, object> { { "VesselId", text } });
        }

        /// <inheritdoc />
        public void WorkAndRestReportIndividualMonthlyHours(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("WorkAndRest", "ReportIndividualMonthlyHoursView", navigationContext, new Dictionary<string, object> { { "VesselId", text } });
        }

        /// <inheritdoc />
        public void WorkAndRestReportIndividualMonthlyHoursExcel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("WorkAndRest", "ReportIndividualMonthlyHoursExcelView", navigationContext, new Dictionary<string, object> { { "VesselId", text } });
        }

        /// <inheritdoc />
        public void WorkAndRestReportMonthlyBlankTemplate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("WorkAndRest", "ReportMonthlyBlankTemplateView", navigationContext, new Dictionary<string, object> { { "VesselId", text } });
        }

        /// <inheritdoc />
        public void WorkAndRestVarianceReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text2 = default)
        {
            NavigateToView("WorkAndRest", "VarianceReportView", navigationContext, new Dictionary<string, object> { { "VesselId", text2 ?? value } });
        }

        /// <inheritdoc />
        public void WorkAndRestViewCrew(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("WorkAndRest", "ViewCrewView", navigationContext, value);
        }

        /// <inheritdoc />
        public void WorkAndRestViewRegimes(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("WorkAndRest", "ViewRegimeDialogView", navigationContext, text);
        }
    }
}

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
            Navigate(nameof(NavigatToSetDefaultHoursView), navigationContext, value, value2, dateTime);
        }

        /// <inheritdoc />
        public void NavigatToWatchHours(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate("WatchHoursView", navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateAdminCrewILOReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, bool flag)
        {
            Navigate(nameof(NavigateAdminCrewILOReportView), navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "IsCrewILORest", flag } });
        }

        /// <inheritdoc />
        public void NavigateMedicalLeaveDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.WorkAndRest.RestAndWorkStartParameters parameter)
        {
            Navigate(nameof(NavigateMedicalLeaveDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCrewClearHoursAfterSignOff(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.WorkAndRest.RestAndWorkStartParameters parameter)
        {
            Navigate(nameof(NavigateToCrewClearHoursAfterSignOff), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToRemoveDrillHoursDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.WorkAndRest.RestAndWorkStartParameters parameter)
        {
            Navigate("RemoveDrillsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void WorkAndRestAddDeleteComments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.DateTime dateTime, string text, string text2)
        {
            Navigate("CrewAddDeleteCommentDialogView", navigationContext, new Dictionary<string, object> { { "SelectedCell", value }, { "TransactionDate", dateTime }, { "VesselId", text }, { "WktId", text2 } });
        }

        /// <inheritdoc />
        public void WorkAndRestAdminReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate("AdminReportView", navigationContext, new Dictionary<string, object> { { "VesselId", text } });
        }

        /// <inheritdoc />
        public void WorkAndRestAdminView()
        {
            Navigate(nameof(WorkAndRestAdminView));
        }

        /// <inheritdoc />
        public void WorkAndRestChangeRegime(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate("ChangeRegimeDialogView", navigationContext, text);
        }

        /// <inheritdoc />
        public void WorkAndRestCrewAddComment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, bool flag)
        {
            Navigate("CrewAddCommentDialogView", navigationContext, new Dictionary<string, object> { { "SeafarerName", text }, { "CrewDetails", value } });
        }

        /// <inheritdoc />
        public void WorkAndRestCrewCombine(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            Navigate("CrewCombineDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", value }, { "wrkId", value2 } });
        }

        /// <inheritdoc />
        public void WorkAndRestCrewCombineConfirmation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, bool flag)
        {
            Navigate("CombineConfirmationDialogView", navigationContext, new Dictionary<string, object> { { "OldCrewDeatils", value }, { "NewCrewDeatils", value2 }, { "FromOffice", flag } });
        }

        /// <inheritdoc />
        public void WorkAndRestCrewMonthlySummary(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(WorkAndRestCrewMonthlySummary), navigationContext, text);
        }

        /// <inheritdoc />
        public void WorkAndRestCrewMonthlySummaryExcel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(WorkAndRestCrewMonthlySummaryExcel), navigationContext, new Dictionary<string, object> { { "VesselId", text } });
        }

        /// <inheritdoc />
        public void WorkAndRestCrewSchedule(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, System.Delegate callback)
        {
            Navigate("CrewScheduleDialogView", navigationContext, new Dictionary<string, object> { { "CrewDetails", value }, { "WorkAndRestDetails", value2 }, { "IsCrewHoursRecordsChanged", callback } });
        }

        /// <inheritdoc />
        public void WorkAndRestCrewSignOff(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate("CrewSignOffDialogView", navigationContext, text);
        }

        /// <inheritdoc />
        public void WorkAndRestCrewSignOn(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate("CrewSignOnDialogView", navigationContext, text);
        }

        /// <inheritdoc />
        public void WorkAndRestCrewView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, object value3 = default)
        {
            Navigate(nameof(WorkAndRestCrewView), navigationContext, value, value2, value3);
        }

        /// <inheritdoc />
        public void WorkAndRestDailyHours(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.DateTime dateTime, System.DateTime dateTime2)
        {
            Navigate("CrewDailyHoursView", navigationContext, value, dateTime, dateTime2);
        }

        /// <inheritdoc />
        public void WorkAndRestEditCrew(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate("EditCrewDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void WorkAndRestHoursVarianceReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value)
        {
            Navigate("HoursVarianceReportDialogueView", navigationContext, new Dictionary<string, object> { { "SeafarerName", text }, { "SelectedCell", value } });
        }

        /// <inheritdoc />
        public void WorkAndRestImportDrill(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate("ImportDrillDialogView", navigationContext, text);
        }

        /// <inheritdoc />
        public void WorkAndRestLoginView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(WorkAndRestLoginView), navigationContext);
        }

        /// <inheritdoc />
        public void WorkAndRestMonthlyHoursView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2, System.DateTime dateTime, object value3)
        {
            Navigate("CrewMonthlyHoursView", navigationContext, value, value2, dateTime, value3);
        }

        /// <inheritdoc />
        public void WorkAndRestReportCrewDailyHours(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(WorkAndRestReportCrewDailyHours), navigationContext, new Dictionary<string, object> { { "VesselId", text } });
        }

        /// <inheritdoc />
        public void WorkAndRestReportIndividualMonthlyHours(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(WorkAndRestReportIndividualMonthlyHours), navigationContext, new Dictionary<string, object> { { "VesselId", text } });
        }

        /// <inheritdoc />
        public void WorkAndRestReportIndividualMonthlyHoursExcel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate("ReportIndividualMonthlyHoursExcelView", navigationContext, new Dictionary<string, object> { { "VesselId", text } });
        }

        /// <inheritdoc />
        public void WorkAndRestReportMonthlyBlankTemplate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(WorkAndRestReportMonthlyBlankTemplate), navigationContext, new Dictionary<string, object> { { "VesselId", text } });
        }

        /// <inheritdoc />
        public void WorkAndRestVarianceReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text2 = default)
        {
            Navigate("VarianceReportView", navigationContext, new Dictionary<string, object> { { "VesselId", text2 ?? value } });
        }

        /// <inheritdoc />
        public void WorkAndRestViewCrew(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate("ViewCrewView", navigationContext, value);
        }

        /// <inheritdoc />
        public void WorkAndRestViewRegimes(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate("ViewRegimeDialogView", navigationContext, text);
        }
    }
}

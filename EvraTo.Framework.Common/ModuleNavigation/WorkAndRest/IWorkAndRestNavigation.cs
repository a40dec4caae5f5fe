namespace EvraTo.Framework.Common.ModuleNavigation.WorkAndRest
{
    /// <summary>
    /// Opens the views of the WorkAndRest area.
    /// </summary>
    public interface IWorkAndRestNavigation
    {
        /// <summary>
        /// Opens the view NavigatToSetDefaultHoursView stands for.
        /// </summary>
        void NavigatToSetDefaultHoursView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselCrewMember, object vesselId, System.DateTime monthDate);

        /// <summary>
        /// Opens the view NavigatToWatchHours stands for.
        /// </summary>
        void NavigatToWatchHours(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselIdentifier);

        /// <summary>
        /// Opens the view NavigateAdminCrewILOReportView stands for.
        /// </summary>
        void NavigateAdminCrewILOReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, bool isCrewILORest);

        /// <summary>
        /// Opens the view NavigateMedicalLeaveDialog stands for.
        /// </summary>
        void NavigateMedicalLeaveDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.WorkAndRest.RestAndWorkStartParameters parameter);

        /// <summary>
        /// Opens the view NavigateToCrewClearHoursAfterSignOff stands for.
        /// </summary>
        void NavigateToCrewClearHoursAfterSignOff(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.WorkAndRest.RestAndWorkStartParameters parameter);

        /// <summary>
        /// Opens the view NavigateToRemoveDrillHoursDialogView stands for.
        /// </summary>
        void NavigateToRemoveDrillHoursDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.WorkAndRest.RestAndWorkStartParameters parameter);

        /// <summary>
        /// Opens the view WorkAndRestAddDeleteComments stands for.
        /// </summary>
        void WorkAndRestAddDeleteComments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedCell, System.DateTime transactionDate, string vesselId, string wktId);

        /// <summary>
        /// Opens the view WorkAndRestAdminReport stands for.
        /// </summary>
        void WorkAndRestAdminReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId);

        /// <summary>
        /// Opens the view WorkAndRestAdminView stands for.
        /// </summary>
        void WorkAndRestAdminView();

        /// <summary>
        /// Opens the view WorkAndRestChangeRegime stands for.
        /// </summary>
        void WorkAndRestChangeRegime(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId);

        /// <summary>
        /// Opens the view WorkAndRestCrewAddComment stands for.
        /// </summary>
        void WorkAndRestCrewAddComment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string seafarerName, object crewDetails, bool flag);

        /// <summary>
        /// Opens the view WorkAndRestCrewCombine stands for.
        /// </summary>
        void WorkAndRestCrewCombine(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, object wrkId);

        /// <summary>
        /// Opens the view WorkAndRestCrewCombineConfirmation stands for.
        /// </summary>
        void WorkAndRestCrewCombineConfirmation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object oldCrewDetails, object newCrewDetails, bool fromOffice);

        /// <summary>
        /// Opens the view WorkAndRestCrewMonthlySummary stands for.
        /// </summary>
        void WorkAndRestCrewMonthlySummary(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId);

        /// <summary>
        /// Opens the view WorkAndRestCrewMonthlySummaryExcel stands for.
        /// </summary>
        void WorkAndRestCrewMonthlySummaryExcel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId);

        /// <summary>
        /// Opens the view WorkAndRestCrewSchedule stands for.
        /// </summary>
        void WorkAndRestCrewSchedule(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object crewDetails, object workAndRestDetails, System.Delegate callback);

        /// <summary>
        /// Opens the view WorkAndRestCrewSignOff stands for.
        /// </summary>
        void WorkAndRestCrewSignOff(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselIdentifier);

        /// <summary>
        /// Opens the view WorkAndRestCrewSignOn stands for.
        /// </summary>
        void WorkAndRestCrewSignOn(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselIdentifier);

        /// <summary>
        /// Opens the view WorkAndRestCrewView stands for.
        /// </summary>
        void WorkAndRestCrewView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object crewDetails, object selectedVessel, object wktDate = default);

        /// <summary>
        /// Opens the view WorkAndRestDailyHours stands for.
        /// </summary>
        void WorkAndRestDailyHours(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedVessel, System.DateTime fromDate, System.DateTime toDate);

        /// <summary>
        /// Opens the view WorkAndRestEditCrew stands for.
        /// </summary>
        void WorkAndRestEditCrew(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object wrkId);

        /// <summary>
        /// Opens the view WorkAndRestHoursVarianceReport stands for.
        /// </summary>
        void WorkAndRestHoursVarianceReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string seafarerName, object selectedCell);

        /// <summary>
        /// Opens the view WorkAndRestImportDrill stands for.
        /// </summary>
        void WorkAndRestImportDrill(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId);

        /// <summary>
        /// Opens the view WorkAndRestLoginView stands for.
        /// </summary>
        void WorkAndRestLoginView(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view WorkAndRestMonthlyHoursView stands for.
        /// </summary>
        void WorkAndRestMonthlyHoursView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object crewDetails, object selectedVessel, System.DateTime transactionDate, object isActive);

        /// <summary>
        /// Opens the view WorkAndRestReportCrewDailyHours stands for.
        /// </summary>
        void WorkAndRestReportCrewDailyHours(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId);

        /// <summary>
        /// Opens the view WorkAndRestReportIndividualMonthlyHours stands for.
        /// </summary>
        void WorkAndRestReportIndividualMonthlyHours(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId);

        /// <summary>
        /// Opens the view WorkAndRestReportIndividualMonthlyHoursExcel stands for.
        /// </summary>
        void WorkAndRestReportIndividualMonthlyHoursExcel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId);

        /// <summary>
        /// Opens the view WorkAndRestReportMonthlyBlankTemplate stands for.
        /// </summary>
        void WorkAndRestReportMonthlyBlankTemplate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId);

        /// <summary>
        /// Opens the view WorkAndRestVarianceReport stands for.
        /// </summary>
        void WorkAndRestVarianceReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselIdentifier, string text2 = default);

        /// <summary>
        /// Opens the view WorkAndRestViewCrew stands for.
        /// </summary>
        void WorkAndRestViewCrew(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object wrkId);

        /// <summary>
        /// Opens the view WorkAndRestViewRegimes stands for.
        /// </summary>
        void WorkAndRestViewRegimes(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId);
    }
}

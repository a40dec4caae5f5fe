/*
 * Opens the views of the WorkAndRest module by name through the NavigateToView method inherited
 * from BaseModuleNavigation. The same module name "WorkAndRest" goes to the base constructor and
 * to every call. Each public method maps one request to one view name and hands over its inputs in
 * one of three shapes: as separate arguments, as a single bare value, or packed in a
 * Dictionary<string, object> under fixed string keys. No method keeps state or returns a result.
 * Because the key strings and value shapes are fixed here, changing one means changing whatever
 * reads it as well.
 */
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
        public void NavigatToSetDefaultHoursView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselCrewMember, object vesselId, System.DateTime monthDate)
        {
            // The three values go as separate arguments in this order, not in a dictionary, so
            // only their position tells them apart; swapping two of them changes what each one is
            // taken to be.
            NavigateToView("WorkAndRest", "SetDefaultHoursView", navigationContext, vesselCrewMember, vesselId, monthDate);
        }

        /// <inheritdoc />
        public void NavigatToWatchHours(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselIdentifier)
        {
            // The vessel identifier is passed as the bare navigation argument, with no key around
            // it.
            NavigateToView("WorkAndRest", "WatchHoursView", navigationContext, vesselIdentifier);
        }

        /// <inheritdoc />
        public void NavigateAdminCrewILOReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, bool isCrewILORest)
        {
            // Packs the values under "VesselId" and "IsCrewILORest". The bool is boxed into the
            // object-valued dictionary, and a null vesselId is stored as a null entry rather than
            // left out.
            NavigateToView("WorkAndRest", "AdminCrewILOReportView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "IsCrewILORest", isCrewILORest } });
        }

        /// <inheritdoc />
        public void NavigateMedicalLeaveDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.WorkAndRest.RestAndWorkStartParameters parameter)
        {
            // The same RestAndWorkStartParameters object goes to three different views, here and
            // in the next two methods; only the view name differs.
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
        public void WorkAndRestAddDeleteComments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedCell, System.DateTime transactionDate, string vesselId, string wktId)
        {
            // Builds four entries. TransactionDate is a DateTime, so it is boxed as a copy, and
            // later changes to the caller's variable do not reach the stored value.
            NavigateToView("WorkAndRest", "CrewAddDeleteCommentDialogView", navigationContext, new Dictionary<string, object> { { "SelectedCell", selectedCell }, { "TransactionDate", transactionDate }, { "VesselId", vesselId }, { "WktId", wktId } });
        }

        /// <inheritdoc />
        public void WorkAndRestAdminReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId)
        {
            NavigateToView("WorkAndRest", "AdminReportView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void WorkAndRestAdminView()
        {
            // This is the only method that passes neither a navigation context nor any argument,
            // just the module and view name.
            NavigateToView("WorkAndRest", "WorkAndRestAdminView");
        }

        /// <inheritdoc />
        public void WorkAndRestChangeRegime(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId)
        {
            // vesselId is passed bare here, while the report methods wrap the same kind of id in a
            // dictionary under "VesselId".
            NavigateToView("WorkAndRest", "ChangeRegimeDialogView", navigationContext, vesselId);
        }

        /// <inheritdoc />
        public void WorkAndRestCrewAddComment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string seafarerName, object crewDetails, bool flag)
        {
            // Builds a two-entry dictionary of the seafarer name and the crew details.
            NavigateToView("WorkAndRest", "CrewAddCommentDialogView", navigationContext, new Dictionary<string, object> { { "SeafarerName", seafarerName }, { "CrewDetails", crewDetails } });
        }

        /// <inheritdoc />
        public void WorkAndRestCrewCombine(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, object wrkId)
        {
            // The id goes under the lowercase key "wrkId", unlike the capitalised keys elsewhere.
            // The dictionary uses the default case-sensitive string comparer, so a lookup by
            // "WrkId" would not find it.
            NavigateToView("WorkAndRest", "CrewCombineDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "wrkId", wrkId } });
        }

        /// <inheritdoc />
        public void WorkAndRestCrewCombineConfirmation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object oldCrewDetails, object newCrewDetails, bool fromOffice)
        {
            // The keys are spelled "OldCrewDeatils" and "NewCrewDeatils", and anything reading
            // them must match that spelling exactly. FromOffice is stored as a boxed bool.
            NavigateToView("WorkAndRest", "CombineConfirmationDialogView", navigationContext, new Dictionary<string, object> { { "OldCrewDeatils", oldCrewDetails }, { "NewCrewDeatils", newCrewDetails }, { "FromOffice", fromOffice } });
        }

        /// <inheritdoc />
        public void WorkAndRestCrewMonthlySummary(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId)
        {
            NavigateToView("WorkAndRest", "CrewMonthlySummaryView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void WorkAndRestCrewMonthlySummaryExcel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId)
        {
            NavigateToView("WorkAndRest", "CrewMonthlySummaryExcelView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void WorkAndRestCrewSchedule(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object crewDetails, object workAndRestDetails, System.Delegate callback)
        {
            // The callback delegate is stored in the dictionary under "IsCrewHoursRecordsChanged".
            // The view therefore gets it typed as object and must cast it back to a delegate type
            // before invoking it.
            NavigateToView("WorkAndRest", "CrewScheduleDialogView", navigationContext, new Dictionary<string, object> { { "CrewDetails", crewDetails }, { "WorkAndRestDetails", workAndRestDetails }, { "IsCrewHoursRecordsChanged", callback } });
        }

        /// <inheritdoc />
        public void WorkAndRestCrewSignOff(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselIdentifier)
        {
            // Sign-off and sign-on, here and below, both pass the vessel identifier bare and
            // differ only in the view name.
            NavigateToView("WorkAndRest", "CrewSignOffDialogView", navigationContext, vesselIdentifier);
        }

        /// <inheritdoc />
        public void WorkAndRestCrewSignOn(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselIdentifier)
        {
            NavigateToView("WorkAndRest", "CrewSignOnDialogView", navigationContext, vesselIdentifier);
        }

        /// <inheritdoc />
        public void WorkAndRestCrewView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object crewDetails, object selectedVessel, object wktDate = default)
        {
            // wktDate defaults to null, and the "wktDat" entry is added even then. The dictionary
            // therefore always holds three keys, and the last one may be null.
            NavigateToView("WorkAndRest", "WorkAndRestCrewView", navigationContext, new Dictionary<string, object> { { "CrewDetails", crewDetails }, { "SelectedVessel", selectedVessel }, { "wktDat", wktDate } });
        }

        /// <inheritdoc />
        public void WorkAndRestDailyHours(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object selectedVessel, System.DateTime fromDate, System.DateTime toDate)
        {
            // fromDate and toDate are stored as given; nothing here checks that fromDate is not
            // later than toDate.
            NavigateToView("WorkAndRest", "CrewDailyHoursView", navigationContext, new Dictionary<string, object> { { "SelectedVessel", selectedVessel }, { "FromDate", fromDate }, { "ToDate", toDate } });
        }

        /// <inheritdoc />
        public void WorkAndRestEditCrew(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object wrkId)
        {
            // wrkId is passed bare, as in WorkAndRestViewCrew below.
            NavigateToView("WorkAndRest", "EditCrewDialogView", navigationContext, wrkId);
        }

        /// <inheritdoc />
        public void WorkAndRestHoursVarianceReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string seafarerName, object selectedCell)
        {
            // Builds a two-entry dictionary of the seafarer name and the selected cell.
            NavigateToView("WorkAndRest", "HoursVarianceReportDialogueView", navigationContext, new Dictionary<string, object> { { "SeafarerName", seafarerName }, { "SelectedCell", selectedCell } });
        }

        /// <inheritdoc />
        public void WorkAndRestImportDrill(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId)
        {
            NavigateToView("WorkAndRest", "ImportDrillDialogView", navigationContext, vesselId);
        }

        /// <inheritdoc />
        public void WorkAndRestLoginView(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("WorkAndRest", "WorkAndRestLoginView", navigationContext);
        }

        /// <inheritdoc />
        public void WorkAndRestMonthlyHoursView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object crewDetails, object selectedVessel, System.DateTime transactionDate, object isActive)
        {
            // isActive is typed object, not bool, so whatever the caller passes is stored
            // unchanged under "IsActive".
            NavigateToView("WorkAndRest", "CrewMonthlyHoursView", navigationContext, new Dictionary<string, object> { { "CrewDetails", crewDetails }, { "SelectedVessel", selectedVessel }, { "TransactionDate", transactionDate }, { "IsActive", isActive } });
        }

        /// <inheritdoc />
        public void WorkAndRestReportCrewDailyHours(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId)
        {
            // The report methods from here to WorkAndRestReportMonthlyBlankTemplate differ only by
            // view name; each wraps vesselId alone under "VesselId".
            NavigateToView("WorkAndRest", "ReportCrewDailyHoursView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void WorkAndRestReportIndividualMonthlyHours(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId)
        {
            NavigateToView("WorkAndRest", "ReportIndividualMonthlyHoursView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void WorkAndRestReportIndividualMonthlyHoursExcel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId)
        {
            NavigateToView("WorkAndRest", "ReportIndividualMonthlyHoursExcelView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void WorkAndRestReportMonthlyBlankTemplate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId)
        {
            NavigateToView("WorkAndRest", "ReportMonthlyBlankTemplateView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void WorkAndRestVarianceReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselIdentifier, string text2 = default)
        {
            // text2 wins over vesselIdentifier whenever text2 is not null. With text2 "A", the
            // entry is "A" whatever vesselIdentifier holds. With text2 null, the entry is
            // vesselIdentifier, which may itself be null.
            NavigateToView("WorkAndRest", "VarianceReportView", navigationContext, new Dictionary<string, object> { { "VesselId", text2 ?? vesselIdentifier } });
        }

        /// <inheritdoc />
        public void WorkAndRestViewCrew(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object wrkId)
        {
            NavigateToView("WorkAndRest", "ViewCrewView", navigationContext, wrkId);
        }

        /// <inheritdoc />
        public void WorkAndRestViewRegimes(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId)
        {
            // The regimes view takes the vessel id bare, as the change-regime dialog does.
            NavigateToView("WorkAndRest", "ViewRegimeDialogView", navigationContext, vesselId);
        }
    }
}

namespace EvraTo.Framework.Common.ModuleNavigation.GrossPayroll
{
    /// <summary>
    /// Opens the views of the GrossPayroll area.
    /// </summary>
    public interface IGrossPayrollNavigation
    {
        /// <summary>
        /// Opens the view AddCrewAdjustmentDialog stands for.
        /// </summary>
        void AddCrewAdjustmentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view BulkAdjustmentNavigateDialog stands for.
        /// </summary>
        void BulkAdjustmentNavigateDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view CrewTransactionDetails stands for.
        /// </summary>
        void CrewTransactionDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text);

        /// <summary>
        /// Opens the view ImportAccountsDialogView stands for.
        /// </summary>
        void ImportAccountsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text);

        /// <summary>
        /// Opens the view NavigaeToCrewValidationCheckDialogView stands for.
        /// </summary>
        void NavigaeToCrewValidationCheckDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateAddEditClientDetails stands for.
        /// </summary>
        void NavigateAddEditClientDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, bool flag);

        /// <summary>
        /// Opens the view NavigateAddEditPayCenterMaintairDetailsView stands for.
        /// </summary>
        void NavigateAddEditPayCenterMaintairDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text);

        /// <summary>
        /// Opens the view NavigateAddEditPayscaleItem stands for.
        /// </summary>
        void NavigateAddEditPayscaleItem(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value = default);

        /// <summary>
        /// Opens the view NavigateChartDetailAccountsTreeLookupView stands for.
        /// </summary>
        void NavigateChartDetailAccountsTreeLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateClosePayrollSummaryDetailsDialogView stands for.
        /// </summary>
        void NavigateClosePayrollSummaryDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value);

        /// <summary>
        /// Opens the view NavigateCrewAllotmentDetailsView stands for.
        /// </summary>
        void NavigateCrewAllotmentDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateCrewSummaryView stands for.
        /// </summary>
        void NavigateCrewSummaryView(object value);

        /// <summary>
        /// Opens the view NavigateDuplicateImportAllotments stands for.
        /// </summary>
        void NavigateDuplicateImportAllotments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateEditCrewInput stands for.
        /// </summary>
        void NavigateEditCrewInput(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter parameter);

        /// <summary>
        /// Opens the view NavigateExportAllotmentsValidations stands for.
        /// </summary>
        void NavigateExportAllotmentsValidations(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateImportAllotmentsValidation stands for.
        /// </summary>
        void NavigateImportAllotmentsValidation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigatePayrollStartView stands for.
        /// </summary>
        void NavigatePayrollStartView(System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateToAccumulatorHistoryDailog stands for.
        /// </summary>
        void NavigateToAccumulatorHistoryDailog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateToAccumulatorHistoryDailog_MV stands for.
        /// </summary>
        void NavigateToAccumulatorHistoryDailog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateToAddEditCrewAccumulatorDetailsDailog stands for.
        /// </summary>
        void NavigateToAddEditCrewAccumulatorDetailsDailog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateToAddEditCrewAccumulatorDetailsDailog_MV stands for.
        /// </summary>
        void NavigateToAddEditCrewAccumulatorDetailsDailog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateToAllowanceRequestForRevisionDialogView stands for.
        /// </summary>
        void NavigateToAllowanceRequestForRevisionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateToEarningsAndContributionsDialogView stands for.
        /// </summary>
        void NavigateToEarningsAndContributionsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateToEarningsAndContributionsDialogView_MV stands for.
        /// </summary>
        void NavigateToEarningsAndContributionsDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateToEditCrewOpeningBalance stands for.
        /// </summary>
        void NavigateToEditCrewOpeningBalance(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter parameter);

        /// <summary>
        /// Opens the view NavigateToGeneratePayslipPreviewDialog stands for.
        /// </summary>
        void NavigateToGeneratePayslipPreviewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value);

        /// <summary>
        /// Opens the view NavigateToImportValidationsDialogView stands for.
        /// </summary>
        void NavigateToImportValidationsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateToInvalidCrewContractDailog stands for.
        /// </summary>
        void NavigateToInvalidCrewContractDailog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value);

        /// <summary>
        /// Opens the view NavigateToMissingCrewDialogView stands for.
        /// </summary>
        void NavigateToMissingCrewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateToReplaceAccountCodesForFundRequest stands for.
        /// </summary>
        void NavigateToReplaceAccountCodesForFundRequest(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateToRequestForRevisionDialogView stands for.
        /// </summary>
        void NavigateToRequestForRevisionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateToSeniorityRateConfirmationDialog stands for.
        /// </summary>
        void NavigateToSeniorityRateConfirmationDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateToTimesheetCrewLogsDialogView stands for.
        /// </summary>
        void NavigateToTimesheetCrewLogsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateToTimesheetSelectStatusDialogView stands for.
        /// </summary>
        void NavigateToTimesheetSelectStatusDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateVesselTransactionSummary stands for.
        /// </summary>
        void NavigateVesselTransactionSummary(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, object value2, object value3);

        /// <summary>
        /// Opens the view OpenOnboardCrewddtailsWithNoContract stands for.
        /// </summary>
        void OpenOnboardCrewddtailsWithNoContract(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text);
    }
}

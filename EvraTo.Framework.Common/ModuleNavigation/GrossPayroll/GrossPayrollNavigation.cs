using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.GrossPayroll
{
    /// <summary>
    /// The navigation of the GrossPayroll area: each method opens the registered view its name stands for.
    /// </summary>
    public class GrossPayrollNavigation : BaseModuleNavigation, IGrossPayrollNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public GrossPayrollNavigation(IModuleService moduleService)
            : base("GrossPayroll", moduleService)
        {
        }

        /// <inheritdoc />
        public void AddCrewAdjustmentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(AddCrewAdjustmentDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void BulkAdjustmentNavigateDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(BulkAdjustmentNavigateDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void CrewTransactionDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(CrewTransactionDetails), navigationContext, text);
        }

        /// <inheritdoc />
        public void ImportAccountsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(ImportAccountsDialogView), navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigaeToCrewValidationCheckDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigaeToCrewValidationCheckDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateAddEditClientDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, bool flag)
        {
            Navigate(nameof(NavigateAddEditClientDetails), navigationContext, text, flag);
        }

        /// <inheritdoc />
        public void NavigateAddEditPayCenterMaintairDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(NavigateAddEditPayCenterMaintairDetailsView), navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateAddEditPayscaleItem(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value = default)
        {
            Navigate(nameof(NavigateAddEditPayscaleItem), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateChartDetailAccountsTreeLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback)
        {
            Navigate(nameof(NavigateChartDetailAccountsTreeLookupView), navigationContext, text, callback);
        }

        /// <inheritdoc />
        public void NavigateClosePayrollSummaryDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateClosePayrollSummaryDetailsDialogView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateCrewAllotmentDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateCrewAllotmentDetailsView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateCrewSummaryView(object value)
        {
            Navigate(nameof(NavigateCrewSummaryView), value);
        }

        /// <inheritdoc />
        public void NavigateDuplicateImportAllotments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateDuplicateImportAllotments), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEditCrewInput(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter parameter)
        {
            Navigate(nameof(NavigateEditCrewInput), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateExportAllotmentsValidations(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateExportAllotmentsValidations), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateImportAllotmentsValidation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateImportAllotmentsValidation), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigatePayrollStartView(System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigatePayrollStartView), items);
        }

        /// <inheritdoc />
        public void NavigateToAccumulatorHistoryDailog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToAccumulatorHistoryDailog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToAccumulatorHistoryDailog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToAccumulatorHistoryDailog_MV), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToAddEditCrewAccumulatorDetailsDailog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToAddEditCrewAccumulatorDetailsDailog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToAddEditCrewAccumulatorDetailsDailog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToAddEditCrewAccumulatorDetailsDailog_MV), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToAllowanceRequestForRevisionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToAllowanceRequestForRevisionDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToEarningsAndContributionsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToEarningsAndContributionsDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToEarningsAndContributionsDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToEarningsAndContributionsDialogView_MV), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToEditCrewOpeningBalance(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter parameter)
        {
            Navigate(nameof(NavigateToEditCrewOpeningBalance), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToGeneratePayslipPreviewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToGeneratePayslipPreviewDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToImportValidationsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToImportValidationsDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToInvalidCrewContractDailog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToInvalidCrewContractDailog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToMissingCrewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToMissingCrewDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToReplaceAccountCodesForFundRequest(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback)
        {
            Navigate(nameof(NavigateToReplaceAccountCodesForFundRequest), navigationContext, text, callback);
        }

        /// <inheritdoc />
        public void NavigateToRequestForRevisionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToRequestForRevisionDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToSeniorityRateConfirmationDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToSeniorityRateConfirmationDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToTimesheetCrewLogsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToTimesheetCrewLogsDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToTimesheetSelectStatusDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToTimesheetSelectStatusDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateVesselTransactionSummary(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, object value2, object value3)
        {
            Navigate(nameof(NavigateVesselTransactionSummary), navigationContext, value, text, value2, value3);
        }

        /// <inheritdoc />
        public void OpenOnboardCrewddtailsWithNoContract(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(OpenOnboardCrewddtailsWithNoContract), navigationContext, text);
        }
    }
}

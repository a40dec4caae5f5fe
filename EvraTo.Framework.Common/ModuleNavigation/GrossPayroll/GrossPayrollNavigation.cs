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
        public void AddCrewAdjustmentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(AddCrewAdjustmentDialog), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void BulkAdjustmentNavigateDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(BulkAdjustmentNavigateDialog), navigationContext, dictionary);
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
        public void NavigaeToCrewValidationCheckDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigaeToCrewValidationCheckDialogView), navigationContext, dictionary);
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
        public void NavigateCrewAllotmentDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateCrewAllotmentDetailsView), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigateCrewSummaryView(object value)
        {
            Navigate(nameof(NavigateCrewSummaryView), value);
        }

        /// <inheritdoc />
        public void NavigateDuplicateImportAllotments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateDuplicateImportAllotments), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigateEditCrewInput(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter grossPayrollNavParameter)
        {
            Navigate(nameof(NavigateEditCrewInput), navigationContext, grossPayrollNavParameter);
        }

        /// <inheritdoc />
        public void NavigateExportAllotmentsValidations(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateExportAllotmentsValidations), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigateImportAllotmentsValidation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateImportAllotmentsValidation), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigatePayrollStartView(System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigatePayrollStartView), dictionary);
        }

        /// <inheritdoc />
        public void NavigateToAccumulatorHistoryDailog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateToAccumulatorHistoryDailog), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigateToAccumulatorHistoryDailog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateToAccumulatorHistoryDailog_MV), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigateToAddEditCrewAccumulatorDetailsDailog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateToAddEditCrewAccumulatorDetailsDailog), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigateToAddEditCrewAccumulatorDetailsDailog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateToAddEditCrewAccumulatorDetailsDailog_MV), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigateToAllowanceRequestForRevisionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateToAllowanceRequestForRevisionDialogView), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigateToEarningsAndContributionsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateToEarningsAndContributionsDialogView), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigateToEarningsAndContributionsDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateToEarningsAndContributionsDialogView_MV), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigateToEditCrewOpeningBalance(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter grossPayrollNavParameter)
        {
            Navigate(nameof(NavigateToEditCrewOpeningBalance), navigationContext, grossPayrollNavParameter);
        }

        /// <inheritdoc />
        public void NavigateToGeneratePayslipPreviewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToGeneratePayslipPreviewDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToImportValidationsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateToImportValidationsDialogView), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigateToInvalidCrewContractDailog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToInvalidCrewContractDailog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToMissingCrewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateToMissingCrewDialogView), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigateToReplaceAccountCodesForFundRequest(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback)
        {
            Navigate(nameof(NavigateToReplaceAccountCodesForFundRequest), navigationContext, text, callback);
        }

        /// <inheritdoc />
        public void NavigateToRequestForRevisionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateToRequestForRevisionDialogView), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigateToSeniorityRateConfirmationDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateToSeniorityRateConfirmationDialog), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigateToTimesheetCrewLogsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateToTimesheetCrewLogsDialogView), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigateToTimesheetSelectStatusDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateToTimesheetSelectStatusDialogView), navigationContext, dictionary);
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

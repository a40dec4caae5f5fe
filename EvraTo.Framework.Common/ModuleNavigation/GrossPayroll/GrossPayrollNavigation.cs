using System.Collections.Generic;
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
            Navigate("AddAdjustmentNavigateDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void AddCrewAdjustmentDialog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("AddAdjustmentNavigateDialogView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void AddExtraCrewAdjustmentDialog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(AddExtraCrewAdjustmentDialog_MV), navigationContext, items);
        }

        /// <inheritdoc />
        public void BulkAdjustmentNavigateDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("BulkAdjustmentNavigationDilogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void BulkAdjustmentNavigateDialog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("BulkAdjustmentNavigationDilogView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void CrewAllowanceDetailsView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(CrewAllowanceDetailsView_MV), navigationContext, items);
        }

        /// <inheritdoc />
        public void CrewTransactionDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            Navigate(nameof(CrewTransactionDetails), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void GrossPayrollAuditLogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(GrossPayrollAuditLogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void GrossPayrollAuditLogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("GrossPayrollAuditLogView_MN", navigationContext, items);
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
            Navigate("AddEditClientSetupNavigationView", navigationContext, text, flag);
        }

        /// <inheritdoc />
        public void NavigateAddEditCrewInitialBalance(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter parameter)
        {
            Navigate(nameof(NavigateAddEditCrewInitialBalance), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditCrewInitialBalanceByCrewId_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter parameter)
        {
            Navigate(nameof(NavigateAddEditCrewInitialBalanceByCrewId_MV), navigationContext, parameter);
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
        public void NavigateBulkAdjustmentMultiTypeTransactionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus? payrollStatus, string text3, object value, System.Delegate callback)
        {
            Navigate(nameof(NavigateBulkAdjustmentMultiTypeTransactionDialogView), navigationContext, new Dictionary<string, object> { { "ClientName", text }, { "CurId", text2 }, { "PayrollStatus", payrollStatus }, { "PayPeriodDescription", text3 }, { "TransactionDetails", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateBulkAdjustmentMultiTypeTransactionDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus? payrollStatus, string text2, string text3, object value, System.Delegate callback)
        {
            Navigate(nameof(NavigateBulkAdjustmentMultiTypeTransactionDialogView_MV), navigationContext, new Dictionary<string, object> { { "ClientName", text }, { "PayrollStatus", payrollStatus }, { "PayPeriodDescription", text2 }, { "Currency", text3 }, { "TransactionDetails", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateChartDetailAccountsTreeLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Action<object> callback)
        {
            Navigate(nameof(NavigateChartDetailAccountsTreeLookupView), navigationContext, new Dictionary<string, object> { { "Identifier", text }, { "SelectedItemChanged", callback } });
        }

        /// <inheritdoc />
        public void NavigateClosePayrollSummaryDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateClosePayrollSummaryDetailsDialogView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateCreateDirectPaymentInvoiceNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateCreateDirectPaymentInvoiceNavigationView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateCreateDirectPaymentInvoiceNavigationView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateCreateDirectPaymentInvoiceNavigationView_MV), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateCrewAllotmentDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("CrewPayrollAllotmentSummaryView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateCrewAllotmentDetailsView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("CrewPayrollAllotmentSummaryView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateCrewDetailsOffsignersView(string text, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus payrollStatus, System.DateTime dateTime)
        {
            Navigate(nameof(NavigateCrewDetailsOffsignersView), new Dictionary<string, object> { { "FleetId", text }, { "PayrollStatus", payrollStatus }, { "PayrollStartDate", dateTime } });
        }

        /// <inheritdoc />
        public void NavigateCrewExcludeIncludeNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateCrewExcludeIncludeNavigationView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateCrewExcludeIncludeNavigationView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateCrewExcludeIncludeNavigationView_MV), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateCrewExcludeNavigationView_NS(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateCrewExcludeNavigationView_NS), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateCrewSummaryView(object value)
        {
            Navigate("CrewSummaryStartView", value);
        }

        /// <inheritdoc />
        public void NavigateCrewSummaryView_MV(System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateCrewSummaryView_MV), items);
        }

        /// <inheritdoc />
        public void NavigateDuplicateImportAllotments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("DuplicateAllotmentDetailsDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateDuplicateImportAllotments_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("DuplicateAllotmentDetailsDialogView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEditCrewInput(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter parameter)
        {
            Navigate("EditPayrollStaticInputNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEditCrewInput_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter parameter)
        {
            Navigate("EditPayrollStaticInputNavigationView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateExportAllotmentsValidations(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("ExoprtAllotmentsValidationsErrorDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateExportAllotmentsValidations_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("ExoprtAllotmentsValidationsErrorDialogView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateExternalBulkAdjustmentSummaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateExternalBulkAdjustmentSummaryDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateExtraCrewSummaryView_MV(System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateExtraCrewSummaryView_MV), items);
        }

        /// <inheritdoc />
        public void NavigateImportAllotmentsValidation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateImportAllotmentsValidation), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateImportAllotmentsValidation_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("ImportAllotmentsValidationsErrorDialogView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateImportBulkAdjustmentValidation_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateImportBulkAdjustmentValidation_MV), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateImportBulkAdjustmentVallidation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateImportBulkAdjustmentVallidation), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateImportCALNEVIOSeniorityRatePreviewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateImportCALNEVIOSeniorityRatePreviewDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateImportDuplicateBulkAdjustmentDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus? payrollStatus, string text2, string text3, object value, System.Delegate callback)
        {
            Navigate(nameof(NavigateImportDuplicateBulkAdjustmentDialogView), navigationContext, new Dictionary<string, object> { { "ClientName", text }, { "PayrollStatus", payrollStatus }, { "PayPeriodDescription", text2 }, { "Currency", text3 }, { "TransactionDetails", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateImportDuplicateBulkAdjustmentDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus? payrollStatus, string text2, string text3, object value, System.Delegate callback)
        {
            Navigate(nameof(NavigateImportDuplicateBulkAdjustmentDialogView_MV), navigationContext, new Dictionary<string, object> { { "ClientName", text }, { "PayrollStatus", payrollStatus }, { "PayPeriodDescription", text2 }, { "Currency", text3 }, { "TransactionDetails", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateImportMultiTypeBulkAdjustmentVallidation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus? payrollStatus, string text2, string text3, object value, System.Delegate callback)
        {
            Navigate(nameof(NavigateImportMultiTypeBulkAdjustmentVallidation), navigationContext, new Dictionary<string, object> { { "ClientName", text }, { "PayrollStatus", payrollStatus }, { "PayPeriodDescription", text2 }, { "Currency", text3 }, { "TransactionDetails", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateImportMultiTypeBulkAdjustmentVallidation_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus? payrollStatus, string text2, string text3, object value, System.Delegate callback)
        {
            Navigate(nameof(NavigateImportMultiTypeBulkAdjustmentVallidation_MV), navigationContext, new Dictionary<string, object> { { "ClientName", text }, { "PayrollStatus", payrollStatus }, { "PayPeriodDescription", text2 }, { "Currency", text3 }, { "TransactionDetails", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateImportOTHoursFromTADialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateImportOTHoursFromTADialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateMultiServiceCrewSummaryView_MV(System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateMultiServiceCrewSummaryView_MV), items);
        }

        /// <inheritdoc />
        public void NavigateOpenPayrollDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("OpenPayrollPeriodDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateOpenPayrollDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateOpenPayrollDialogView_MV), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigatePayrollStartView(System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigatePayrollStartView), items);
        }

        /// <inheritdoc />
        public void NavigatePostAllotmentView(System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigatePostAllotmentView), items);
        }

        /// <inheritdoc />
        public void NavigatePostAllotmentView_MV(System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("PostAllotmentsView_MV", items);
        }

        /// <inheritdoc />
        public void NavigatePostToAccountView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigatePostToAccountView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigatePostToAccountView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("PostToAccountsNavigationView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateRequestFundPaycenterNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateRequestFundPaycenterNavigationView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateRequestFundPaycenterNavigationView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateRequestFundPaycenterNavigationView_MV), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToAccumulatorHistoryDailog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToAccumulatorHistoryDailog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToAccumulatorHistoryDailog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("AccumulatorHistoryDialogView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToAddEditCrewAccumulatorDetailsDailog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToAddEditCrewAccumulatorDetailsDailog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToAddEditCrewAccumulatorDetailsDailog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("AddEditCrewAccumulatorDetailsDialogView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToAddExtraCrewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToAddExtraCrewDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToAddExtraCrewDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToAddExtraCrewDialogView_MV), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToAllowanceRequestForRevisionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToAllowanceRequestForRevisionDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToCrewTransactionDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToCrewTransactionDetailsDialogView), navigationContext, items);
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
        public void NavigateToEditCrewOpeningBalanceByCrewId_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter parameter)
        {
            Navigate(nameof(NavigateToEditCrewOpeningBalanceByCrewId_MV), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEditExtraCrewInput_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToEditExtraCrewInput_MV), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToExportBulkAdjustmentFileDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToExportBulkAdjustmentFileDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToExportBulkAdjustmentFileDialog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToExportBulkAdjustmentFileDialog_MV), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToExtraCrewLogsDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("GrossPayrollExtraCrewAuditLogView_MV", navigationContext, items);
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
            Navigate("InvalidCrewContractDetailsDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToInvalidCrewContractDailog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("InvalidCrewContractDetailsDialogView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToMissingCrewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToMissingCrewDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToNonApprovedCrewDetailsViewModel_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("NonApprovedCrewDetailsDialogView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToPendingPushToAPSAllotmentsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(NavigateToPendingPushToAPSAllotmentsDialog), navigationContext, text);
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
        public void NavigateToResetPayPeriodValidationErrorDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToResetPayPeriodValidationErrorDialogView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToResetPayPeriodValidationErrorDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToResetPayPeriodValidationErrorDialogView_MV), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToSeniorityRateConfirmationDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToSeniorityRateConfirmationDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToSyncMismatchCrewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("MismatchCrewDetailsDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToSyncMismatchCrewDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("MismatchCrewDetailsDialogView_MV", navigationContext, items);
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
            Navigate("VesselEarnDeductSummaryNavigationView", navigationContext, new GrossPayrollNavParameter { PayPeriodId = value?.ToString(), PayPeriod = text, VesselId = value2?.ToString(), Currency = value3?.ToString() });
        }

        /// <inheritdoc />
        public void NavigateVesselTransactionSummary_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, string text2, string text3)
        {
            Navigate("VesselEarnDeductSummaryNavigationView_MV", navigationContext, new GrossPayrollNavParameter { PayPeriodId = text, PayPeriod = value?.ToString(), VesselId = text2, Currency = text3 });
        }

        /// <inheritdoc />
        public void NavigatetoAddEditAllowanceTemplate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate("AddEditAllowanceMaintainerDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void OpenAwaitingReviewInOffice(string text, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus payrollStatus, System.DateTime dateTime)
        {
            Navigate(nameof(OpenAwaitingReviewInOffice), new Dictionary<string, object> { { "FleetId", text }, { "PayrollStatus", payrollStatus }, { "PayrollStartDate", dateTime } });
        }

        /// <inheritdoc />
        public void OpenOnboardCrewddtailsWithNoContract(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate("OnBoardCrewWithNoContractNavigateDilogView", navigationContext, text);
        }
    }
}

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
            NavigateToView("GrossPayroll", "AddAdjustmentNavigateDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void AddCrewAdjustmentDialog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "AddAdjustmentNavigateDialogView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void AddExtraCrewAdjustmentDialog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "AddExtraCrewAdjustmentDialogView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void BulkAdjustmentNavigateDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "BulkAdjustmentNavigationDilogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void BulkAdjustmentNavigateDialog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "BulkAdjustmentNavigationDilogView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void CrewAllowanceDetailsView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "CrewAllowanceDetailsDialogView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void CrewTransactionDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            NavigateToView("GrossPayroll", "CrewTransactionDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void GrossPayrollAuditLogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "GrossPayrollAuditLogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void GrossPayrollAuditLogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "GrossPayrollAuditLogView_MN", navigationContext, items);
        }

        /// <inheritdoc />
        public void ImportAccountsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("GrossPayroll", "ImportAccountsDialogView", navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigaeToCrewValidationCheckDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "CrewValidationCheckDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateAddEditClientDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, bool flag)
        {
            NavigateToView("GrossPayroll", "AddEditClientSetupNavigationView", navigationContext, new Dictionary<string, object> { { "ClientId", text }, { "IsClientHasMultipleVessel", flag } });
        }

        /// <inheritdoc />
        public void NavigateAddEditCrewInitialBalance(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter parameter)
        {
            NavigateToView("GrossPayroll", "AddEditCrewInitialBalanceView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditCrewInitialBalanceByCrewId_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter parameter)
        {
            NavigateToView("GrossPayroll", "AddEditCrewInitialBalanceByCrewIdView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditPayCenterMaintairDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("GrossPayroll", "AddEditPayCenterMaintairDetailsView", navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateAddEditPayscaleItem(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value = default)
        {
            NavigateToView("GrossPayroll", "PayscaleItemAddEditNavigationView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateBulkAdjustmentMultiTypeTransactionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus? payrollStatus, string text3, object value, System.Delegate callback)
        {
            NavigateToView("GrossPayroll", "BulkAdjustmentMultiTypeTransactionDialogView", navigationContext, new Dictionary<string, object> { { "ClientName", text }, { "CurId", text2 }, { "PayrollStatus", payrollStatus }, { "PayPeriodDescription", text3 }, { "TransactionDetails", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateBulkAdjustmentMultiTypeTransactionDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus? payrollStatus, string text2, string text3, object value, System.Delegate callback)
        {
            NavigateToView("GrossPayroll", "BulkAdjustmentMultiTypeTransactionDialogView_MV", navigationContext, new Dictionary<string, object> { { "ClientName", text }, { "PayrollStatus", payrollStatus }, { "PayPeriodDescription", text2 }, { "Currency", text3 }, { "TransactionDetails", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateChartDetailAccountsTreeLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Action<object> callback)
        {
            NavigateToView("GrossPayroll", "ChartDetailAccountsTreeLookupView", navigationContext, new Dictionary<string, object> { { "Identifier", text }, { "SelectedItemChanged", callback } });
        }

        /// <inheritdoc />
        public void NavigateClosePayrollSummaryDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("GrossPayroll", "ClosePayrollSummaryDetailsDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateCreateDirectPaymentInvoiceNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "CreateDirectPaymentInvoiceNavigationView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateCreateDirectPaymentInvoiceNavigationView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "CreateDirectPaymentInvoiceNavigationView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateCrewAllotmentDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "CrewPayrollAllotmentSummaryView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateCrewAllotmentDetailsView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "CrewPayrollAllotmentSummaryView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateCrewDetailsOffsignersView(string text, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus payrollStatus, System.DateTime dateTime)
        {
            NavigateToView("GrossPayroll", "CrewDetailsOffsignersDetailView", new Dictionary<string, object> { { "FleetId", text }, { "PayrollStatus", payrollStatus }, { "PayrollStartDate", dateTime } });
        }

        /// <inheritdoc />
        public void NavigateCrewExcludeIncludeNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "CrewExcludeIncludeNavigationView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateCrewExcludeIncludeNavigationView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "CrewExcludeIncludeNavigationView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateCrewExcludeNavigationView_NS(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "CrewExcludeNavigationView_NS", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateCrewSummaryView(object value)
        {
            NavigateToView("GrossPayroll", "CrewSummaryStartView", value);
        }

        /// <inheritdoc />
        public void NavigateCrewSummaryView_MV(System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "CrewSummaryStartView_MV", items);
        }

        /// <inheritdoc />
        public void NavigateDuplicateImportAllotments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "DuplicateAllotmentDetailsDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateDuplicateImportAllotments_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "DuplicateAllotmentDetailsDialogView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEditCrewInput(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter parameter)
        {
            NavigateToView("GrossPayroll", "EditPayrollStaticInputNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEditCrewInput_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter parameter)
        {
            NavigateToView("GrossPayroll", "EditPayrollStaticInputNavigationView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateExportAllotmentsValidations(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "ExoprtAllotmentsValidationsErrorDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateExportAllotmentsValidations_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "ExoprtAllotmentsValidationsErrorDialogView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateExternalBulkAdjustmentSummaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "ExternalBulkAdjustmentSummaryDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateExtraCrewSummaryView_MV(System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "ExtraCrewSummaryStartView_MV", items);
        }

        /// <inheritdoc />
        public void NavigateImportAllotmentsValidation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "ImportAllotmentsValidationsErrorDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateImportAllotmentsValidation_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "ImportAllotmentsValidationsErrorDialogView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateImportBulkAdjustmentValidation_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "ImportBulkAdjustmentValidationView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateImportBulkAdjustmentVallidation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "ImportBulkAdjustmentVallidationView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateImportCALNEVIOSeniorityRatePreviewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "ImportCALNEVIOSeniorityRatePreviewDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateImportDuplicateBulkAdjustmentDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus? payrollStatus, string text2, string text3, object value, System.Delegate callback)
        {
            NavigateToView("GrossPayroll", "ImportDuplicateBulkAdjustmentDialogView", navigationContext, new Dictionary<string, object> { { "ClientName", text }, { "PayrollStatus", payrollStatus }, { "PayPeriodDescription", text2 }, { "Currency", text3 }, { "TransactionDetails", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateImportDuplicateBulkAdjustmentDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus? payrollStatus, string text2, string text3, object value, System.Delegate callback)
        {
            NavigateToView("GrossPayroll", "ImportDuplicateBulkAdjustmentDialogView_MV", navigationContext, new Dictionary<string, object> { { "ClientName", text }, { "PayrollStatus", payrollStatus }, { "PayPeriodDescription", text2 }, { "Currency", text3 }, { "TransactionDetails", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateImportMultiTypeBulkAdjustmentVallidation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus? payrollStatus, string text2, string text3, object value, System.Delegate callback)
        {
            NavigateToView("GrossPayroll", "ImportMultiTypeBulkAdjustmentVallidationDialogView", navigationContext, new Dictionary<string, object> { { "ClientName", text }, { "PayrollStatus", payrollStatus }, { "PayPeriodDescription", text2 }, { "Currency", text3 }, { "TransactionDetails", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateImportMultiTypeBulkAdjustmentVallidation_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus? payrollStatus, string text2, string text3, object value, System.Delegate callback)
        {
            NavigateToView("GrossPayroll", "ImportMultiTypeBulkAdjustmentVallidationDialogView_MV", navigationContext, new Dictionary<string, object> { { "ClientName", text }, { "PayrollStatus", payrollStatus }, { "PayPeriodDescription", text2 }, { "Currency", text3 }, { "TransactionDetails", value }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateImportOTHoursFromTADialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "ImportOTHoursFromTADialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateMultiServiceCrewSummaryView_MV(System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "MultiServiceCrewSummaryStartView_MV", items);
        }

        /// <inheritdoc />
        public void NavigateOpenPayrollDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "OpenPayrollPeriodDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateOpenPayrollDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "OpenPayrollPeriodDialogView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigatePayrollStartView(System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "PayrollStartView", items);
        }

        /// <inheritdoc />
        public void NavigatePostAllotmentView(System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "PostAllotmentsView", items);
        }

        /// <inheritdoc />
        public void NavigatePostAllotmentView_MV(System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "PostAllotmentsView_MV", items);
        }

        /// <inheritdoc />
        public void NavigatePostToAccountView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "PostToAccountsNavigationView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigatePostToAccountView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "PostToAccountsNavigationView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateRequestFundPaycenterNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "RequestFundPaycenterNavigationView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateRequestFundPaycenterNavigationView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "RequestFundPaycenterNavigationView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToAccumulatorHistoryDailog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "AccumulatorHistoryDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToAccumulatorHistoryDailog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "AccumulatorHistoryDialogView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToAddEditCrewAccumulatorDetailsDailog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "AddEditCrewAccumulatorDetailsDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToAddEditCrewAccumulatorDetailsDailog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "AddEditCrewAccumulatorDetailsDialogView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToAddExtraCrewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "AddExtraCrewDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToAddExtraCrewDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "AddExtraCrewDialogView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToAllowanceRequestForRevisionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "AllowanceRequestForRevisionDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToCrewTransactionDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "CrewTransactionDetailsDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToEarningsAndContributionsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "ContractualEarningsAndContributionsDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToEarningsAndContributionsDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "ContractualEarningsAndContributionsDialogView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToEditCrewOpeningBalance(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter parameter)
        {
            NavigateToView("GrossPayroll", "EditCrewOpeningBalanceNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEditCrewOpeningBalanceByCrewId_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter parameter)
        {
            NavigateToView("GrossPayroll", "EditCrewOpeningBalanceByCrewIdNavigationView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEditExtraCrewInput_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "ExtraCrewEditStaticInputDialogView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToExportBulkAdjustmentFileDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "ExportBulkAdjustmentFileDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToExportBulkAdjustmentFileDialog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "ExportBulkAdjustmentFileDialogView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToExtraCrewLogsDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "GrossPayrollExtraCrewAuditLogView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToGeneratePayslipPreviewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("GrossPayroll", "GeneratePayslipPreviewDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToImportValidationsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "ImportValidationsDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToInvalidCrewContractDailog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("GrossPayroll", "InvalidCrewContractDetailsDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToInvalidCrewContractDailog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "InvalidCrewContractDetailsDialogView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToMissingCrewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "MissingCrewDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToNonApprovedCrewDetailsViewModel_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "NonApprovedCrewDetailsDialogView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToPendingPushToAPSAllotmentsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("GrossPayroll", "PendingPushToAPSAllotmentsDialogView", navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateToReplaceAccountCodesForFundRequest(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, System.Delegate callback)
        {
            NavigateToView("GrossPayroll", "ReplaceAccountCodesForFundRequestDialogView", navigationContext, new Dictionary<string, object> { { "ChartHeaderId", text }, { "SaveExecuted", callback } });
        }

        /// <inheritdoc />
        public void NavigateToRequestForRevisionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "RequestForRevisionDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToResetPayPeriodValidationErrorDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "ResetPayPeriodValidationErrorDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToResetPayPeriodValidationErrorDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "ResetPayPeriodValidationErrorDialogView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToSeniorityRateConfirmationDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "SeniorityRateConfirmationDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToSyncMismatchCrewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "MismatchCrewDetailsDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToSyncMismatchCrewDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "MismatchCrewDetailsDialogView_MV", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToTimesheetCrewLogsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "TimesheetCrewLogsDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToTimesheetSelectStatusDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("GrossPayroll", "TimesheetSelectStatusDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateVesselTransactionSummary(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, string text, object value2, object value3)
        {
            NavigateToView("GrossPayroll", "VesselEarnDeductSummaryNavigationView", navigationContext, new GrossPayrollNavParameter { PayPeriodId = value?.ToString(), PayPeriod = text, VesselId = value2?.ToString(), Currency = value3?.ToString() });
        }

        /// <inheritdoc />
        public void NavigateVesselTransactionSummary_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, string text2, string text3)
        {
            NavigateToView("GrossPayroll", "VesselEarnDeductSummaryNavigationView_MV", navigationContext, new GrossPayrollNavParameter { PayPeriodId = text, PayPeriod = value?.ToString(), VesselId = text2, Currency = text3 });
        }

        /// <inheritdoc />
        public void NavigatetoAddEditAllowanceTemplate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("GrossPayroll", "AddEditAllowanceMaintainerDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void OpenAwaitingReviewInOffice(string text, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus payrollStatus, System.DateTime dateTime)
        {
            NavigateToView("GrossPayroll", "AwaitingReviewInOfficeView", new Dictionary<string, object> { { "FleetId", text }, { "PayrollStatus", payrollStatus }, { "PayrollStartDate", dateTime } });
        }

        /// <inheritdoc />
        public void OpenOnboardCrewddtailsWithNoContract(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            NavigateToView("GrossPayroll", "OnBoardCrewWithNoContractNavigateDilogView", navigationContext, text);
        }
    }
}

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
        void AddCrewAdjustmentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view AddCrewAdjustmentDialog_MV stands for.
        /// </summary>
        void AddCrewAdjustmentDialog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view AddExtraCrewAdjustmentDialog_MV stands for.
        /// </summary>
        void AddExtraCrewAdjustmentDialog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view BulkAdjustmentNavigateDialog stands for.
        /// </summary>
        void BulkAdjustmentNavigateDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view BulkAdjustmentNavigateDialog_MV stands for.
        /// </summary>
        void BulkAdjustmentNavigateDialog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view CrewAllowanceDetailsView_MV stands for.
        /// </summary>
        void CrewAllowanceDetailsView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view CrewTransactionDetails stands for.
        /// </summary>
        void CrewTransactionDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view GrossPayrollAuditLogView stands for.
        /// </summary>
        void GrossPayrollAuditLogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view GrossPayrollAuditLogView_MV stands for.
        /// </summary>
        void GrossPayrollAuditLogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view ImportAccountsDialogView stands for.
        /// </summary>
        void ImportAccountsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string clientId);

        /// <summary>
        /// Opens the view NavigaeToCrewValidationCheckDialogView stands for.
        /// </summary>
        void NavigaeToCrewValidationCheckDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateAddEditClientDetails stands for.
        /// </summary>
        void NavigateAddEditClientDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string clientId, bool isClientHasMultipleVessel);

        /// <summary>
        /// Opens the view NavigateAddEditCrewInitialBalance stands for.
        /// </summary>
        void NavigateAddEditCrewInitialBalance(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter parameter);

        /// <summary>
        /// Opens the view NavigateAddEditCrewInitialBalanceByCrewId_MV stands for.
        /// </summary>
        void NavigateAddEditCrewInitialBalanceByCrewId_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter parameter);

        /// <summary>
        /// Opens the view NavigateAddEditPayCenterMaintairDetailsView stands for.
        /// </summary>
        void NavigateAddEditPayCenterMaintairDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string cenId);

        /// <summary>
        /// Opens the view NavigateAddEditPayscaleItem stands for.
        /// </summary>
        void NavigateAddEditPayscaleItem(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object payScaleId = default);

        /// <summary>
        /// Opens the view NavigateBulkAdjustmentMultiTypeTransactionDialogView stands for.
        /// </summary>
        void NavigateBulkAdjustmentMultiTypeTransactionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string clientName, string curId, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus? payrollStatus, string payPeriodDescription, object transactionDetails, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateBulkAdjustmentMultiTypeTransactionDialogView_MV stands for.
        /// </summary>
        void NavigateBulkAdjustmentMultiTypeTransactionDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string clientName, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus? payrollStatus, string payPeriodDescription, string currency, object transactionDetails, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateChartDetailAccountsTreeLookupView stands for.
        /// </summary>
        void NavigateChartDetailAccountsTreeLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string identifier, System.Action<object> callback);

        /// <summary>
        /// Opens the view NavigateClosePayrollSummaryDetailsDialogView stands for.
        /// </summary>
        void NavigateClosePayrollSummaryDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateCreateDirectPaymentInvoiceNavigationView stands for.
        /// </summary>
        void NavigateCreateDirectPaymentInvoiceNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateCreateDirectPaymentInvoiceNavigationView_MV stands for.
        /// </summary>
        void NavigateCreateDirectPaymentInvoiceNavigationView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateCrewAllotmentDetailsView stands for.
        /// </summary>
        void NavigateCrewAllotmentDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateCrewAllotmentDetailsView_MV stands for.
        /// </summary>
        void NavigateCrewAllotmentDetailsView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateCrewDetailsOffsignersView stands for.
        /// </summary>
        void NavigateCrewDetailsOffsignersView(string fleetId, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus payrollStatus, System.DateTime payrollStartDate);

        /// <summary>
        /// Opens the view NavigateCrewExcludeIncludeNavigationView stands for.
        /// </summary>
        void NavigateCrewExcludeIncludeNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateCrewExcludeIncludeNavigationView_MV stands for.
        /// </summary>
        void NavigateCrewExcludeIncludeNavigationView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateCrewExcludeNavigationView_NS stands for.
        /// </summary>
        void NavigateCrewExcludeNavigationView_NS(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateCrewSummaryView stands for.
        /// </summary>
        void NavigateCrewSummaryView(object parameter);

        /// <summary>
        /// Opens the view NavigateCrewSummaryView_MV stands for.
        /// </summary>
        void NavigateCrewSummaryView_MV(System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateDuplicateImportAllotments stands for.
        /// </summary>
        void NavigateDuplicateImportAllotments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateDuplicateImportAllotments_MV stands for.
        /// </summary>
        void NavigateDuplicateImportAllotments_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateEditCrewInput stands for.
        /// </summary>
        void NavigateEditCrewInput(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter parameter);

        /// <summary>
        /// Opens the view NavigateEditCrewInput_MV stands for.
        /// </summary>
        void NavigateEditCrewInput_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter parameter);

        /// <summary>
        /// Opens the view NavigateExportAllotmentsValidations stands for.
        /// </summary>
        void NavigateExportAllotmentsValidations(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateExportAllotmentsValidations_MV stands for.
        /// </summary>
        void NavigateExportAllotmentsValidations_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateExternalBulkAdjustmentSummaryDialogView stands for.
        /// </summary>
        void NavigateExternalBulkAdjustmentSummaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateExtraCrewSummaryView_MV stands for.
        /// </summary>
        void NavigateExtraCrewSummaryView_MV(System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateImportAllotmentsValidation stands for.
        /// </summary>
        void NavigateImportAllotmentsValidation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateImportAllotmentsValidation_MV stands for.
        /// </summary>
        void NavigateImportAllotmentsValidation_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateImportBulkAdjustmentValidation_MV stands for.
        /// </summary>
        void NavigateImportBulkAdjustmentValidation_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateImportBulkAdjustmentVallidation stands for.
        /// </summary>
        void NavigateImportBulkAdjustmentVallidation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateImportCALNEVIOSeniorityRatePreviewDialogView stands for.
        /// </summary>
        void NavigateImportCALNEVIOSeniorityRatePreviewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateImportDuplicateBulkAdjustmentDialogView stands for.
        /// </summary>
        void NavigateImportDuplicateBulkAdjustmentDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string clientName, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus? payrollStatus, string payPeriodDescription, string currency, object transactionDetails, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateImportDuplicateBulkAdjustmentDialogView_MV stands for.
        /// </summary>
        void NavigateImportDuplicateBulkAdjustmentDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string clientName, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus? payrollStatus, string payPeriodDescription, string currency, object transactionDetails, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateImportMultiTypeBulkAdjustmentVallidation stands for.
        /// </summary>
        void NavigateImportMultiTypeBulkAdjustmentVallidation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string clientName, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus? payrollStatus, string payPeriodDescription, string currency, object transactionDetails, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateImportMultiTypeBulkAdjustmentVallidation_MV stands for.
        /// </summary>
        void NavigateImportMultiTypeBulkAdjustmentVallidation_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string clientName, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus? payrollStatus, string payPeriodDescription, string currency, object transactionDetails, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateImportOTHoursFromTADialogView stands for.
        /// </summary>
        void NavigateImportOTHoursFromTADialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateMultiServiceCrewSummaryView_MV stands for.
        /// </summary>
        void NavigateMultiServiceCrewSummaryView_MV(System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateOpenPayrollDialogView stands for.
        /// </summary>
        void NavigateOpenPayrollDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateOpenPayrollDialogView_MV stands for.
        /// </summary>
        void NavigateOpenPayrollDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigatePayrollStartView stands for.
        /// </summary>
        void NavigatePayrollStartView(System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigatePostAllotmentView stands for.
        /// </summary>
        void NavigatePostAllotmentView(System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigatePostAllotmentView_MV stands for.
        /// </summary>
        void NavigatePostAllotmentView_MV(System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigatePostToAccountView stands for.
        /// </summary>
        void NavigatePostToAccountView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigatePostToAccountView_MV stands for.
        /// </summary>
        void NavigatePostToAccountView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateRequestFundPaycenterNavigationView stands for.
        /// </summary>
        void NavigateRequestFundPaycenterNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateRequestFundPaycenterNavigationView_MV stands for.
        /// </summary>
        void NavigateRequestFundPaycenterNavigationView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToAccumulatorHistoryDailog stands for.
        /// </summary>
        void NavigateToAccumulatorHistoryDailog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToAccumulatorHistoryDailog_MV stands for.
        /// </summary>
        void NavigateToAccumulatorHistoryDailog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditCrewAccumulatorDetailsDailog stands for.
        /// </summary>
        void NavigateToAddEditCrewAccumulatorDetailsDailog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditCrewAccumulatorDetailsDailog_MV stands for.
        /// </summary>
        void NavigateToAddEditCrewAccumulatorDetailsDailog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToAddExtraCrewDialogView stands for.
        /// </summary>
        void NavigateToAddExtraCrewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToAddExtraCrewDialogView_MV stands for.
        /// </summary>
        void NavigateToAddExtraCrewDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToAllowanceRequestForRevisionDialogView stands for.
        /// </summary>
        void NavigateToAllowanceRequestForRevisionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToCrewTransactionDetailsDialogView stands for.
        /// </summary>
        void NavigateToCrewTransactionDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToEarningsAndContributionsDialogView stands for.
        /// </summary>
        void NavigateToEarningsAndContributionsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToEarningsAndContributionsDialogView_MV stands for.
        /// </summary>
        void NavigateToEarningsAndContributionsDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToEditCrewOpeningBalance stands for.
        /// </summary>
        void NavigateToEditCrewOpeningBalance(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter parameter);

        /// <summary>
        /// Opens the view NavigateToEditCrewOpeningBalanceByCrewId_MV stands for.
        /// </summary>
        void NavigateToEditCrewOpeningBalanceByCrewId_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter parameter);

        /// <summary>
        /// Opens the view NavigateToEditExtraCrewInput_MV stands for.
        /// </summary>
        void NavigateToEditExtraCrewInput_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToExportBulkAdjustmentFileDialog stands for.
        /// </summary>
        void NavigateToExportBulkAdjustmentFileDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToExportBulkAdjustmentFileDialog_MV stands for.
        /// </summary>
        void NavigateToExportBulkAdjustmentFileDialog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToExtraCrewLogsDialogView_MV stands for.
        /// </summary>
        void NavigateToExtraCrewLogsDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToGeneratePayslipPreviewDialog stands for.
        /// </summary>
        void NavigateToGeneratePayslipPreviewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateToImportValidationsDialogView stands for.
        /// </summary>
        void NavigateToImportValidationsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToInvalidCrewContractDailog stands for.
        /// </summary>
        void NavigateToInvalidCrewContractDailog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateToInvalidCrewContractDailog_MV stands for.
        /// </summary>
        void NavigateToInvalidCrewContractDailog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToMissingCrewDialogView stands for.
        /// </summary>
        void NavigateToMissingCrewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToNonApprovedCrewDetailsViewModel_MV stands for.
        /// </summary>
        void NavigateToNonApprovedCrewDetailsViewModel_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToPendingPushToAPSAllotmentsDialog stands for.
        /// </summary>
        void NavigateToPendingPushToAPSAllotmentsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string clientId);

        /// <summary>
        /// Opens the view NavigateToReplaceAccountCodesForFundRequest stands for.
        /// </summary>
        void NavigateToReplaceAccountCodesForFundRequest(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string chartHeaderId, System.Delegate callback);

        /// <summary>
        /// Opens the view NavigateToRequestForRevisionDialogView stands for.
        /// </summary>
        void NavigateToRequestForRevisionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToResetPayPeriodValidationErrorDialogView stands for.
        /// </summary>
        void NavigateToResetPayPeriodValidationErrorDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToResetPayPeriodValidationErrorDialogView_MV stands for.
        /// </summary>
        void NavigateToResetPayPeriodValidationErrorDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToSeniorityRateConfirmationDialog stands for.
        /// </summary>
        void NavigateToSeniorityRateConfirmationDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToSyncMismatchCrewDialogView stands for.
        /// </summary>
        void NavigateToSyncMismatchCrewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToSyncMismatchCrewDialogView_MV stands for.
        /// </summary>
        void NavigateToSyncMismatchCrewDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToTimesheetCrewLogsDialogView stands for.
        /// </summary>
        void NavigateToTimesheetCrewLogsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToTimesheetSelectStatusDialogView stands for.
        /// </summary>
        void NavigateToTimesheetSelectStatusDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateVesselTransactionSummary stands for.
        /// </summary>
        void NavigateVesselTransactionSummary(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object payPeriodId, string payPeriod, object vesselId, object currency);

        /// <summary>
        /// Opens the view NavigateVesselTransactionSummary_MV stands for.
        /// </summary>
        void NavigateVesselTransactionSummary_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string payPeriodId, object payPeriod, string vesselId, string currency);

        /// <summary>
        /// Opens the view NavigatetoAddEditAllowanceTemplate stands for.
        /// </summary>
        void NavigatetoAddEditAllowanceTemplate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view OpenAwaitingReviewInOffice stands for.
        /// </summary>
        void OpenAwaitingReviewInOffice(string fleetId, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus payrollStatus, System.DateTime payrollStartDate);

        /// <summary>
        /// Opens the view OpenOnboardCrewddtailsWithNoContract stands for.
        /// </summary>
        void OpenOnboardCrewddtailsWithNoContract(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselName);
    }
}

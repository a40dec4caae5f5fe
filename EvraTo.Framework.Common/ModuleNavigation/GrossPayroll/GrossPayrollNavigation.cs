/*
 * Forwards every request of the GrossPayroll area to the inherited NavigateToView, always naming
 * "GrossPayroll" as the area, the same string the constructor hands the base class. Most methods
 * take a navigation context and pass the caller's parameter through unchanged. A smaller set
 * builds an object-valued dictionary or a GrossPayrollNavParameter from separate arguments, and
 * nine use the overload without a context. Many methods come in pairs, a plain one and an _MV one,
 * that usually pass the same parameter shape to two differently named views. The class has no
 * fields, so each call depends only on its arguments.
 */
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
        public void AddCrewAdjustmentDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary reference goes straight through and nothing here adds keys,
            // so its contents are exactly what the caller built.
            NavigateToView("GrossPayroll", "AddAdjustmentNavigateDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void AddCrewAdjustmentDialog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Same parameter as the method above; only the view name differs, by its _MV suffix.
            NavigateToView("GrossPayroll", "AddAdjustmentNavigateDialogView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void AddExtraCrewAdjustmentDialog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // This _MV method has no plain counterpart in this class.
            NavigateToView("GrossPayroll", "AddExtraCrewAdjustmentDialogView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void BulkAdjustmentNavigateDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The view name uses "Navigation" where the method says "Navigate", so a search for
            // the method name won't find the view string.
            NavigateToView("GrossPayroll", "BulkAdjustmentNavigationDilogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void BulkAdjustmentNavigateDialog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // _MV twin of the bulk adjustment dialog, passing the caller's dictionary unchanged.
            NavigateToView("GrossPayroll", "BulkAdjustmentNavigationDilogView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void CrewAllowanceDetailsView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The method name ends in "View_MV", while the view string is
            // "CrewAllowanceDetailsDialogView_MV".
            NavigateToView("GrossPayroll", "CrewAllowanceDetailsDialogView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void CrewTransactionDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Opens the same view string as NavigateToCrewTransactionDetailsDialogView further
            // down. This method accepts any object, while that one takes a dictionary.
            NavigateToView("GrossPayroll", "CrewTransactionDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void GrossPayrollAuditLogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Method name and view name are identical here; the parameter is passed through.
            NavigateToView("GrossPayroll", "GrossPayrollAuditLogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void GrossPayrollAuditLogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("GrossPayroll", "GrossPayrollAuditLogView_MN", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void ImportAccountsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string clientId)
        {
            // The client id string itself is the whole parameter, not wrapped in a dictionary.
            // NavigateToPendingPushToAPSAllotmentsDialog uses the same plain-string form.
            NavigateToView("GrossPayroll", "ImportAccountsDialogView", navigationContext, clientId);
        }

        /// <inheritdoc />
        public void NavigaeToCrewValidationCheckDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary to "CrewValidationCheckDialogView".
            NavigateToView("GrossPayroll", "CrewValidationCheckDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditClientDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string clientId, bool isClientHasMultipleVessel)
        {
            // Builds an object-valued dictionary with keys "ClientId" and
            // "IsClientHasMultipleVessel", with the bool boxed. A null clientId is stored as a
            // null value, not left out.
            NavigateToView("GrossPayroll", "AddEditClientSetupNavigationView", navigationContext, new Dictionary<string, object> { { "ClientId", clientId }, { "IsClientHasMultipleVessel", isClientHasMultipleVessel } });
        }

        /// <inheritdoc />
        public void NavigateAddEditCrewInitialBalance(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter parameter)
        {
            // Passes the GrossPayrollNavParameter as one object. Anything the caller left unset
            // keeps its default: null strings, PayDays 0, HasCrewListAccess false.
            NavigateToView("GrossPayroll", "AddEditCrewInitialBalanceView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditCrewInitialBalanceByCrewId_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter parameter)
        {
            // _MV variant taking the same typed parameter. Its view string includes "ByCrewId",
            // like the method name.
            NavigateToView("GrossPayroll", "AddEditCrewInitialBalanceByCrewIdView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditPayCenterMaintairDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string cenId)
        {
            // cenId is passed as the bare parameter, in the same way as the client id methods.
            NavigateToView("GrossPayroll", "AddEditPayCenterMaintairDetailsView", navigationContext, cenId);
        }

        /// <inheritdoc />
        public void NavigateAddEditPayscaleItem(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object payScaleId = default)
        {
            // payScaleId defaults to null, so a call without it passes a null parameter.
            NavigateToView("GrossPayroll", "PayscaleItemAddEditNavigationView", navigationContext, payScaleId);
        }

        /// <inheritdoc />
        public void NavigateBulkAdjustmentMultiTypeTransactionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string clientName, string curId, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus? payrollStatus, string payPeriodDescription, object transactionDetails, System.Delegate callback)
        {
            // Builds six keys from separate arguments. A null payrollStatus boxes to null, and a
            // set one boxes to the enum value itself. The callback goes under "Action". Example:
            // curId "C1" and no status give {"ClientName":…, "CurId":"C1", "PayrollStatus":null,
            // …, "Action":callback}.
            NavigateToView("GrossPayroll", "BulkAdjustmentMultiTypeTransactionDialogView", navigationContext, new Dictionary<string, object> { { "ClientName", clientName }, { "CurId", curId }, { "PayrollStatus", payrollStatus }, { "PayPeriodDescription", payPeriodDescription }, { "TransactionDetails", transactionDetails }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateBulkAdjustmentMultiTypeTransactionDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string clientName, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus? payrollStatus, string payPeriodDescription, string currency, object transactionDetails, System.Delegate callback)
        {
            // Unlike the plain method above, this one has no "CurId" key and carries "Currency"
            // instead. Its argument order also differs: currency comes after payPeriodDescription.
            NavigateToView("GrossPayroll", "BulkAdjustmentMultiTypeTransactionDialogView_MV", navigationContext, new Dictionary<string, object> { { "ClientName", clientName }, { "PayrollStatus", payrollStatus }, { "PayPeriodDescription", payPeriodDescription }, { "Currency", currency }, { "TransactionDetails", transactionDetails }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateChartDetailAccountsTreeLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string identifier, System.Action<object> callback)
        {
            // The Action<object> is stored under "SelectedItemChanged", not "Action" as in the
            // other callback methods. The identifier string goes under "Identifier".
            NavigateToView("GrossPayroll", "ChartDetailAccountsTreeLookupView", navigationContext, new Dictionary<string, object> { { "Identifier", identifier }, { "SelectedItemChanged", callback } });
        }

        /// <inheritdoc />
        public void NavigateClosePayrollSummaryDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Any object is accepted and passed unchanged.
            NavigateToView("GrossPayroll", "ClosePayrollSummaryDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCreateDirectPaymentInvoiceNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary goes through unchanged to the invoice view.
            NavigateToView("GrossPayroll", "CreateDirectPaymentInvoiceNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCreateDirectPaymentInvoiceNavigationView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // _MV twin with the same dictionary parameter.
            NavigateToView("GrossPayroll", "CreateDirectPaymentInvoiceNavigationView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCrewAllotmentDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The view string names an allotment summary, while the method says allotment details.
            NavigateToView("GrossPayroll", "CrewPayrollAllotmentSummaryView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCrewAllotmentDetailsView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // _MV twin passing the same dictionary.
            NavigateToView("GrossPayroll", "CrewPayrollAllotmentSummaryView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCrewDetailsOffsignersView(string fleetId, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus payrollStatus, System.DateTime payrollStartDate)
        {
            // Uses the overload without a navigation context. The enum and DateTime parameters are
            // value types boxed into the dictionary, so neither can be null here, unlike the
            // nullable status in the dialog builders.
            NavigateToView("GrossPayroll", "CrewDetailsOffsignersDetailView", new Dictionary<string, object> { { "FleetId", fleetId }, { "PayrollStatus", payrollStatus }, { "PayrollStartDate", payrollStartDate } });
        }

        /// <inheritdoc />
        public void NavigateCrewExcludeIncludeNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary to the exclude/include view.
            NavigateToView("GrossPayroll", "CrewExcludeIncludeNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCrewExcludeIncludeNavigationView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // _MV twin with the same dictionary.
            NavigateToView("GrossPayroll", "CrewExcludeIncludeNavigationView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCrewExcludeNavigationView_NS(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Both method and view carry an _NS suffix, and this method has no plain twin in this
            // class.
            NavigateToView("GrossPayroll", "CrewExcludeNavigationView_NS", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCrewSummaryView(object parameter)
        {
            // No context. Any object is accepted here, while the _MV twin below requires a
            // dictionary.
            NavigateToView("GrossPayroll", "CrewSummaryStartView", parameter);
        }

        /// <inheritdoc />
        public void NavigateCrewSummaryView_MV(System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // No context; takes a dictionary and opens the _MV summary start view.
            NavigateToView("GrossPayroll", "CrewSummaryStartView_MV", parameter);
        }

        /// <inheritdoc />
        public void NavigateDuplicateImportAllotments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The view string names duplicate allotment details, while the method name speaks of
            // duplicate import allotments.
            NavigateToView("GrossPayroll", "DuplicateAllotmentDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateDuplicateImportAllotments_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // _MV twin with the same dictionary.
            NavigateToView("GrossPayroll", "DuplicateAllotmentDetailsDialogView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEditCrewInput(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter parameter)
        {
            // Passes the typed GrossPayrollNavParameter to a view named for payroll static input,
            // not crew input.
            NavigateToView("GrossPayroll", "EditPayrollStaticInputNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEditCrewInput_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter parameter)
        {
            // _MV twin with the same typed parameter.
            NavigateToView("GrossPayroll", "EditPayrollStaticInputNavigationView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateExportAllotmentsValidations(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The view string names an error dialog for export allotment validations and passes
            // the dictionary through.
            NavigateToView("GrossPayroll", "ExoprtAllotmentsValidationsErrorDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateExportAllotmentsValidations_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // _MV twin with the same dictionary.
            NavigateToView("GrossPayroll", "ExoprtAllotmentsValidationsErrorDialogView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateExternalBulkAdjustmentSummaryDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // No _MV twin of this method exists in this class.
            NavigateToView("GrossPayroll", "ExternalBulkAdjustmentSummaryDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateExtraCrewSummaryView_MV(System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // No context. Only an _MV form of the extra crew summary exists here.
            NavigateToView("GrossPayroll", "ExtraCrewSummaryStartView_MV", parameter);
        }

        /// <inheritdoc />
        public void NavigateImportAllotmentsValidation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The view string is the plural "ValidationsErrorDialogView" form, while the method
            // name is singular.
            NavigateToView("GrossPayroll", "ImportAllotmentsValidationsErrorDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateImportAllotmentsValidation_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // _MV twin with the same dictionary.
            NavigateToView("GrossPayroll", "ImportAllotmentsValidationsErrorDialogView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateImportBulkAdjustmentValidation_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The view strings of this method and the next are spelled differently from each
            // other, so each must be matched as written.
            NavigateToView("GrossPayroll", "ImportBulkAdjustmentValidationView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateImportBulkAdjustmentVallidation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Plain counterpart of the method above; passes the caller's dictionary.
            NavigateToView("GrossPayroll", "ImportBulkAdjustmentVallidationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateImportCALNEVIOSeniorityRatePreviewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary through unchanged.
            NavigateToView("GrossPayroll", "ImportCALNEVIOSeniorityRatePreviewDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateImportDuplicateBulkAdjustmentDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string clientName, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus? payrollStatus, string payPeriodDescription, string currency, object transactionDetails, System.Delegate callback)
        {
            // Uses the same six keys as BulkAdjustmentMultiTypeTransactionDialogView_MV, with
            // "Currency" and without "CurId".
            NavigateToView("GrossPayroll", "ImportDuplicateBulkAdjustmentDialogView", navigationContext, new Dictionary<string, object> { { "ClientName", clientName }, { "PayrollStatus", payrollStatus }, { "PayPeriodDescription", payPeriodDescription }, { "Currency", currency }, { "TransactionDetails", transactionDetails }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateImportDuplicateBulkAdjustmentDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string clientName, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus? payrollStatus, string payPeriodDescription, string currency, object transactionDetails, System.Delegate callback)
        {
            // Builds the same dictionary as the method above; only the view name differs.
            NavigateToView("GrossPayroll", "ImportDuplicateBulkAdjustmentDialogView_MV", navigationContext, new Dictionary<string, object> { { "ClientName", clientName }, { "PayrollStatus", payrollStatus }, { "PayPeriodDescription", payPeriodDescription }, { "Currency", currency }, { "TransactionDetails", transactionDetails }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateImportMultiTypeBulkAdjustmentVallidation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string clientName, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus? payrollStatus, string payPeriodDescription, string currency, object transactionDetails, System.Delegate callback)
        {
            // Same six-key dictionary again, opened into the multi-type validation dialog.
            NavigateToView("GrossPayroll", "ImportMultiTypeBulkAdjustmentVallidationDialogView", navigationContext, new Dictionary<string, object> { { "ClientName", clientName }, { "PayrollStatus", payrollStatus }, { "PayPeriodDescription", payPeriodDescription }, { "Currency", currency }, { "TransactionDetails", transactionDetails }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateImportMultiTypeBulkAdjustmentVallidation_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string clientName, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus? payrollStatus, string payPeriodDescription, string currency, object transactionDetails, System.Delegate callback)
        {
            // _MV twin of the method above with an identical dictionary.
            NavigateToView("GrossPayroll", "ImportMultiTypeBulkAdjustmentVallidationDialogView_MV", navigationContext, new Dictionary<string, object> { { "ClientName", clientName }, { "PayrollStatus", payrollStatus }, { "PayPeriodDescription", payPeriodDescription }, { "Currency", currency }, { "TransactionDetails", transactionDetails }, { "Action", callback } });
        }

        /// <inheritdoc />
        public void NavigateImportOTHoursFromTADialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary to the OT hours import dialog.
            NavigateToView("GrossPayroll", "ImportOTHoursFromTADialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateMultiServiceCrewSummaryView_MV(System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // No context; only an _MV form exists here.
            NavigateToView("GrossPayroll", "MultiServiceCrewSummaryStartView_MV", parameter);
        }

        /// <inheritdoc />
        public void NavigateOpenPayrollDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The view string names an open payroll period dialog, while the method omits
            // "Period".
            NavigateToView("GrossPayroll", "OpenPayrollPeriodDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateOpenPayrollDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // _MV twin with the same dictionary.
            NavigateToView("GrossPayroll", "OpenPayrollPeriodDialogView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigatePayrollStartView(System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // No context, and no _MV twin in this class.
            NavigateToView("GrossPayroll", "PayrollStartView", parameter);
        }

        /// <inheritdoc />
        public void NavigatePostAllotmentView(System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // No context; the view string uses the plural "PostAllotmentsView".
            NavigateToView("GrossPayroll", "PostAllotmentsView", parameter);
        }

        /// <inheritdoc />
        public void NavigatePostAllotmentView_MV(System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // No context; _MV twin of the method above.
            NavigateToView("GrossPayroll", "PostAllotmentsView_MV", parameter);
        }

        /// <inheritdoc />
        public void NavigatePostToAccountView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The view string is "PostToAccountsNavigationView", plural and with "Navigation".
            NavigateToView("GrossPayroll", "PostToAccountsNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigatePostToAccountView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // _MV twin with the same dictionary.
            NavigateToView("GrossPayroll", "PostToAccountsNavigationView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateRequestFundPaycenterNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary to the paycenter fund request view.
            NavigateToView("GrossPayroll", "RequestFundPaycenterNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateRequestFundPaycenterNavigationView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // _MV twin with the same dictionary.
            NavigateToView("GrossPayroll", "RequestFundPaycenterNavigationView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAccumulatorHistoryDailog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The method name and view string spell "dialog" differently; the view string is
            // "AccumulatorHistoryDialogView".
            NavigateToView("GrossPayroll", "AccumulatorHistoryDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAccumulatorHistoryDailog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // _MV twin with the same dictionary.
            NavigateToView("GrossPayroll", "AccumulatorHistoryDialogView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditCrewAccumulatorDetailsDailog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the dictionary to "AddEditCrewAccumulatorDetailsDialogView".
            NavigateToView("GrossPayroll", "AddEditCrewAccumulatorDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditCrewAccumulatorDetailsDailog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // _MV twin with the same dictionary.
            NavigateToView("GrossPayroll", "AddEditCrewAccumulatorDetailsDialogView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddExtraCrewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary to the add extra crew dialog.
            NavigateToView("GrossPayroll", "AddExtraCrewDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddExtraCrewDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // _MV twin with the same dictionary.
            NavigateToView("GrossPayroll", "AddExtraCrewDialogView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAllowanceRequestForRevisionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary unchanged.
            NavigateToView("GrossPayroll", "AllowanceRequestForRevisionDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCrewTransactionDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Same view string as CrewTransactionDetails above, reached here with a dictionary
            // instead of any object.
            NavigateToView("GrossPayroll", "CrewTransactionDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEarningsAndContributionsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The view string adds a "Contractual" prefix that the method name lacks.
            NavigateToView("GrossPayroll", "ContractualEarningsAndContributionsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEarningsAndContributionsDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // _MV twin with the same dictionary.
            NavigateToView("GrossPayroll", "ContractualEarningsAndContributionsDialogView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEditCrewOpeningBalance(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter parameter)
        {
            // Passes the typed GrossPayrollNavParameter to "EditCrewOpeningBalanceNavigationView".
            NavigateToView("GrossPayroll", "EditCrewOpeningBalanceNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEditCrewOpeningBalanceByCrewId_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.GrossPayroll.GrossPayrollNavParameter parameter)
        {
            // _MV twin with the typed parameter; both names include "ByCrewId".
            NavigateToView("GrossPayroll", "EditCrewOpeningBalanceByCrewIdNavigationView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEditExtraCrewInput_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Opens "ExtraCrewEditStaticInputDialogView_MV", whose word order differs from the
            // method name.
            NavigateToView("GrossPayroll", "ExtraCrewEditStaticInputDialogView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToExportBulkAdjustmentFileDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary to the export dialog.
            NavigateToView("GrossPayroll", "ExportBulkAdjustmentFileDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToExportBulkAdjustmentFileDialog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // _MV twin with the same dictionary.
            NavigateToView("GrossPayroll", "ExportBulkAdjustmentFileDialogView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToExtraCrewLogsDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The method speaks of logs, but the view string is the extra crew audit log view.
            NavigateToView("GrossPayroll", "GrossPayrollExtraCrewAuditLogView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToGeneratePayslipPreviewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Any object is accepted and passed unchanged to the payslip preview dialog.
            NavigateToView("GrossPayroll", "GeneratePayslipPreviewDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToImportValidationsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary unchanged.
            NavigateToView("GrossPayroll", "ImportValidationsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToInvalidCrewContractDailog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Any object is accepted here, while the _MV twin below requires a dictionary.
            NavigateToView("GrossPayroll", "InvalidCrewContractDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToInvalidCrewContractDailog_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // _MV twin taking a dictionary.
            NavigateToView("GrossPayroll", "InvalidCrewContractDetailsDialogView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMissingCrewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary to the missing crew dialog.
            NavigateToView("GrossPayroll", "MissingCrewDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToNonApprovedCrewDetailsViewModel_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The method name ends in "ViewModel_MV", but the string passed is the view name
            // "NonApprovedCrewDetailsDialogView_MV".
            NavigateToView("GrossPayroll", "NonApprovedCrewDetailsDialogView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPendingPushToAPSAllotmentsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string clientId)
        {
            // clientId is the bare parameter, not placed in a dictionary.
            NavigateToView("GrossPayroll", "PendingPushToAPSAllotmentsDialogView", navigationContext, clientId);
        }

        /// <inheritdoc />
        public void NavigateToReplaceAccountCodesForFundRequest(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string chartHeaderId, System.Delegate callback)
        {
            // Uses keys "ChartHeaderId" and "SaveExecuted". The callback goes under
            // "SaveExecuted", not "Action".
            NavigateToView("GrossPayroll", "ReplaceAccountCodesForFundRequestDialogView", navigationContext, new Dictionary<string, object> { { "ChartHeaderId", chartHeaderId }, { "SaveExecuted", callback } });
        }

        /// <inheritdoc />
        public void NavigateToRequestForRevisionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary unchanged.
            NavigateToView("GrossPayroll", "RequestForRevisionDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToResetPayPeriodValidationErrorDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary to the reset pay period validation dialog.
            NavigateToView("GrossPayroll", "ResetPayPeriodValidationErrorDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToResetPayPeriodValidationErrorDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // _MV twin with the same dictionary.
            NavigateToView("GrossPayroll", "ResetPayPeriodValidationErrorDialogView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSeniorityRateConfirmationDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary unchanged.
            NavigateToView("GrossPayroll", "SeniorityRateConfirmationDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSyncMismatchCrewDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The method speaks of sync mismatch, while the view string is
            // "MismatchCrewDetailsDialogView".
            NavigateToView("GrossPayroll", "MismatchCrewDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSyncMismatchCrewDialogView_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // _MV twin with the same dictionary.
            NavigateToView("GrossPayroll", "MismatchCrewDetailsDialogView_MV", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToTimesheetCrewLogsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary to the timesheet crew logs dialog.
            NavigateToView("GrossPayroll", "TimesheetCrewLogsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToTimesheetSelectStatusDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary unchanged.
            NavigateToView("GrossPayroll", "TimesheetSelectStatusDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVesselTransactionSummary(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object payPeriodId, string payPeriod, object vesselId, object currency)
        {
            // Converts the three object arguments with ?.ToString(); null stays null and an int 12
            // becomes "12". payPeriod is already a string. All other GrossPayrollNavParameter
            // properties keep their defaults, and the parameter is the typed object, not a
            // dictionary.
            NavigateToView("GrossPayroll", "VesselEarnDeductSummaryNavigationView", navigationContext, new GrossPayrollNavParameter { PayPeriodId = payPeriodId?.ToString(), PayPeriod = payPeriod, VesselId = vesselId?.ToString(), Currency = currency?.ToString() });
        }

        /// <inheritdoc />
        public void NavigateVesselTransactionSummary_MV(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string payPeriodId, object payPeriod, string vesselId, string currency)
        {
            // The _MV twin reverses the types: the id and currency strings are copied directly,
            // while payPeriod is an object converted with ?.ToString().
            NavigateToView("GrossPayroll", "VesselEarnDeductSummaryNavigationView_MV", navigationContext, new GrossPayrollNavParameter { PayPeriodId = payPeriodId, PayPeriod = payPeriod?.ToString(), VesselId = vesselId, Currency = currency });
        }

        /// <inheritdoc />
        public void NavigatetoAddEditAllowanceTemplate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Any object is accepted and passed to "AddEditAllowanceMaintainerDialogView".
            NavigateToView("GrossPayroll", "AddEditAllowanceMaintainerDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void OpenAwaitingReviewInOffice(string fleetId, EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus payrollStatus, System.DateTime payrollStartDate)
        {
            // Same three-key dictionary and context-free overload as
            // NavigateCrewDetailsOffsignersView; only the view differs.
            NavigateToView("GrossPayroll", "AwaitingReviewInOfficeView", new Dictionary<string, object> { { "FleetId", fleetId }, { "PayrollStatus", payrollStatus }, { "PayrollStartDate", payrollStartDate } });
        }

        /// <inheritdoc />
        public void OpenOnboardCrewddtailsWithNoContract(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselName)
        {
            // The vessel name string is the whole parameter, not placed in a dictionary.
            NavigateToView("GrossPayroll", "OnBoardCrewWithNoContractNavigateDilogView", navigationContext, vesselName);
        }
    }
}

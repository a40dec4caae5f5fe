/*
 * Registers the gross payroll module with its framework: it builds a module descriptor (name, icon
 * resource and a flag) and pairs each screen's view type with its view-model type under a string
 * key. GetModuleInfo and RegisterViews override members of BaseModuleInit, so when they run is
 * decided outside this class; nothing here calls them. Every registration passes the module name
 * "GrossPayroll" and a key that in nearly every case equals the view type's simple name. The
 * registrations form three families: single-vessel screens from the View and ViewModel namespaces,
 * multi-vessel screens from MultipleVessel, and a client variant from Cyvofen.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;


using EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll;
using EvraTo.Framework.GrossPayroll.MultipleVessel.View.AuditLog;
using EvraTo.Framework.GrossPayroll.View.Start.AuditLog;

using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll;
using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.AuditLog;

using EvraTo.Framework.GrossPayroll.Cyvofen.View.Payroll;
using EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Payroll;


namespace EvraTo.Framework.GrossPayroll
{
    /// <summary>
    /// ModuleInit holds no fields and no state. It contributes only the two overrides, so every
    /// screen this module exposes is added as a call in RegisterViews. Any change to the module's
    /// identity or icon goes through GetModuleInfo.
    /// </summary>
    public class ModuleInit : BaseModuleInit
    {
        /// <summary>
        /// Builds a new ModuleInfo on each call rather than keeping one. The file imports
        /// Common.Model.Icons but not Common.Model, so the return type and the constructor are
        /// written with the full EvraTo.Framework.Common.Model prefix to reach this ModuleInfo
        /// type.
        /// </summary>
        protected override EvraTo.Framework.Common.Model.ModuleInfo GetModuleInfo()
        {
            // The first argument, "GrossPayroll", is the same string that every RegisterView call
            // below passes as its module name. Renaming it here alone would leave all the
            // registrations under the old name. The icon is given by the resource key string
            // "GrossPayableGeometry" through ResourceIcon from the imported Icons namespace.
            return new EvraTo.Framework.Common.Model.ModuleInfo("GrossPayroll", new ResourceIcon("GrossPayableGeometry"), false);
        }

        /// <summary>
        /// Each call has the form RegisterView&lt;TView, TViewModel&gt;(moduleName, key): the type
        /// arguments name the view class and the view-model class paired with it, and the second
        /// string is the key that pair is filed under. Names such as View.Start...,
        /// ViewModel.Start... and MultipleVessel... are partly qualified. C# resolves them against
        /// the enclosing namespace EvraTo.Framework.GrossPayroll before it consults the using
        /// directives, so View.Start.Payroll.PayrollStartView means
        /// EvraTo.Framework.GrossPayroll.View.Start.Payroll.PayrollStartView. No call here uses
        /// another call's result.
        /// </summary>
        public override void RegisterViews(IModuleService moduleService)
        {
            // The single-vessel screens begin here. Their views come from the View namespace and
            // their view models from the parallel ViewModel namespace, and their keys carry no
            // suffix. Sub-namespaces (Start, Start.Maintainer, Start.Payroll, Start.Reports,
            // Start.Operations, Lookups) are mirrored on both sides, so a view under
            // View.Start.Payroll pairs with a view model under ViewModel.Start.Payroll. Keep that
            // mirror when adding a screen; one extra-crew audit-log registration further down
            // breaks it.
            moduleService.RegisterView<View.Start.GrossPayrollStartView, ViewModel.Start.GrossPayrollStartViewModel>("GrossPayroll", "GrossPayrollStartView");
            // Client-setup and payscale-item maintainer screens come from View.Start.Maintainer.
            // The pay-center and allowance maintainers use the same pattern but are registered
            // further down, not beside these.
            moduleService.RegisterView<View.Start.Maintainer.ClientSetup.AddEditClientSetupNavigationView, ViewModel.Start.Maintainer.ClientSetup.AddEditClientSetupNavigationViewModel>("GrossPayroll", "AddEditClientSetupNavigationView");
            moduleService.RegisterView<View.Start.PayscaleItemView, ViewModel.Start.PayscaleItemViewModel>("GrossPayroll", "PayscaleItemView");
            moduleService.RegisterView<View.Start.Maintainer.PayscaleItem.PayscaleItemsMaintainerView, ViewModel.Start.Maintainer.PayscaleItem.PayscaleItemsMaintainerViewModel>("GrossPayroll", "PayscaleItemsMaintainerView");
            moduleService.RegisterView<View.Start.Maintainer.ClientSetup.ClientSetupMaintainerStartView, ViewModel.Start.Maintainer.ClientSetup.ClientSetupMaintainerStartViewModel>("GrossPayroll", "ClientSetupMaintainerStartView");
            moduleService.RegisterView<View.Start.Maintainer.PayscaleItem.PayscaleItemAddEditNavigationView, ViewModel.Start.Maintainer.PayscaleItem.PayscaleItemAddEditNavigationViewModel>("GrossPayroll", "PayscaleItemAddEditNavigationView");
            // The unsuffixed payroll start screen. The multi-vessel PayrollStartView_MV and the
            // Cyvofen PayrollStartView_NS share its base name but are registered as distinct type
            // pairs under distinct keys.
            moduleService.RegisterView<View.Start.Payroll.PayrollStartView, ViewModel.Start.Payroll.PayrollStartViewModel>("GrossPayroll", "PayrollStartView");
            moduleService.RegisterView<View.Start.AwaitingReviewInOfficeView, ViewModel.Start.AwaitingReviewInOfficeViewModel>("GrossPayroll", "AwaitingReviewInOfficeView");
            // Keys are string literals, not nameof(...) expressions. Renaming a view class
            // therefore leaves its key unchanged, and a key that differs from the class name still
            // compiles. Anything that asks for a screen by key must use the literal exactly as
            // written here.
            moduleService.RegisterView<View.Start.OnBoardCrewWithNoContractNavigateDilogView, ViewModel.Start.OnBoardCrewWithNoContractNavigateDilogViewModel>("GrossPayroll", "OnBoardCrewWithNoContractNavigateDilogView");
            moduleService.RegisterView<View.Start.CrewEarningAndDedutionDetailsView, ViewModel.Start.CrewEarningAndDedutionDetailsViewModel>("GrossPayroll", "CrewEarningAndDedutionDetailsView");
            moduleService.RegisterView<View.Start.BulkAdjustmentNavigationDilogView, ViewModel.Start.BulkAdjustmentNavigationDilogViewModel>("GrossPayroll", "BulkAdjustmentNavigationDilogView");
            moduleService.RegisterView<View.Start.AddAdjustmentNavigateDialogView, ViewModel.Start.AddAdjustmentNavigateDialogViewModel>("GrossPayroll", "AddAdjustmentNavigateDialogView");
            moduleService.RegisterView<View.Start.CrewTransactionStatementView, ViewModel.Start.CrewTransactionStatementViewModel>("GrossPayroll", "CrewTransactionStatementView");
            moduleService.RegisterView<View.Start.Payroll.VesselEarnDeductSummaryNavigationView, ViewModel.Start.Payroll.VesselEarnDeductSummaryNavigationViewModel>("GrossPayroll", "VesselEarnDeductSummaryNavigationView");
            moduleService.RegisterView<View.Start.Payroll.OpenPayrollPeriodDialogView, ViewModel.Start.Payroll.OpenPayrollPeriodDialogViewModel>("GrossPayroll", "OpenPayrollPeriodDialogView");
            // The single-vessel audit log. Its multi-vessel counterpart pairs
            // GrossPayrollAuditLogView_MV with GrossPayrollAuditLogViewModel_MV from the
            // MultipleVessel.AuditLog namespaces. Separate extra-crew audit-log pairs are
            // registered further down.
            moduleService.RegisterView<View.Start.AuditLog.GrossPayrollAuditLogView, ViewModel.Start.AuditLog.GrossPayrollAuditLogViewModel>("GrossPayroll", "GrossPayrollAuditLogView");
            moduleService.RegisterView<View.Start.Payroll.CrewSummaryDialogView, ViewModel.Start.Payroll.CrewSummaryDialogViewModel>("GrossPayroll", "CrewSummaryDialogView");
            moduleService.RegisterView<View.Start.CrewDetailsOffsignersDetailView, ViewModel.Start.CrewDetailsOffsignersDetailViewModel>("GrossPayroll", "CrewDetailsOffsignersDetailView");
            // Report dialogs come from the Start.Reports namespaces. The drill-down start,
            // month-analysis and summary-of-accounts screens below are registered from the same
            // namespaces.
            moduleService.RegisterView<View.Start.Reports.PayItemSummaryDialogView, ViewModel.Start.Reports.PayItemSummaryDialogViewModel>("GrossPayroll", "PayItemSummaryDialogView");
            moduleService.RegisterView<View.Start.Reports.SummaryOfEarningsDialogView, ViewModel.Start.Reports.SummaryOfEarningsDialogViewModel>("GrossPayroll", "SummaryOfEarningsDialogView");
            moduleService.RegisterView<View.Start.Payroll.CrewPayrollAllotmentSummaryView, ViewModel.Start.Payroll.CrewPayrollAllotmentSummaryViewModel>("GrossPayroll", "CrewPayrollAllotmentSummaryView");
            moduleService.RegisterView<View.Start.Payroll.PostToAccountsNavigationView, ViewModel.Start.Payroll.PostToAccountsNavigationViewModel>("GrossPayroll", "PostToAccountsNavigationView");
            moduleService.RegisterView<View.Start.Reports.SummaryOfEarningsDrillDownStartView, ViewModel.Start.Reports.SummaryOfEarningsDrillDownStartViewModel>("GrossPayroll", "SummaryOfEarningsDrillDownStartView");
            // This is the only pair taken from View.Lookups and ViewModel.Lookups rather than from
            // the Start namespaces.
            moduleService.RegisterView<View.Lookups.ChartDetailAccountsTreeLookupView, ViewModel.Lookups.ChartDetailAccountsTreeLookupViewModel>("GrossPayroll", "ChartDetailAccountsTreeLookupView");
            moduleService.RegisterView<View.Start.Reports.PayrollMonthAnalysisDialogView, ViewModel.Start.Reports.PayrollMonthAnalysisDialogViewModel>("GrossPayroll", "PayrollMonthAnalysisDialogView");
            moduleService.RegisterView<View.Start.Payroll.PostAllotmentsView, ViewModel.Start.Payroll.PostAllotmentsViewModel>("GrossPayroll", "PostAllotmentsView");
            moduleService.RegisterView<View.Start.Payroll.CrewSummaryStartView, ViewModel.Start.Payroll.CrewSummaryStartViewModel>("GrossPayroll", "CrewSummaryStartView");
            // This call uses the one-type-argument form of RegisterView: only the view type is
            // given, and no view model type is named. Every other call in this method passes both.
            moduleService.RegisterView<View.Start.Reports.SummaryOfAccountsStartView>("GrossPayroll", "SummaryOfAccountsStartView");
            moduleService.RegisterView<View.Start.Payroll.CreateDirectPaymentInvoiceNavigationView, ViewModel.Start.Payroll.CreateDirectPaymentInvoiceNavigationViewModel>("GrossPayroll", "CreateDirectPaymentInvoiceNavigationView");
            moduleService.RegisterView<View.Start.Payroll.RequestFundPaycenterNavigationView, ViewModel.Start.Payroll.RequestFundPaycenterNavigationViewModel>("GrossPayroll", "RequestFundPaycenterNavigationView");
            moduleService.RegisterView<View.Start.Payroll.EditPayrollStaticInputNavigationView, ViewModel.Start.Payroll.EditPayrollStaticInputNavigationViewModel>("GrossPayroll", "EditPayrollStaticInputNavigationView");
            moduleService.RegisterView<View.Start.Payroll.CrewExcludeIncludeNavigationView, ViewModel.Start.Payroll.CrewExcludeIncludeNavigationViewModel>("GrossPayroll", "CrewExcludeIncludeNavigationView");
            moduleService.RegisterView<View.Start.Payroll.ExoprtAllotmentsValidationsErrorDialogView, ViewModel.Start.Payroll.ExoprtAllotmentsValidationsErrorDialogViewModel>("GrossPayroll", "ExoprtAllotmentsValidationsErrorDialogView");
            moduleService.RegisterView<View.Start.Payroll.ImportBulkAdjustmentVallidationView, ViewModel.Start.Payroll.ImportBulkAdjustmentVallidationViewModel>("GrossPayroll", "ImportBulkAdjustmentVallidationView");
            moduleService.RegisterView<View.Start.Payroll.ImportAllotmentsValidationsErrorDialogView, ViewModel.Start.Payroll.ImportAllotmentsValidationsErrorDialogViewModel>("GrossPayroll", "ImportAllotmentsValidationsErrorDialogView");
            moduleService.RegisterView<View.Start.Payroll.AddEditCrewInitialBalanceView, ViewModel.Start.Payroll.AddEditCrewInitialBalanceViewModel>("GrossPayroll", "AddEditCrewInitialBalanceView");
            // Pay-center and allowance maintainer screens follow. Where a call sits in this method
            // does not change its key or the types it pairs, which come only from its own
            // arguments.
            moduleService.RegisterView<View.Start.Maintainer.PayCenter.PayCenterMaintainerStartView, ViewModel.Start.Maintainer.PayCenter.PayCenterMaintainerStartViewModel>("GrossPayroll", "PayCenterMaintainerStartView");
            moduleService.RegisterView<View.Start.Maintainer.PayCenter.AddEditPayCenterMaintairDetailsView, ViewModel.Start.Maintainer.PayCenter.AddEditPayCenterMaintairDetailsViewModel>("GrossPayroll", "AddEditPayCenterMaintairDetailsView");
            moduleService.RegisterView<View.Start.Payroll.InvalidCrewContractDetailsDialogView, ViewModel.Start.Payroll.InvalidCrewContractDetailsDialogViewModel>("GrossPayroll", "InvalidCrewContractDetailsDialogView");
            moduleService.RegisterView<View.Start.Payroll.AccumulatorHistoryDialogView, ViewModel.Start.Payroll.AccumulatorHistoryDialogViewModel>("GrossPayroll", "AccumulatorHistoryDialogView");
            moduleService.RegisterView<View.Start.Payroll.EditCrewOpeningBalanceNavigationView, ViewModel.Start.Payroll.EditCrewOpeningBalanceNavigationViewModel>("GrossPayroll", "EditCrewOpeningBalanceNavigationView");
            moduleService.RegisterView<View.Start.Payroll.DuplicateAllotmentDetailsDialogView, ViewModel.Start.Payroll.DuplicateAllotmentDetailsDialogViewModel>("GrossPayroll", "DuplicateAllotmentDetailsDialogView");
            moduleService.RegisterView<View.Start.Maintainer.AllowanceMaintainer.AllowanceMaintainerStartView, ViewModel.Start.Maintainer.AllowanceMaintainer.AllowanceMaintainerStartViewModel>("GrossPayroll", "AllowanceMaintainerStartView");
            moduleService.RegisterView<View.Start.Maintainer.AllowanceMaintainer.AddEditAllowanceMaintainerDialogView, ViewModel.Start.Maintainer.AllowanceMaintainer.AddEditAllowanceMaintainerDialogViewModel>("GrossPayroll", "AddEditAllowanceMaintainerDialogView");
            // The Operations screens begin here: allowance tracking, timesheet and validations
            // namespaces. No MultipleVessel registration in this method uses an Operations
            // namespace. A multi-vessel screen that opens one of these dialogs therefore has only
            // these unsuffixed keys to reach them.
            moduleService.RegisterView<View.Start.Operations.AllowanceTracking.AllowanceTrackingStartView, ViewModel.Start.Operations.AllowanceTracking.AllowanceTrackingStartViewModel>("GrossPayroll", "AllowanceTrackingStartView");
            moduleService.RegisterView<View.Start.Operations.Timesheet.TimesheetView, ViewModel.Start.Operations.Timesheet.TimesheetViewModel>("GrossPayroll", "TimesheetView");
            moduleService.RegisterView<View.Start.Payroll.MismatchCrewDetailsDialogView, ViewModel.Start.Payroll.MismatchCrewDetailsDialogViewModel>("GrossPayroll", "MismatchCrewDetailsDialogView");
            moduleService.RegisterView<View.Start.Payroll.ContractualEarningsAndContributionsDialogView, ViewModel.Start.Payroll.ContractualEarningsAndContributionsDialogViewModel>("GrossPayroll", "ContractualEarningsAndContributionsDialogView");
            moduleService.RegisterView<View.Start.Operations.Timesheet.ImportValidationsDialogView, ViewModel.Start.Operations.Timesheet.ImportValidationsDialogViewModel>("GrossPayroll", "ImportValidationsDialogView");
            moduleService.RegisterView<View.Start.Operations.Timesheet.RequestForRevisionDialogView, ViewModel.Start.Operations.Timesheet.RequestForRevisionDialogViewModel>("GrossPayroll", "RequestForRevisionDialogView");
            moduleService.RegisterView<View.Start.Operations.Timesheet.TimesheetSelectStatusDialogView, ViewModel.Start.Operations.Timesheet.TimesheetSelectStatusDialogViewModel>("GrossPayroll", "TimesheetSelectStatusDialogView");
            moduleService.RegisterView<View.Start.Operations.Timesheet.TimesheetCrewLogsDialogView, ViewModel.Start.Operations.Timesheet.TimesheetCrewLogsDialogViewModel>("GrossPayroll", "TimesheetCrewLogsDialogView");
            moduleService.RegisterView<View.Start.Operations.AllowanceTracking.AllowanceRequestForRevisionDialogView, ViewModel.Start.Operations.AllowanceTracking.AllowanceRequestForRevisionDialogViewModel>("GrossPayroll", "AllowanceRequestForRevisionDialogView");
            moduleService.RegisterView<View.Start.Operations.Timesheet.MissingCrewDialogView, ViewModel.Start.Operations.Timesheet.MissingCrewDialogViewModel>("GrossPayroll", "MissingCrewDialogView");
            moduleService.RegisterView<View.Start.Operations.Validations.ValidationsView, ViewModel.Start.Operations.Validations.ValidationsViewModel>("GrossPayroll", "ValidationsView");
            moduleService.RegisterView<View.Start.Payroll.ResetPayPeriodValidationErrorDialogView, ViewModel.Start.Payroll.ResetPayPeriodValidationErrorDialogViewModel>("GrossPayroll", "ResetPayPeriodValidationErrorDialogView");
            moduleService.RegisterView<View.Start.Operations.Timesheet.CrewValidationCheckDialogView, ViewModel.Start.Operations.Timesheet.CrewValidationCheckDialogViewModel>("GrossPayroll", "CrewValidationCheckDialogView");
            moduleService.RegisterView<View.Start.ImportAccountsDialogView, ViewModel.Start.ImportAccountsDialogViewModel>("GrossPayroll", "ImportAccountsDialogView");
            moduleService.RegisterView<View.Start.Payroll.AddEditCrewAccumulatorDetailsDialogView, ViewModel.Start.Payroll.AddEditCrewAccumulatorDetailsDialogViewModel>("GrossPayroll", "AddEditCrewAccumulatorDetailsDialogView");
            moduleService.RegisterView<View.Start.Payroll.AddExtraCrewDialogView, ViewModel.Start.Payroll.AddExtraCrewDialogViewModel>("GrossPayroll", "AddExtraCrewDialogView");
            // Unlike the rest of the single-vessel block, this view is paired with a view model
            // from MultipleVessel.ViewModel.AuditLog. That type,
            // GrossPayrollExtraCrewAuditLogViewModel, has no _MV suffix. It is a different type
            // from GrossPayrollExtraCrewAuditLogViewModel_MV, which is used for the _MV key later.
            // Moving or renaming types in the MultipleVessel namespace therefore affects this
            // unsuffixed key too.
            moduleService.RegisterView<View.Start.AuditLog.GrossPayrollExtraCrewAuditLogView, MultipleVessel.ViewModel.AuditLog.GrossPayrollExtraCrewAuditLogViewModel>("GrossPayroll", "GrossPayrollExtraCrewAuditLogView");
            moduleService.RegisterView<View.Start.Payroll.ExtraCrewSummaryStartView, ViewModel.Start.Payroll.ExtraCrewSummaryStartViewModel>("GrossPayroll", "ExtraCrewSummaryStartView");
            moduleService.RegisterView<View.Start.Payroll.ExportBulkAdjustmentFileDialogView, ViewModel.Start.Payroll.ExportBulkAdjustmentFileDialogViewModel>("GrossPayroll", "ExportBulkAdjustmentFileDialogView");
            moduleService.RegisterView<View.Start.Payroll.PendingPushToAPSAllotmentsDialogView, ViewModel.Start.Payroll.PendingPushToAPSAllotmentsDialogViewModel>("GrossPayroll", "PendingPushToAPSAllotmentsDialogView");
            moduleService.RegisterView<View.Start.Payroll.CrewTransactionDetailsDialogView, ViewModel.Start.Payroll.CrewTransactionDetailsDialogViewModel>("GrossPayroll", "CrewTransactionDetailsDialogView");
            moduleService.RegisterView<View.Start.Payroll.ImportDuplicateBulkAdjustmentDialogView, ViewModel.Start.Payroll.ImportDuplicateBulkAdjustmentDialogViewModel>("GrossPayroll", "ImportDuplicateBulkAdjustmentDialogView");
            moduleService.RegisterView<View.Start.Payroll.ImportMultiTypeBulkAdjustmentVallidationDialogView, ViewModel.Start.Payroll.ImportMultiTypeBulkAdjustmentVallidationDialogViewModel>("GrossPayroll", "ImportMultiTypeBulkAdjustmentVallidationDialogView");
            moduleService.RegisterView<View.Start.Payroll.ImportCALNEVIOSeniorityRatePreviewDialogView, ViewModel.Start.Payroll.ImportCALNEVIOSeniorityRatePreviewDialogViewModel>("GrossPayroll", "ImportCALNEVIOSeniorityRatePreviewDialogView");
            moduleService.RegisterView<View.Start.Payroll.ImportOTHoursFromTADialogView, ViewModel.Start.Payroll.ImportOTHoursFromTADialogViewModel>("GrossPayroll", "ImportOTHoursFromTADialogView");
            moduleService.RegisterView<View.Start.Payroll.ExternalBulkAdjustmentSummaryDialogView, ViewModel.Start.Payroll.ExternalBulkAdjustmentSummaryDialogViewModel>("GrossPayroll", "ExternalBulkAdjustmentSummaryDialogView");
            moduleService.RegisterView<View.Start.Payroll.SeniorityRateConfirmationDialogView, ViewModel.Start.Payroll.SeniorityRateConfirmationDialogViewModel>("GrossPayroll", "SeniorityRateConfirmationDialogView");
            moduleService.RegisterView<View.Start.Payroll.ClosePayrollSummaryDetailsDialogView, ViewModel.Start.Payroll.ClosePayrollSummaryDetailsDialogViewModel>("GrossPayroll", "ClosePayrollSummaryDetailsDialogView");
            // This ends the unbroken run of unsuffixed registrations. Three more unsuffixed ones
            // come after the multi-vessel run (the fund-request account-code dialog and two
            // monthly report dialogs), and the unsuffixed multi-type transaction dialog sits among
            // the last _MV lines.
            moduleService.RegisterView<View.Start.Payroll.GeneratePayslipPreviewDialogView, ViewModel.Start.Payroll.GeneratePayslipPreviewDialogViewModel>("GrossPayroll", "GeneratePayslipPreviewDialogView");

            // Multi-vessel registrations begin here. Both view and view model come from
            // EvraTo.Framework.GrossPayroll.MultipleVessel, and every type name in this family
            // ends in _MV. Many entries mirror a single-vessel pair with the same base name, for
            // example OpenPayrollPeriodDialogView and OpenPayrollPeriodDialogView_MV. A screen
            // changed in one family often has a twin to check in the other.
            moduleService.RegisterView<MultipleVessel.View.AuditLog.GrossPayrollAuditLogView_MV, MultipleVessel.ViewModel.AuditLog.GrossPayrollAuditLogViewModel_MV>("GrossPayroll", "GrossPayrollAuditLogView_MN");
            moduleService.RegisterView<MultipleVessel.View.Payroll.PayrollStartView_MV, MultipleVessel.ViewModel.Payroll.PayrollStartViewModel_MV>("GrossPayroll", "PayrollStartView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.VesselEarnDeductSummaryNavigationView_MV, MultipleVessel.ViewModel.Payroll.VesselEarnDeductSummaryNavigationViewModel_MV>("GrossPayroll", "VesselEarnDeductSummaryNavigationView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.OpenPayrollPeriodDialogView_MV, MultipleVessel.ViewModel.Payroll.OpenPayrollPeriodDialogViewModel_MV>("GrossPayroll", "OpenPayrollPeriodDialogView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.CrewSummaryDialogView_MV, MultipleVessel.ViewModel.Payroll.CrewSummaryDialogViewModel_MV>("GrossPayroll", "CrewSummaryDialogView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.CrewPayrollAllotmentSummaryView_MV, MultipleVessel.ViewModel.Payroll.CrewPayrollAllotmentSummaryViewModel_MV>("GrossPayroll", "CrewPayrollAllotmentSummaryView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.PostToAccountsNavigationView_MV, MultipleVessel.ViewModel.Payroll.PostToAccountsNavigationViewModel_MV>("GrossPayroll", "PostToAccountsNavigationView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.PostAllotmentsView_MV, MultipleVessel.ViewModel.Payroll.PostAllotmentsViewModel_MV>("GrossPayroll", "PostAllotmentsView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.CrewSummaryStartView_MV, MultipleVessel.ViewModel.Payroll.CrewSummaryStartViewModel_MV>("GrossPayroll", "CrewSummaryStartView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.CreateDirectPaymentInvoiceNavigationView_MV, MultipleVessel.ViewModel.Payroll.CreateDirectPaymentInvoiceNavigationViewModel_MV>("GrossPayroll", "CreateDirectPaymentInvoiceNavigationView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.RequestFundPaycenterNavigationView_MV, MultipleVessel.ViewModel.Payroll.RequestFundPaycenterNavigationViewModel_MV>("GrossPayroll", "RequestFundPaycenterNavigationView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.EditPayrollStaticInputNavigationView_MV, MultipleVessel.ViewModel.Payroll.EditPayrollStaticInputNavigationViewModel_MV>("GrossPayroll", "EditPayrollStaticInputNavigationView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.CrewExcludeIncludeNavigationView_MV, MultipleVessel.ViewModel.Payroll.CrewExcludeIncludeNavigationViewModel_MV>("GrossPayroll", "CrewExcludeIncludeNavigationView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.ExoprtAllotmentsValidationsErrorDialogView_MV, MultipleVessel.ViewModel.Payroll.ExoprtAllotmentsValidationsErrorDialogViewModel_MV>("GrossPayroll", "ExoprtAllotmentsValidationsErrorDialogView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.ImportAllotmentsValidationsErrorDialogView_MV, MultipleVessel.ViewModel.Payroll.ImportAllotmentsValidationsErrorDialogViewModel_MV>("GrossPayroll", "ImportAllotmentsValidationsErrorDialogView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.AddEditCrewInitialBalanceView_MV, MultipleVessel.ViewModel.Payroll.AddEditCrewInitialBalanceViewModel_MV>("GrossPayroll", "AddEditCrewInitialBalanceView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.InvalidCrewContractDetailsDialogView_MV, MultipleVessel.ViewModel.Payroll.InvalidCrewContractDetailsDialogViewModel_MV>("GrossPayroll", "InvalidCrewContractDetailsDialogView_MV");
            // NonApprovedCrewDetailsDialogView_MV has no unsuffixed counterpart in this method.
            // Neither do the ByCrewId opening-balance screens,
            // MultiServiceCrewSummaryStartView_MV, the extra-crew adjustment and static-input
            // dialogs, or CrewAllowanceDetailsDialogView_MV registered below.
            moduleService.RegisterView<MultipleVessel.View.Payroll.NonApprovedCrewDetailsDialogView_MV, MultipleVessel.ViewModel.Payroll.NonApprovedCrewDetailsDialogViewModel_MV>("GrossPayroll", "NonApprovedCrewDetailsDialogView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.AccumulatorHistoryDialogView_MV, MultipleVessel.ViewModel.Payroll.AccumulatorHistoryDialogViewModel_MV>("GrossPayroll", "AccumulatorHistoryDialogView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.EditCrewOpeningBalanceNavigationView_MV, MultipleVessel.ViewModel.Payroll.EditCrewOpeningBalanceNavigationViewModel_MV>("GrossPayroll", "EditCrewOpeningBalanceNavigationView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.DuplicateAllotmentDetailsDialogView_MV, MultipleVessel.ViewModel.Payroll.DuplicateAllotmentDetailsDialogViewModel_MV>("GrossPayroll", "DuplicateAllotmentDetailsDialogView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.MismatchCrewDetailsDialogView_MV, MultipleVessel.ViewModel.Payroll.MismatchCrewDetailsDialogViewModel_MV>("GrossPayroll", "MismatchCrewDetailsDialogView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.ContractualEarningsAndContributionsDialogView_MV, MultipleVessel.ViewModel.Payroll.ContractualEarningsAndContributionsDialogViewModel_MV>("GrossPayroll", "ContractualEarningsAndContributionsDialogView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.ResetPayPeriodValidationErrorDialogView_MV, MultipleVessel.ViewModel.Payroll.ResetPayPeriodValidationErrorDialogViewModel_MV>("GrossPayroll", "ResetPayPeriodValidationErrorDialogView_MV");
            // The ByCrewId screens are registered alongside the plain
            // EditCrewOpeningBalanceNavigationView_MV and AddEditCrewInitialBalanceView_MV pairs,
            // not in their place; each has its own key.
            moduleService.RegisterView<MultipleVessel.View.Payroll.EditCrewOpeningBalanceByCrewIdNavigationView_MV, MultipleVessel.ViewModel.Payroll.EditCrewOpeningBalanceByCrewIdNavigationViewModel_MV>("GrossPayroll", "EditCrewOpeningBalanceByCrewIdNavigationView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.MultiServiceCrewSummaryStartView_MV, MultipleVessel.ViewModel.Payroll.MultiServiceCrewSummaryStartViewModel_MV>("GrossPayroll", "MultiServiceCrewSummaryStartView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.AddEditCrewInitialBalanceByCrewIdView_MV, MultipleVessel.ViewModel.Payroll.AddEditCrewInitialBalanceByCrewIdViewModel_MV>("GrossPayroll", "AddEditCrewInitialBalanceByCrewIdView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.BulkAdjustmentNavigationDilogView_MV, MultipleVessel.ViewModel.Payroll.BulkAdjustmentNavigationDilogViewModel_MV>("GrossPayroll", "BulkAdjustmentNavigationDilogView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.AddAdjustmentNavigateDialogView_MV, MultipleVessel.ViewModel.Payroll.AddAdjustmentNavigateDialogViewModel_MV>("GrossPayroll", "AddAdjustmentNavigateDialogView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.AddEditCrewAccumulatorDetailsDialogView_MV, MultipleVessel.ViewModel.Payroll.AddEditCrewAccumulatorDetailsDialogViewModel_MV>("GrossPayroll", "AddEditCrewAccumulatorDetailsDialogView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.AddExtraCrewDialogView_MV, MultipleVessel.ViewModel.Payroll.AddExtraCrewDialogViewModel_MV>("GrossPayroll", "AddExtraCrewDialogView_MV");
            // In this extra-crew audit log both the view and the view model carry the _MV suffix.
            // The unsuffixed key registered earlier uses the MultipleVessel view model without the
            // suffix.
            moduleService.RegisterView<MultipleVessel.View.AuditLog.GrossPayrollExtraCrewAuditLogView_MV, MultipleVessel.ViewModel.AuditLog.GrossPayrollExtraCrewAuditLogViewModel_MV>("GrossPayroll", "GrossPayrollExtraCrewAuditLogView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.AddExtraCrewAdjustmentDialogView_MV, MultipleVessel.ViewModel.Payroll.AddExtraCrewAdjustmentDialogViewModel_MV>("GrossPayroll", "AddExtraCrewAdjustmentDialogView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.ExtraCrewSummaryStartView_MV, MultipleVessel.ViewModel.Payroll.ExtraCrewSummaryStartViewModel_MV>("GrossPayroll", "ExtraCrewSummaryStartView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.ExtraCrewEditStaticInputDialogView_MV, MultipleVessel.ViewModel.Payroll.ExtraCrewEditStaticInputDialogViewModel_MV>("GrossPayroll", "ExtraCrewEditStaticInputDialogView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.CrewAllowanceDetailsDialogView_MV, MultipleVessel.ViewModel.Payroll.CrewAllowanceDetailsDialogViewModel_MV>("GrossPayroll", "CrewAllowanceDetailsDialogView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.ExportBulkAdjustmentFileDialogView_MV, MultipleVessel.ViewModel.Payroll.ExportBulkAdjustmentFileDialogViewModel_MV>("GrossPayroll", "ExportBulkAdjustmentFileDialogView_MV");
            // This ends the unbroken multi-vessel run. From here on, unsuffixed and _MV
            // registrations alternate, so the suffix on each key, not its position, shows which
            // family a line belongs to.
            moduleService.RegisterView<MultipleVessel.View.Payroll.ImportBulkAdjustmentValidationView_MV, MultipleVessel.ViewModel.Payroll.ImportBulkAdjustmentValidationViewModel_MV>("GrossPayroll", "ImportBulkAdjustmentValidationView_MV");
            // These are single-vessel types again, from View.Start and ViewModel.Start. None of
            // these three (the fund-request account-code dialog and the two monthly report dialogs
            // from Start.Reports) has an _MV registration in this method.
            moduleService.RegisterView<View.Start.Payroll.ReplaceAccountCodesForFundRequestDialogView, ViewModel.Start.Payroll.ReplaceAccountCodesForFundRequestDialogViewModel>("GrossPayroll", "ReplaceAccountCodesForFundRequestDialogView");
            moduleService.RegisterView<View.Start.Reports.MonthlyCoverPageReportDilogView, ViewModel.Start.Reports.MonthlyCoverPageReportDilogViewModel>("GrossPayroll", "MonthlyCoverPageReportDilogView");
            moduleService.RegisterView<View.Start.Reports.MonthlyPayrollReportDilogView, ViewModel.Start.Reports.MonthlyPayrollReportDilogViewModel>("GrossPayroll", "MonthlyPayrollReportDilogView");
            // The multi-type bulk adjustment transaction dialog is registered in both families on
            // adjacent lines: the _MV pair here and the unsuffixed pair on the next line.
            moduleService.RegisterView<MultipleVessel.View.Payroll.BulkAdjustmentMultiTypeTransactionDialogView_MV, MultipleVessel.ViewModel.Payroll.BulkAdjustmentMultiTypeTransactionDialogViewModel_MV>("GrossPayroll", "BulkAdjustmentMultiTypeTransactionDialogView_MV");
            moduleService.RegisterView<View.Start.Payroll.BulkAdjustmentMultiTypeTransactionDialogView, ViewModel.Start.Payroll.BulkAdjustmentMultiTypeTransactionDialogViewModel>("GrossPayroll", "BulkAdjustmentMultiTypeTransactionDialogView");
            // These last two multi-vessel entries complete the import-duplicate and
            // multi-type-validation dialogs whose unsuffixed versions sit in the single-vessel
            // block. Like the rest of the family, they add _MV to both type names and the key.
            moduleService.RegisterView<MultipleVessel.View.Payroll.ImportDuplicateBulkAdjustmentDialogView_MV, MultipleVessel.ViewModel.Payroll.ImportDuplicateBulkAdjustmentDialogViewModel_MV>("GrossPayroll", "ImportDuplicateBulkAdjustmentDialogView_MV");
            moduleService.RegisterView<MultipleVessel.View.Payroll.ImportMultiTypeBulkAdjustmentVallidationDialogView_MV, MultipleVessel.ViewModel.Payroll.ImportMultiTypeBulkAdjustmentVallidationDialogViewModel_MV>("GrossPayroll", "ImportMultiTypeBulkAdjustmentVallidationDialogView_MV");

            //CyvoFen
            moduleService.RegisterView<Cyvofen.View.Payroll.PayrollStartView_NS, Cyvofen.ViewModel.Payroll.PayrollStartViewModel_NS>("GrossPayroll", "PayrollStartView_NS");
            // The client-specific variant uses types from the Cyvofen namespaces with keys ending
            // in _NS. It registers only a start screen and an exclude dialog. Any other screen
            // this variant opens must come from the single-vessel or multi-vessel keys above.
            moduleService.RegisterView<Cyvofen.View.Payroll.CrewExcludeNavigationView_NS, Cyvofen.ViewModel.Payroll.CrewExcludeNavigationViewModel_NS>("GrossPayroll", "CrewExcludeNavigationView_NS");
        }
    }
}

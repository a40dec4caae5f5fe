/*
 * Decides which payroll actions the detail view offers for the current payroll status. Each case
 * of the status switch sets flags on ActionsVisibility. A flag is usually the result of
 * CommonFunctions.GetSecurityAccessPermission for one action key, and some are also gated on
 * feature properties or on the initial-rollover state worked out at the top. Some cases also
 * reload the earning/deduction list or rebuild ExportToExcelsMenu. After the switch, every status
 * gets the log and post-allotment flags, and SetToolBarVisibility is called. Grouping flags for
 * the export, view, import and adjustments menus are then derived by OR-ing the individual flags.
 */
using System;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public partial class PayrollItemViewModel : DetailViewModel<ClientSetUpResponseViewModel>
    {
        #region Payroll Details View

        /// <summary>
        /// Takes the payroll status and writes the visibility flags for it. A case assigns only the
        /// flags it names; any other flag is not touched by this call for that status and keeps its
        /// current value. The method returns nothing: its only results are the writes to
        /// ActionsVisibility, IsCrewOnBoardDetailsViewVisible and ExportToExcelsMenu, plus the
        /// earning/deduction reload in the first two cases.
        /// </summary>
        private void SetVisibility(PayrollStatus status)
        {
            // The null check means that with no pay period selected, neither initial-balance flag
            // can be true in any case below. The selected period's IsEditInitialBalance is the
            // first gate for every initial-balance action.
            var isEditInitialRolloverAllowed = PayPeriodListSelectedItem != null && PayPeriodListSelectedItem.IsEditInitialBalance;
            // This is stricter than the flag above. It needs _tempobj present, both
            // ClientIsFirstSetupTemplate and EditInitial converting to true, and the period
            // permission. Example: with a selected period whose IsEditInitialBalance is true, and
            // EditInitial converting to false, this is false. Edit Initial Balance then stays
            // hidden, while Send/Import Initial Balance in the Open case can still show. Those two
            // depend only on the period flag, the imported flag and their permissions.
            var isEditInitialRollover = _tempobj != null && (Convert.ToBoolean(_tempobj.ClientIsFirstSetupTemplate) && Convert.ToBoolean(_tempobj.EditInitial)) && isEditInitialRolloverAllowed;

            // There is no default branch. A status not listed here sets no case-specific flags and
            // goes straight to the common log, post-allotment and grouping steps after the switch.
            switch (status)
            {
                #region Open
                // Open offers the widest set of actions. It is the only status that sets
                // exclude/include crew, send to master, create memo, import, and send or import
                // initial balance.
                case PayrollStatus.Open:
                    {
                        // Crew onboard details are hidden for Open and PostedOnboard. Every later
                        // status listed in this switch sets them visible.
                        IsCrewOnBoardDetailsViewVisible = false;
                        //BTN ACTIONS
                        ActionsVisibility.IsExcludeIncludeCrewVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnExcludeIncludeCrew);
                        // Sync crew list depends on permission alone in this case. It is also set
                        // in PostedOnboard, PayrollProcessed, RollbackProcessed and PayrollOpen.
                        ActionsVisibility.IsSyncCrewListVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnSyncCrewList);
                        // Needs both the permission and IsVesselOnboard. Because the permission is
                        // the left operand, it is looked up even when the vessel is not onboard.
                        ActionsVisibility.IsSyncFromOnboardVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnSyncFromOnboard) && IsVesselOnboard;
                        // IsImportOTHoursTA is the left operand here. When it is false, &&
                        // short-circuits and the permission lookup for the TA overtime sync is
                        // skipped.
                        ActionsVisibility.IsSyncTAOtHoursVisible = IsImportOTHoursTA && CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnSyncTAOTHours);
                        // Send to Master is assigned only in this case. It also feeds the export
                        // grouping flag computed after the switch.
                        ActionsVisibility.IsSendToMasterVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnSendToMaster);
                        ActionsVisibility.IsImportAllotmentVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnImportAllotments);
                        ActionsVisibility.IsSendAllotmentVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnSendAllotments);
                        //// BTN ADD TRANSACTION
                        ActionsVisibility.IsCreateMemoVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnCreateMemo);
                        // The plain import action is assigned only in Open. Together with the
                        // other import flags, it decides the import drop-down after the switch.
                        ActionsVisibility.IsImportVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnImport);
                        // Approve and View Transaction are set only in Open and PostedOnboard.
                        // Once processing starts, the later cases leave them as they are.
                        ActionsVisibility.IsApproveTransactionVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnApprove);
                        ActionsVisibility.IsViewTransactionVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnViewTransaction);
                        //// BTN VIEW PAYROLL
                        ActionsVisibility.IsCrewAllotmentSummaryVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnCrewAllotmentSummary);
                        // All three conditions must hold. Example: period allows editing,
                        // _isInitialRolloverAlreadyImported is false and the user holds the
                        // permission, so the flag is true. Once the rollover is marked imported,
                        // the flag is false, whatever the permission says.
                        ActionsVisibility.IsSendInitialBalanceVisible = isEditInitialRolloverAllowed && !_isInitialRolloverAlreadyImported && CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnImportExternalSendInitialBalance);
                        // The import flag uses the same two gates as the send flag above, so the
                        // pair appears or disappears together unless only one permission is
                        // granted.
                        ActionsVisibility.IsImportInitialBalanceVisible = isEditInitialRolloverAllowed && !_isInitialRolloverAlreadyImported && CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnImportExternalInitialBalance);
                        // Unlike the two flags above, this uses isEditInitialRollover and ignores
                        // _isInitialRolloverAlreadyImported. It is also set in PostedOnboard,
                        // PayrollProcessed and RollbackProcessed.
                        ActionsVisibility.IsEditInitialBalanceVisible = isEditInitialRollover && CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnEditInitialRollover);
                        ActionsVisibility.IsEditStaticInputsVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnEditStaticInput);
                        // Push allotment is set only here and in PostedOnboard.
                        ActionsVisibility.IsPushAllotmentToAPSVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnPushAllotmentToaps);
                        //// BTN CREW PAY
                        ActionsVisibility.IsBulkAddAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnBulkAddAdjustments);
                        // Both bulk-adjustment export flags also feed the export grouping flag
                        // after the switch. Granting either permission can therefore make that
                        // combined entry visible.
                        ActionsVisibility.IsExportBulkAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnExportBulkAdjustments);
                        ActionsVisibility.IsExportBulkAdjustmentMultiTypeVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnExportBulkAdjustmentsMultiType);
                        ActionsVisibility.IsImportBulkAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnImportBulkAdjustments);
                        // The two bulk-adjustment import flags feed the import drop-down. Either
                        // one being true is enough to show it.
                        ActionsVisibility.IsImportBulkAdjustmentMultiTypeVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnImportBulkAdjustmentsMultitype);
                        ActionsVisibility.IsAddAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnAddAdjustments);
                        ActionsVisibility.IsViewCrewSummaryVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnViewCrewSummary);
                        ActionsVisibility.IsRollbackOffsignerVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnRollBackOffSigner);
                        ActionsVisibility.IsDownloadCrewPortageBillVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnDownloadCrewPortageBill);
                        ActionsVisibility.IsViewCrewPaySlipVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnViewCrewPayslip);
                        ActionsVisibility.IsReRunCrewVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnRerunCrew);
                        // Edit opening balance feeds the adjustments drop-down computed at the
                        // end, along with add adjustment, edit static inputs and rollback
                        // offsigner.
                        ActionsVisibility.IsEditOpeningBalanceVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnEditOpeningBalance);
                        ActionsVisibility.IsViewCrewPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnviewCrewPayslipWithoutPassword);
                        ActionsVisibility.IsRegenerateCrewPayslipVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnRegeneratecrewPayslip);
                        ActionsVisibility.IsResetCrewVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnResetCrew);
                        ActionsVisibility.IsAddExtraCrewVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnAddExtracrew);
                        ActionsVisibility.IsRemoveExtraCrewVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnRemoveExtraCrew);
                        // All three seniority-rate actions need IsSeniorityRateEnabled as well as
                        // their own permission. The same pattern repeats in the next three cases.
                        // With the feature off, all three are false there regardless of
                        // permissions.
                        ActionsVisibility.IsExportSeniorityRateVisible = IsSeniorityRateEnabled && CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnExportSeniorityRate);
                        ActionsVisibility.IsImportSeniorityRateVisible = IsSeniorityRateEnabled && CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnImportSeniorityRate);
                        ActionsVisibility.IsApplySeniorityRatesVisible = IsSeniorityRateEnabled && CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnApplySeniorytRate);
                        // The external bulk-adjustment Excel import feeds the import drop-down
                        // too. It is set in Open, PostedOnboard, PayrollProcessed and
                        // RollbackProcessed.
                        ActionsVisibility.IsImportExternalBulkAdjustmentExcelVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnImportExternalBulkAdjustment);

                        // Only Open and PostedOnboard reload the earning/deduction list here. Open
                        // passes true and PostedOnboard passes false. The other statuses do not
                        // call it from this method.
                        GetEarningDeductionList(true); //get Earning and Deduction List with Balances

                    }
                    break;
                #endregion

                #region PostedOnboard
                // PostedOnboard keeps most of Open's editing actions but drops the Open-only ones
                // listed above. It adds view-period-payslip-without-password and reset payroll
                // period.
                case PayrollStatus.PostedOnboard:

                    // Same as Open: the crew onboard details stay hidden until the status moves to
                    // PayrollProcessed or later.
                    IsCrewOnBoardDetailsViewVisible = false;
                    //BTN ACTIONS
                    ActionsVisibility.IsSyncCrewListVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnSyncCrewList);
                    ActionsVisibility.IsSyncFromOnboardVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnSyncFromOnboard) && IsVesselOnboard;
                    ActionsVisibility.IsSyncTAOtHoursVisible = IsImportOTHoursTA && CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnSyncTAOTHours);
                    // BTN ADD TRANSACTION
                    ActionsVisibility.IsBulkAddAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnBulkAddAdjustments);
                    ActionsVisibility.IsExportBulkAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnExportBulkAdjustments);
                    ActionsVisibility.IsExportBulkAdjustmentMultiTypeVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnExportBulkAdjustmentsMultiType);
                    ActionsVisibility.IsImportBulkAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnImportBulkAdjustments);
                    ActionsVisibility.IsImportBulkAdjustmentMultiTypeVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnImportBulkAdjustmentsMultitype);
                    ActionsVisibility.IsAddAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnAddAdjustments);
                    ActionsVisibility.IsViewTransactionVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnViewTransaction);
                    ActionsVisibility.IsApproveTransactionVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnApprove);
                    //// BTN VIEW PAYROLL
                    ActionsVisibility.IsImportAllotmentVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnImportAllotments);
                    ActionsVisibility.IsSendAllotmentVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnSendAllotments);
                    ActionsVisibility.IsCrewAllotmentSummaryVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnCrewAllotmentSummary);
                    //// BTN CREW PAY
                    ActionsVisibility.IsEditStaticInputsVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnEditStaticInput);
                    // Uses the same combined initial-rollover condition as Open. The send and
                    // import initial-balance flags are not assigned in this case.
                    ActionsVisibility.IsEditInitialBalanceVisible = isEditInitialRollover && CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnEditInitialRollover);
                    ActionsVisibility.IsPushAllotmentToAPSVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnPushAllotmentToaps);
                    ActionsVisibility.IsViewCrewPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnviewCrewPayslipWithoutPassword);
                    // The period-level payslip-without-password flag first appears here. It is set
                    // in every later case as well, but never in Open.
                    ActionsVisibility.IsViewPeriodPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnviewPeriodPayslipWithoutPassword);
                    ActionsVisibility.IsViewCrewSummaryVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnViewCrewSummary);
                    ActionsVisibility.IsRollbackOffsignerVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnRollBackOffSigner);
                    ActionsVisibility.IsDownloadCrewPortageBillVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnDownloadCrewPortageBill);
                    ActionsVisibility.IsViewCrewPaySlipVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnViewCrewPayslip);
                    ActionsVisibility.IsReRunCrewVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnRerunCrew);
                    ActionsVisibility.IsEditOpeningBalanceVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnEditOpeningBalance);
                    ActionsVisibility.IsRegenerateCrewPayslipVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnRegeneratecrewPayslip);
                    ActionsVisibility.IsResetCrewVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnResetCrew);
                    // Reset payroll period is assigned from this status onward, in every listed
                    // case except Open.
                    ActionsVisibility.IsResetPayrollPeriodVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnResetPayrollPeriod);
                    ActionsVisibility.IsRemoveExtraCrewVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnRemoveExtraCrew);
                    ActionsVisibility.IsExportSeniorityRateVisible = IsSeniorityRateEnabled && CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnExportSeniorityRate);
                    ActionsVisibility.IsImportSeniorityRateVisible = IsSeniorityRateEnabled && CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnImportSeniorityRate);
                    ActionsVisibility.IsApplySeniorityRatesVisible = IsSeniorityRateEnabled && CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnApplySeniorytRate);
                    ActionsVisibility.IsImportExternalBulkAdjustmentExcelVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnImportExternalBulkAdjustment);

                    // Each assignment here is independent of the others. Putting add extra crew
                    // after the seniority block has no effect on the result.
                    ActionsVisibility.IsAddExtraCrewVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnAddExtracrew);

                    // Passes false, as opposed to true in Open, so the list is loaded with the
                    // other mode the callee supports. The existing note describes this mode as
                    // without balances.
                    GetEarningDeductionList(false); //get Earning and Deduction List without Balances
                    break;
                #endregion

                #region PayrollProcessed
                // PayrollProcessed shows the crew onboard details. It keeps the adjustment and
                // sync actions but no longer sets view/approve transaction, import/send allotment
                // or push allotment.
                case PayrollStatus.PayrollProcessed:
                    IsCrewOnBoardDetailsViewVisible = true;
                    // BTN VIEW PAYROLL
                    ActionsVisibility.IsSyncCrewListVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnSyncCrewList);
                    ActionsVisibility.IsSyncFromOnboardVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnSyncFromOnboard) && IsVesselOnboard;
                    ActionsVisibility.IsSyncTAOtHoursVisible = IsImportOTHoursTA && CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnSyncTAOTHours);
                    ActionsVisibility.IsEarningDeductionSummaryVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnEarningDeductionSummary);
                    // IsReRunVisible and IsReRunCrewVisible both come from the BtnRerunCrew key,
                    // so one permission controls both flags. IsReRunVisible is set only in this
                    // case and RollbackProcessed.
                    ActionsVisibility.IsReRunVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnRerunCrew);
                    // BTN ADD TRANSACTION
                    ActionsVisibility.IsBulkAddAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnBulkAddAdjustments);
                    ActionsVisibility.IsExportBulkAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnExportBulkAdjustments);
                    ActionsVisibility.IsExportBulkAdjustmentMultiTypeVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnExportBulkAdjustmentsMultiType);
                    ActionsVisibility.IsImportBulkAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnImportBulkAdjustments);
                    ActionsVisibility.IsImportBulkAdjustmentMultiTypeVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnImportBulkAdjustmentsMultitype);
                    ActionsVisibility.IsAddAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnAddAdjustments);
                    ActionsVisibility.IsViewCrewSummaryVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnViewCrewSummary);
                    // BTN CREW PAY
                    ActionsVisibility.IsCrewAllotmentSummaryVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnCrewAllotmentSummary);
                    ActionsVisibility.IsEditStaticInputsVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnEditStaticInput);
                    ActionsVisibility.IsEditInitialBalanceVisible = isEditInitialRollover && CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnEditInitialRollover);
                    ActionsVisibility.IsViewCrewPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnviewCrewPayslipWithoutPassword);
                    ActionsVisibility.IsViewPeriodPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnviewPeriodPayslipWithoutPassword);
                    ActionsVisibility.IsRollbackOffsignerVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnRollBackOffSigner);
                    ActionsVisibility.IsDownloadCrewPortageBillVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnDownloadCrewPortageBill);
                    ActionsVisibility.IsViewCrewPaySlipVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnViewCrewPayslip);
                    ActionsVisibility.IsReRunCrewVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnRerunCrew);
                    ActionsVisibility.IsEditOpeningBalanceVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnEditOpeningBalance);
                    ActionsVisibility.IsRegenerateCrewPayslipVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnRegeneratecrewPayslip);
                    ActionsVisibility.IsResetCrewVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnResetCrew);
                    // From here on, reset crew and reset payroll period are granted together with
                    // the payslip actions. Each still has its own permission key.
                    ActionsVisibility.IsResetPayrollPeriodVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnResetPayrollPeriod);

                    ActionsVisibility.IsAddExtraCrewVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnAddExtracrew);
                    ActionsVisibility.IsRemoveExtraCrewVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnRemoveExtraCrew);
                    ActionsVisibility.IsExportSeniorityRateVisible = IsSeniorityRateEnabled && CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnExportSeniorityRate);
                    ActionsVisibility.IsImportSeniorityRateVisible = IsSeniorityRateEnabled && CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnImportSeniorityRate);
                    ActionsVisibility.IsApplySeniorityRatesVisible = IsSeniorityRateEnabled && CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnApplySeniorytRate);
                    ActionsVisibility.IsImportExternalBulkAdjustmentExcelVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnImportExternalBulkAdjustment);

                    // Rebuilt on each call for this status and for every later listed status. Open
                    // and PostedOnboard do not assign ExportToExcelsMenu in this method.
                    ExportToExcelsMenu = CreateExportToExcelPayRollProcessedAction();

                    break;
                #endregion

                #region RollbackProcessed
                // RollbackProcessed matches PayrollProcessed except for two differences. It also
                // sets send portage to master, and it does not assign remove extra crew.
                case PayrollStatus.RollbackProcessed:
                    IsCrewOnBoardDetailsViewVisible = true;
                    // BTN VIEW PAYROLL
                    ActionsVisibility.IsSyncCrewListVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnSyncCrewList);
                    ActionsVisibility.IsSyncFromOnboardVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnSyncFromOnboard) && IsVesselOnboard;
                    ActionsVisibility.IsSyncTAOtHoursVisible = IsImportOTHoursTA && CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnSyncTAOTHours);
                    ActionsVisibility.IsReRunVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnRerunCrew);
                    ActionsVisibility.IsEarningDeductionSummaryVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnEarningDeductionSummary);
                    // Send portage to master is assigned only in this case, from the
                    // BtnSendPortageBill key.
                    ActionsVisibility.IsSendPortageToMasterVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnSendPortageBill);
                    // BTN ADD TRANSACTION
                    ActionsVisibility.IsBulkAddAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnBulkAddAdjustments);
                    ActionsVisibility.IsExportBulkAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnExportBulkAdjustments);
                    ActionsVisibility.IsExportBulkAdjustmentMultiTypeVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnExportBulkAdjustmentsMultiType);
                    ActionsVisibility.IsImportBulkAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnImportBulkAdjustments);
                    ActionsVisibility.IsImportBulkAdjustmentMultiTypeVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnImportBulkAdjustmentsMultitype);
                    ActionsVisibility.IsAddAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnAddAdjustments);
                    ActionsVisibility.IsViewCrewSummaryVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnViewCrewSummary);
                    // BTN CREW PAY
                    ActionsVisibility.IsCrewAllotmentSummaryVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnCrewAllotmentSummary);
                    ActionsVisibility.IsEditStaticInputsVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnEditStaticInput);
                    ActionsVisibility.IsEditInitialBalanceVisible = isEditInitialRollover && CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnEditInitialRollover);
                    ActionsVisibility.IsViewCrewPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnviewCrewPayslipWithoutPassword);
                    ActionsVisibility.IsViewPeriodPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnviewPeriodPayslipWithoutPassword);
                    ActionsVisibility.IsRollbackOffsignerVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnRollBackOffSigner);
                    ActionsVisibility.IsDownloadCrewPortageBillVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnDownloadCrewPortageBill);
                    ActionsVisibility.IsViewCrewPaySlipVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnViewCrewPayslip);
                    ActionsVisibility.IsReRunCrewVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnRerunCrew);
                    ActionsVisibility.IsEditOpeningBalanceVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnEditOpeningBalance);
                    ActionsVisibility.IsRegenerateCrewPayslipVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnRegeneratecrewPayslip);
                    ActionsVisibility.IsResetCrewVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnResetCrew);
                    ActionsVisibility.IsResetPayrollPeriodVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnResetPayrollPeriod);

                    ActionsVisibility.IsAddExtraCrewVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnAddExtracrew);
                    ActionsVisibility.IsExportSeniorityRateVisible = IsSeniorityRateEnabled && CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnExportSeniorityRate);
                    ActionsVisibility.IsImportSeniorityRateVisible = IsSeniorityRateEnabled && CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnImportSeniorityRate);
                    ActionsVisibility.IsApplySeniorityRatesVisible = IsSeniorityRateEnabled && CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnApplySeniorytRate);
                    ActionsVisibility.IsImportExternalBulkAdjustmentExcelVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnImportExternalBulkAdjustment);

                    ExportToExcelsMenu = CreateExportToExcelPayRollProcessedAction();

                    break;
                #endregion

                #region PayrollOpen
                // PayrollOpen drops all adjustment, seniority and extra-crew actions. It is the
                // only status that sets close current period and unlock current period.
                case PayrollStatus.PayrollOpen:
                    IsCrewOnBoardDetailsViewVisible = true;
                    // BTN VIEW PAYROLL
                    ActionsVisibility.IsSyncCrewListVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnSyncCrewList);
                    ActionsVisibility.IsSyncFromOnboardVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnSyncFromOnboard) && IsVesselOnboard;
                    ActionsVisibility.IsSyncTAOtHoursVisible = IsImportOTHoursTA && CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnSyncTAOTHours);
                    ActionsVisibility.IsEarningDeductionSummaryVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnEarningDeductionSummary);
                    // IsDownloadPortageBillVisible and IsDownloadCrewPortageBillVisible share the
                    // BtnDownloadCrewPortageBill key. The same key also drives
                    // IsPreViewdPortageBillVisible at the end of the method.
                    ActionsVisibility.IsDownloadPortageBillVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnDownloadCrewPortageBill);
                    ActionsVisibility.IsCloseCurrentPeriodVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnCloseCurrentPeriod);
                    ActionsVisibility.IsViewCrewSummaryVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnViewCrewSummary);
                    // Unlock current period comes from its own permission key. It appears only
                    // while the status is PayrollOpen.
                    ActionsVisibility.IsUnlockCurrentPeriodVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnUnlockCurrentPeroid);
                    // BTN CREW PAY
                    ActionsVisibility.IsCrewAllotmentSummaryVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnCrewAllotmentSummary);
                    ActionsVisibility.IsViewCrewPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnviewCrewPayslipWithoutPassword);
                    ActionsVisibility.IsViewPeriodPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnviewPeriodPayslipWithoutPassword);
                    ActionsVisibility.IsRollbackOffsignerVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnRollBackOffSigner);
                    ActionsVisibility.IsDownloadCrewPortageBillVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnDownloadCrewPortageBill);
                    ActionsVisibility.IsViewCrewPaySlipVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnViewCrewPayslip);
                    ActionsVisibility.IsRegenerateCrewPayslipVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnRegeneratecrewPayslip);
                    ActionsVisibility.IsResetCrewVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnResetCrew);
                    ActionsVisibility.IsResetPayrollPeriodVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnResetPayrollPeriod);
                    ExportToExcelsMenu = CreateExportToExcelPayRollProcessedAction();
                    break;
                #endregion

                #region PayrollPosted
                // PayrollPosted is mostly read-only: view, download and regenerate actions, plus
                // resets. Post to Account is conditional on the tracker.
                case PayrollStatus.PayrollPosted:
                    IsCrewOnBoardDetailsViewVisible = true;

                    // BTN VIEW PAYROLL
                    ActionsVisibility.IsDownloadPortageBillVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnDownloadCrewPortageBill);
                    // The general view-payslip flag and the per-crew view flag both read
                    // BtnViewCrewPayslip. Granting that one permission shows both.
                    ActionsVisibility.IsViewPaySlipVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnViewCrewPayslip);
                    ActionsVisibility.IsViewCrewSummaryVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnViewCrewSummary);
                    ActionsVisibility.IsEarningDeductionSummaryVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnEarningDeductionSummary);
                    // Any guards the FirstOrDefault call so it is not reached when no entry
                    // matches. Example: if the tracker holds a PayPeriodClosed entry whose first
                    // match has IsCompleted false, Post to Account follows its permission. If that
                    // entry is completed or absent, the flag is not assigned by this call.
                    if (PayrollProcessTrackerList.Any(x => x.PalIdStatus == PayrollStatus.PayPeriodClosed.GetKeyValue()) && !PayrollProcessTrackerList.FirstOrDefault(x => x.PalIdStatus == PayrollStatus.PayPeriodClosed.GetKeyValue()).IsCompleted)
                        ActionsVisibility.IsPostToAccountVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnPostToAccount);
                    //// BTN CREW PAY
                    ActionsVisibility.IsCrewAllotmentSummaryVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnCrewAllotmentSummary);
                    ActionsVisibility.IsRegenerateCrewPayslipVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnRegeneratecrewPayslip);
                    // Regenerating payslips for the whole pay period is offered only here and in
                    // the completed branch of PayPeriodClosed.
                    ActionsVisibility.IsRegeneratePayPeriodPayslipVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnRegeneratePayPeriodpayslip);
                    ActionsVisibility.IsViewCrewPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnviewCrewPayslipWithoutPassword);
                    ActionsVisibility.IsViewPeriodPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnviewPeriodPayslipWithoutPassword);
                    ActionsVisibility.IsDownloadCrewPortageBillVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnDownloadCrewPortageBill);
                    ActionsVisibility.IsViewCrewPaySlipVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnViewCrewPayslip);
                    ActionsVisibility.IsResetCrewVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnResetCrew);
                    ActionsVisibility.IsResetPayrollPeriodVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnResetPayrollPeriod);
                    ExportToExcelsMenu = CreateExportToExcelPayRollProcessedAction();

                    break;
                #endregion

                #region PayrollConfirmed
                // Unlike PayrollPosted, PayrollConfirmed sets Post to Account from its permission
                // alone, with no tracker check. It is one of two statuses that can show Generate
                // Payslip.
                case PayrollStatus.PayrollConfirmed:
                    IsCrewOnBoardDetailsViewVisible = true;

                    // BTN VIEW PAYROLL
                    ActionsVisibility.IsDownloadPortageBillVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnDownloadCrewPortageBill);
                    // Generate Payslip is assigned here without condition. In PayPeriodClosed, it
                    // is assigned only when the PayrollPosted tracker entry is present but not
                    // completed.
                    ActionsVisibility.IsGeneratePaySlipVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnGeneratePayslip);
                    ActionsVisibility.IsViewCrewSummaryVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnViewCrewSummary);
                    ActionsVisibility.IsEarningDeductionSummaryVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnEarningDeductionSummary);
                    ActionsVisibility.IsPostToAccountVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnPostToAccount);

                    //// BTN CREW PAY
                    ActionsVisibility.IsCrewAllotmentSummaryVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnCrewAllotmentSummary);
                    ActionsVisibility.IsViewCrewPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnviewCrewPayslipWithoutPassword);
                    ActionsVisibility.IsViewPeriodPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnviewPeriodPayslipWithoutPassword);
                    ActionsVisibility.IsDownloadCrewPortageBillVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnDownloadCrewPortageBill);
                    ActionsVisibility.IsViewCrewPaySlipVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnViewCrewPayslip);
                    ActionsVisibility.IsRegenerateCrewPayslipVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnRegeneratecrewPayslip);
                    ActionsVisibility.IsResetCrewVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnResetCrew);
                    ActionsVisibility.IsResetPayrollPeriodVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnResetPayrollPeriod);
                    ExportToExcelsMenu = CreateExportToExcelPayRollProcessedAction();

                    break;
                #endregion


                #region PayPeriodClosed
                // PayPeriodClosed offers viewing and download actions. Which payslip actions
                // appear depends on the PayrollPosted step of the process tracker.
                case PayrollStatus.PayPeriodClosed:
                    IsCrewOnBoardDetailsViewVisible = true;

                    // BTN VIEW PAYROLL
                    ActionsVisibility.IsDownloadPortageBillVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnDownloadCrewPortageBill);
                    ActionsVisibility.IsViewCrewSummaryVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnViewCrewSummary);
                    ActionsVisibility.IsEarningDeductionSummaryVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnEarningDeductionSummary);

                    // The bool? cast gives both branches of the conditional the same nullable
                    // type. The result has three states: null when the tracker has no
                    // PayrollPosted entry, otherwise the first matching entry's IsCompleted.
                    var isCompleted = PayrollProcessTrackerList.Any(x => x.PalIdStatus == PayrollStatus.PayrollPosted.GetKeyValue()) ? (bool?)PayrollProcessTrackerList.FirstOrDefault(x => x.PalIdStatus == PayrollStatus.PayrollPosted.GetKeyValue()).IsCompleted : null;
                    // Three outcomes: false shows Generate Payslip, and true shows the view and
                    // regenerate actions. Null, when there is no PayrollPosted entry, assigns none
                    // of these payslip flags.
                    if (isCompleted == false)
                    {
                        ActionsVisibility.IsGeneratePaySlipVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnGeneratePayslip); //if PayrollPosted is not completed Generate Payslip will be visible
                    }
                    else if (isCompleted == true)
                    {
                        ActionsVisibility.IsViewPaySlipVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnViewCrewPayslip);
                        ActionsVisibility.IsRegenerateCrewPayslipVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnRegeneratecrewPayslip);
                        ActionsVisibility.IsRegeneratePayPeriodPayslipVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnRegeneratePayPeriodpayslip);
                        ActionsVisibility.IsViewCrewPaySlipVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnViewCrewPayslip); //if PayrollPosted is completed View Payslip will be visible for both SpecificCrew Payslip and AllCrew
                    }

                    //// BTN CREW PAY
                    ActionsVisibility.IsCrewAllotmentSummaryVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnCrewAllotmentSummary);
                    ActionsVisibility.IsViewCrewPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnviewCrewPayslipWithoutPassword);
                    ActionsVisibility.IsViewPeriodPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnviewPeriodPayslipWithoutPassword);
                    ActionsVisibility.IsDownloadCrewPortageBillVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnDownloadCrewPortageBill);
                    // Same export menu builder as the other processed statuses, rebuilt on each
                    // call.
                    ExportToExcelsMenu = CreateExportToExcelPayRollProcessedAction();

                    break;
                    #endregion

            }

            // BTN LOGS
            ActionsVisibility.IsCrewLogVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnCrewLog);  //crew Logs
            // These log flags, and the post-allotment flag below, are set after the switch. They
            // apply to every status, including those with no case.
            ActionsVisibility.IsVesselLogVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnVesselLog);  //vessel Logs

            // BTN POST ALLOTMENT
            ActionsVisibility.IsPostAllotmentsVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnPostAllotments);

            // SetToolBarVisibility runs before the grouping flags below are computed. In this call
            // it cannot see the new export or drop-down values. The export flag and the view
            // drop-down that follow are ORs of the flags as they stand now, including any this
            // call left unassigned for the current status.
            ActionsVisibility.SetToolBarVisibility();

            // COMMON ACTIONS
            ActionsVisibility.IsExportAlotmentAndTransaction = ActionsVisibility.IsSendAllotmentVisible ||
                                                               ActionsVisibility.IsSendToMasterVisible ||
                                                               ActionsVisibility.IsExportBulkAdjustmentVisible ||
                                                               ActionsVisibility.IsExportBulkAdjustmentMultiTypeVisible ||
                                                               ActionsVisibility.IsExportSeniorityRateVisible;

            // BTN PATH DROP DOWNS
            ActionsVisibility.IsPathDropDownView = ActionsVisibility.IsCrewAllotmentSummaryVisible ||
                                                   ActionsVisibility.IsViewTransactionVisible ||
                                                   ActionsVisibility.IsViewCrewSummaryVisible ||
                                                   ActionsVisibility.IsCrewLogVisible;  //crew Logs;
            // True when any import-related flag is true. Example: in Open, a user holding only the
            // BtnImportAllotments permission has IsImportAllotmentVisible true, so this drop-down
            // shows, provided the other import flags are false.
            ActionsVisibility.IsPathDropDownImport = ActionsVisibility.IsImportVisible ||
                                                     ActionsVisibility.IsImportAllotmentVisible ||
                                                     ActionsVisibility.IsImportBulkAdjustmentVisible ||
                                                     ActionsVisibility.IsImportBulkAdjustmentMultiTypeVisible ||
                                                     ActionsVisibility.IsImportSeniorityRateVisible || ActionsVisibility.IsImportExternalBulkAdjustmentExcelVisible;

            // The adjustments drop-down shows if any of its four member actions is visible.
            // Revoking all four permissions hides the whole menu.
            ActionsVisibility.IsDropDownAdjustments = ActionsVisibility.IsAddAdjustmentVisible ||
                                                      ActionsVisibility.IsEditStaticInputsVisible ||
                                                      ActionsVisibility.IsEditOpeningBalanceVisible ||
                                                      ActionsVisibility.IsRollbackOffsignerVisible;

            // Assigned for every status from the same key as the portage-bill download flags.
            // Preview follows the download permission whatever the payroll status.
            ActionsVisibility.IsPreViewdPortageBillVisible = CommonFunctions.GetSecurityAccessPermission(ActionConstants.GrossPayroll.BtnDownloadCrewPortageBill);

        }

        #endregion
    }
}

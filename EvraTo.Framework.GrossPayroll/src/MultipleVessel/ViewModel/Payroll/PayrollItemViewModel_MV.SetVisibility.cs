/*
 * Decides, for one payroll status, which actions and views of the multi-vessel payroll detail
 * screen are shown. It combines the status with a security permission check for each action and
 * with private view-model flags such as the onboard transaction, portage, timesheet and
 * vessel-onboard settings. SetVisibility first derives two initial-balance flags from the selected
 * pay period and _tempobj. A switch on the status then assigns a status-specific set of
 * ActionsVisibility flags, and may load earning/deduction data or rebuild the Excel export menu.
 * After the switch it sets flags common to every status, runs SetOnboardVesselActions and
 * SetToolBarVisibility, folds single flags into group flags for the drop-downs, and starts loading
 * extra crew details when the crew-on-board details view is hidden.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;



namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public partial class PayrollItemViewModel_MV : DetailViewModel<ClientSetUpResponseViewModel>
    {
        /// <summary>
        /// Takes the payroll status to display and rewrites the view model's visibility state from
        /// it. It reads PayPeriodListSelectedItem, _tempobj, PayrollProcessTrackerList and several
        /// private flags, so those must hold their current values before it is called. It returns
        /// nothing; its results land in ActionsVisibility, IsCrewOnBoardDetailsViewVisible,
        /// ExportToExcelsMenu and FetchExtraCrewSummaryRequest.
        /// </summary>
        private void SetVisibility(EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus status)
        {
            // With no selected pay period this flag is false, so every action gated on it below
            // stays hidden; otherwise it mirrors the pay period's IsEditInitialBalance.
            bool _allowInitialBalanceEdit = PayPeriodListSelectedItem != null ? PayPeriodListSelectedItem.IsEditInitialBalance : false;
            // True only when _tempobj exists, both of its nullable flags are true and the
            // pay-period flag above is true; GetValueOrDefault turns a null flag into false.
            // Example: ClientIsFirstSetupTemplate true, EditInitial null and the pay period
            // allowing edits gives true && false && true, which is false, so the
            // edit-initial-balance action is hidden in every branch that uses this flag.
            bool _allowInitialBalanceEditForFirstSetup = _tempobj != null ? _tempobj.ClientIsFirstSetupTemplate.GetValueOrDefault()
                                                                    && _tempobj.EditInitial.GetValueOrDefault()
                                                                    && _allowInitialBalanceEdit : false;

            // These three flags are cleared on every call before any status is handled, so none of
            // them carries over from a previously shown status.
            All = false;
            AwaitingValidation = false;
            Validated = false;

            // There is no default case. A status not listed here assigns no per-status flags,
            // leaves IsCrewOnBoardDetailsViewVisible and ExportToExcelsMenu as they were, and goes
            // straight to the settings after the switch. Within a case only the flags named there
            // are assigned; flags a case does not name are not touched by this method.
            switch (status)
            {
                // Setup gives the widest set of actions. Each flag is the result of
                // GetSecurityAccessPermission for its own identifier, sometimes ANDed with a
                // view-model flag so that both the setting and the permission are needed.
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.Setup:
                    // This is hidden in Setup and Processed only; the check at the end of the
                    // method uses it to decide whether to fetch extra crew details.
                    IsCrewOnBoardDetailsViewVisible = false;
                    ActionsVisibility.IsExcludeIncludeCrewVisible = CommonFunctions.GetSecurityAccessPermission("945C8B2D-2DEE-4F0B-8DDC-22851962503D");
                    ActionsVisibility.IsSyncCrewListVisible = CommonFunctions.GetSecurityAccessPermission("846D29CB-51BB-4049-AD88-8CD47A9F8AD6");
                    ActionsVisibility.IsSyncFromOnboardVisible = CommonFunctions.GetSecurityAccessPermission("0E4FB2CB-5084-4F30-9FC8-2B8D9AA0B4DB");
                    // Because && short-circuits, when _isOnboardTxnApplicablrForPayroll is false
                    // the permission is not queried and the action stays hidden. The same gate
                    // applies to the allotment import and send actions and to the general import
                    // action.
                    ActionsVisibility.IsSendToMasterVisible = _isOnboardTxnApplicablrForPayroll && CommonFunctions.GetSecurityAccessPermission("3A8CB487-A706-4088-BF4C-059351C2768A");
                    ActionsVisibility.IsImportAllotmentVisible = _isOnboardTxnApplicablrForPayroll && CommonFunctions.GetSecurityAccessPermission("50BBCA11-6F03-4288-8338-3DE43D68E95D");
                    ActionsVisibility.IsSendAllotmentVisible = _isOnboardTxnApplicablrForPayroll && CommonFunctions.GetSecurityAccessPermission("7478C731-06F9-4812-9511-99E50B742AA4");
                    ActionsVisibility.IsCreateMemoVisible = CommonFunctions.GetSecurityAccessPermission("55EA275C-E933-444E-9E3F-49B0F4DB7FB7");
                    ActionsVisibility.IsImportVisible = _isOnboardTxnApplicablrForPayroll && CommonFunctions.GetSecurityAccessPermission("1DD9369F-3842-4C8A-B8B0-244603219DB1");
                    // Approve and view transaction appear in Setup and Processed only; the view
                    // flag later feeds the view drop-down group.
                    ActionsVisibility.IsApproveTransactionVisible = CommonFunctions.GetSecurityAccessPermission("E6867ACF-00DA-4369-A279-906BBFEA4052");
                    ActionsVisibility.IsViewTransactionVisible = CommonFunctions.GetSecurityAccessPermission("133B9D5D-C489-4A48-B9D8-C47B0B3C539F");
                    ActionsVisibility.IsCrewAllotmentSummaryVisible = CommonFunctions.GetSecurityAccessPermission("CB569201-F656-4FE1-88C9-94C07CBE4354");
                    // This needs three things: the selected pay period allows editing the initial
                    // balance, the initial rollover has not already been imported, and the user
                    // holds the permission. Once _isInitialRolloverAlreadyImported is true, both
                    // send and import of the initial balance are hidden even for a user with the
                    // permission.
                    ActionsVisibility.IsSendInitialBalanceVisible = _allowInitialBalanceEdit && !_isInitialRolloverAlreadyImported && CommonFunctions.GetSecurityAccessPermission("4B51406D-3EF4-4ACF-BAC0-2DB3C9D8C51B");
                    ActionsVisibility.IsImportInitialBalanceVisible = _allowInitialBalanceEdit && !_isInitialRolloverAlreadyImported && CommonFunctions.GetSecurityAccessPermission("2B0AE063-7847-4A02-90A0-C9E43CFCCD0E");
                    // Uses the stricter first-setup flag computed at the top, so this action also
                    // depends on _tempobj. The same expression is repeated in Processed,
                    // PreviewPrePayroll and PayrollGenerated.
                    ActionsVisibility.IsEditInitialBalanceVisible = _allowInitialBalanceEditForFirstSetup && CommonFunctions.GetSecurityAccessPermission("9E3D445E-61AD-458A-BDFD-69156E0EE53F");
                    ActionsVisibility.IsEditStaticInputsVisible = CommonFunctions.GetSecurityAccessPermission("85EBF9CF-0E26-4887-989E-5350F011E3AE");
                    // New added for multivessel
                    ActionsVisibility.IsPushAllotmentToAPSVisible = CommonFunctions.GetSecurityAccessPermission("C5B1DCCF-F77A-4B49-88CB-217C16DD98C1");
                    // The bulk adjustment add, export and import flags form one set that is
                    // repeated in Processed, PreviewPrePayroll and PayrollGenerated. The export
                    // and import flags later feed the grouped export and import flags.
                    ActionsVisibility.IsBulkAddAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("C2B8F267-6466-4BFE-89FB-5A813095C28E");
                    ActionsVisibility.IsExportBulkAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("BD153856-6859-4629-84AA-6C7EFF5F82D4");
                    ActionsVisibility.IsExportBulkAdjustmentMultiTypeVisible = CommonFunctions.GetSecurityAccessPermission("C1F89E78-50BE-47EC-99BD-D7CF67C9AA34");
                    ActionsVisibility.IsImportBulkAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("165101DC-5435-4FE9-BA68-876D25917EE1");
                    ActionsVisibility.IsImportBulkAdjustmentMultiTypeVisible = CommonFunctions.GetSecurityAccessPermission("DD49F7B8-6097-4756-A468-D2A7ACDE58AA");
                    ActionsVisibility.IsAddAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("8449DE7C-CFB5-4997-B099-9E13E0DD9379");
                    ActionsVisibility.IsViewCrewSummaryVisible = CommonFunctions.GetSecurityAccessPermission("8E5C1995-357B-4CAC-ADC8-104DE04AD6FD");
                    ActionsVisibility.IsRollbackOffsignerVisible = CommonFunctions.GetSecurityAccessPermission("2342ACC9-3346-485E-BEF3-1EE729C810EB");
                    ActionsVisibility.IsDownloadCrewPortageBillVisible = CommonFunctions.GetSecurityAccessPermission("74780B4D-D5CA-43B0-B967-A799E733AEE5");
                    ActionsVisibility.IsViewCrewPaySlipVisible = CommonFunctions.GetSecurityAccessPermission("9FA0C16A-CE3F-4B9E-8E37-50A6E8162EAE");
                    // IsReRunCrewVisible uses the same permission identifier as IsReRunVisible in
                    // later statuses, so one permission grants both.
                    ActionsVisibility.IsReRunCrewVisible = CommonFunctions.GetSecurityAccessPermission("B13D04F6-9950-4C9D-A24F-57C59AC26BAF");
                    ActionsVisibility.IsEditOpeningBalanceVisible = CommonFunctions.GetSecurityAccessPermission("8489317C-F7C1-4AAF-9451-607243EFBF73");
                    ActionsVisibility.IsViewCrewPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission("5E90BDF4-4F9A-4A7E-8015-10E1B943C060");
                    ActionsVisibility.IsRegenerateCrewPayslipVisible = CommonFunctions.GetSecurityAccessPermission("132DCD88-2D13-429D-81AB-1EC7EBA10AEB");
                    ActionsVisibility.IsResetCrewVisible = CommonFunctions.GetSecurityAccessPermission("2BF6609A-F86B-42D6-AFF1-E2035F883CD4");
                    // The add/remove extra crew pair is assigned in Setup, PreviewPrePayroll and
                    // PayrollGenerated only.
                    ActionsVisibility.IsAddExtraCrewVisible = CommonFunctions.GetSecurityAccessPermission("76E9E5A3-0D25-4769-9124-DB23DFFE1021");
                    ActionsVisibility.IsRemoveExtraCrewVisible = CommonFunctions.GetSecurityAccessPermission("A99C8444-E0F2-4C4B-A63D-8D47AAE283FF");

                    // Setup passes true to GetEarningDeductionList and Processed passes false; no
                    // other status calls it from here.
                    GetEarningDeductionList(true);
                    break;
                // Processed keeps the crew-on-board details view hidden like Setup. It drops the
                // crew exclusion, onboard sync, send to master, memo, general import, extra crew
                // and initial-balance send/import actions. It adds period payslip viewing and
                // payroll period reset.
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.Processed:
                    IsCrewOnBoardDetailsViewVisible = false;
                    ActionsVisibility.IsSyncCrewListVisible = CommonFunctions.GetSecurityAccessPermission("846D29CB-51BB-4049-AD88-8CD47A9F8AD6");
                    ActionsVisibility.IsBulkAddAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("C2B8F267-6466-4BFE-89FB-5A813095C28E");
                    ActionsVisibility.IsExportBulkAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("BD153856-6859-4629-84AA-6C7EFF5F82D4");
                    ActionsVisibility.IsExportBulkAdjustmentMultiTypeVisible = CommonFunctions.GetSecurityAccessPermission("C1F89E78-50BE-47EC-99BD-D7CF67C9AA34");
                    ActionsVisibility.IsImportBulkAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("165101DC-5435-4FE9-BA68-876D25917EE1");
                    ActionsVisibility.IsImportBulkAdjustmentMultiTypeVisible = CommonFunctions.GetSecurityAccessPermission("DD49F7B8-6097-4756-A468-D2A7ACDE58AA");
                    ActionsVisibility.IsAddAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("8449DE7C-CFB5-4997-B099-9E13E0DD9379");
                    ActionsVisibility.IsViewTransactionVisible = CommonFunctions.GetSecurityAccessPermission("133B9D5D-C489-4A48-B9D8-C47B0B3C539F");
                    ActionsVisibility.IsApproveTransactionVisible = CommonFunctions.GetSecurityAccessPermission("E6867ACF-00DA-4369-A279-906BBFEA4052");
                    // This is still gated on the onboard transaction setting as in Setup.
                    ActionsVisibility.IsImportAllotmentVisible = _isOnboardTxnApplicablrForPayroll && CommonFunctions.GetSecurityAccessPermission("50BBCA11-6F03-4288-8338-3DE43D68E95D");
                    ActionsVisibility.IsSendAllotmentVisible = _isOnboardTxnApplicablrForPayroll && CommonFunctions.GetSecurityAccessPermission("7478C731-06F9-4812-9511-99E50B742AA4");
                    ActionsVisibility.IsCrewAllotmentSummaryVisible = CommonFunctions.GetSecurityAccessPermission("CB569201-F656-4FE1-88C9-94C07CBE4354");
                    ActionsVisibility.IsEditStaticInputsVisible = CommonFunctions.GetSecurityAccessPermission("85EBF9CF-0E26-4887-989E-5350F011E3AE");
                    ActionsVisibility.IsEditInitialBalanceVisible = _allowInitialBalanceEditForFirstSetup && CommonFunctions.GetSecurityAccessPermission("9E3D445E-61AD-458A-BDFD-69156E0EE53F");
                    ActionsVisibility.IsPushAllotmentToAPSVisible = CommonFunctions.GetSecurityAccessPermission("C5B1DCCF-F77A-4B49-88CB-217C16DD98C1");
                    ActionsVisibility.IsViewCrewPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission("5E90BDF4-4F9A-4A7E-8015-10E1B943C060");
                    // Period payslip viewing without password first appears here. It is assigned
                    // in every later status except Verified.
                    ActionsVisibility.IsViewPeriodPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission("14E510FD-DEB1-4EE6-88D2-D9800907A378");
                    ActionsVisibility.IsViewCrewSummaryVisible = CommonFunctions.GetSecurityAccessPermission("8E5C1995-357B-4CAC-ADC8-104DE04AD6FD");
                    ActionsVisibility.IsRollbackOffsignerVisible = CommonFunctions.GetSecurityAccessPermission("2342ACC9-3346-485E-BEF3-1EE729C810EB");
                    ActionsVisibility.IsDownloadCrewPortageBillVisible = CommonFunctions.GetSecurityAccessPermission("74780B4D-D5CA-43B0-B967-A799E733AEE5");
                    ActionsVisibility.IsViewCrewPaySlipVisible = CommonFunctions.GetSecurityAccessPermission("9FA0C16A-CE3F-4B9E-8E37-50A6E8162EAE");
                    ActionsVisibility.IsReRunCrewVisible = CommonFunctions.GetSecurityAccessPermission("B13D04F6-9950-4C9D-A24F-57C59AC26BAF");
                    ActionsVisibility.IsEditOpeningBalanceVisible = CommonFunctions.GetSecurityAccessPermission("8489317C-F7C1-4AAF-9451-607243EFBF73");
                    ActionsVisibility.IsRegenerateCrewPayslipVisible = CommonFunctions.GetSecurityAccessPermission("132DCD88-2D13-429D-81AB-1EC7EBA10AEB");
                    ActionsVisibility.IsResetCrewVisible = CommonFunctions.GetSecurityAccessPermission("2BF6609A-F86B-42D6-AFF1-E2035F883CD4");
                    // Processed is the first status in the switch that offers resetting the whole
                    // payroll period. Every later status assigns it too, except Active.
                    ActionsVisibility.IsResetPayrollPeriodVisible = CommonFunctions.GetSecurityAccessPermission("F13E9CB1-EF1D-4262-BDE2-2EEB47853BA5");

                    GetEarningDeductionList(false);
                    break;
                // From this status on, every listed case shows the crew-on-board details view, so
                // the extra crew fetch at the end is skipped.
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.PreviewPrePayroll:
                    IsCrewOnBoardDetailsViewVisible = true;
                    ActionsVisibility.IsSyncCrewListVisible = CommonFunctions.GetSecurityAccessPermission("846D29CB-51BB-4049-AD88-8CD47A9F8AD6");
                    // The earning/deduction summary first appears here and is assigned in every
                    // later status.
                    ActionsVisibility.IsEarningDeductionSummaryVisible = CommonFunctions.GetSecurityAccessPermission("01FB1BBD-D05B-4579-B34F-315B2D439C57");
                    // IsReRunVisible and IsReRunCrewVisible below are driven by the same
                    // permission identifier.
                    ActionsVisibility.IsReRunVisible = CommonFunctions.GetSecurityAccessPermission("B13D04F6-9950-4C9D-A24F-57C59AC26BAF");
                    ActionsVisibility.IsBulkAddAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("C2B8F267-6466-4BFE-89FB-5A813095C28E");
                    ActionsVisibility.IsExportBulkAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("BD153856-6859-4629-84AA-6C7EFF5F82D4");
                    ActionsVisibility.IsExportBulkAdjustmentMultiTypeVisible = CommonFunctions.GetSecurityAccessPermission("C1F89E78-50BE-47EC-99BD-D7CF67C9AA34");
                    ActionsVisibility.IsImportBulkAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("165101DC-5435-4FE9-BA68-876D25917EE1");
                    ActionsVisibility.IsImportBulkAdjustmentMultiTypeVisible = CommonFunctions.GetSecurityAccessPermission("DD49F7B8-6097-4756-A468-D2A7ACDE58AA");
                    ActionsVisibility.IsAddAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("8449DE7C-CFB5-4997-B099-9E13E0DD9379");
                    ActionsVisibility.IsViewCrewSummaryVisible = CommonFunctions.GetSecurityAccessPermission("8E5C1995-357B-4CAC-ADC8-104DE04AD6FD");
                    ActionsVisibility.IsCrewAllotmentSummaryVisible = CommonFunctions.GetSecurityAccessPermission("CB569201-F656-4FE1-88C9-94C07CBE4354");
                    ActionsVisibility.IsEditStaticInputsVisible = CommonFunctions.GetSecurityAccessPermission("85EBF9CF-0E26-4887-989E-5350F011E3AE");
                    ActionsVisibility.IsEditInitialBalanceVisible = _allowInitialBalanceEditForFirstSetup && CommonFunctions.GetSecurityAccessPermission("9E3D445E-61AD-458A-BDFD-69156E0EE53F");
                    ActionsVisibility.IsViewCrewPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission("5E90BDF4-4F9A-4A7E-8015-10E1B943C060");
                    ActionsVisibility.IsViewPeriodPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission("14E510FD-DEB1-4EE6-88D2-D9800907A378");
                    ActionsVisibility.IsRollbackOffsignerVisible = CommonFunctions.GetSecurityAccessPermission("2342ACC9-3346-485E-BEF3-1EE729C810EB");
                    ActionsVisibility.IsDownloadCrewPortageBillVisible = CommonFunctions.GetSecurityAccessPermission("74780B4D-D5CA-43B0-B967-A799E733AEE5");
                    ActionsVisibility.IsViewCrewPaySlipVisible = CommonFunctions.GetSecurityAccessPermission("9FA0C16A-CE3F-4B9E-8E37-50A6E8162EAE");
                    ActionsVisibility.IsReRunCrewVisible = CommonFunctions.GetSecurityAccessPermission("B13D04F6-9950-4C9D-A24F-57C59AC26BAF");
                    ActionsVisibility.IsEditOpeningBalanceVisible = CommonFunctions.GetSecurityAccessPermission("8489317C-F7C1-4AAF-9451-607243EFBF73");
                    ActionsVisibility.IsRegenerateCrewPayslipVisible = CommonFunctions.GetSecurityAccessPermission("132DCD88-2D13-429D-81AB-1EC7EBA10AEB");
                    ActionsVisibility.IsResetCrewVisible = CommonFunctions.GetSecurityAccessPermission("2BF6609A-F86B-42D6-AFF1-E2035F883CD4");
                    ActionsVisibility.IsResetPayrollPeriodVisible = CommonFunctions.GetSecurityAccessPermission("F13E9CB1-EF1D-4262-BDE2-2EEB47853BA5");
                    ActionsVisibility.IsAddExtraCrewVisible = CommonFunctions.GetSecurityAccessPermission("76E9E5A3-0D25-4769-9124-DB23DFFE1021");
                    ActionsVisibility.IsRemoveExtraCrewVisible = CommonFunctions.GetSecurityAccessPermission("A99C8444-E0F2-4C4B-A63D-8D47AAE283FF");

                    // Every status except Setup and Processed rebuilds the Excel export menu
                    // through CreateExportToExcelPayRollProcessedAction. In Setup and Processed
                    // the menu keeps whatever value it had before.
                    ExportToExcelsMenu = CreateExportToExcelPayRollProcessedAction();
                    break;
                // Verified carries a narrower set: no adjustment, static input, opening balance,
                // initial balance or extra crew actions are assigned here, but memo creation
                // returns.
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.Verified:
                    IsCrewOnBoardDetailsViewVisible = true;
                    ActionsVisibility.IsCreateMemoVisible = CommonFunctions.GetSecurityAccessPermission("55EA275C-E933-444E-9E3F-49B0F4DB7FB7");
                    ActionsVisibility.IsEarningDeductionSummaryVisible = CommonFunctions.GetSecurityAccessPermission("01FB1BBD-D05B-4579-B34F-315B2D439C57");
                    ActionsVisibility.IsReRunVisible = CommonFunctions.GetSecurityAccessPermission("B13D04F6-9950-4C9D-A24F-57C59AC26BAF");
                    ActionsVisibility.IsViewCrewSummaryVisible = CommonFunctions.GetSecurityAccessPermission("8E5C1995-357B-4CAC-ADC8-104DE04AD6FD");
                    ActionsVisibility.IsCrewAllotmentSummaryVisible = CommonFunctions.GetSecurityAccessPermission("CB569201-F656-4FE1-88C9-94C07CBE4354");
                    ActionsVisibility.IsRollbackOffsignerVisible = CommonFunctions.GetSecurityAccessPermission("2342ACC9-3346-485E-BEF3-1EE729C810EB");
                    ActionsVisibility.IsDownloadCrewPortageBillVisible = CommonFunctions.GetSecurityAccessPermission("74780B4D-D5CA-43B0-B967-A799E733AEE5");
                    ActionsVisibility.IsViewCrewPaySlipVisible = CommonFunctions.GetSecurityAccessPermission("9FA0C16A-CE3F-4B9E-8E37-50A6E8162EAE");
                    ActionsVisibility.IsReRunCrewVisible = CommonFunctions.GetSecurityAccessPermission("B13D04F6-9950-4C9D-A24F-57C59AC26BAF");
                    ActionsVisibility.IsRegenerateCrewPayslipVisible = CommonFunctions.GetSecurityAccessPermission("132DCD88-2D13-429D-81AB-1EC7EBA10AEB");
                    ActionsVisibility.IsResetCrewVisible = CommonFunctions.GetSecurityAccessPermission("2BF6609A-F86B-42D6-AFF1-E2035F883CD4");
                    ActionsVisibility.IsResetPayrollPeriodVisible = CommonFunctions.GetSecurityAccessPermission("F13E9CB1-EF1D-4262-BDE2-2EEB47853BA5");

                    ExportToExcelsMenu = CreateExportToExcelPayRollProcessedAction();
                    break;
                // PayrollGenerated repeats most of PreviewPrePayroll. It adds sending the portage
                // to the master and, depending on the portage setting, closing the current period.
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.PayrollGenerated:
                    IsCrewOnBoardDetailsViewVisible = true;
                    ActionsVisibility.IsReRunVisible = CommonFunctions.GetSecurityAccessPermission("B13D04F6-9950-4C9D-A24F-57C59AC26BAF");
                    ActionsVisibility.IsEarningDeductionSummaryVisible = CommonFunctions.GetSecurityAccessPermission("01FB1BBD-D05B-4579-B34F-315B2D439C57");
                    // This is the only status that assigns IsSendPortageToMasterVisible; the
                    // portage menu flag at the end of the method reads it.
                    ActionsVisibility.IsSendPortageToMasterVisible = CommonFunctions.GetSecurityAccessPermission("811F092D-7435-4DF1-86A3-D533410AA85D");
                    ActionsVisibility.IsBulkAddAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("C2B8F267-6466-4BFE-89FB-5A813095C28E");
                    ActionsVisibility.IsExportBulkAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("BD153856-6859-4629-84AA-6C7EFF5F82D4");
                    ActionsVisibility.IsExportBulkAdjustmentMultiTypeVisible = CommonFunctions.GetSecurityAccessPermission("C1F89E78-50BE-47EC-99BD-D7CF67C9AA34");
                    ActionsVisibility.IsImportBulkAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("165101DC-5435-4FE9-BA68-876D25917EE1");
                    ActionsVisibility.IsImportBulkAdjustmentMultiTypeVisible = CommonFunctions.GetSecurityAccessPermission("DD49F7B8-6097-4756-A468-D2A7ACDE58AA");
                    ActionsVisibility.IsAddAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("8449DE7C-CFB5-4997-B099-9E13E0DD9379");
                    ActionsVisibility.IsViewCrewSummaryVisible = CommonFunctions.GetSecurityAccessPermission("8E5C1995-357B-4CAC-ADC8-104DE04AD6FD");
                    ActionsVisibility.IsCrewAllotmentSummaryVisible = CommonFunctions.GetSecurityAccessPermission("CB569201-F656-4FE1-88C9-94C07CBE4354");
                    ActionsVisibility.IsEditStaticInputsVisible = CommonFunctions.GetSecurityAccessPermission("85EBF9CF-0E26-4887-989E-5350F011E3AE");
                    ActionsVisibility.IsEditInitialBalanceVisible = _allowInitialBalanceEditForFirstSetup && CommonFunctions.GetSecurityAccessPermission("9E3D445E-61AD-458A-BDFD-69156E0EE53F");
                    ActionsVisibility.IsViewCrewPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission("5E90BDF4-4F9A-4A7E-8015-10E1B943C060");
                    ActionsVisibility.IsViewPeriodPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission("14E510FD-DEB1-4EE6-88D2-D9800907A378");
                    ActionsVisibility.IsRollbackOffsignerVisible = CommonFunctions.GetSecurityAccessPermission("2342ACC9-3346-485E-BEF3-1EE729C810EB");
                    ActionsVisibility.IsDownloadCrewPortageBillVisible = CommonFunctions.GetSecurityAccessPermission("74780B4D-D5CA-43B0-B967-A799E733AEE5");
                    ActionsVisibility.IsViewCrewPaySlipVisible = CommonFunctions.GetSecurityAccessPermission("9FA0C16A-CE3F-4B9E-8E37-50A6E8162EAE");
                    ActionsVisibility.IsReRunCrewVisible = CommonFunctions.GetSecurityAccessPermission("B13D04F6-9950-4C9D-A24F-57C59AC26BAF");
                    ActionsVisibility.IsEditOpeningBalanceVisible = CommonFunctions.GetSecurityAccessPermission("8489317C-F7C1-4AAF-9451-607243EFBF73");
                    ActionsVisibility.IsRegenerateCrewPayslipVisible = CommonFunctions.GetSecurityAccessPermission("132DCD88-2D13-429D-81AB-1EC7EBA10AEB");
                    ActionsVisibility.IsResetCrewVisible = CommonFunctions.GetSecurityAccessPermission("2BF6609A-F86B-42D6-AFF1-E2035F883CD4");
                    ActionsVisibility.IsResetPayrollPeriodVisible = CommonFunctions.GetSecurityAccessPermission("F13E9CB1-EF1D-4262-BDE2-2EEB47853BA5");
                    ActionsVisibility.IsAddExtraCrewVisible = CommonFunctions.GetSecurityAccessPermission("76E9E5A3-0D25-4769-9124-DB23DFFE1021");
                    ActionsVisibility.IsRemoveExtraCrewVisible = CommonFunctions.GetSecurityAccessPermission("A99C8444-E0F2-4C4B-A63D-8D47AAE283FF");

                    ExportToExcelsMenu = CreateExportToExcelPayRollProcessedAction();

                    // When _isPortageApplicableForPayroll is true, this is forced to false without
                    // querying the permission, so only payrolls without portage can close the
                    // period straight from this status. In ClosePeriod the same flag depends on
                    // the permission alone.
                    ActionsVisibility.IsCloseCurrentPeriodVisible = !_isPortageApplicableForPayroll ? CommonFunctions.GetSecurityAccessPermission("FFF95229-FBEA-4765-8F73-14BDEFB7B13B") : false;
                    break;
                // ClosePeriod offers closing the period and downloading the portage bill.
                // IsDownloadPortageBillVisible and IsDownloadCrewPortageBillVisible share one
                // permission identifier.
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.ClosePeriod:
                    IsCrewOnBoardDetailsViewVisible = true;
                    ActionsVisibility.IsEarningDeductionSummaryVisible = CommonFunctions.GetSecurityAccessPermission("01FB1BBD-D05B-4579-B34F-315B2D439C57");
                    ActionsVisibility.IsDownloadPortageBillVisible = CommonFunctions.GetSecurityAccessPermission("74780B4D-D5CA-43B0-B967-A799E733AEE5");
                    ActionsVisibility.IsCloseCurrentPeriodVisible = CommonFunctions.GetSecurityAccessPermission("FFF95229-FBEA-4765-8F73-14BDEFB7B13B");
                    //New added for multi vessel
                    ActionsVisibility.IsViewCrewSummaryVisible = CommonFunctions.GetSecurityAccessPermission("8E5C1995-357B-4CAC-ADC8-104DE04AD6FD");
                    // ClosePeriod is the only status that assigns the unlock-current-period
                    // action.
                    ActionsVisibility.IsUnlockCurrentPeriodVisible = CommonFunctions.GetSecurityAccessPermission("213E952D-E831-48D3-B67F-6CD55CFC00BE");
                    ActionsVisibility.IsCrewAllotmentSummaryVisible = CommonFunctions.GetSecurityAccessPermission("CB569201-F656-4FE1-88C9-94C07CBE4354");
                    ActionsVisibility.IsViewCrewPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission("5E90BDF4-4F9A-4A7E-8015-10E1B943C060");
                    ActionsVisibility.IsViewPeriodPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission("14E510FD-DEB1-4EE6-88D2-D9800907A378");
                    ActionsVisibility.IsRollbackOffsignerVisible = CommonFunctions.GetSecurityAccessPermission("2342ACC9-3346-485E-BEF3-1EE729C810EB");
                    ActionsVisibility.IsDownloadCrewPortageBillVisible = CommonFunctions.GetSecurityAccessPermission("74780B4D-D5CA-43B0-B967-A799E733AEE5");
                    ActionsVisibility.IsViewCrewPaySlipVisible = CommonFunctions.GetSecurityAccessPermission("9FA0C16A-CE3F-4B9E-8E37-50A6E8162EAE");
                    ActionsVisibility.IsRegenerateCrewPayslipVisible = CommonFunctions.GetSecurityAccessPermission("132DCD88-2D13-429D-81AB-1EC7EBA10AEB");
                    ActionsVisibility.IsResetCrewVisible = CommonFunctions.GetSecurityAccessPermission("2BF6609A-F86B-42D6-AFF1-E2035F883CD4");
                    ActionsVisibility.IsResetPayrollPeriodVisible = CommonFunctions.GetSecurityAccessPermission("F13E9CB1-EF1D-4262-BDE2-2EEB47853BA5");

                    ExportToExcelsMenu = CreateExportToExcelPayRollProcessedAction();
                    break;
                // PostToAccount offers posting and payslip generation, each subject to its
                // permission only.
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.PostToAccount:
                    IsCrewOnBoardDetailsViewVisible = true;
                    ActionsVisibility.IsDownloadPortageBillVisible = CommonFunctions.GetSecurityAccessPermission("74780B4D-D5CA-43B0-B967-A799E733AEE5");
                    ActionsVisibility.IsGeneratePaySlipVisible = CommonFunctions.GetSecurityAccessPermission("E70BC626-CC9F-4293-8892-21422CC170C0");
                    //New for multivessel
                    ActionsVisibility.IsViewCrewSummaryVisible = CommonFunctions.GetSecurityAccessPermission("8E5C1995-357B-4CAC-ADC8-104DE04AD6FD");
                    ActionsVisibility.IsEarningDeductionSummaryVisible = CommonFunctions.GetSecurityAccessPermission("01FB1BBD-D05B-4579-B34F-315B2D439C57");
                    // Here posting depends on the permission alone; in UnlockPeriod it also
                    // depends on the tracker state.
                    ActionsVisibility.IsPostToAccountVisible = CommonFunctions.GetSecurityAccessPermission("A6DEE024-32A2-4135-BF83-6FB8E8D8CF89");
                    ActionsVisibility.IsCrewAllotmentSummaryVisible = CommonFunctions.GetSecurityAccessPermission("CB569201-F656-4FE1-88C9-94C07CBE4354");
                    ActionsVisibility.IsViewCrewPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission("5E90BDF4-4F9A-4A7E-8015-10E1B943C060");
                    ActionsVisibility.IsViewPeriodPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission("14E510FD-DEB1-4EE6-88D2-D9800907A378");
                    ActionsVisibility.IsDownloadCrewPortageBillVisible = CommonFunctions.GetSecurityAccessPermission("74780B4D-D5CA-43B0-B967-A799E733AEE5");
                    ActionsVisibility.IsViewCrewPaySlipVisible = CommonFunctions.GetSecurityAccessPermission("9FA0C16A-CE3F-4B9E-8E37-50A6E8162EAE");
                    ActionsVisibility.IsRegenerateCrewPayslipVisible = CommonFunctions.GetSecurityAccessPermission("132DCD88-2D13-429D-81AB-1EC7EBA10AEB");
                    ActionsVisibility.IsResetCrewVisible = CommonFunctions.GetSecurityAccessPermission("2BF6609A-F86B-42D6-AFF1-E2035F883CD4");
                    ActionsVisibility.IsResetPayrollPeriodVisible = CommonFunctions.GetSecurityAccessPermission("F13E9CB1-EF1D-4262-BDE2-2EEB47853BA5");

                    ExportToExcelsMenu = CreateExportToExcelPayRollProcessedAction();
                    break;
                // UnlockPeriod offers payslip viewing through IsViewPaySlipVisible, which shares
                // its permission identifier with IsViewCrewPaySlipVisible.
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.UnlockPeriod:
                    IsCrewOnBoardDetailsViewVisible = true;
                    ActionsVisibility.IsDownloadPortageBillVisible = CommonFunctions.GetSecurityAccessPermission("74780B4D-D5CA-43B0-B967-A799E733AEE5");
                    ActionsVisibility.IsViewPaySlipVisible = CommonFunctions.GetSecurityAccessPermission("9FA0C16A-CE3F-4B9E-8E37-50A6E8162EAE");
                    //New for multivessel
                    ActionsVisibility.IsViewCrewSummaryVisible = CommonFunctions.GetSecurityAccessPermission("8E5C1995-357B-4CAC-ADC8-104DE04AD6FD");
                    ActionsVisibility.IsEarningDeductionSummaryVisible = CommonFunctions.GetSecurityAccessPermission("01FB1BBD-D05B-4579-B34F-315B2D439C57");
                    // Looks up tracker rows whose PalIdStatus equals the key of the Active status;
                    // only the first such row's IsCompleted is checked. Posting to account is
                    // offered only when that row exists and is not completed. Example: an Active
                    // row with IsCompleted false sets the flag from the permission; with
                    // IsCompleted true, or with no Active row, the flag is not assigned here. Any
                    // runs first, so FirstOrDefault is only dereferenced when a match exists.
                    if (PayrollProcessTrackerList.Any(x => x.PalIdStatus == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.Active)) && !PayrollProcessTrackerList.FirstOrDefault(x => x.PalIdStatus == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.Active)).IsCompleted)
                    {
                        ActionsVisibility.IsPostToAccountVisible = CommonFunctions.GetSecurityAccessPermission("A6DEE024-32A2-4135-BF83-6FB8E8D8CF89");
                    }

                    ActionsVisibility.IsCrewAllotmentSummaryVisible = CommonFunctions.GetSecurityAccessPermission("CB569201-F656-4FE1-88C9-94C07CBE4354");
                    ActionsVisibility.IsRegenerateCrewPayslipVisible = CommonFunctions.GetSecurityAccessPermission("132DCD88-2D13-429D-81AB-1EC7EBA10AEB");
                    // Regenerating payslips for the whole pay period first appears here. Active
                    // also offers it after a completed unlock.
                    ActionsVisibility.IsRegeneratePayPeriodPayslipVisible = CommonFunctions.GetSecurityAccessPermission("B42B1A6F-EA05-4AB7-B2B1-A454ECDEBFAC");
                    ActionsVisibility.IsViewCrewPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission("5E90BDF4-4F9A-4A7E-8015-10E1B943C060");
                    ActionsVisibility.IsViewPeriodPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission("14E510FD-DEB1-4EE6-88D2-D9800907A378");
                    ActionsVisibility.IsDownloadCrewPortageBillVisible = CommonFunctions.GetSecurityAccessPermission("74780B4D-D5CA-43B0-B967-A799E733AEE5");
                    ActionsVisibility.IsViewCrewPaySlipVisible = CommonFunctions.GetSecurityAccessPermission("9FA0C16A-CE3F-4B9E-8E37-50A6E8162EAE");
                    ActionsVisibility.IsResetCrewVisible = CommonFunctions.GetSecurityAccessPermission("2BF6609A-F86B-42D6-AFF1-E2035F883CD4");
                    ActionsVisibility.IsResetPayrollPeriodVisible = CommonFunctions.GetSecurityAccessPermission("F13E9CB1-EF1D-4262-BDE2-2EEB47853BA5");

                    ExportToExcelsMenu = CreateExportToExcelPayRollProcessedAction();
                    break;
                // Active always shows the summaries and the portage download. It picks its payslip
                // actions from the state of the UnlockPeriod tracker row.
                case EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.Active:
                    IsCrewOnBoardDetailsViewVisible = true;
                    ActionsVisibility.IsDownloadPortageBillVisible = CommonFunctions.GetSecurityAccessPermission("74780B4D-D5CA-43B0-B967-A799E733AEE5");
                    //New for multivessel
                    ActionsVisibility.IsViewCrewSummaryVisible = CommonFunctions.GetSecurityAccessPermission("8E5C1995-357B-4CAC-ADC8-104DE04AD6FD");
                    ActionsVisibility.IsEarningDeductionSummaryVisible = CommonFunctions.GetSecurityAccessPermission("01FB1BBD-D05B-4579-B34F-315B2D439C57");
                    ActionsVisibility.IsCrewAllotmentSummaryVisible = CommonFunctions.GetSecurityAccessPermission("CB569201-F656-4FE1-88C9-94C07CBE4354");
                    ActionsVisibility.IsViewCrewPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission("5E90BDF4-4F9A-4A7E-8015-10E1B943C060");
                    ActionsVisibility.IsViewPeriodPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission("14E510FD-DEB1-4EE6-88D2-D9800907A378");
                    // The first tracker row with the UnlockPeriod key decides between two
                    // exclusive outcomes: if it is not completed, payslip generation is offered;
                    // if it is completed, viewing and regenerating payslips are offered. When no
                    // such row exists neither block runs and none of those flags is assigned. Any
                    // short-circuits before FirstOrDefault, so a null row is never read.
                    if (PayrollProcessTrackerList.Any(x => x.PalIdStatus == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.UnlockPeriod)) && !PayrollProcessTrackerList.FirstOrDefault(x => x.PalIdStatus == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.UnlockPeriod)).IsCompleted)
                    {
                        ActionsVisibility.IsGeneratePaySlipVisible = CommonFunctions.GetSecurityAccessPermission("E70BC626-CC9F-4293-8892-21422CC170C0");
                    }

                    // This is the same lookup as above with the completion test inverted, so the
                    // two conditions can never both hold in one call.
                    if (PayrollProcessTrackerList.Any(x => x.PalIdStatus == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.UnlockPeriod)) && PayrollProcessTrackerList.FirstOrDefault(x => x.PalIdStatus == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.UnlockPeriod)).IsCompleted)
                    {
                        ActionsVisibility.IsViewPaySlipVisible = CommonFunctions.GetSecurityAccessPermission("9FA0C16A-CE3F-4B9E-8E37-50A6E8162EAE");
                        ActionsVisibility.IsRegenerateCrewPayslipVisible = CommonFunctions.GetSecurityAccessPermission("132DCD88-2D13-429D-81AB-1EC7EBA10AEB");
                        ActionsVisibility.IsRegeneratePayPeriodPayslipVisible = CommonFunctions.GetSecurityAccessPermission("B42B1A6F-EA05-4AB7-B2B1-A454ECDEBFAC");
                        ActionsVisibility.IsViewCrewPaySlipVisible = CommonFunctions.GetSecurityAccessPermission("9FA0C16A-CE3F-4B9E-8E37-50A6E8162EAE");
                    }

                    // This is assigned after both conditional blocks, so in Active the crew
                    // portage bill download is offered whatever the tracker state.
                    ActionsVisibility.IsDownloadCrewPortageBillVisible = CommonFunctions.GetSecurityAccessPermission("74780B4D-D5CA-43B0-B967-A799E733AEE5");

                    ExportToExcelsMenu = CreateExportToExcelPayRollProcessedAction();
                    break;
            }

            // These four flags are assigned after the switch, so they apply to every status,
            // including one that no case handles.
            ActionsVisibility.IsCrewLogVisible = CommonFunctions.GetSecurityAccessPermission("69086D6F-D049-4F48-9EF7-4E03F2D9F917");
            // This needs both the permission and _isTimesheetApplicable. Here the permission is
            // queried first, unlike the gated flags in the switch.
            ActionsVisibility.IsViewCrewAllowanceVisible = CommonFunctions.GetSecurityAccessPermission("B2AEBCBC-BBD2-4AB3-8B02-3A3889C97B12") && _isTimesheetApplicable;
            ActionsVisibility.IsVesselLogVisible = CommonFunctions.GetSecurityAccessPermission("93E6F2EA-98E0-4377-B3AE-A88862C740AE");
            ActionsVisibility.IsPostAllotmentsVisible = CommonFunctions.GetSecurityAccessPermission("F058E434-1703-41C6-AEA2-5B665F5AAB9A");

            // Common visibility settings
            if (_isVesselOnboard)
            {
                // This runs only for an onboard vessel and only after all status and common flags
                // are assigned, so whatever it sets stands when the toolbar and group flags are
                // computed.
                SetOnboardVesselActions();
            }
            // This is called after every single flag for this status has been assigned; the group
            // flags below are computed after it.
            ActionsVisibility.SetToolBarVisibility();
            // for getting the horizantal ellipsis
            ActionsVisibility.IsExportAlotmentAndTransaction = (ActionsVisibility.IsSendAllotmentVisible || ActionsVisibility.IsSendToMasterVisible || ActionsVisibility.IsExportBulkAdjustmentVisible) || ActionsVisibility.IsExportBulkAdjustmentMultiTypeVisible;
            // The view drop-down shows when any of its five entries is visible. IsCrewLogVisible
            // and IsViewCrewAllowanceVisible come from the common settings above, so they can
            // enable it in any status.
            ActionsVisibility.IsPathDropDownView = (ActionsVisibility.IsCrewAllotmentSummaryVisible || ActionsVisibility.IsViewTransactionVisible || ActionsVisibility.IsViewCrewSummaryVisible || ActionsVisibility.IsCrewLogVisible || ActionsVisibility.IsViewCrewAllowanceVisible);
            // The import drop-down is true when any of the general, allotment or two bulk
            // adjustment import actions is visible.
            ActionsVisibility.IsPathDropDownImport = (ActionsVisibility.IsImportVisible || ActionsVisibility.IsImportAllotmentVisible || ActionsVisibility.IsImportBulkAdjustmentVisible) || ActionsVisibility.IsImportBulkAdjustmentMultiTypeVisible;
            // The adjustments drop-down is true when any of add adjustment, edit static inputs,
            // edit opening balance or rollback offsigner is visible.
            ActionsVisibility.IsDropDownAdjustments = (ActionsVisibility.IsAddAdjustmentVisible || ActionsVisibility.IsEditStaticInputsVisible || ActionsVisibility.IsEditOpeningBalanceVisible) || ActionsVisibility.IsRollbackOffsignerVisible;
            // Uses the same permission identifier as the portage bill download flags in the
            // switch, and is assigned for every status.
            ActionsVisibility.IsPreViewdPortageBillVisible = CommonFunctions.GetSecurityAccessPermission("74780B4D-D5CA-43B0-B967-A799E733AEE5");
            // The portage bill menu needs _isPortageApplicableForPayroll; when that is false the
            // menu is hidden even if the OR would be true. Example: portage applicable, preview
            // permission granted, and the download and send flags false gives true && (false ||
            // true || false), which is true.
            ActionsVisibility.IsDownloadPoratgeBillVisible = _isPortageApplicableForPayroll && (ActionsVisibility.IsDownloadPortageBillVisible || ActionsVisibility.IsPreViewdPortageBillVisible || ActionsVisibility.IsSendPortageToMasterVisible);

            // Among the handled statuses this is false only for Setup and Processed, so extra crew
            // details load only while the crew-on-board details view is hidden.
            if (!IsCrewOnBoardDetailsViewVisible)
            {
                // Builds the request from the selected pay period's PayId and stores it on the
                // view model before the fetch starts.
                FetchExtraCrewSummaryRequest = new ExtraCrewSummaryRequest() { PayId = PayPeriodListSelectedItem.PayId };

                // The returned value is discarded rather than awaited, so SetVisibility returns
                // without waiting for the fetch to finish.
                _ = FetchExtraCrewTransactionDetails();
            }
        }
    }
}

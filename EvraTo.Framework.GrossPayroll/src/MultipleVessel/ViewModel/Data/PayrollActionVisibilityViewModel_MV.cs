/*
 * Holds one boolean per payroll action of the multiple-vessel screen, each exposed as a bindable
 * property whose setter passes the change to the Set helper inherited from BaseViewModel so bound
 * views are notified. Callers switch individual flags on or off, Reset clears nearly all of them
 * back to false, and SetToolBarVisibility derives IsToolBarVisible by OR-ing a subset of the other
 * flags. No individual setter recomputes the toolbar, so IsToolBarVisible matches the other flags
 * only after SetToolBarVisibility has run. The order the code needs is therefore: clear, set the
 * wanted flags, then recompute the toolbar.
 */
using GalaSoft.MvvmLight.Ioc;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data
{
    /// <summary>
    /// Every property has the same shape: a private backing field, a getter that reads it, and a
    /// setter that routes through Set with a lambda naming the property, so the change notification
    /// carries that property's name. All fields start at the bool default of false, so a new
    /// instance shows no action and no toolbar until a caller sets flags and calls
    /// SetToolBarVisibility.
    /// </summary>
    public class PayrollActionVisibilityViewModel_MV : BaseViewModel
    {
        /// <summary>
        /// Backing fields, written only through their properties so that every change passes
        /// through Set. _isDownloadPoratgeBillVisible and _isDownloadPortageBillVisible are two
        /// independent flags with separate properties; both are cleared by Reset and both count
        /// toward the toolbar.
        /// </summary>
        private bool _isDownloadPoratgeBillVisible;
        /// <summary>
        /// The one derived flag: SetToolBarVisibility writes it from the others, and Reset leaves
        /// it untouched.
        /// </summary>
        private bool _isToolBarVisible;
        private bool _isCrewTransactionVisible;
        private bool _isSendToMasterVisible;
        private bool _isSendPortageToMasterVisible;
        private bool _isOnboardTransactionVisible;
        private bool _isCreateMemoVisible;
        private bool _isCrewContractVisible;
        private bool _isEarningDeductionSummaryVisible;
        private bool _isReRunVisible;
        private bool _isApproveFromMasterVisible;
        private bool _isDownloadPortageBillVisible;
        private bool _isGeneratePaySlipVisible;
        private bool _isViewPaySlipVisible;
        private bool _isCloseCurrentPeriodVisible;
        private bool _isUnlockCurrentPeriodVisible;
        private bool _isAddAdjustmentVisible;
        private bool _isBulkAddAdjustmentVisible;
        private bool _isViewTransactionVisible;
        private bool _isApproveTransactionVisible;
        private bool _isSyncFromOnboardVisible;
        private bool _isImportVisible;

        /// <summary>
        /// In this block, _isVesselLogVisible, _isOpenPayrollVisible, _isSendInitialBalanceVisible
        /// and _isImportInitialBalanceVisible are cleared by Reset but not read by
        /// SetToolBarVisibility, so turning on only these leaves the toolbar hidden.
        /// </summary>
        private bool _isViewCrewSummaryVisible;
        private bool _isCrewLogVisible;
        private bool _isViewCrewAllowanceVisible;
        private bool _isVesselLogVisible;
        private bool _isOpenPayrollVisible;
        private bool _isImportAllotmentVisible;
        private bool _isSendAllotmentVisible;
        private bool _isSendInitialBalanceVisible;
        private bool _isImportInitialBalanceVisible;

        private bool _isEditInitialBalanceVisible;

        private bool _isResetPayrollPeriodVisible;

        private bool _isSyncCrewListVisible;

        private bool _isCrewAllotmentSummaryVisible;

        private bool _isPostToAccountVisible;

        /// <summary>
        /// Of this block, _isPostAllotmentsVisible, _isPushAllotmentToAPSVisible,
        /// _isRegeneratePayPeriodPayslipVisible and _isViewPeriodPayslipWithoutPasswordVisible are
        /// reset but play no part in the toolbar check; the crew-level payslip flags beside them
        /// do.
        /// </summary>
        private bool _isPostAllotmentsVisible;
        private bool _isExcludeIncludeCrewVisible;
        private bool _isEditStaticInputsVisible;
        private bool _isPushAllotmentToAPSVisible;
        private bool _isRegenerateCrewPayslipVisible;
        private bool _isRegeneratePayPeriodPayslipVisible;
        private bool _isViewCrewPayslipWithoutPasswordVisible;
        private bool _isViewPeriodPayslipWithoutPasswordVisible;

        private bool _isRollbackOffsignerVisible;
        private bool _isResetCrewVisible;

        private bool _isDownloadCrewPortageBillVisible;
        private bool _isViewCrewPaySlipVisible;
        private bool _isReRunCrewVisible;

        private bool _isEditOpeningBalanceVisible;

        /// <summary>
        /// This field and the three drop-down fields after it lack the Visible suffix, yet Reset
        /// and the toolbar check treat them exactly like the other visibility flags.
        /// </summary>
        private bool _isExportAlotmentAndTransaction;

        private bool _isPathDropDownView;
        private bool _isPathDropDownImport;

        private bool _isDropDownAdjustments;
        private bool _isPreViewdPortageBillVisible;
        private bool _isPortageVisible;
        private bool _isAddExtraCrewVisible;
        /// <summary>
        /// _isRemoveExtraCrewVisible is neither cleared by Reset nor read by SetToolBarVisibility,
        /// so it keeps whatever a caller last assigned and never brings the toolbar up by itself.
        /// </summary>
        private bool _isRemoveExtraCrewVisible;
        private bool _isExportBulkAdjustmentVisible;
        private bool _isImportBulkAdjustmentVisible;

        private bool _isImportBulkAdjustmentMultiTypeVisible;
        private bool _isExportBulkAdjustmentMultiTypeVisible;

        /// <summary>
        /// The lambda and the ref field must both name this property's own members; a copied block
        /// that keeps another property's lambda would notify the wrong binding, and one that keeps
        /// another ref field would write the wrong flag.
        /// </summary>
        public bool IsDownloadPoratgeBillVisible
        {
            get => _isDownloadPoratgeBillVisible; set
            {
                Set(() => IsDownloadPoratgeBillVisible, ref _isDownloadPoratgeBillVisible, value);
            }
        }

        /// <summary>
        /// A direct assignment here takes effect, but the next call to SetToolBarVisibility
        /// overwrites it with the OR of the other flags.
        /// </summary>
        public bool IsToolBarVisible
        {
            get => _isToolBarVisible; set
            {
                Set(() => IsToolBarVisible, ref _isToolBarVisible, value);
            }
        }

        public bool IsCrewTransactionVisible
        {
            get => _isCrewTransactionVisible; set
            {
                Set(() => IsCrewTransactionVisible, ref _isCrewTransactionVisible, value);
            }
        }

        public bool IsSendToMasterVisible
        {
            get => _isSendToMasterVisible; set
            {
                Set(() => IsSendToMasterVisible, ref _isSendToMasterVisible, value);
            }
        }
        public bool IsSendPortageToMasterVisible
        {
            get => _isSendPortageToMasterVisible; set
            {
                Set(() => IsSendPortageToMasterVisible, ref _isSendPortageToMasterVisible, value);
            }
        }

        public bool IsOnboardTransactionVisible
        {
            get => _isOnboardTransactionVisible; set
            {
                Set(() => IsOnboardTransactionVisible, ref _isOnboardTransactionVisible, value);
            }
        }

        public bool IsCreateMemoVisible
        {
            get => _isCreateMemoVisible; set
            {
                Set(() => IsCreateMemoVisible, ref _isCreateMemoVisible, value);
            }
        }


        public bool IsCrewContractVisible
        {
            get => _isCrewContractVisible; set
            {
                Set(() => IsCrewContractVisible, ref _isCrewContractVisible, value);
            }
        }

        public bool IsEarningDeductionSummaryVisible
        {
            get => _isEarningDeductionSummaryVisible; set
            {
                Set(() => IsEarningDeductionSummaryVisible, ref _isEarningDeductionSummaryVisible, value);
            }
        }

        /// <summary>
        /// Counts toward the toolbar, unlike the crew-level IsReRunCrewVisible further down, which
        /// Reset clears but the toolbar check ignores.
        /// </summary>
        public bool IsReRunVisible
        {
            get => _isReRunVisible; set
            {
                Set(() => IsReRunVisible, ref _isReRunVisible, value);
            }
        }

        public bool IsApproveFromMasterVisible
        {
            get => _isApproveFromMasterVisible; set
            {
                Set(() => IsApproveFromMasterVisible, ref _isApproveFromMasterVisible, value);
            }
        }

        /// <summary>
        /// Separate from IsDownloadPoratgeBillVisible above: each flag is stored and notified on
        /// its own, so setting one leaves the other unchanged, although either alone makes
        /// SetToolBarVisibility show the toolbar.
        /// </summary>
        public bool IsDownloadPortageBillVisible
        {
            get => _isDownloadPortageBillVisible; set
            {
                Set(() => IsDownloadPortageBillVisible, ref _isDownloadPortageBillVisible, value);
            }
        }

        public bool IsGeneratePaySlipVisible
        {
            get => _isGeneratePaySlipVisible; set
            {
                Set(() => IsGeneratePaySlipVisible, ref _isGeneratePaySlipVisible, value);
            }
        }


        public bool IsViewPaySlipVisible
        {
            get => _isViewPaySlipVisible; set
            {
                Set(() => IsViewPaySlipVisible, ref _isViewPaySlipVisible, value);
            }
        }
        public bool IsCloseCurrentPeriodVisible
        {
            get => _isCloseCurrentPeriodVisible; set
            {
                Set(() => IsCloseCurrentPeriodVisible, ref _isCloseCurrentPeriodVisible, value);
            }
        }
        /// <summary>
        /// Cleared by Reset but left out of the toolbar check, so IsUnlockCurrentPeriodVisible =
        /// true with every other flag false still yields IsToolBarVisible = false.
        /// </summary>
        public bool IsUnlockCurrentPeriodVisible
        {
            get => _isUnlockCurrentPeriodVisible; set
            {
                Set(() => IsUnlockCurrentPeriodVisible, ref _isUnlockCurrentPeriodVisible, value);
            }
        }
        public bool IsAddAdjustmentVisible
        {
            get => _isAddAdjustmentVisible; set
            {
                Set(() => IsAddAdjustmentVisible, ref _isAddAdjustmentVisible, value);
            }
        }

        /// <summary>
        /// Left out of the toolbar check, unlike IsAddAdjustmentVisible and the bulk import and
        /// export flags; it only drives its own binding.
        /// </summary>
        public bool IsBulkAddAdjustmentVisible
        {
            get => _isBulkAddAdjustmentVisible; set
            {
                Set(() => IsBulkAddAdjustmentVisible, ref _isBulkAddAdjustmentVisible, value);
            }
        }
        public bool IsViewTransactionVisible
        {
            get => _isViewTransactionVisible; set
            {
                Set(() => IsViewTransactionVisible, ref _isViewTransactionVisible, value);
            }
        }

        /// <summary>
        /// Not read by SetToolBarVisibility; IsViewTransactionVisible, by contrast, is.
        /// </summary>
        public bool IsApproveTransactionVisible
        {
            get => _isApproveTransactionVisible; set
            {
                Set(() => IsApproveTransactionVisible, ref _isApproveTransactionVisible, value);
            }
        }

        public bool IsSyncFromOnboardVisible
        {
            get => _isSyncFromOnboardVisible; set
            {
                Set(() => IsSyncFromOnboardVisible, ref _isSyncFromOnboardVisible, value);
            }
        }

        public bool IsImportVisible
        {
            get => _isImportVisible; set
            {
                Set(() => IsImportVisible, ref _isImportVisible, value);
            }
        }


        public bool IsViewCrewSummaryVisible
        {
            get => _isViewCrewSummaryVisible; set
            {
                Set(() => IsViewCrewSummaryVisible, ref _isViewCrewSummaryVisible, value);
            }
        }
        public bool IsCrewLogVisible
        {
            get => _isCrewLogVisible; set
            {
                Set(() => IsCrewLogVisible, ref _isCrewLogVisible, value);
            }
        }

        public bool IsViewCrewAllowanceVisible
        {
            get => _isViewCrewAllowanceVisible; set
            {
                Set(() => IsViewCrewAllowanceVisible, ref _isViewCrewAllowanceVisible, value);
            }
        }

        public bool IsVesselLogVisible
        {
            get => _isVesselLogVisible; set
            {
                Set(() => IsVesselLogVisible, ref _isVesselLogVisible, value);
            }
        }
        /// <summary>
        /// Not part of the toolbar OR, so a state where opening the payroll is the only available
        /// action leaves the toolbar hidden.
        /// </summary>
        public bool IsOpenPayrollVisible
        {
            get => _isOpenPayrollVisible; set
            {
                Set(() => IsOpenPayrollVisible, ref _isOpenPayrollVisible, value);
            }
        }

        public bool IsImportAllotmentVisible
        {
            get => _isImportAllotmentVisible; set
            {
                Set(() => IsImportAllotmentVisible, ref _isImportAllotmentVisible, value);
            }
        }

        public bool IsSendAllotmentVisible
        {
            get => _isSendAllotmentVisible; set
            {
                Set(() => IsSendAllotmentVisible, ref _isSendAllotmentVisible, value);
            }
        }
        /// <summary>
        /// This flag and IsImportInitialBalanceVisible below are reset but not in the toolbar
        /// check, whereas IsEditInitialBalanceVisible is in it.
        /// </summary>
        public bool IsSendInitialBalanceVisible
        {
            get => _isSendInitialBalanceVisible; set
            {
                Set(() => IsSendInitialBalanceVisible, ref _isSendInitialBalanceVisible, value);
            }
        }
        public bool IsImportInitialBalanceVisible
        {
            get => _isImportInitialBalanceVisible; set
            {
                Set(() => IsImportInitialBalanceVisible, ref _isImportInitialBalanceVisible, value);
            }
        }
        public bool IsEditInitialBalanceVisible
        {
            get => _isEditInitialBalanceVisible; set
            {
                Set(() => IsEditInitialBalanceVisible, ref _isEditInitialBalanceVisible, value);
            }
        }

        /// <summary>
        /// Cleared by Reset and included in the toolbar check, so this flag alone is enough to show
        /// the toolbar.
        /// </summary>
        public bool IsResetPayrollPeriodVisible
        {
            get => _isResetPayrollPeriodVisible; set
            {
                Set(() => IsResetPayrollPeriodVisible, ref _isResetPayrollPeriodVisible, value);
            }
        }

        public bool IsSyncCrewListVisible
        {
            get => _isSyncCrewListVisible; set
            {
                Set(() => IsSyncCrewListVisible, ref _isSyncCrewListVisible, value);
            }
        }

        public bool IsCrewAllotmentSummaryVisible
        {
            get => _isCrewAllotmentSummaryVisible; set
            {
                Set(() => IsCrewAllotmentSummaryVisible, ref _isCrewAllotmentSummaryVisible, value);
            }
        }

        /// <summary>
        /// This flag and IsPostAllotmentsVisible are cleared by Reset but not read when the toolbar
        /// visibility is derived.
        /// </summary>
        public bool IsPostToAccountVisible
        {
            get => _isPostToAccountVisible; set
            {
                Set(() => IsPostToAccountVisible, ref _isPostToAccountVisible, value);
            }
        }

        public bool IsPostAllotmentsVisible
        {
            get => _isPostAllotmentsVisible; set
            {
                Set(() => IsPostAllotmentsVisible, ref _isPostAllotmentsVisible, value);
            }
        }

        public bool IsExcludeIncludeCrewVisible
        {
            get => _isExcludeIncludeCrewVisible; set
            {
                Set(() => IsExcludeIncludeCrewVisible, ref _isExcludeIncludeCrewVisible, value);
            }
        }

        public bool IsEditStaticInputsVisible
        {
            get => _isEditStaticInputsVisible; set
            {
                Set(() => IsEditStaticInputsVisible, ref _isEditStaticInputsVisible, value);
            }
        }
        /// <summary>
        /// Reset clears this flag; the toolbar check does not read it.
        /// </summary>
        public bool IsPushAllotmentToAPSVisible
        {
            get => _isPushAllotmentToAPSVisible; set
            {
                Set(() => IsPushAllotmentToAPSVisible, ref _isPushAllotmentToAPSVisible, value);
            }
        }

        /// <summary>
        /// The crew-level regenerate flag counts toward the toolbar; the pay-period one that
        /// follows does not.
        /// </summary>
        public bool IsRegenerateCrewPayslipVisible
        {
            get => _isRegenerateCrewPayslipVisible; set
            {
                Set(() => IsRegenerateCrewPayslipVisible, ref _isRegenerateCrewPayslipVisible, value);
            }
        }
        public bool IsRegeneratePayPeriodPayslipVisible
        {
            get => _isRegeneratePayPeriodPayslipVisible; set
            {
                Set(() => IsRegeneratePayPeriodPayslipVisible, ref _isRegeneratePayPeriodPayslipVisible, value);
            }
        }
        /// <summary>
        /// Like the regenerate pair, only the crew-level variant here is read by
        /// SetToolBarVisibility; the period-level one below is only reset.
        /// </summary>
        public bool IsViewCrewPayslipWithoutPasswordVisible
        {
            get => _isViewCrewPayslipWithoutPasswordVisible; set
            {
                Set(() => IsViewCrewPayslipWithoutPasswordVisible, ref _isViewCrewPayslipWithoutPasswordVisible, value);
            }
        }

        public bool IsViewPeriodPayslipWithoutPasswordVisible
        {
            get => _isViewPeriodPayslipWithoutPasswordVisible; set
            {
                Set(() => IsViewPeriodPayslipWithoutPasswordVisible, ref _isViewPeriodPayslipWithoutPasswordVisible, value);
            }
        }

        /// <summary>
        /// Included in the toolbar check alongside IsResetCrewVisible below.
        /// </summary>
        public bool IsRollbackOffsignerVisible
        {
            get => _isRollbackOffsignerVisible; set
            {
                Set(() => IsRollbackOffsignerVisible, ref _isRollbackOffsignerVisible, value);
            }
        }
        public bool IsResetCrewVisible
        {
            get => _isResetCrewVisible; set
            {
                Set(() => IsResetCrewVisible, ref _isResetCrewVisible, value);
            }
        }

        public bool IsDownloadCrewPortageBillVisible
        {
            get => _isDownloadCrewPortageBillVisible; set
            {
                Set(() => IsDownloadCrewPortageBillVisible, ref _isDownloadCrewPortageBillVisible, value);
            }
        }

        /// <summary>
        /// Reset clears this flag, but the toolbar check does not read it;
        /// IsDownloadCrewPortageBillVisible just above is read.
        /// </summary>
        public bool IsViewCrewPaySlipVisible
        {
            get => _isViewCrewPaySlipVisible; set
            {
                Set(() => IsViewCrewPaySlipVisible, ref _isViewCrewPaySlipVisible, value);
            }
        }

        public bool IsReRunCrewVisible
        {
            get => _isReRunCrewVisible; set
            {
                Set(() => IsReRunCrewVisible, ref _isReRunCrewVisible, value);
            }
        }

        public bool IsEditOpeningBalanceVisible
        {
            get => _isEditOpeningBalanceVisible; set
            {
                Set(() => IsEditOpeningBalanceVisible, ref _isEditOpeningBalanceVisible, value);
            }
        }

        /// <summary>
        /// Included in both Reset and the toolbar check even though its name has no Visible suffix.
        /// </summary>
        public bool IsExportAlotmentAndTransaction
        {
            get => _isExportAlotmentAndTransaction; set
            {
                Set(() => IsExportAlotmentAndTransaction, ref _isExportAlotmentAndTransaction, value);
            }
        }
        /// <summary>
        /// This flag and the two drop-down flags after it are read by SetToolBarVisibility, so
        /// enabling only one drop-down is enough to show the toolbar.
        /// </summary>
        public bool IsPathDropDownView
        {
            get => _isPathDropDownView; set
            {
                Set(() => IsPathDropDownView, ref _isPathDropDownView, value);
            }
        }
        public bool IsPathDropDownImport
        {
            get => _isPathDropDownImport; set
            {
                Set(() => IsPathDropDownImport, ref _isPathDropDownImport, value);
            }
        }
        public bool IsDropDownAdjustments
        {
            get => _isDropDownAdjustments; set
            {
                Set(() => IsDropDownAdjustments, ref _isDropDownAdjustments, value);
            }
        }
        public bool IsPreViewdPortageBillVisible
        {
            get => _isPreViewdPortageBillVisible; set
            {
                Set(() => IsPreViewdPortageBillVisible, ref _isPreViewdPortageBillVisible, value);
            }
        }
        public bool IsPortageVisible
        {
            get => _isPortageVisible; set
            {
                Set(() => IsPortageVisible, ref _isPortageVisible, value);
            }
        }
        /// <summary>
        /// Counts toward the toolbar; it is the last term of the OR in SetToolBarVisibility.
        /// </summary>
        public bool IsAddExtraCrewVisible
        {
            get => _isAddExtraCrewVisible; set
            {
                Set(() => IsAddExtraCrewVisible, ref _isAddExtraCrewVisible, value);
            }
        }
        /// <summary>
        /// Outside both Reset and the toolbar check, so a true value survives Reset and is the only
        /// state shown here that is not cleared with the rest.
        /// </summary>
        public bool IsRemoveExtraCrewVisible
        {
            get => _isRemoveExtraCrewVisible; set
            {
                Set(() => IsRemoveExtraCrewVisible, ref _isRemoveExtraCrewVisible, value);
            }
        }
        public bool IsExportBulkAdjustmentVisible
        {
            get => _isExportBulkAdjustmentVisible; set
            {
                Set(() => IsExportBulkAdjustmentVisible, ref _isExportBulkAdjustmentVisible, value);
            }
        }

        public bool IsImportBulkAdjustmentVisible
        {
            get => _isImportBulkAdjustmentVisible; set
            {
                Set(() => IsImportBulkAdjustmentVisible, ref _isImportBulkAdjustmentVisible, value);
            }
        }
        /// <summary>
        /// The multi-type import and export flags are both reset and both counted toward the
        /// toolbar, the same as their single-type counterparts.
        /// </summary>
        public bool IsImportBulkAdjustmentMultiTypeVisible
        {
            get => _isImportBulkAdjustmentMultiTypeVisible; set
            {
                Set(() => IsImportBulkAdjustmentMultiTypeVisible, ref _isImportBulkAdjustmentMultiTypeVisible, value);
            }
        }
        public bool IsExportBulkAdjustmentMultiTypeVisible
        {
            get => _isExportBulkAdjustmentMultiTypeVisible; set
            {
                Set(() => IsExportBulkAdjustmentMultiTypeVisible, ref _isExportBulkAdjustmentMultiTypeVisible, value);
            }
        }
        /// <summary>
        /// Clears the action flags by going through each property setter, so every binding hears
        /// its own change; IsToolBarVisible and IsRemoveExtraCrewVisible are not assigned here and
        /// keep their previous values. Reset does not recompute the toolbar, so a toolbar that was
        /// shown stays shown until SetToolBarVisibility is called.
        /// </summary>
        public void Reset()
        {

            IsCrewTransactionVisible = false;
            IsSendToMasterVisible = false;
            IsSendPortageToMasterVisible = false;
            IsOnboardTransactionVisible = false;
            IsCreateMemoVisible = false;
            IsCrewContractVisible = false;
            IsEarningDeductionSummaryVisible = false;
            IsReRunVisible = false;
            IsApproveFromMasterVisible = false;
            IsDownloadPortageBillVisible = false;
            IsGeneratePaySlipVisible = false;
            IsViewPaySlipVisible = false;
            IsCloseCurrentPeriodVisible = false;
            IsUnlockCurrentPeriodVisible = false;
            IsAddAdjustmentVisible = false;
            IsBulkAddAdjustmentVisible = false;
            IsViewTransactionVisible = false;
            IsApproveTransactionVisible = false;
            IsSyncFromOnboardVisible = false;
            IsImportVisible = false;



            // Assignment order has no effect on the result, because each line touches only its own
            // field; only the number of change notifications depends on how many flags were true
            // before.
            IsViewCrewSummaryVisible = false;
            IsCrewLogVisible = false;
            IsViewCrewAllowanceVisible = false;
            IsVesselLogVisible = false;
            IsOpenPayrollVisible = false;
            IsImportAllotmentVisible = false;
            IsSendAllotmentVisible = false;
            IsSyncCrewListVisible = false;
            IsCrewAllotmentSummaryVisible = false;
            IsPostToAccountVisible = false;
            IsPostAllotmentsVisible = false;

            IsSendInitialBalanceVisible = false;
            IsImportInitialBalanceVisible = false;
            IsExcludeIncludeCrewVisible = false;
            IsEditStaticInputsVisible = false;
            IsEditInitialBalanceVisible = false;
            IsPushAllotmentToAPSVisible = false;
            IsRegenerateCrewPayslipVisible = false;
            IsRegeneratePayPeriodPayslipVisible = false;
            IsViewCrewPayslipWithoutPasswordVisible = false;
            IsViewPeriodPayslipWithoutPasswordVisible = false;
            IsRollbackOffsignerVisible = false;
            IsResetCrewVisible = false;
            IsResetPayrollPeriodVisible = false;
            IsDownloadCrewPortageBillVisible = false;
            IsViewCrewPaySlipVisible = false;
            IsReRunCrewVisible = false;
            IsEditOpeningBalanceVisible = false;
            IsExportAlotmentAndTransaction = false;
            IsPathDropDownView = false;
            IsPathDropDownImport = false;
            IsDropDownAdjustments = false;
            IsPreViewdPortageBillVisible = false;
            IsPortageVisible = false;
            // Both similarly named portage-bill flags are cleared, this one here and
            // IsDownloadPortageBillVisible in the first group.
            IsDownloadPoratgeBillVisible = false;
            // IsRemoveExtraCrewVisible is not in this list, although its add counterpart is.
            IsAddExtraCrewVisible = false;
            IsImportBulkAdjustmentVisible = false;
            IsImportBulkAdjustmentMultiTypeVisible = false;
            IsExportBulkAdjustmentVisible = false;
            IsExportBulkAdjustmentMultiTypeVisible = false;
        }

        /// <summary>
        /// Derives the toolbar flag from the current action flags and should be called after flags
        /// change, since no setter does this. It reads whatever values are present at call time, so
        /// calling it before the new flags are set leaves the toolbar in its earlier state.
        /// </summary>
        public void SetToolBarVisibility()
        {
            // A plain OR over a fixed subset: with only IsPortageVisible true the result is true,
            // while with only IsOpenPayrollVisible, IsVesselLogVisible or IsPostToAccountVisible
            // true it is false, because those flags are not listed. The || operator stops at the
            // first true term, but every term is a field read with no side effects, so the order
            // of the terms does not change the result.
            IsToolBarVisible = IsCrewTransactionVisible ||
                                IsSendToMasterVisible ||
                                IsSendPortageToMasterVisible ||
                                IsOnboardTransactionVisible ||
                                IsCreateMemoVisible ||
                                IsCrewContractVisible ||
                                IsEarningDeductionSummaryVisible ||
                                IsReRunVisible ||
                                IsApproveFromMasterVisible ||
                                IsDownloadPortageBillVisible ||
                                IsGeneratePaySlipVisible ||
                                IsViewPaySlipVisible ||
                                IsCloseCurrentPeriodVisible ||
                                IsAddAdjustmentVisible ||
                                IsViewTransactionVisible ||
                                IsSyncFromOnboardVisible ||
                                IsImportVisible ||
                                IsViewCrewSummaryVisible ||
                                IsCrewLogVisible ||
                                IsImportAllotmentVisible ||
                                IsSyncCrewListVisible ||
                                IsSendAllotmentVisible ||
                                IsCrewAllotmentSummaryVisible ||
                                IsExcludeIncludeCrewVisible ||
                                IsEditStaticInputsVisible ||

                                IsEditInitialBalanceVisible ||
                                IsRegenerateCrewPayslipVisible ||
                                IsViewCrewPayslipWithoutPasswordVisible ||
                                IsRollbackOffsignerVisible ||
                                IsDownloadCrewPortageBillVisible ||
                                IsEditOpeningBalanceVisible ||
                                IsExportAlotmentAndTransaction ||
                                IsPathDropDownView ||
                                IsPathDropDownImport ||
                                IsDropDownAdjustments ||
                                 IsPreViewdPortageBillVisible ||
                                IsPortageVisible ||
                                IsResetCrewVisible ||
                                IsResetPayrollPeriodVisible ||
                                IsDownloadPoratgeBillVisible ||
                                IsImportBulkAdjustmentVisible ||
                                IsImportBulkAdjustmentMultiTypeVisible ||
                                IsExportBulkAdjustmentVisible ||
                                IsExportBulkAdjustmentMultiTypeVisible ||
                                IsViewCrewAllowanceVisible ||
                                IsAddExtraCrewVisible;
                               
        }
    }
}

/*
 * Holds one boolean per payroll action that the view can show or hide, plus a toolbar flag derived
 * from many of them. Every setter goes through the inherited Set helper, which receives a lambda
 * naming the property and the backing field by ref, so any change notification comes from the base
 * class. IsToolBarVisible is computed only inside SetToolBarVisibility and is not refreshed when a
 * single flag changes. The order that keeps the toolbar correct is: call Reset to clear the flags,
 * set the ones to show, then call SetToolBarVisibility.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Data
{
    /// <summary>
    /// A plain state holder that checks no permissions itself. Whatever decides which actions are
    /// allowed writes these flags from outside, and the only logic here is clearing them and
    /// deriving the toolbar flag.
    /// </summary>
    public class PayrollActionVisibilityViewModel_NS : BaseViewModel
    {
        /// <summary>
        /// This field is independent of _isDownloadPortageBillVisible further down, even though the
        /// two names differ only by swapped letters. Reset clears both, and SetToolBarVisibility
        /// counts both.
        /// </summary>
        private bool _isDownloadPoratgeBillVisible;
        public bool IsDownloadPoratgeBillVisible
        {
            get { return _isDownloadPoratgeBillVisible; }
            // Because the lambda refers to the property itself, a rename keeps the helper's
            // property name in step. Passing the field by ref lets the helper write the new value
            // itself.
            set { Set(() => IsDownloadPoratgeBillVisible, ref _isDownloadPoratgeBillVisible, value); }
        }
        private bool _isToolBarVisible;
        /// <summary>
        /// This flag is derived and is overwritten on every SetToolBarVisibility call, so a direct
        /// write through this public setter lasts only until then. Reset does not touch it, so
        /// after Reset it keeps its old value until SetToolBarVisibility runs.
        /// </summary>
        public bool IsToolBarVisible
        {
            get { return _isToolBarVisible; }
            set { Set(() => IsToolBarVisible, ref _isToolBarVisible, value); }
        }

        private bool _isCrewTransactionVisible;
        /// <summary>
        /// This is the first operand of the toolbar OR in SetToolBarVisibility. Like most flags
        /// below, Reset clears it.
        /// </summary>
        public bool IsCrewTransactionVisible
        {
            get { return _isCrewTransactionVisible; }
            set { Set(() => IsCrewTransactionVisible, ref _isCrewTransactionVisible, value); }
        }
        private bool _isSendToMasterVisible;
        /// <summary>
        /// Reset clears this flag, and when true it is enough for SetToolBarVisibility to show the
        /// toolbar.
        /// </summary>
        public bool IsSendToMasterVisible
        {
            get { return _isSendToMasterVisible; }
            set { Set(() => IsSendToMasterVisible, ref _isSendToMasterVisible, value); }
        }

        private bool _isSendPortageToMasterVisible;
        /// <summary>
        /// This flag is separate from IsSendToMasterVisible, and either one set to true makes the
        /// toolbar visible.
        /// </summary>
        public bool IsSendPortageToMasterVisible
        {
            get { return _isSendPortageToMasterVisible; }
            set { Set(() => IsSendPortageToMasterVisible, ref _isSendPortageToMasterVisible, value); }
        }

        private bool _isOnboardTransactionVisible;
        public bool IsOnboardTransactionVisible
        {
            get { return _isOnboardTransactionVisible; }
            set { Set(() => IsOnboardTransactionVisible, ref _isOnboardTransactionVisible, value); }
        }
        private bool _isCreateMemoVisible;
        public bool IsCreateMemoVisible
        {
            get { return _isCreateMemoVisible; }
            set { Set(() => IsCreateMemoVisible, ref _isCreateMemoVisible, value); }
        }


        private bool _isCrewContractVisible;
        public bool IsCrewContractVisible
        {
            get { return _isCrewContractVisible; }
            set { Set(() => IsCrewContractVisible, ref _isCrewContractVisible, value); }
        }

        private bool _isEarningDeductionSummaryVisible;
        public bool IsEarningDeductionSummaryVisible
        {
            get { return _isEarningDeductionSummaryVisible; }
            set { Set(() => IsEarningDeductionSummaryVisible, ref _isEarningDeductionSummaryVisible, value); }
        }


        private bool _isReRunVisible;
        public bool IsReRunVisible
        {
            get { return _isReRunVisible; }
            set { Set(() => IsReRunVisible, ref _isReRunVisible, value); }
        }

        private bool _isApproveFromMasterVisible;
        public bool IsApproveFromMasterVisible
        {
            get { return _isApproveFromMasterVisible; }
            set { Set(() => IsApproveFromMasterVisible, ref _isApproveFromMasterVisible, value); }
        }
        private bool _isDownloadPortageBillVisible;
        /// <summary>
        /// Setting this flag does not change IsDownloadPoratgeBillVisible at the top, or the
        /// reverse. Either one set to true makes SetToolBarVisibility show the toolbar.
        /// </summary>
        public bool IsDownloadPortageBillVisible
        {
            get { return _isDownloadPortageBillVisible; }
            set { Set(() => IsDownloadPortageBillVisible, ref _isDownloadPortageBillVisible, value); }
        }
        private bool _isGeneratePaySlipVisible;
        public bool IsGeneratePaySlipVisible
        {
            get { return _isGeneratePaySlipVisible; }
            set { Set(() => IsGeneratePaySlipVisible, ref _isGeneratePaySlipVisible, value); }
        }

        private bool _isViewPaySlipVisible;
        public bool IsViewPaySlipVisible
        {
            get { return _isViewPaySlipVisible; }
            set { Set(() => IsViewPaySlipVisible, ref _isViewPaySlipVisible, value); }
        }

        private bool _isCloseCurrentPeriodVisible;
        /// <summary>
        /// This flag counts toward the toolbar, unlike its neighbour IsUnlockCurrentPeriodVisible.
        /// </summary>
        public bool IsCloseCurrentPeriodVisible
        {
            get { return _isCloseCurrentPeriodVisible; }
            set { Set(() => IsCloseCurrentPeriodVisible, ref _isCloseCurrentPeriodVisible, value); }
        }


        private bool _isUnlockCurrentPeriodVisible;
        /// <summary>
        /// Reset clears this flag, but SetToolBarVisibility does not read it. With only this flag
        /// true, the toolbar stays hidden.
        /// </summary>
        public bool IsUnlockCurrentPeriodVisible
        {
            get { return _isUnlockCurrentPeriodVisible; }
            set { Set(() => IsUnlockCurrentPeriodVisible, ref _isUnlockCurrentPeriodVisible, value); }
        }


        private bool _isAddAdjustmentVisible;
        /// <summary>
        /// This flag is part of the toolbar OR, while IsBulkAddAdjustmentVisible just below is not.
        /// </summary>
        public bool IsAddAdjustmentVisible
        {
            get { return _isAddAdjustmentVisible; }
            set { Set(() => IsAddAdjustmentVisible, ref _isAddAdjustmentVisible, value); }
        }


        private bool _isBulkAddAdjustmentVisible;
        /// <summary>
        /// SetToolBarVisibility does not read this flag, so it alone cannot make the toolbar
        /// visible. Reset still clears it.
        /// </summary>
        public bool IsBulkAddAdjustmentVisible
        {
            get { return _isBulkAddAdjustmentVisible; }
            set { Set(() => IsBulkAddAdjustmentVisible, ref _isBulkAddAdjustmentVisible, value); }
        }

        private bool _isViewTransactionVisible;
        public bool IsViewTransactionVisible
        {
            get { return _isViewTransactionVisible; }
            set { Set(() => IsViewTransactionVisible, ref _isViewTransactionVisible, value); }
        }

        private bool _isApproveTransactionVisible;
        /// <summary>
        /// This flag is left out of the toolbar expression, even though IsViewTransactionVisible
        /// above is included.
        /// </summary>
        public bool IsApproveTransactionVisible
        {
            get { return _isApproveTransactionVisible; }
            set { Set(() => IsApproveTransactionVisible, ref _isApproveTransactionVisible, value); }
        }

        private bool _isSyncFromOnboardVisible;
        /// <summary>
        /// Reset clears this flag, and it counts toward the toolbar.
        /// </summary>
        public bool IsSyncFromOnboardVisible
        {
            get { return _isSyncFromOnboardVisible; }
            set { Set(() => IsSyncFromOnboardVisible, ref _isSyncFromOnboardVisible, value); }
        }
        private bool _isImportVisible;
        public bool IsImportVisible
        {
            get { return _isImportVisible; }
            set { Set(() => IsImportVisible, ref _isImportVisible, value); }
        }

        private bool _isViewCrewSummaryVisible;
        public bool IsViewCrewSummaryVisible
        {
            get { return _isViewCrewSummaryVisible; }
            set { Set(() => IsViewCrewSummaryVisible, ref _isViewCrewSummaryVisible, value); }
        }
        private bool _isCrewLogVisible;
        public bool IsCrewLogVisible
        {
            get { return _isCrewLogVisible; }
            set { Set(() => IsCrewLogVisible, ref _isCrewLogVisible, value); }
        }

        private bool _isViewCrewAllowanceVisible;
        /// <summary>
        /// This flag appears near the end of the toolbar expression, so it does count toward
        /// toolbar visibility.
        /// </summary>
        public bool IsViewCrewAllowanceVisible
        {
            get { return _isViewCrewAllowanceVisible; }
            set { Set(() => IsViewCrewAllowanceVisible, ref _isViewCrewAllowanceVisible, value); }
        }


        private bool _isVesselLogVisible;
        /// <summary>
        /// This flag is not read by SetToolBarVisibility. Showing only the vessel log entry leaves
        /// the toolbar hidden.
        /// </summary>
        public bool IsVesselLogVisible
        {
            get { return _isVesselLogVisible; }
            set { Set(() => IsVesselLogVisible, ref _isVesselLogVisible, value); }
        }


        private bool _isOpenPayrollVisible;
        /// <summary>
        /// This flag is not in the toolbar expression. For example, if only this flag is true,
        /// SetToolBarVisibility computes false.
        /// </summary>
        public bool IsOpenPayrollVisible
        {
            get { return _isOpenPayrollVisible; }
            set { Set(() => IsOpenPayrollVisible, ref _isOpenPayrollVisible, value); }
        }
        private bool _isImportAllotmentVisible;
        /// <summary>
        /// This flag counts toward the toolbar, and Reset clears it.
        /// </summary>
        public bool IsImportAllotmentVisible
        {
            get { return _isImportAllotmentVisible; }
            set { Set(() => IsImportAllotmentVisible, ref _isImportAllotmentVisible, value); }
        }

        private bool _isSendAllotmentVisible;
        public bool IsSendAllotmentVisible
        {
            get { return _isSendAllotmentVisible; }
            set { Set(() => IsSendAllotmentVisible, ref _isSendAllotmentVisible, value); }
        }
        private bool _isSendInitialBalanceVisible;
        /// <summary>
        /// This flag and IsImportInitialBalanceVisible below are both left out of the toolbar
        /// expression. IsEditInitialBalanceVisible is included.
        /// </summary>
        public bool IsSendInitialBalanceVisible
        {
            get { return _isSendInitialBalanceVisible; }
            set { Set(() => IsSendInitialBalanceVisible, ref _isSendInitialBalanceVisible, value); }
        }

        private bool _isImportInitialBalanceVisible;
        /// <summary>
        /// SetToolBarVisibility does not read this flag. Reset clears it.
        /// </summary>
        public bool IsImportInitialBalanceVisible
        {
            get { return _isImportInitialBalanceVisible; }
            set { Set(() => IsImportInitialBalanceVisible, ref _isImportInitialBalanceVisible, value); }
        }

        private bool _isEditInitialBalanceVisible;
        /// <summary>
        /// This is the one initial-balance flag that counts toward the toolbar.
        /// </summary>
        public bool IsEditInitialBalanceVisible
        {
            get { return _isEditInitialBalanceVisible; }
            set { Set(() => IsEditInitialBalanceVisible, ref _isEditInitialBalanceVisible, value); }
        }

        private bool _isResetPayrollPeriodVisible;
        /// <summary>
        /// This flag counts toward the toolbar, and Reset clears it.
        /// </summary>
        public bool IsResetPayrollPeriodVisible
        {
            get { return _isResetPayrollPeriodVisible; }
            set { Set(() => IsResetPayrollPeriodVisible, ref _isResetPayrollPeriodVisible, value); }
        }
        private bool _isSyncCrewListVisible;
        public bool IsSyncCrewListVisible
        {
            get { return _isSyncCrewListVisible; }
            set { Set(() => IsSyncCrewListVisible, ref _isSyncCrewListVisible, value); }
        }

        private bool _isCrewAllotmentSummaryVisible;
        public bool IsCrewAllotmentSummaryVisible
        {
            get { return _isCrewAllotmentSummaryVisible; }
            set { Set(() => IsCrewAllotmentSummaryVisible, ref _isCrewAllotmentSummaryVisible, value); }
        }
        private bool _isPostToAccountVisible;
        /// <summary>
        /// This flag and IsPostAllotmentsVisible below are both outside the toolbar expression, so
        /// neither alone shows the toolbar.
        /// </summary>
        public bool IsPostToAccountVisible
        {
            get { return _isPostToAccountVisible; }
            set { Set(() => IsPostToAccountVisible, ref _isPostToAccountVisible, value); }
        }

        private bool _isPostAllotmentsVisible;
        /// <summary>
        /// SetToolBarVisibility does not read this flag, but Reset clears it.
        /// </summary>
        public bool IsPostAllotmentsVisible
        {
            get { return _isPostAllotmentsVisible; }
            set { Set(() => IsPostAllotmentsVisible, ref _isPostAllotmentsVisible, value); }
        }
        private bool _isExcludeIncludeCrewVisible;
        /// <summary>
        /// This flag counts toward the toolbar.
        /// </summary>
        public bool IsExcludeIncludeCrewVisible
        {
            get { return _isExcludeIncludeCrewVisible; }
            set { Set(() => IsExcludeIncludeCrewVisible, ref _isExcludeIncludeCrewVisible, value); }
        }

        private bool _isEditStaticInputsVisible;
        public bool IsEditStaticInputsVisible
        {
            get { return _isEditStaticInputsVisible; }
            set { Set(() => IsEditStaticInputsVisible, ref _isEditStaticInputsVisible, value); }
        }
        #region IsPushAllotmentToAPSVisible
        /// <summary>
        /// The explicit this qualifier and the &lt;bool&gt; type argument in this region's setter
        /// call the same helper as the shorter setters above.
        /// </summary>
        private bool _isPushAllotmentToAPSVisible;
        /// <summary>
        /// Reset clears this flag, but it plays no part in toolbar visibility.
        /// </summary>
        public bool IsPushAllotmentToAPSVisible
        {
            get
            {
                return this._isPushAllotmentToAPSVisible;
            }
            set
            {
                this.Set<bool>(() => this.IsPushAllotmentToAPSVisible, ref _isPushAllotmentToAPSVisible, value);
            }
        }
        #endregion
        #region IsRegenerateCrewPayslipVisible
        private bool _isRegenerateCrewPayslipVisible;
        /// <summary>
        /// This crew-level flag counts toward the toolbar, while the period-level
        /// IsRegeneratePayPeriodPayslipVisible below does not.
        /// </summary>
        public bool IsRegenerateCrewPayslipVisible
        {
            get
            {
                return this._isRegenerateCrewPayslipVisible;
            }
            set
            {
                this.Set<bool>(() => this.IsRegenerateCrewPayslipVisible, ref _isRegenerateCrewPayslipVisible, value);
            }
        }
        #endregion
        #region IsRegeneratePayPeriodPayslipVisible
        private bool _isRegeneratePayPeriodPayslipVisible;
        /// <summary>
        /// This flag is not read by SetToolBarVisibility, and Reset clears it.
        /// </summary>
        public bool IsRegeneratePayPeriodPayslipVisible
        {
            get
            {
                return this._isRegeneratePayPeriodPayslipVisible;
            }
            set
            {
                this.Set<bool>(() => this.IsRegeneratePayPeriodPayslipVisible, ref _isRegeneratePayPeriodPayslipVisible, value);
            }
        }
        #endregion
        #region IsViewCrewPayslipWithoutPasswordVisible
        private bool _isViewCrewPayslipWithoutPasswordVisible;
        /// <summary>
        /// This flag counts toward the toolbar, while its period-level counterpart below does not.
        /// </summary>
        public bool IsViewCrewPayslipWithoutPasswordVisible
        {
            get
            {
                return this._isViewCrewPayslipWithoutPasswordVisible;
            }
            set
            {
                this.Set<bool>(() => this.IsViewCrewPayslipWithoutPasswordVisible, ref _isViewCrewPayslipWithoutPasswordVisible, value);
            }
        }
        #endregion
        #region IsViewPeriodPayslipWithoutPasswordVisible
        private bool _isViewPeriodPayslipWithoutPasswordVisible;
        /// <summary>
        /// This flag is left out of the toolbar expression.
        /// </summary>
        public bool IsViewPeriodPayslipWithoutPasswordVisible
        {
            get
            {
                return this._isViewPeriodPayslipWithoutPasswordVisible;
            }
            set
            {
                this.Set<bool>(() => this.IsViewPeriodPayslipWithoutPasswordVisible, ref _isViewPeriodPayslipWithoutPasswordVisible, value);
            }
        }
        #endregion
        #region IsRollbackOffsignerVisible
        private bool _isRollbackOffsignerVisible;
        /// <summary>
        /// This flag counts toward the toolbar, and Reset clears it.
        /// </summary>
        public bool IsRollbackOffsignerVisible
        {
            get
            {
                return this._isRollbackOffsignerVisible;
            }
            set
            {
                this.Set<bool>(() => this.IsRollbackOffsignerVisible, ref _isRollbackOffsignerVisible, value);
            }
        }
        #endregion


        #region IsResetCrewVisible
        private bool _isResetCrewVisible;
        /// <summary>
        /// This flag counts toward the toolbar, like IsResetPayrollPeriodVisible.
        /// </summary>
        public bool IsResetCrewVisible
        {
            get
            {
                return this._isResetCrewVisible;
            }
            set
            {
                this.Set<bool>(() => this.IsResetCrewVisible, ref _isResetCrewVisible, value);
            }
        }
        #endregion

        #region IsDownloadCrewPortageBillVisible
        private bool _isDownloadCrewPortageBillVisible;
        public bool IsDownloadCrewPortageBillVisible
        {
            get
            {
                return this._isDownloadCrewPortageBillVisible;
            }
            set
            {
                this.Set<bool>(() => this.IsDownloadCrewPortageBillVisible, ref _isDownloadCrewPortageBillVisible, value);
            }
        }
        #endregion

        #region IsViewCrewPaySlipVisible
        private bool _isViewCrewPaySlipVisible;
        public bool IsViewCrewPaySlipVisible
        {
            get
            {
                return this._isViewCrewPaySlipVisible;
            }
            set
            {
                this.Set<bool>(() => this.IsViewCrewPaySlipVisible, ref _isViewCrewPaySlipVisible, value);
            }
        }
        #endregion
        #region IsReRunCrewVisible
        private bool _isReRunCrewVisible;
        /// <summary>
        /// This flag is not part of the toolbar expression, although IsReRunVisible is.
        /// </summary>
        public bool IsReRunCrewVisible
        {
            get
            {
                return this._isReRunCrewVisible;
            }
            set
            {
                this.Set<bool>(() => this.IsReRunCrewVisible, ref _isReRunCrewVisible, value);
            }
        }
        #endregion
        private bool _isEditOpeningBalanceVisible;
        /// <summary>
        /// This flag counts toward the toolbar, and Reset clears it.
        /// </summary>
        public bool IsEditOpeningBalanceVisible
        {
            get { return _isEditOpeningBalanceVisible; }
            set { Set(() => IsEditOpeningBalanceVisible, ref _isEditOpeningBalanceVisible, value); }
        }

        private bool _isExportAlotmentAndTransaction;
        /// <summary>
        /// Although the name has no Visible suffix, this property is handled like the other flags:
        /// Reset clears it and SetToolBarVisibility reads it.
        /// </summary>
        public bool IsExportAlotmentAndTransaction
        {
            get { return _isExportAlotmentAndTransaction; }
            set { Set(() => IsExportAlotmentAndTransaction, ref _isExportAlotmentAndTransaction, value); }
        }

        #region IsPathDropDownView
        private bool _isPathDropDownView;
        /// <summary>
        /// This flag is handled like the other visibility flags, so it is cleared by Reset and is
        /// part of the toolbar OR.
        /// </summary>
        public bool IsPathDropDownView
        {
            get { return this._isPathDropDownView; }
            set { this.Set<bool>(() => this.IsPathDropDownView, ref _isPathDropDownView, value); }
        }
        #endregion

        #region IsPathDropDownImport
        private bool _isPathDropDownImport;
        /// <summary>
        /// This flag is cleared by Reset and is part of the toolbar OR, the same as
        /// IsPathDropDownView.
        /// </summary>
        public bool IsPathDropDownImport
        {
            get { return this._isPathDropDownImport; }
            set { this.Set<bool>(() => this.IsPathDropDownImport, ref _isPathDropDownImport, value); }
        }
        #endregion
        private bool _isDropDownAdjustments;
        /// <summary>
        /// This flag counts toward the toolbar, and Reset clears it.
        /// </summary>
        public bool IsDropDownAdjustments
        {
            get { return _isDropDownAdjustments; }
            set { Set(() => IsDropDownAdjustments, ref _isDropDownAdjustments, value); }
        }
        private bool _isPreViewdPortageBillVisible;
        /// <summary>
        /// This flag counts toward the toolbar, and Reset clears it.
        /// </summary>
        public bool IsPreViewdPortageBillVisible
        {
            get { return _isPreViewdPortageBillVisible; }
            set { Set(() => IsPreViewdPortageBillVisible, ref _isPreViewdPortageBillVisible, value); }
        }

        #region IsPortageVisible
        private bool _isPortageVisible;
        /// <summary>
        /// This flag counts toward the toolbar, and Reset clears it.
        /// </summary>
        public bool IsPortageVisible
        {
            get
            {
                return this._isPortageVisible;
            }
            set
            {
                this.Set<bool>(() => this.IsPortageVisible, ref _isPortageVisible, value);
            }
        }
        #endregion
        #region IsAddExtraCrewVisible
        private bool _isAddExtraCrewVisible;
        /// <summary>
        /// This flag counts toward the toolbar, unlike IsRemoveExtraCrewVisible below.
        /// </summary>
        public bool IsAddExtraCrewVisible
        {
            get { return _isAddExtraCrewVisible; }
            set { Set(() => IsAddExtraCrewVisible, ref _isAddExtraCrewVisible, value); }
        }
        #endregion

        #region IsRemoveExtraCrewVisible
        private bool _isRemoveExtraCrewVisible;
        /// <summary>
        /// This is the only action flag that neither Reset nor SetToolBarVisibility touches. It
        /// keeps its value across Reset and never affects the toolbar.
        /// </summary>
        public bool IsRemoveExtraCrewVisible
        {
            get { return _isRemoveExtraCrewVisible; }
            set { Set(() => IsRemoveExtraCrewVisible, ref _isRemoveExtraCrewVisible, value); }
        }
        #endregion

        #region IsExportBulkAdjustmentVisible
        private bool _isExportBulkAdjustmentVisible;

        /// <summary>
        /// This flag and the three bulk-adjustment flags after it are all cleared by Reset and all
        /// counted by SetToolBarVisibility.
        /// </summary>
        public bool IsExportBulkAdjustmentVisible
        {
            get { return this._isExportBulkAdjustmentVisible; }
            set { this.Set<bool>(() => this.IsExportBulkAdjustmentVisible, ref _isExportBulkAdjustmentVisible, value); }
        }
        #endregion

        #region IsImportBulkAdjustmentVisible
        private bool _isImportBulkAdjustmentVisible;

        public bool IsImportBulkAdjustmentVisible
        {
            get { return this._isImportBulkAdjustmentVisible; }
            set { this.Set<bool>(() => this.IsImportBulkAdjustmentVisible, ref _isImportBulkAdjustmentVisible, value); }
        }
        #endregion

        #region IsImportBulkAdjustmentMultiTypeVisible
        private bool _isImportBulkAdjustmentMultiTypeVisible;

        public bool IsImportBulkAdjustmentMultiTypeVisible
        {
            get { return this._isImportBulkAdjustmentMultiTypeVisible; }
            set { this.Set<bool>(() => this.IsImportBulkAdjustmentMultiTypeVisible, ref _isImportBulkAdjustmentMultiTypeVisible, value); }
        }
        #endregion

        #region IsExportBulkAdjustmentMultiTypeVisible
        private bool _isExportBulkAdjustmentMultiTypeVisible;

        public bool IsExportBulkAdjustmentMultiTypeVisible
        {
            get { return this._isExportBulkAdjustmentMultiTypeVisible; }
            set { this.Set<bool>(() => this.IsExportBulkAdjustmentMultiTypeVisible, ref _isExportBulkAdjustmentMultiTypeVisible, value); }
        }
        #endregion

        #region IsGuernseyExportVisible
        private bool _isGuernseyExportVisible;
        /// <summary>
        /// This flag is the last operand of the toolbar OR.
        /// </summary>
        public bool IsGuernseyExportVisible
        {
            get { return this._isGuernseyExportVisible; }
            set
            {
                this.Set<bool>(() => this.IsGuernseyExportVisible, ref _isGuernseyExportVisible, value);
            }
        }
        #endregion
        #region IsExcludePermanentlyVisible
        private bool _isExcludePermanentlyVisible;
        /// <summary>
        /// Reset clears this flag, but SetToolBarVisibility does not read it.
        /// </summary>
        public bool IsExcludePermanentlyVisible
        {
            get { return this._isExcludePermanentlyVisible; }
            set { this.Set<bool>(() => this.IsExcludePermanentlyVisible, ref _isExcludePermanentlyVisible, value); }
        }
        #endregion

        /// <summary>
        /// Reset sets each action flag to false through its own setter, so each change goes through
        /// Set individually. Two properties are not touched: IsToolBarVisible and
        /// IsRemoveExtraCrewVisible. Call SetToolBarVisibility afterwards to update the toolbar
        /// flag. Every flag that method reads is false at that point, so it will compute false.
        /// </summary>
        public void Reset()
        {
            // The order of these assignments has no effect, because no setter in this class reads
            // any other flag.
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
            IsReRunCrewVisible = false;
            IsEditOpeningBalanceVisible = false;
            IsExportAlotmentAndTransaction = false;
            IsPathDropDownView = false;
            IsPathDropDownImport = false;
            IsDropDownAdjustments = false;
            IsPreViewdPortageBillVisible = false;
            IsPortageVisible = false;
            IsDownloadPoratgeBillVisible = false;
            IsAddExtraCrewVisible = false;
            IsImportBulkAdjustmentVisible = false;
            IsImportBulkAdjustmentMultiTypeVisible = false;
            IsExportBulkAdjustmentVisible = false;
            IsExportBulkAdjustmentMultiTypeVisible = false;
            IsViewCrewPaySlipVisible = false;
            IsGuernseyExportVisible = false;
            IsExcludePermanentlyVisible = false;
        }
        /// <summary>
        /// Recomputes IsToolBarVisible as the logical OR of a fixed list of flags, so the toolbar
        /// shows when at least one listed action is visible. Fifteen flags are not read: Unlock,
        /// BulkAdd, ApproveTransaction, VesselLog, OpenPayroll, SendInitialBalance,
        /// ImportInitialBalance, PostToAccount, PostAllotments, PushAllotmentToAPS,
        /// RegeneratePayPeriodPayslip, ViewPeriodPayslipWithoutPassword, ReRunCrew, RemoveExtraCrew
        /// and ExcludePermanently. Any of these alone leaves the toolbar hidden.
        /// </summary>
        public void SetToolBarVisibility()
        {
            // For example, if only IsImportVisible is true, the result is true. If only
            // IsOpenPayrollVisible and IsVesselLogVisible are true, the result is false, because
            // neither appears in the expression.
            IsToolBarVisible = IsCrewTransactionVisible || IsSendToMasterVisible ||
                    IsSendPortageToMasterVisible || IsOnboardTransactionVisible ||
                    IsCreateMemoVisible || IsCrewContractVisible || IsEarningDeductionSummaryVisible
                || IsReRunVisible || IsApproveFromMasterVisible || IsDownloadPortageBillVisible || IsGeneratePaySlipVisible || IsViewPaySlipVisible
                || IsCloseCurrentPeriodVisible || IsAddAdjustmentVisible
                || IsViewTransactionVisible || IsSyncFromOnboardVisible || IsImportVisible || IsViewCrewSummaryVisible
                || IsCrewLogVisible || IsImportAllotmentVisible
                || IsSyncCrewListVisible || IsSendAllotmentVisible || IsCrewAllotmentSummaryVisible
                || IsExcludeIncludeCrewVisible
                || IsEditStaticInputsVisible
                || IsEditInitialBalanceVisible
                || IsRegenerateCrewPayslipVisible || IsViewCrewPayslipWithoutPasswordVisible
                || IsRollbackOffsignerVisible
                || IsDownloadCrewPortageBillVisible
                || IsEditOpeningBalanceVisible
                || IsExportAlotmentAndTransaction
                || IsPathDropDownView || IsPathDropDownImport
                || IsDropDownAdjustments || IsPreViewdPortageBillVisible || IsPortageVisible
                ||IsResetCrewVisible ||IsResetPayrollPeriodVisible || IsDownloadPoratgeBillVisible
                ||IsImportBulkAdjustmentVisible|| IsImportBulkAdjustmentMultiTypeVisible
                ||IsExportBulkAdjustmentVisible||IsExportBulkAdjustmentMultiTypeVisible
                ||IsViewCrewAllowanceVisible || IsAddExtraCrewVisible|| IsViewCrewPaySlipVisible
                ||IsGuernseyExportVisible;
        }
    }
}

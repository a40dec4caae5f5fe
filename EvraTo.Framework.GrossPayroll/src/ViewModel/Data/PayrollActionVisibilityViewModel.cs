/*
 * Keeps one change-notifying boolean per payroll action, plus one toolbar flag that summarizes a
 * subset of them. Every property writes through the base class Set, so bindings are told about a
 * flag only when its stored value actually changes. Reset clears all 64 action flags in one pass
 * and leaves the toolbar flag as it was. SetToolBarVisibility reads 49 of those action flags once
 * and stores their OR in the toolbar flag. The two methods share only these fields, so for a
 * toolbar value that matches the action flags the caller sets or resets the flags first and calls
 * SetToolBarVisibility last.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    /// <summary>
    /// Holds one bindable flag per payroll action, plus the toolbar flag derived from the others.
    /// All flags start false, so a new instance shows nothing until the caller sets them.
    /// </summary>
    public class PayrollActionVisibilityViewModel : BaseViewModel
    {
        /// <summary>
        /// Backing store for the summary flag. Because Reset skips it, a stored true can outlive
        /// every action flag that once produced it, until the next recompute or a direct assignment
        /// through the property.
        /// </summary>
        private bool _isToolBarVisible;
        /// <summary>
        /// Each field from here down belongs to exactly one property below. In this class every
        /// field is written only through its property's Set call, never assigned directly, so every
        /// change passes through the change check and raises notifications consistently.
        /// </summary>
        private bool _isCrewTransactionVisible;
        private bool _isExportBulkAdjustmentVisible;
        private bool _isExportBulkAdjustmentMultiTypeVisible;
        private bool _isImportBulkAdjustmentVisible;
        private bool _isImportBulkAdjustmentMultiTypeVisible;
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
        private bool _isSyncTAOtHoursVisible;
        private bool _isImportVisible;
        private bool _isViewCrewSummaryVisible;
        private bool _isCrewLogVisible;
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
        private bool _isExportAlotmentAndTransaction;
        private bool _isPathDropDownView;
        private bool _isPathDropDownImport;
        private bool _isDropDownAdjustments;
        private bool _isPreViewdPortageBillVisible;
        private bool _isPortageVisible;
        private bool _isAddExtraCrewVisible;
        private bool _isRemoveExtraCrewVisible;
        private bool _isExportSeniorityRateVisible;
        private bool _isImportSeniorityRateVisible;
        private bool _isApplySeniorityRatesVisible;
        /// <summary>
        /// This field and those above it make 64 action flags. Reset clears all 64, while
        /// SetToolBarVisibility reads only 49, so 15 flags can be true without making the toolbar
        /// visible. Adding a new flag means deciding separately whether it joins the Reset list and
        /// whether it joins the OR chain, since nothing links the two.
        /// </summary>
        private bool _isImportExternalBulkAdjustmentExcelVisible;


        /// <summary>
        /// Derived flag. Nothing here updates it when an action flag changes; it only changes when
        /// SetToolBarVisibility runs or when a caller sets it directly.
        /// </summary>
        public bool IsToolBarVisible
        {
            // Returns the value last stored, never a fresh computation, so reading it right after
            // an action flag changes gives the old summary. The setter uses the same change check,
            // so a recompute that yields the current value raises no PropertyChanged for the
            // toolbar.
            get { return _isToolBarVisible; }
            // MVVM Light's Set stores the value and raises PropertyChanged only when the value
            // actually changes. Assigning the same value again does not notify bindings. Every
            // setter in this class follows this pattern.
            set { Set(() => this.IsToolBarVisible, ref _isToolBarVisible, value); }
        }

        /// <summary>
        /// Each action flag below is a plain stored value with no dependency on the other flags.
        /// Any rules about which actions appear together are applied by the code that sets them.
        /// </summary>
        public bool IsCrewTransactionVisible
        {
            get { return _isCrewTransactionVisible; }
            // The lambda names the property whose PropertyChanged is raised. It must name this
            // same property; if a copied setter kept another property's name, bindings on this
            // property would never refresh and the other property's bindings would get spurious
            // notices.
            set { Set(() => this.IsCrewTransactionVisible, ref _isCrewTransactionVisible, value); }
        }

        /// <summary>
        /// Counted by SetToolBarVisibility, as is its multi-type sibling below. Either one alone,
        /// with every other flag false, makes the recompute store true.
        /// </summary>
        public bool IsExportBulkAdjustmentVisible
        {
            get { return _isExportBulkAdjustmentVisible; }
            set { Set(() => this.IsExportBulkAdjustmentVisible, ref _isExportBulkAdjustmentVisible, value); }
        }

        public bool IsExportBulkAdjustmentMultiTypeVisible
        {
            get { return _isExportBulkAdjustmentMultiTypeVisible; }
            set { Set(() => this.IsExportBulkAdjustmentMultiTypeVisible, ref _isExportBulkAdjustmentMultiTypeVisible, value); }
        }

        /// <summary>
        /// Both import-bulk-adjustment flags are terms of the toolbar OR, as is
        /// IsImportExternalBulkAdjustmentExcelVisible further down. Any one of the three can keep
        /// the toolbar shown by itself.
        /// </summary>
        public bool IsImportBulkAdjustmentVisible
        {
            get { return _isImportBulkAdjustmentVisible; }
            set { Set(() => this.IsImportBulkAdjustmentVisible, ref _isImportBulkAdjustmentVisible, value); }
        }

        public bool IsImportBulkAdjustmentMultiTypeVisible
        {
            get { return _isImportBulkAdjustmentMultiTypeVisible; }
            set { Set(() => this.IsImportBulkAdjustmentMultiTypeVisible, ref _isImportBulkAdjustmentMultiTypeVisible, value); }
        }

        public bool IsSendToMasterVisible
        {
            get { return _isSendToMasterVisible; }
            set { Set(() => this.IsSendToMasterVisible, ref _isSendToMasterVisible, value); }
        }

        public bool IsSendPortageToMasterVisible
        {
            get { return _isSendPortageToMasterVisible; }
            set { Set(() => this.IsSendPortageToMasterVisible, ref _isSendPortageToMasterVisible, value); }
        }

        public bool IsOnboardTransactionVisible
        {
            get { return _isOnboardTransactionVisible; }
            set { Set(() => this.IsOnboardTransactionVisible, ref _isOnboardTransactionVisible, value); }
        }

        public bool IsCreateMemoVisible
        {
            get { return _isCreateMemoVisible; }
            set { Set(() => this.IsCreateMemoVisible, ref _isCreateMemoVisible, value); }
        }

        public bool IsCrewContractVisible
        {
            get { return _isCrewContractVisible; }
            set { Set(() => this.IsCrewContractVisible, ref _isCrewContractVisible, value); }
        }

        public bool IsEarningDeductionSummaryVisible
        {
            get { return _isEarningDeductionSummaryVisible; }
            set { Set(() => this.IsEarningDeductionSummaryVisible, ref _isEarningDeductionSummaryVisible, value); }
        }

        /// <summary>
        /// This flag is a term of the toolbar OR, while the per-crew IsReRunCrewVisible further
        /// down is not. Example: with only IsReRunCrewVisible true, SetToolBarVisibility stores
        /// false; with only this flag true, it stores true.
        /// </summary>
        public bool IsReRunVisible
        {
            get { return _isReRunVisible; }
            set { Set(() => this.IsReRunVisible, ref _isReRunVisible, value); }
        }

        public bool IsApproveFromMasterVisible
        {
            get { return _isApproveFromMasterVisible; }
            set { Set(() => this.IsApproveFromMasterVisible, ref _isApproveFromMasterVisible, value); }
        }

        public bool IsDownloadPortageBillVisible
        {
            get { return _isDownloadPortageBillVisible; }
            set { Set(() => this.IsDownloadPortageBillVisible, ref _isDownloadPortageBillVisible, value); }
        }

        public bool IsGeneratePaySlipVisible
        {
            get { return _isGeneratePaySlipVisible; }
            set { Set(() => this.IsGeneratePaySlipVisible, ref _isGeneratePaySlipVisible, value); }
        }

        /// <summary>
        /// A term of the toolbar OR. IsViewCrewPaySlipVisible is a separate flag that is not read
        /// by SetToolBarVisibility, although Reset clears both.
        /// </summary>
        public bool IsViewPaySlipVisible
        {
            get { return _isViewPaySlipVisible; }
            set { Set(() => this.IsViewPaySlipVisible, ref _isViewPaySlipVisible, value); }
        }

        public bool IsCloseCurrentPeriodVisible
        {
            get { return _isCloseCurrentPeriodVisible; }
            set { Set(() => this.IsCloseCurrentPeriodVisible, ref _isCloseCurrentPeriodVisible, value); }
        }

        /// <summary>
        /// Not read by SetToolBarVisibility, unlike IsCloseCurrentPeriodVisible just above.
        /// Example: Close false and Unlock true gives a stored toolbar value of false after the
        /// recompute, so this flag cannot show the toolbar on its own.
        /// </summary>
        public bool IsUnlockCurrentPeriodVisible
        {
            get { return _isUnlockCurrentPeriodVisible; }
            set { Set(() => this.IsUnlockCurrentPeriodVisible, ref _isUnlockCurrentPeriodVisible, value); }
        }

        public bool IsAddAdjustmentVisible
        {
            get { return _isAddAdjustmentVisible; }
            set { Set(() => this.IsAddAdjustmentVisible, ref _isAddAdjustmentVisible, value); }
        }

        /// <summary>
        /// Outside the toolbar OR, while IsAddAdjustmentVisible above is inside it. Reset still
        /// clears this flag with the rest.
        /// </summary>
        public bool IsBulkAddAdjustmentVisible
        {
            get { return _isBulkAddAdjustmentVisible; }
            set { Set(() => this.IsBulkAddAdjustmentVisible, ref _isBulkAddAdjustmentVisible, value); }
        }

        public bool IsViewTransactionVisible
        {
            get { return _isViewTransactionVisible; }
            set { Set(() => this.IsViewTransactionVisible, ref _isViewTransactionVisible, value); }
        }

        /// <summary>
        /// Outside the toolbar OR, while IsViewTransactionVisible just above is inside it. With
        /// only this flag true, the recompute stores false.
        /// </summary>
        public bool IsApproveTransactionVisible
        {
            get { return _isApproveTransactionVisible; }
            set { Set(() => this.IsApproveTransactionVisible, ref _isApproveTransactionVisible, value); }
        }

        public bool IsSyncFromOnboardVisible
        {
            get { return _isSyncFromOnboardVisible; }
            set { Set(() => this.IsSyncFromOnboardVisible, ref _isSyncFromOnboardVisible, value); }
        }

        public bool IsSyncTAOtHoursVisible
        {
            get { return _isSyncTAOtHoursVisible; }
            set { Set(() => this.IsSyncTAOtHoursVisible, ref _isSyncTAOtHoursVisible, value); }
        }

        public bool IsImportVisible
        {
            get { return _isImportVisible; }
            set { Set(() => this.IsImportVisible, ref _isImportVisible, value); }
        }

        public bool IsViewCrewSummaryVisible
        {
            get { return _isViewCrewSummaryVisible; }
            set { Set(() => this.IsViewCrewSummaryVisible, ref _isViewCrewSummaryVisible, value); }
        }

        public bool IsCrewLogVisible
        {
            get { return _isCrewLogVisible; }
            set { Set(() => this.IsCrewLogVisible, ref _isCrewLogVisible, value); }
        }

        /// <summary>
        /// Not a term of the toolbar OR, whereas IsCrewLogVisible is. With only the vessel log flag
        /// true, SetToolBarVisibility stores false; with only the crew log flag true, it stores
        /// true.
        /// </summary>
        public bool IsVesselLogVisible
        {
            get { return _isVesselLogVisible; }
            set { Set(() => this.IsVesselLogVisible, ref _isVesselLogVisible, value); }
        }

        /// <summary>
        /// Also outside the toolbar OR. Setting it alone and then recomputing leaves the toolbar
        /// hidden.
        /// </summary>
        public bool IsOpenPayrollVisible
        {
            get { return _isOpenPayrollVisible; }
            set { Set(() => this.IsOpenPayrollVisible, ref _isOpenPayrollVisible, value); }
        }

        public bool IsImportAllotmentVisible
        {
            get { return _isImportAllotmentVisible; }
            set { Set(() => this.IsImportAllotmentVisible, ref _isImportAllotmentVisible, value); }
        }

        public bool IsSendAllotmentVisible
        {
            get { return _isSendAllotmentVisible; }
            set { Set(() => this.IsSendAllotmentVisible, ref _isSendAllotmentVisible, value); }
        }
        /// <summary>
        /// Of the three initial-balance flags, only IsEditInitialBalanceVisible is read by
        /// SetToolBarVisibility. This flag and IsImportInitialBalanceVisible are not, so either one
        /// true alone gives a hidden toolbar after the recompute.
        /// </summary>
        public bool IsSendInitialBalanceVisible
        {
            get { return _isSendInitialBalanceVisible; }
            set { Set(() => this.IsSendInitialBalanceVisible, ref _isSendInitialBalanceVisible, value); }
        }

        public bool IsImportInitialBalanceVisible
        {
            get { return _isImportInitialBalanceVisible; }
            set { Set(() => this.IsImportInitialBalanceVisible, ref _isImportInitialBalanceVisible, value); }
        }

        public bool IsEditInitialBalanceVisible
        {
            get { return _isEditInitialBalanceVisible; }
            set { Set(() => this.IsEditInitialBalanceVisible, ref _isEditInitialBalanceVisible, value); }
        }

        public bool IsResetPayrollPeriodVisible
        {
            get { return _isResetPayrollPeriodVisible; }
            set { Set(() => this.IsResetPayrollPeriodVisible, ref _isResetPayrollPeriodVisible, value); }
        }

        public bool IsSyncCrewListVisible
        {
            get { return _isSyncCrewListVisible; }
            set { Set(() => this.IsSyncCrewListVisible, ref _isSyncCrewListVisible, value); }
        }

        public bool IsCrewAllotmentSummaryVisible
        {
            get { return _isCrewAllotmentSummaryVisible; }
            set { Set(() => this.IsCrewAllotmentSummaryVisible, ref _isCrewAllotmentSummaryVisible, value); }
        }

        /// <summary>
        /// This flag, IsPostAllotmentsVisible and IsPushAllotmentToAPSVisible are not read by
        /// SetToolBarVisibility. IsImportAllotmentVisible, IsSendAllotmentVisible and
        /// IsCrewAllotmentSummaryVisible are read by it.
        /// </summary>
        public bool IsPostToAccountVisible
        {
            get { return _isPostToAccountVisible; }
            set { Set(() => this.IsPostToAccountVisible, ref _isPostToAccountVisible, value); }
        }

        public bool IsPostAllotmentsVisible
        {
            get { return _isPostAllotmentsVisible; }
            set { Set(() => this.IsPostAllotmentsVisible, ref _isPostAllotmentsVisible, value); }
        }

        public bool IsExcludeIncludeCrewVisible
        {
            get { return _isExcludeIncludeCrewVisible; }
            set { Set(() => this.IsExcludeIncludeCrewVisible, ref _isExcludeIncludeCrewVisible, value); }
        }

        public bool IsEditStaticInputsVisible
        {
            get { return _isEditStaticInputsVisible; }
            set { Set(() => this.IsEditStaticInputsVisible, ref _isEditStaticInputsVisible, value); }
        }

        public bool IsPushAllotmentToAPSVisible
        {
            get { return _isPushAllotmentToAPSVisible; }
            set { Set(() => this.IsPushAllotmentToAPSVisible, ref _isPushAllotmentToAPSVisible, value); }
        }

        /// <summary>
        /// A term of the toolbar OR, while the period-level IsRegeneratePayPeriodPayslipVisible
        /// next to it is not.
        /// </summary>
        public bool IsRegenerateCrewPayslipVisible
        {
            get { return _isRegenerateCrewPayslipVisible; }
            set { Set(() => this.IsRegenerateCrewPayslipVisible, ref _isRegenerateCrewPayslipVisible, value); }
        }

        /// <summary>
        /// Outside the toolbar OR, as is IsViewPeriodPayslipWithoutPasswordVisible. Their
        /// crew-level counterparts, IsRegenerateCrewPayslipVisible and
        /// IsViewCrewPayslipWithoutPasswordVisible, are both inside it.
        /// </summary>
        public bool IsRegeneratePayPeriodPayslipVisible
        {
            get { return _isRegeneratePayPeriodPayslipVisible; }
            set { Set(() => this.IsRegeneratePayPeriodPayslipVisible, ref _isRegeneratePayPeriodPayslipVisible, value); }
        }

        public bool IsViewCrewPayslipWithoutPasswordVisible
        {
            get { return _isViewCrewPayslipWithoutPasswordVisible; }
            set { Set(() => this.IsViewCrewPayslipWithoutPasswordVisible, ref _isViewCrewPayslipWithoutPasswordVisible, value); }
        }

        public bool IsViewPeriodPayslipWithoutPasswordVisible
        {
            get { return _isViewPeriodPayslipWithoutPasswordVisible; }
            set { Set(() => this.IsViewPeriodPayslipWithoutPasswordVisible, ref _isViewPeriodPayslipWithoutPasswordVisible, value); }
        }

        public bool IsRollbackOffsignerVisible
        {
            get { return _isRollbackOffsignerVisible; }
            set { Set(() => this.IsRollbackOffsignerVisible, ref _isRollbackOffsignerVisible, value); }
        }

        /// <summary>
        /// A plain flag like the others, with no link to the Reset method. Reset clears it, and
        /// SetToolBarVisibility counts it, as it also counts IsResetPayrollPeriodVisible.
        /// </summary>
        public bool IsResetCrewVisible
        {
            get { return _isResetCrewVisible; }
            set { Set(() => this.IsResetCrewVisible, ref _isResetCrewVisible, value); }
        }

        public bool IsDownloadCrewPortageBillVisible
        {
            get { return _isDownloadCrewPortageBillVisible; }
            set { Set(() => this.IsDownloadCrewPortageBillVisible, ref _isDownloadCrewPortageBillVisible, value); }
        }

        /// <summary>
        /// Not read by SetToolBarVisibility, unlike IsViewPaySlipVisible and
        /// IsViewCrewPayslipWithoutPasswordVisible.
        /// </summary>
        public bool IsViewCrewPaySlipVisible
        {
            get { return _isViewCrewPaySlipVisible; }
            set { Set(() => this.IsViewCrewPaySlipVisible, ref _isViewCrewPaySlipVisible, value); }
        }

        public bool IsReRunCrewVisible
        {
            get { return _isReRunCrewVisible; }
            set { Set(() => this.IsReRunCrewVisible, ref _isReRunCrewVisible, value); }
        }

        public bool IsEditOpeningBalanceVisible
        {
            get { return _isEditOpeningBalanceVisible; }
            set { Set(() => this.IsEditOpeningBalanceVisible, ref _isEditOpeningBalanceVisible, value); }
        }
        /// <summary>
        /// Named without the Visible suffix, but it is used as a visibility flag like the rest.
        /// Reset and SetToolBarVisibility both include it.
        /// </summary>
        public bool IsExportAlotmentAndTransaction
        {
            get { return _isExportAlotmentAndTransaction; }
            set { Set(() => this.IsExportAlotmentAndTransaction, ref _isExportAlotmentAndTransaction, value); }
        }

        /// <summary>
        /// The PathDropDown and DropDownAdjustments flags count toward the toolbar like ordinary
        /// action flags. A drop-down alone is enough to keep the toolbar shown.
        /// </summary>
        public bool IsPathDropDownView
        {
            get { return _isPathDropDownView; }
            set { Set(() => this.IsPathDropDownView, ref _isPathDropDownView, value); }
        }

        public bool IsPathDropDownImport
        {
            get { return _isPathDropDownImport; }
            set { Set(() => this.IsPathDropDownImport, ref _isPathDropDownImport, value); }
        }

        public bool IsDropDownAdjustments
        {
            get { return _isDropDownAdjustments; }
            set { Set(() => this.IsDropDownAdjustments, ref _isDropDownAdjustments, value); }
        }

        public bool IsPreViewdPortageBillVisible
        {
            get { return _isPreViewdPortageBillVisible; }
            set { Set(() => this.IsPreViewdPortageBillVisible, ref _isPreViewdPortageBillVisible, value); }
        }

        public bool IsPortageVisible
        {
            get { return _isPortageVisible; }
            set { Set(() => this.IsPortageVisible, ref _isPortageVisible, value); }
        }

        /// <summary>
        /// IsAddExtraCrewVisible is a term of the toolbar OR, but IsRemoveExtraCrewVisible just
        /// below is not. With only the remove flag true, the recompute stores false.
        /// </summary>
        public bool IsAddExtraCrewVisible
        {
            get { return _isAddExtraCrewVisible; }
            set { Set(() => this.IsAddExtraCrewVisible, ref _isAddExtraCrewVisible, value); }
        }

        public bool IsRemoveExtraCrewVisible
        {
            get { return _isRemoveExtraCrewVisible; }
            set { Set(() => this.IsRemoveExtraCrewVisible, ref _isRemoveExtraCrewVisible, value); }
        }

        /// <summary>
        /// All three seniority-rate flags are terms of the toolbar OR, so any one of them true
        /// makes SetToolBarVisibility store true.
        /// </summary>
        public bool IsExportSeniorityRateVisible
        {
            get { return _isExportSeniorityRateVisible; }
            set { Set(() => this.IsExportSeniorityRateVisible, ref _isExportSeniorityRateVisible, value); }
        }

        public bool IsImportSeniorityRateVisible
        {
            get { return _isImportSeniorityRateVisible; }
            set { Set(() => this.IsImportSeniorityRateVisible, ref _isImportSeniorityRateVisible, value); }
        }

        public bool IsApplySeniorityRatesVisible
        {
            get { return _isApplySeniorityRatesVisible; }
            set { Set(() => this.IsApplySeniorityRatesVisible, ref _isApplySeniorityRatesVisible, value); }
        }

        /// <summary>
        /// The last term of the toolbar OR. Reset clears it just before IsRemoveExtraCrewVisible.
        /// </summary>
        public bool IsImportExternalBulkAdjustmentExcelVisible
        {
            get { return _isImportExternalBulkAdjustmentExcelVisible; }
            set { Set(() => this.IsImportExternalBulkAdjustmentExcelVisible, ref _isImportExternalBulkAdjustmentExcelVisible, value); }
        }

        /// <summary>
        /// Sets the action flags listed below to false. Each one that was true raises its own
        /// PropertyChanged, so a full reset can send many notifications in turn. IsToolBarVisible
        /// is not touched here, so after a reset it keeps its old value until SetToolBarVisibility
        /// is called.
        /// </summary>
        public void Reset()
        {
            // Each assignment goes through its setter, so a PropertyChanged handler that fires
            // partway through sees the flags later in this list still holding their old values. A
            // handler on one flag cannot assume the others are already false until Reset returns.
            this.IsCrewTransactionVisible = false;
            this.IsSendToMasterVisible = false;
            this.IsExportBulkAdjustmentVisible = false;
            this.IsExportBulkAdjustmentMultiTypeVisible = false;
            this.IsImportBulkAdjustmentVisible = false;
            this.IsImportBulkAdjustmentMultiTypeVisible = false;
            this.IsSendPortageToMasterVisible = false;
            this.IsOnboardTransactionVisible = false;
            this.IsCreateMemoVisible = false;
            this.IsCrewContractVisible = false;
            this.IsEarningDeductionSummaryVisible = false;
            this.IsReRunVisible = false;
            this.IsApproveFromMasterVisible = false;
            this.IsDownloadPortageBillVisible = false;
            this.IsGeneratePaySlipVisible = false;
            this.IsViewPaySlipVisible = false;
            this.IsCloseCurrentPeriodVisible = false;
            this.IsUnlockCurrentPeriodVisible = false;
            this.IsAddAdjustmentVisible = false;
            this.IsBulkAddAdjustmentVisible = false;
            this.IsViewTransactionVisible = false;
            this.IsApproveTransactionVisible = false;
            this.IsSyncFromOnboardVisible = false;
            this.IsSyncTAOtHoursVisible = false;
            this.IsImportVisible = false;
            this.IsViewCrewSummaryVisible = false;
            this.IsCrewLogVisible = false;
            this.IsVesselLogVisible = false;
            this.IsOpenPayrollVisible = false;
            this.IsImportAllotmentVisible = false;
            this.IsSendAllotmentVisible = false;
            this.IsSyncCrewListVisible = false;
            this.IsCrewAllotmentSummaryVisible = false;
            this.IsPostToAccountVisible = false;
            this.IsPostAllotmentsVisible = false;
            this.IsSendInitialBalanceVisible = false;
            this.IsImportInitialBalanceVisible = false;
            this.IsExcludeIncludeCrewVisible = false;
            this.IsEditStaticInputsVisible = false;
            this.IsEditInitialBalanceVisible = false;
            this.IsPushAllotmentToAPSVisible = false;
            this.IsRegenerateCrewPayslipVisible = false;
            this.IsRegeneratePayPeriodPayslipVisible = false;
            this.IsViewCrewPayslipWithoutPasswordVisible = false;
            this.IsViewPeriodPayslipWithoutPasswordVisible = false;
            this.IsRollbackOffsignerVisible = false;
            this.IsResetCrewVisible = false;
            this.IsResetPayrollPeriodVisible = false;
            this.IsDownloadCrewPortageBillVisible = false;
            this.IsViewCrewPaySlipVisible = false;
            this.IsReRunCrewVisible = false;
            this.IsEditOpeningBalanceVisible = false;
            this.IsExportAlotmentAndTransaction = false;
            this.IsPathDropDownView = false;
            this.IsPathDropDownImport = false;
            this.IsDropDownAdjustments = false;
            this.IsPreViewdPortageBillVisible = false;
            this.IsPortageVisible = false;
            this.IsAddExtraCrewVisible = false;
            this.IsExportSeniorityRateVisible = false;
            this.IsImportSeniorityRateVisible = false;
            this.IsApplySeniorityRatesVisible = false;
            this.IsImportExternalBulkAdjustmentExcelVisible = false;
            // The order of these assignments affects only the sequence of notifications; the final
            // state is the same: all 64 action flags false. Example: with IsToolBarVisible true
            // before the call, it is still true after Reset, and a following SetToolBarVisibility
            // finds all 49 terms false and stores false, raising one toolbar notification.
            this.IsRemoveExtraCrewVisible = false;
        }

        /// <summary>
        /// Recomputes IsToolBarVisible as the OR of the flags listed in the expression. Call it
        /// after the action flags have been set, because it reads their current values once and
        /// does not track later changes. For example, if only IsCrewLogVisible is true, the toolbar
        /// becomes visible. If every listed flag is false, the toolbar is hidden.
        /// </summary>
        public void SetToolBarVisibility()
        {
            // The || operator short-circuits, so evaluation stops at the first true flag. Because
            // the getters only return stored fields, the order of the terms does not change the
            // result.
            IsToolBarVisible = IsCrewTransactionVisible || IsSendToMasterVisible || IsSendPortageToMasterVisible || IsExportBulkAdjustmentVisible || IsExportBulkAdjustmentMultiTypeVisible || IsImportBulkAdjustmentVisible || IsImportBulkAdjustmentMultiTypeVisible ||
                               IsOnboardTransactionVisible || IsCreateMemoVisible || IsCrewContractVisible || IsEarningDeductionSummaryVisible ||
                               IsReRunVisible || IsApproveFromMasterVisible || IsDownloadPortageBillVisible || IsGeneratePaySlipVisible ||
                               IsViewPaySlipVisible || IsCloseCurrentPeriodVisible || IsAddAdjustmentVisible || IsViewTransactionVisible ||
                               IsSyncFromOnboardVisible || IsSyncTAOtHoursVisible ||
                               IsImportVisible || IsViewCrewSummaryVisible || IsCrewLogVisible || IsImportAllotmentVisible || IsSyncCrewListVisible || IsSendAllotmentVisible ||
                               IsCrewAllotmentSummaryVisible || IsExcludeIncludeCrewVisible || IsEditStaticInputsVisible || IsEditInitialBalanceVisible || IsRegenerateCrewPayslipVisible || IsViewCrewPayslipWithoutPasswordVisible || IsRollbackOffsignerVisible ||
                               IsDownloadCrewPortageBillVisible || IsEditOpeningBalanceVisible ||
                               IsExportAlotmentAndTransaction || IsPathDropDownView || IsPathDropDownImport || IsDropDownAdjustments || IsPreViewdPortageBillVisible || IsPortageVisible ||
                               IsResetCrewVisible || IsResetPayrollPeriodVisible || IsAddExtraCrewVisible || IsExportSeniorityRateVisible || IsImportSeniorityRateVisible ||
                               IsApplySeniorityRatesVisible || IsImportExternalBulkAdjustmentExcelVisible;
        }
    }
}

/*
 * Sets up the awaiting-review-in-office page for one payroll stage of one fleet. It first stores
 * the fleet in the shared navigation parameters and pushes a page URL built from them. It then
 * resets or recreates the column and action visibility holders and clears the stage name and icon.
 * Next it switches on the payroll status: each known status turns on grid columns, sets action
 * flags from permission checks, picks a stage label and icon, and replaces the summary list.
 * Finally it derives the combined toolbar flags and calls RaiseCommandChanges so commands re-read
 * the new state.
 */
#region Namespace

using GalaSoft.MvvmLight;
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.Resource;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

#endregion Namespace

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    /// <summary>
    ///  Awaiting Review In Office view model of gross payroll
    /// </summary>
    public partial class AwaitingReviewInOfficeViewModel : BaseNavigationViewModel
    {
        #region private/protected Methods

        /// <summary>
        /// Filters the visibility.
        /// </summary>
        private void FilterVisibility(PayrollStatus PayrollStatusId, string fleetId)
        {
            // Writes into the shared inputParameters dictionary, so the fleet id replaces any
            // earlier value under the same key and stays there for later navigations that reuse
            // the dictionary.
            inputParameters["FleetId"] = fleetId;
            // The navigation details pass the same dictionary instance as Param, so the URL built
            // below includes the fleet id written just above.
            PageSourceParameters pageSourceParameters = new PageSourceParameters();
            pageSourceParameters.NavigationDetails = new PageSourceNavigationDetails()
            {
                ModuleName = "GrossPayroll",
                ViewName = "AwaitingReviewInOfficeView",
                Param = inputParameters
            };
            // SetURL is called before any visibility work, so the page address reflects the
            // requested fleet even when the status falls into the default case.
            base.SetURL(pageSourceParameters);
            // Starts as true for every call; only the OboardTransactionPending and AwaitingReview
            // branches set it back to false, so all other statuses, including unmatched ones,
            // leave it true.
            StageFilterFlag = true;
            // Reuses both holders only when both already exist; if either one is null, both are
            // replaced with new instances, so a half-initialised pair never survives.
            if (this.ColumnVisibility != null && this.ActionVisibility != null)
            {
                // Reset runs before the switch so that flags turned on for an earlier stage do not
                // carry over into this one.
                this.ColumnVisibility.Reset();
                this.ActionVisibility.Reset();
            }
            else
            {
                this.ColumnVisibility = new PayrollGridColumnVisibilityViewModel();
                this.ActionVisibility = new Data.PayrollActionVisibilityViewModel();
            }

            // Cleared up front so an unmatched status leaves no label or icon from the previous
            // stage.
            this.StageName = null;
            this.IconName = null;

            // Branches on the method argument, while each branch builds its summary list from the
            // _payrollStatusId field rather than from this argument.
            switch (PayrollStatusId)
            {
                // Pending onboard transactions: balance, currency and file-to-master columns, plus
                // sync, send, memo, import and opening-balance actions.
                case PayrollStatus.OboardTransactionPending:
                    // Chained assignment evaluates right to left, so all five column flags end up
                    // true.
                    this.ColumnVisibility.FlagFileToMaster = this.ColumnVisibility.FlagBalance = this.ColumnVisibility.FlagCurrency = this.ColumnVisibility.FlagFinalBalance = this.ColumnVisibility.FlagPreviousBalance = true;
                    // The stage label is the description text attached to the
                    // DashboardStatusTracker member, read through EnumsHelper.
                    this.StageName = EnumsHelper.GetDescription<Data.Enumerations.DashboardStatusTracker>(Data.Enumerations.DashboardStatusTracker.OnboardTreansacrionPending);
                    this.StageFilterFlag = false;

                    // Each action flag takes the boolean returned by
                    // CommonFunctions.GetSecurityAccessPermission for a fixed key, so the same
                    // stage can show different actions to different users.
                    this.ActionVisibility.IsSyncFromOnboardVisible = CommonFunctions.GetSecurityAccessPermission("0E4FB2CB-5084-4F30-9FC8-2B8D9AA0B4DB");
                    this.ActionVisibility.IsSendAllotmentVisible = CommonFunctions.GetSecurityAccessPermission("7478C731-06F9-4812-9511-99E50B742AA4");
                    this.ActionVisibility.IsSendToMasterVisible = CommonFunctions.GetSecurityAccessPermission("3A8CB487-A706-4088-BF4C-059351C2768A");
                    this.ActionVisibility.IsCreateMemoVisible = CommonFunctions.GetSecurityAccessPermission("55EA275C-E933-444E-9E3F-49B0F4DB7FB7");
                    this.ActionVisibility.IsImportVisible = CommonFunctions.GetSecurityAccessPermission("1DD9369F-3842-4C8A-B8B0-244603219DB1");
                    this.ActionVisibility.IsImportAllotmentVisible = CommonFunctions.GetSecurityAccessPermission("50BBCA11-6F03-4288-8338-3DE43D68E95D");
                    this.ActionVisibility.IsEditOpeningBalanceVisible = CommonFunctions.GetSecurityAccessPermission("8489317C-F7C1-4AAF-9451-607243EFBF73");

                    // The icon is looked up by a resource geometry name; each stage uses a
                    // different name.
                    this.IconName = new ResourceIcon("OnBoardPendingTransactionGeometry");
                    // A new list replaces the old one on every call; a null StartDate falls back
                    // to new DateTime(), which equals DateTime.MinValue.
                    this.EarningDeductionList = new PayrollSummaryResponseCollectionViewModel(this.NavigationContext, fleetId, this._payrollStatusId, this.StartDate ?? new DateTime());
                    // Refresh is called right after construction so the grid has data for the new
                    // fleet and stage before the handler below is attached.
                    this.EarningDeductionList.Refresh();
                    // Hooks the new list so that changing its selection re-evaluates commands; the
                    // handler is attached to the fresh instance only.
                    this.EarningDeductionList.OnSelectedItemsChanged += new Action(this.RaiseCommandChanges);
                    break;

                // Awaiting review: total earning, total deduction and onboard crew contract
                // columns.
                case PayrollStatus.AwaitingReview:
                    this.ColumnVisibility.FlagTotalDeduction = this.ColumnVisibility.FlagTotalEarning = this.ColumnVisibility.FlagOnBoardCrewContract = true;
                    this.StageName = EnumsHelper.GetDescription<Data.Enumerations.DashboardStatusTracker>(Data.Enumerations.DashboardStatusTracker.AwaitingReview);
                    this.StageFilterFlag = false;

                    // The only action flag here set to a constant instead of from a permission
                    // check, so the crew contract action is always shown at this stage.
                    this.ActionVisibility.IsCrewContractVisible = true;
                    this.ActionVisibility.IsApproveTransactionVisible = CommonFunctions.GetSecurityAccessPermission("E6867ACF-00DA-4369-A279-906BBFEA4052");
                    this.ActionVisibility.IsSendAllotmentVisible = CommonFunctions.GetSecurityAccessPermission("7478C731-06F9-4812-9511-99E50B742AA4");
                    this.ActionVisibility.IsImportAllotmentVisible = CommonFunctions.GetSecurityAccessPermission("50BBCA11-6F03-4288-8338-3DE43D68E95D");
                    this.ActionVisibility.IsViewPeriodPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission("14E510FD-DEB1-4EE6-88D2-D9800907A378");
                    this.ActionVisibility.IsEditOpeningBalanceVisible = CommonFunctions.GetSecurityAccessPermission("8489317C-F7C1-4AAF-9451-607243EFBF73");

                    // Apart from the flags above, the list setup in this branch matches the other
                    // stages: new list, Refresh, then the selection handler.
                    this.IconName = new ResourceIcon("AwaitingReviewGeometry");
                    this.EarningDeductionList = new PayrollSummaryResponseCollectionViewModel(this.NavigationContext, fleetId, this._payrollStatusId, this.StartDate ?? new DateTime());
                    this.EarningDeductionList.Refresh();
                    this.EarningDeductionList.OnSelectedItemsChanged += new Action(this.RaiseCommandChanges);
                    break;

                // Payroll in progress leaves StageFilterFlag true and shows contributions and
                // totals, with only summary and opening-balance actions.
                case PayrollStatus.PayrollProcessing:
                    this.StageName = EnumsHelper.GetDescription<Data.Enumerations.DashboardStatusTracker>(Data.Enumerations.DashboardStatusTracker.PayrollInProgress);
                    this.ActionVisibility.IsEarningDeductionSummaryVisible = CommonFunctions.GetSecurityAccessPermission("01FB1BBD-D05B-4579-B34F-315B2D439C57");
                    this.ActionVisibility.IsEditOpeningBalanceVisible = CommonFunctions.GetSecurityAccessPermission("8489317C-F7C1-4AAF-9451-607243EFBF73");
                    // Contributions, total deduction and total earning columns are switched on
                    // together.
                    this.ColumnVisibility.FlagContributions = this.ColumnVisibility.FlagTotalDeduction = this.ColumnVisibility.FlagTotalEarning = true;
                    this.IconName = new ResourceIcon("PayrollProcessingGeometry");
                    this.EarningDeductionList = new PayrollSummaryResponseCollectionViewModel(this.NavigationContext, fleetId, this._payrollStatusId, this.StartDate ?? new DateTime());
                    this.EarningDeductionList.Refresh();
                    this.EarningDeductionList.OnSelectedItemsChanged += new Action(this.RaiseCommandChanges);
                    break;

                // Validation failure adds the error list column and a re-run action on top of the
                // balance and total columns.
                case PayrollStatus.ValidationFailed:
                    this.ActionVisibility.IsEarningDeductionSummaryVisible = CommonFunctions.GetSecurityAccessPermission("01FB1BBD-D05B-4579-B34F-315B2D439C57");
                    this.ActionVisibility.IsCreateMemoVisible = CommonFunctions.GetSecurityAccessPermission("55EA275C-E933-444E-9E3F-49B0F4DB7FB7");
                    this.ActionVisibility.IsReRunVisible = CommonFunctions.GetSecurityAccessPermission("B13D04F6-9950-4C9D-A24F-57C59AC26BAF");
                    this.ActionVisibility.IsViewPeriodPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission("14E510FD-DEB1-4EE6-88D2-D9800907A378");
                    this.ActionVisibility.IsEditOpeningBalanceVisible = CommonFunctions.GetSecurityAccessPermission("8489317C-F7C1-4AAF-9451-607243EFBF73");

                    // All seven column flags become true through the right-to-left chained
                    // assignment.
                    this.ColumnVisibility.FlagErrorList = this.ColumnVisibility.FlagContributions = this.ColumnVisibility.FlagBalance = this.ColumnVisibility.FlagFinalBalance = this.ColumnVisibility.FlagPreviousBalance = this.ColumnVisibility.FlagTotalEarning = this.ColumnVisibility.FlagTotalDeduction = true;
                    this.IconName = new ResourceIcon("FailedPayrollValidationGeometry");
                    // The label comes from the PartialProcessed tracker member, not one named
                    // after validation failure.
                    this.StageName = EnumsHelper.GetDescription<Data.Enumerations.DashboardStatusTracker>(Data.Enumerations.DashboardStatusTracker.PartialProcessed);
                    this.EarningDeductionList = new PayrollSummaryResponseCollectionViewModel(this.NavigationContext, fleetId, this._payrollStatusId, this.StartDate ?? new DateTime());
                    this.EarningDeductionList.Refresh();
                    this.EarningDeductionList.OnSelectedItemsChanged += new Action(this.RaiseCommandChanges);
                    break;

                // Processed payroll adds the send-portage-to-master action and the file-to-master
                // column.
                case PayrollStatus.PayrollProcessed:
                    this.ActionVisibility.IsSendPortageToMasterVisible = CommonFunctions.GetSecurityAccessPermission("811F092D-7435-4DF1-86A3-D533410AA85D");
                    this.ActionVisibility.IsEarningDeductionSummaryVisible = CommonFunctions.GetSecurityAccessPermission("01FB1BBD-D05B-4579-B34F-315B2D439C57");
                    this.ActionVisibility.IsCreateMemoVisible = CommonFunctions.GetSecurityAccessPermission("55EA275C-E933-444E-9E3F-49B0F4DB7FB7");
                    this.ActionVisibility.IsViewPeriodPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission("14E510FD-DEB1-4EE6-88D2-D9800907A378");
                    this.ActionVisibility.IsEditOpeningBalanceVisible = CommonFunctions.GetSecurityAccessPermission("8489317C-F7C1-4AAF-9451-607243EFBF73");

                    // Seven columns turned on, the same set as the validation-failure branch
                    // except file-to-master replaces the error list.
                    this.ColumnVisibility.FlagContributions = this.ColumnVisibility.FlagFileToMaster = this.ColumnVisibility.FlagTotalEarning = this.ColumnVisibility.FlagTotalDeduction = this.ColumnVisibility.FlagBalance = this.ColumnVisibility.FlagFinalBalance = this.ColumnVisibility.FlagPreviousBalance = true;
                    this.IconName = new ResourceIcon("PayrollProcessedAndReviewPendingFromMasterGeometry");
                    this.StageName = EnumsHelper.GetDescription<Data.Enumerations.DashboardStatusTracker>(Data.Enumerations.DashboardStatusTracker.PayrollProcessed);
                    this.EarningDeductionList = new PayrollSummaryResponseCollectionViewModel(this.NavigationContext, fleetId, this._payrollStatusId, this.StartDate ?? new DateTime());
                    this.EarningDeductionList.Refresh();
                    this.EarningDeductionList.OnSelectedItemsChanged += new Action(this.RaiseCommandChanges);
                    break;

                // Closed payroll exposes the download, close-period and unlock-period actions.
                case PayrollStatus.PayrollClosed:
                    this.ActionVisibility.IsEarningDeductionSummaryVisible = CommonFunctions.GetSecurityAccessPermission("01FB1BBD-D05B-4579-B34F-315B2D439C57");
                    // Uses the same key as IsPreViewdPortageBillVisible below, so download and
                    // preview always get the same permission result.
                    this.ActionVisibility.IsDownloadPortageBillVisible = CommonFunctions.GetSecurityAccessPermission("74780B4D-D5CA-43B0-B967-A799E733AEE5");
                    this.ActionVisibility.IsCloseCurrentPeriodVisible = CommonFunctions.GetSecurityAccessPermission("FFF95229-FBEA-4765-8F73-14BDEFB7B13B");
                    this.ActionVisibility.IsUnlockCurrentPeriodVisible = CommonFunctions.GetSecurityAccessPermission("213E952D-E831-48D3-B67F-6CD55CFC00BE");
                    this.ActionVisibility.IsViewPeriodPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission("14E510FD-DEB1-4EE6-88D2-D9800907A378");

                    // The closed, generating and generated stages all turn on the same six
                    // columns.
                    this.ColumnVisibility.FlagContributions = this.ColumnVisibility.FlagBalance = this.ColumnVisibility.FlagFinalBalance = this.ColumnVisibility.FlagPreviousBalance = this.ColumnVisibility.FlagTotalEarning = this.ColumnVisibility.FlagTotalDeduction = true;
                    this.IconName = new ResourceIcon("ReadyToGeneratePayslipGeometry");
                    this.StageName = EnumsHelper.GetDescription<Data.Enumerations.DashboardStatusTracker>(Data.Enumerations.DashboardStatusTracker.PayrollClosure);
                    this.EarningDeductionList = new PayrollSummaryResponseCollectionViewModel(this.NavigationContext, fleetId, this._payrollStatusId, this.StartDate ?? new DateTime());
                    this.EarningDeductionList.Refresh();
                    this.EarningDeductionList.OnSelectedItemsChanged += new Action(this.RaiseCommandChanges);
                    break;

                // Payslip generation adds the generate-payslip action, which later feeds
                // IsViewCrewPaySlipVisible.
                case PayrollStatus.GenerantingPayslip:
                    this.ActionVisibility.IsEarningDeductionSummaryVisible = CommonFunctions.GetSecurityAccessPermission("01FB1BBD-D05B-4579-B34F-315B2D439C57");
                    this.ActionVisibility.IsGeneratePaySlipVisible = CommonFunctions.GetSecurityAccessPermission("E70BC626-CC9F-4293-8892-21422CC170C0");
                    this.ActionVisibility.IsDownloadPortageBillVisible = CommonFunctions.GetSecurityAccessPermission("74780B4D-D5CA-43B0-B967-A799E733AEE5");
                    this.ActionVisibility.IsViewPeriodPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission("14E510FD-DEB1-4EE6-88D2-D9800907A378");

                    // The icon name and stage label here do not share a name with the case label;
                    // each is taken as written.
                    this.IconName = new ResourceIcon("PayrollPeriodClosedGeometry");
                    this.ColumnVisibility.FlagContributions = this.ColumnVisibility.FlagBalance = this.ColumnVisibility.FlagFinalBalance = this.ColumnVisibility.FlagPreviousBalance = this.ColumnVisibility.FlagTotalEarning = this.ColumnVisibility.FlagTotalDeduction = true;
                    this.StageName = EnumsHelper.GetDescription<Data.Enumerations.DashboardStatusTracker>(Data.Enumerations.DashboardStatusTracker.GeneratePayslip);
                    this.EarningDeductionList = new PayrollSummaryResponseCollectionViewModel(this.NavigationContext, fleetId, this._payrollStatusId, this.StartDate ?? new DateTime());
                    this.EarningDeductionList.Refresh();
                    this.EarningDeductionList.OnSelectedItemsChanged += new Action(this.RaiseCommandChanges);
                    break;

                // Generated payslips add view and regenerate payslip actions.
                case PayrollStatus.PayslipGenerated:
                    this.ActionVisibility.IsDownloadPortageBillVisible = CommonFunctions.GetSecurityAccessPermission("74780B4D-D5CA-43B0-B967-A799E733AEE5");
                    this.ActionVisibility.IsEarningDeductionSummaryVisible = CommonFunctions.GetSecurityAccessPermission("01FB1BBD-D05B-4579-B34F-315B2D439C57");
                    // Any one of the payslip flags set here is enough to make
                    // IsViewCrewPaySlipVisible true further down.
                    this.ActionVisibility.IsViewPaySlipVisible = CommonFunctions.GetSecurityAccessPermission("9FA0C16A-CE3F-4B9E-8E37-50A6E8162EAE");
                    this.ActionVisibility.IsRegeneratePayPeriodPayslipVisible = CommonFunctions.GetSecurityAccessPermission("B42B1A6F-EA05-4AB7-B2B1-A454ECDEBFAC");
                    this.ActionVisibility.IsViewPeriodPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission("14E510FD-DEB1-4EE6-88D2-D9800907A378");

                    // Same six columns as the closed and generating stages.
                    this.ColumnVisibility.FlagContributions = this.ColumnVisibility.FlagBalance = this.ColumnVisibility.FlagFinalBalance = this.ColumnVisibility.FlagPreviousBalance = this.ColumnVisibility.FlagTotalEarning = this.ColumnVisibility.FlagTotalDeduction = true;
                    this.IconName = new ResourceIcon("PayslipGeneratedGeometry");
                    this.StageName = EnumsHelper.GetDescription<Data.Enumerations.DashboardStatusTracker>(Data.Enumerations.DashboardStatusTracker.PayslipGenerated);

                    this.EarningDeductionList = new PayrollSummaryResponseCollectionViewModel(this.NavigationContext, fleetId, this._payrollStatusId, this.StartDate ?? new DateTime());
                    this.EarningDeductionList.Refresh();
                    this.EarningDeductionList.OnSelectedItemsChanged += new Action(this.RaiseCommandChanges);
                    break;

                // An unmatched status sets no columns or actions, keeps the previous
                // EarningDeductionList, and leaves StageName and IconName null.
                default:
                    break;
            }
            // Set after the switch so the crew transaction action depends only on the permission,
            // whatever the stage.
            this.ActionVisibility.IsCrewTransactionVisible = CommonFunctions.GetSecurityAccessPermission("6FC3DB06-1847-44A8-8296-90EDDB9C509C");
            // Runs after the per-stage flags and the crew transaction flag are in place.
            this.ActionVisibility.SetToolBarVisibility();
            // Derived flag: for example, with send allotment false and send to master true the
            // export option is true; it is false only when both are false.
            this.ActionVisibility.IsExportAlotmentAndTransaction = ActionVisibility.IsSendAllotmentVisible || ActionVisibility.IsSendToMasterVisible;
            // The import drop-down is shown when either import action is visible.
            this.ActionVisibility.IsPathDropDownImport = ActionVisibility.IsImportVisible || ActionVisibility.IsImportAllotmentVisible;
            // True if any of the four payslip-related flags is true; in the generated stage, a
            // user allowed only to view payslips still gets it.
            this.ActionVisibility.IsViewCrewPaySlipVisible = ActionVisibility.IsViewPaySlipVisible || ActionVisibility.IsGeneratePaySlipVisible || ActionVisibility.IsRegeneratePayPeriodPayslipVisible
                                                             || ActionVisibility.IsViewPeriodPayslipWithoutPasswordVisible;
            // Computed for every stage, even where no portage action was set in the switch.
            this.ActionVisibility.IsPreViewdPortageBillVisible = CommonFunctions.GetSecurityAccessPermission("74780B4D-D5CA-43B0-B967-A799E733AEE5");
            // Because preview shares its key with download, this is true whenever that permission
            // passes or send-portage-to-master is visible.
            this.ActionVisibility.IsPortageVisible = ActionVisibility.IsDownloadPortageBillVisible || ActionVisibility.IsPreViewdPortageBillVisible || ActionVisibility.IsSendPortageToMasterVisible;

            // Raised last so command availability is checked against the final flags and the new
            // list.
            this.RaiseCommandChanges();
        }
        #endregion private/protected Methods
    }
}

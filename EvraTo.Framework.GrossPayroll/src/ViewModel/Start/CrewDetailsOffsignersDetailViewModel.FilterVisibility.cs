/*
 * Sets up the off-signer crew detail page for one payroll stage and rebuilds its crew list.
 * FilterVisibility drives the flow: it writes the fleet into _inputParameters and refreshes the
 * page URL, then resets the column and action flags. Next, each case grants its own actions
 * through permission checks, sets the stage caption and icon, and reloads the crew list for that
 * stage's status keys. After the switch it works out the grouped toolbar and dropdown flags from
 * the single flags and re-raises commands. InitialiseOffSignerCrewList turns StartDate and
 * _selectedMenu into a month-long request for a new collection, and selection changes on it feed
 * back into RaiseCommandChanges. ViewCrewSummary packs the selected crew, the period and the
 * client into a keyed dictionary and opens the crew summary view.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public partial class CrewDetailsOffsignersDetailViewModel : BaseNavigationViewModel
    {
        #region
        /// <summary>
        /// PayrollStatusId picks the stage to show. The fleetId argument only goes into the
        /// navigation parameters. The crew list request later takes its fleet from _selectedMenu,
        /// so the two can differ if the caller passes a fleet that is not the selected menu item.
        /// </summary>
        private void FilterVisibility(PayrollStatus PayrollStatusId, string fleetId)
        {
            // The fleet id is written into the shared input parameters before the URL is built, so
            // the page URL carries the current fleet.
            _inputParameters["FleetId"] = fleetId;
            // The navigation details name the GrossPayroll module and this view, and pass the same
            // _inputParameters dictionary that was just updated with the fleet.
            PageSourceParameters pageSourceParameters = new PageSourceParameters
            {
                NavigationDetails = new PageSourceNavigationDetails
                {
                    ModuleName = "GrossPayroll",
                    ViewName = "CrewDetailsOffsignersDetailView",
                    Param = _inputParameters
                }
            };
            // SetURL runs before any stage-specific work, so the URL is updated even for a status
            // that matches no case below.
            SetURL(pageSourceParameters);
            // Baseline values for every stage: the stage filter is on, the on-board,
            // file-sent-to-master and contribution columns are hidden, and contractual earnings
            // are shown. Each case below changes only the flags that differ for its stage. A
            // status with no matching case keeps these defaults and loads no crew list.
            StageFilterFlag = true;
            IsOnBoardColumnVisible = false;
            IsFileSentToMasterVisible = false;
            // The two contribution flags move together. Every case that shows contributions sets
            // both to true, and the two early stages leave both false. After the switch they
            // therefore always hold the same value.
            IsOffSignerContributionVisible = false;
            IsContributionVisible = false;
            // No case changes this flag, so contractual earnings stay visible in every stage.
            IsContractualEarningVisible = true;
            // The existing visibility object is reset rather than replaced, so every action flag
            // starts from its reset state before the stage grants any. The shown code gives no
            // other way to clear permissions from the previous stage.
            if (ActionVisibility != null)
            {
                ActionVisibility.Reset();
            }
            else
            {
                // On the first call there is no visibility object yet, so one is created. Later
                // calls reuse that same instance through Reset, so anything bound to it keeps its
                // reference.
                ActionVisibility = new Framework.GrossPayroll.ViewModel.Data.PayrollActionVisibilityViewModel();
            }
            // Cleared first so that a status with no case shows no stage name or icon left over
            // from the previous selection.
            StageName = null;
            IconName = null;
            // Every case sets the stage caption and icon exactly once and reloads the crew list
            // exactly once. The list call receives the string keys of the statuses the list
            // request filters on.
            switch (PayrollStatusId)
            {

                // The temporary lock and allotment verification stages are the only ones that turn
                // the stage filter off. Temporary lock is also the only stage that shows the
                // on-board column.
                case PayrollStatus.TemporaryLock:
                    {
                        StageFilterFlag = false;
                        IsOnBoardColumnVisible = true;
                        IsOffSignerContributionVisible = false;
                        // Each action flag takes the result of GetSecurityAccessPermission for a
                        // fixed key. A flag uses the same key in every case that sets it, so a
                        // user's access to an action does not depend on which stage granted it.
                        ActionVisibility.IsSyncFromOnboardVisible = CommonFunctions.GetSecurityAccessPermission("0E4FB2CB-5084-4F30-9FC8-2B8D9AA0B4DB");
                        ActionVisibility.IsSendAllotmentVisible = CommonFunctions.GetSecurityAccessPermission("7478C731-06F9-4812-9511-99E50B742AA4");
                        ActionVisibility.IsSendToMasterVisible = CommonFunctions.GetSecurityAccessPermission("3A8CB487-A706-4088-BF4C-059351C2768A");
                        ActionVisibility.IsCreateMemoVisible = CommonFunctions.GetSecurityAccessPermission("55EA275C-E933-444E-9E3F-49B0F4DB7FB7");
                        ActionVisibility.IsImportVisible = CommonFunctions.GetSecurityAccessPermission("1DD9369F-3842-4C8A-B8B0-244603219DB1");
                        ActionVisibility.IsImportAllotmentVisible = CommonFunctions.GetSecurityAccessPermission("50BBCA11-6F03-4288-8338-3DE43D68E95D");
                        ActionVisibility.IsViewTransactionVisible = CommonFunctions.GetSecurityAccessPermission("133B9D5D-C489-4A48-B9D8-C47B0B3C539F");
                        ActionVisibility.IsCrewAllotmentSummaryVisible = CommonFunctions.GetSecurityAccessPermission("CB569201-F656-4FE1-88C9-94C07CBE4354");
                        ActionVisibility.IsEditOpeningBalanceVisible = CommonFunctions.GetSecurityAccessPermission("8489317C-F7C1-4AAF-9451-607243EFBF73");
                        ActionVisibility.IsViewCrewSummaryVisible = CommonFunctions.GetSecurityAccessPermission("8E5C1995-357B-4CAC-ADC8-104DE04AD6FD");
                        ActionVisibility.IsApproveTransactionVisible = CommonFunctions.GetSecurityAccessPermission("E6867ACF-00DA-4369-A279-906BBFEA4052");
                        ActionVisibility.IsEditStaticInputsVisible = CommonFunctions.GetSecurityAccessPermission("85EBF9CF-0E26-4887-989E-5350F011E3AE");
                        // Removing extra crew is offered only in the temporary lock, allotment
                        // verification and failed stages.
                        ActionVisibility.IsRemoveExtraCrewVisible

                                = Framework.GrossPayroll.ViewModel.Data.CommonFunctions.GetSecurityAccessPermission("A99C8444-E0F2-4C4B-A63D-8D47AAE283FF");
                        // The caption comes from the description of a DashboardStatusTracker
                        // value. The icon is built from a resource key naming a geometry.
                        SetStageNameAndIcon(DashboardStatusTracker.OnboardTreansacrionPending.GetDescription(), new ResourceIcon("OnBoardPendingTransactionGeometry"));
                        // The list is filtered on the key value of the temporary lock status
                        // alone.
                        InitialiseOffSignerCrewList(new List<string> { PayrollStatus.TemporaryLock.GetKeyValue() });
                        break;
                    }

                // This stage also turns the stage filter off, but unlike temporary lock it leaves
                // the on-board column hidden.
                case PayrollStatus.ReadyForAllotmentVerification:
                    {
                        StageFilterFlag = false;
                        IsOffSignerContributionVisible = false;
                        ActionVisibility.IsViewTransactionVisible = CommonFunctions.GetSecurityAccessPermission("133B9D5D-C489-4A48-B9D8-C47B0B3C539F");
                        ActionVisibility.IsAddAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("8449DE7C-CFB5-4997-B099-9E13E0DD9379");
                        ActionVisibility.IsSendAllotmentVisible = CommonFunctions.GetSecurityAccessPermission("7478C731-06F9-4812-9511-99E50B742AA4");
                        ActionVisibility.IsImportAllotmentVisible = CommonFunctions.GetSecurityAccessPermission("50BBCA11-6F03-4288-8338-3DE43D68E95D");
                        ActionVisibility.IsCrewAllotmentSummaryVisible = CommonFunctions.GetSecurityAccessPermission("CB569201-F656-4FE1-88C9-94C07CBE4354");
                        // SetStageNameAndIcon only sets StageName and IconName. Calling it in the
                        // middle of the permission checks changes no flag, so its place within the
                        // case does not matter.
                        SetStageNameAndIcon(DashboardStatusTracker.AwaitingReview.GetDescription(), new ResourceIcon("AwaitingReviewGeometry"));
                        // Crew contract is the one action granted here without a permission check.
                        ActionVisibility.IsCrewContractVisible = true;
                        // Approving transactions is offered only here and in the temporary lock
                        // stage.
                        ActionVisibility.IsApproveTransactionVisible = CommonFunctions.GetSecurityAccessPermission("E6867ACF-00DA-4369-A279-906BBFEA4052");
                        ActionVisibility.IsViewCrewPayslipWithoutPasswordVisible
                                = Framework.GrossPayroll.ViewModel.Data.CommonFunctions.GetSecurityAccessPermission("5E90BDF4-4F9A-4A7E-8015-10E1B943C060");
                        ActionVisibility.IsEditOpeningBalanceVisible = CommonFunctions.GetSecurityAccessPermission("8489317C-F7C1-4AAF-9451-607243EFBF73");
                        ActionVisibility.IsViewCrewSummaryVisible = CommonFunctions.GetSecurityAccessPermission("8E5C1995-357B-4CAC-ADC8-104DE04AD6FD");
                        ActionVisibility.IsEditStaticInputsVisible = CommonFunctions.GetSecurityAccessPermission("85EBF9CF-0E26-4887-989E-5350F011E3AE");
                        ActionVisibility.IsRemoveExtraCrewVisible
                                = Framework.GrossPayroll.ViewModel.Data.CommonFunctions.GetSecurityAccessPermission("A99C8444-E0F2-4C4B-A63D-8D47AAE283FF");
                        // The crew list shows only crew whose status key is the one for allotment
                        // verification.
                        InitialiseOffSignerCrewList(new List<string> { PayrollStatus.ReadyForAllotmentVerification.GetKeyValue() });
                        break;
                    }

                // This stage grants only three actions: crew summary, crew allotment summary and
                // edit opening balance. Its caption is a literal string rather than a
                // DashboardStatusTracker description.
                case PayrollStatus.VesselInProcess:
                    {
                        // This is the first stage in the switch order that shows both contribution
                        // columns. Every later case does the same.
                        IsOffSignerContributionVisible = true;
                        IsContributionVisible = true;
                        SetStageNameAndIcon("Payroll Processing In Progress Vessels", new ResourceIcon("PayrollProcessingGeometry"));
                        ActionVisibility.IsViewCrewSummaryVisible = CommonFunctions.GetSecurityAccessPermission("8E5C1995-357B-4CAC-ADC8-104DE04AD6FD");
                        ActionVisibility.IsCrewAllotmentSummaryVisible = CommonFunctions.GetSecurityAccessPermission("CB569201-F656-4FE1-88C9-94C07CBE4354");
                        ActionVisibility.IsEditOpeningBalanceVisible = CommonFunctions.GetSecurityAccessPermission("8489317C-F7C1-4AAF-9451-607243EFBF73");
                        // Only crew in the in-process status are loaded for this stage.
                        InitialiseOffSignerCrewList(new List<string> { PayrollStatus.VesselInProcess.GetKeyValue() });
                        break;
                    }

                // The failed stage shows the same contribution columns as processing. It adds
                // memo, re-run, adjustment and the editing actions.
                case PayrollStatus.Failed:
                    {
                        IsOffSignerContributionVisible = true;
                        IsContributionVisible = true;
                        ActionVisibility.IsViewCrewSummaryVisible = CommonFunctions.GetSecurityAccessPermission("8E5C1995-357B-4CAC-ADC8-104DE04AD6FD");
                        ActionVisibility.IsCreateMemoVisible = CommonFunctions.GetSecurityAccessPermission("55EA275C-E933-444E-9E3F-49B0F4DB7FB7");
                        // Re-run is offered only in this stage and in the period close stage.
                        ActionVisibility.IsReRunVisible = CommonFunctions.GetSecurityAccessPermission("B13D04F6-9950-4C9D-A24F-57C59AC26BAF");
                        // Adding an adjustment is offered in the allotment verification, failed
                        // and period close stages.
                        ActionVisibility.IsAddAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("8449DE7C-CFB5-4997-B099-9E13E0DD9379");
                        ActionVisibility.IsCrewAllotmentSummaryVisible = CommonFunctions.GetSecurityAccessPermission("CB569201-F656-4FE1-88C9-94C07CBE4354");
                        ActionVisibility.IsViewCrewPayslipWithoutPasswordVisible =
                            Framework.GrossPayroll.ViewModel.Data.CommonFunctions.GetSecurityAccessPermission("5E90BDF4-4F9A-4A7E-8015-10E1B943C060");
                        ActionVisibility.IsEditOpeningBalanceVisible = CommonFunctions.GetSecurityAccessPermission("8489317C-F7C1-4AAF-9451-607243EFBF73");
                        ActionVisibility.IsEditStaticInputsVisible = CommonFunctions.GetSecurityAccessPermission("85EBF9CF-0E26-4887-989E-5350F011E3AE");
                        ActionVisibility.IsRemoveExtraCrewVisible
                                = Framework.GrossPayroll.ViewModel.Data.CommonFunctions.GetSecurityAccessPermission("A99C8444-E0F2-4C4B-A63D-8D47AAE283FF");
                        // This reuses the in-progress stage name from VesselInProcess and only
                        // changes the icon.
                        SetStageNameAndIcon("Payroll Processing In Progress Vessels", new ResourceIcon("FailedPayrollValidationGeometry"));
                        // The Failed stage lists crew in two underlying statuses, validation
                        // failed and failed after send, not in a status of its own.
                        InitialiseOffSignerCrewList(new List<string>
                        {
                            PayrollStatus.ValidationFailed.GetKeyValue(),
                            PayrollStatus.FailedAfterSend.GetKeyValue()
                        });
                        break;
                    }

                // Period close is the only stage that can offer sending the portage bill to the
                // master.
                case PayrollStatus.PayrollPeriodClose:
                    {
                        ActionVisibility.IsSendPortageToMasterVisible = CommonFunctions.GetSecurityAccessPermission("811F092D-7435-4DF1-86A3-D533410AA85D");
                        // Downloading the portage bill is offered from this stage onward: period
                        // close, final submission, payslip generation and payslip generated.
                        ActionVisibility.IsDownloadPortageBillVisible = CommonFunctions.GetSecurityAccessPermission("74780B4D-D5CA-43B0-B967-A799E733AEE5");
                        ActionVisibility.IsCreateMemoVisible = CommonFunctions.GetSecurityAccessPermission("55EA275C-E933-444E-9E3F-49B0F4DB7FB7");
                        ActionVisibility.IsReRunVisible = CommonFunctions.GetSecurityAccessPermission("B13D04F6-9950-4C9D-A24F-57C59AC26BAF");
                        ActionVisibility.IsAddAdjustmentVisible = CommonFunctions.GetSecurityAccessPermission("8449DE7C-CFB5-4997-B099-9E13E0DD9379");
                        ActionVisibility.IsCrewAllotmentSummaryVisible = CommonFunctions.GetSecurityAccessPermission("CB569201-F656-4FE1-88C9-94C07CBE4354");
                        // The contribution flags are set in the middle of the permission checks.
                        // They are independent of them, so their order does not matter.
                        IsContributionVisible = true;
                        IsOffSignerContributionVisible = true;
                        ActionVisibility.IsViewCrewSummaryVisible = CommonFunctions.GetSecurityAccessPermission("8E5C1995-357B-4CAC-ADC8-104DE04AD6FD");
                        ActionVisibility.IsViewCrewPayslipWithoutPasswordVisible = CommonFunctions.GetSecurityAccessPermission("5E90BDF4-4F9A-4A7E-8015-10E1B943C060");
                        ActionVisibility.IsEditOpeningBalanceVisible = CommonFunctions.GetSecurityAccessPermission("8489317C-F7C1-4AAF-9451-607243EFBF73");
                        ActionVisibility.IsEditStaticInputsVisible = CommonFunctions.GetSecurityAccessPermission("85EBF9CF-0E26-4887-989E-5350F011E3AE");
                        // The caption uses the payroll-processed description together with the
                        // processed and review-pending icon.
                        SetStageNameAndIcon(DashboardStatusTracker.PayrollProcessed.GetDescription(), new ResourceIcon("PayrollProcessedAndReviewPendingFromMasterGeometry"));
                        InitialiseOffSignerCrewList(new List<string> { PayrollStatus.PayrollPeriodClose.GetKeyValue() });
                        break;
                    }

                // Final submission is the only stage that shows the file-sent-to-master column and
                // offers closing or unlocking the current period.
                case PayrollStatus.FinalSubmission:
                    {                        
                        ActionVisibility.IsDownloadPortageBillVisible = CommonFunctions.GetSecurityAccessPermission("74780B4D-D5CA-43B0-B967-A799E733AEE5");
                        // Close and unlock of the current period appear only in this case, so the
                        // rest of the switch never grants them.
                        ActionVisibility.IsCloseCurrentPeriodVisible = CommonFunctions.GetSecurityAccessPermission("FFF95229-FBEA-4765-8F73-14BDEFB7B13B");
                        ActionVisibility.IsUnlockCurrentPeriodVisible = CommonFunctions.GetSecurityAccessPermission("213E952D-E831-48D3-B67F-6CD55CFC00BE");
                        IsOffSignerContributionVisible = true;
                        IsFileSentToMasterVisible = true;
                        IsContributionVisible = true;
                        ActionVisibility.IsViewCrewSummaryVisible = CommonFunctions.GetSecurityAccessPermission("8E5C1995-357B-4CAC-ADC8-104DE04AD6FD");
                        ActionVisibility.IsCrewAllotmentSummaryVisible = CommonFunctions.GetSecurityAccessPermission("CB569201-F656-4FE1-88C9-94C07CBE4354");
                        ActionVisibility.IsViewCrewPayslipWithoutPasswordVisible
                                = Framework.GrossPayroll.ViewModel.Data.CommonFunctions.GetSecurityAccessPermission("5E90BDF4-4F9A-4A7E-8015-10E1B943C060");
                        SetStageNameAndIcon(DashboardStatusTracker.PayrollClosure.GetDescription(), new ResourceIcon("PayrollPeriodClosedGeometry"));
                        // The list is loaded with the final submission status key alone.
                        InitialiseOffSignerCrewList(new List<string> { PayrollStatus.FinalSubmission.GetKeyValue() });
                        break;
                    }

                // This is the only stage that can offer generating payslips.
                case PayrollStatus.ReadyForPayslipGeneration:
                    {
                        // A granted generate flag also turns on the crew payslip entry through the
                        // grouped rule after the switch.
                        ActionVisibility.IsGeneratePaySlipVisible = CommonFunctions.GetSecurityAccessPermission("E70BC626-CC9F-4293-8892-21422CC170C0");
                        ActionVisibility.IsDownloadPortageBillVisible = CommonFunctions.GetSecurityAccessPermission("74780B4D-D5CA-43B0-B967-A799E733AEE5");
                        IsOffSignerContributionVisible = true;
                        IsContributionVisible = true;
                        ActionVisibility.IsViewCrewSummaryVisible = CommonFunctions.GetSecurityAccessPermission("8E5C1995-357B-4CAC-ADC8-104DE04AD6FD");
                        ActionVisibility.IsCrewAllotmentSummaryVisible = CommonFunctions.GetSecurityAccessPermission("CB569201-F656-4FE1-88C9-94C07CBE4354");
                        ActionVisibility.IsViewCrewPayslipWithoutPasswordVisible = Framework.GrossPayroll.ViewModel.Data.CommonFunctions.GetSecurityAccessPermission("5E90BDF4-4F9A-4A7E-8015-10E1B943C060");
                        SetStageNameAndIcon(DashboardStatusTracker.GeneratePayslip.GetDescription(), new ResourceIcon("ReadyToGeneratePayslipGeometry"));
                        InitialiseOffSignerCrewList(new List<string> { PayrollStatus.ReadyForPayslipGeneration.GetKeyValue() });
                        break;
                    }

                // This is the only stage that can offer viewing payslips and regenerating a crew
                // payslip.
                case PayrollStatus.PayslipGenerated:
                    {
                        ActionVisibility.IsDownloadPortageBillVisible = CommonFunctions.GetSecurityAccessPermission("74780B4D-D5CA-43B0-B967-A799E733AEE5");
                        // A granted view flag turns on the crew payslip entry after the switch, in
                        // the same way that generate does in the previous stage.
                        ActionVisibility.IsViewPaySlipVisible = CommonFunctions.GetSecurityAccessPermission("9FA0C16A-CE3F-4B9E-8E37-50A6E8162EAE");
                        IsOffSignerContributionVisible = true;
                        IsContributionVisible = true;
                        ActionVisibility.IsViewCrewSummaryVisible = CommonFunctions.GetSecurityAccessPermission("8E5C1995-357B-4CAC-ADC8-104DE04AD6FD");
                        ActionVisibility.IsCrewAllotmentSummaryVisible = CommonFunctions.GetSecurityAccessPermission("CB569201-F656-4FE1-88C9-94C07CBE4354");
                        ActionVisibility.IsRegenerateCrewPayslipVisible = CommonFunctions.GetSecurityAccessPermission("132DCD88-2D13-429D-81AB-1EC7EBA10AEB");
                        ActionVisibility.IsViewCrewPayslipWithoutPasswordVisible
                                = Framework.GrossPayroll.ViewModel.Data.CommonFunctions.GetSecurityAccessPermission("5E90BDF4-4F9A-4A7E-8015-10E1B943C060");
                        // This reuses the ready-to-generate payslip icon from the previous stage.
                        SetStageNameAndIcon(DashboardStatusTracker.PayslipGenerated.GetDescription(), new ResourceIcon("ReadyToGeneratePayslipGeometry"));
                        // The list is loaded with the payslip-generated status key alone.
                        InitialiseOffSignerCrewList(new List<string> { PayrollStatus.PayslipGenerated.GetKeyValue() });
                        break;
                    }
            }    
            // Crew transaction visibility is checked for every stage, including statuses with no
            // case.
            ActionVisibility.IsCrewTransactionVisible = CommonFunctions.GetSecurityAccessPermission("6FC3DB06-1847-44A8-8296-90EDDB9C509C");
            // The grouped flags below are worked out only after every individual flag for the
            // stage is final. Moving them above the switch would base them on reset values.
            ActionVisibility.SetToolBarVisibility();
            // The export entry is shown when either send action is allowed. The same rule applies
            // to the menus below: a dropdown is visible only if at least one of its items is.
            ActionVisibility.IsExportAlotmentAndTransaction = ActionVisibility.IsSendAllotmentVisible || ActionVisibility.IsSendToMasterVisible;
            // The view dropdown shows if any one of crew allotment summary, view transaction or
            // crew summary is allowed. For example, in the in-process stage a user who holds only
            // the crew summary permission still sees the dropdown.
            ActionVisibility.IsPathDropDownView = ActionVisibility.IsCrewAllotmentSummaryVisible|| ActionVisibility.IsViewTransactionVisible || 
                ActionVisibility.IsViewCrewSummaryVisible;

            // Import is granted only in temporary lock, and import allotment only there and in
            // allotment verification. This dropdown can therefore be visible only in those two
            // stages.
            ActionVisibility.IsPathDropDownImport = ActionVisibility.IsImportVisible || ActionVisibility.IsImportAllotmentVisible;
            // The adjustments dropdown covers adding an adjustment, editing the opening balance
            // and editing static inputs. Any one of them is enough to show it.
            ActionVisibility.IsDropDownAdjustments = ActionVisibility.IsAddAdjustmentVisible || ActionVisibility.IsEditOpeningBalanceVisible || ActionVisibility.IsEditStaticInputsVisible;
            // The crew payslip entry shows if the user can view, generate, or view without a
            // password.
            ActionVisibility.IsViewCrewPaySlipVisible = ActionVisibility.IsViewPaySlipVisible || ActionVisibility.IsGeneratePaySlipVisible ||
                ActionVisibility.IsViewCrewPayslipWithoutPasswordVisible;
            // The portage menu can only be visible in the four stages that grant downloading or
            // sending the portage bill.
            ActionVisibility.IsPortageVisible = ActionVisibility.IsDownloadPortageBillVisible || ActionVisibility.IsSendPortageToMasterVisible;
            // Commands are re-evaluated last so that their availability reflects the final set of
            // visibility flags.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Sets the stage name and the icon together so the two always match.
        /// </summary>
        private void SetStageNameAndIcon(string stageName, ResourceIcon resourceIcon)
        {
            StageName = stageName;
            IconName = resourceIcon;
        }

        /// <summary>
        /// After selecting the crew redirect to Crew Summary 
        /// </summary>
        private void ViewCrewSummary()
        {
            // Without a loaded list or a selected crew member the method does nothing and no
            // navigation happens.
            if (OffsignerCrewList != null && OffsignerCrewList.SelectedItem != null)
            {
                // Every value passed to the summary view is read from this one selected row.
                OffSignerCrewDetailResponseViewModel selectedCrew = OffsignerCrewList.SelectedItem;

                // The string keys PayRollPeriodDate, CrewDetail, ClientDetail and IsCrewOffsigner
                // are how the summary view finds each value. A missing StartDate or EndDate
                // becomes default(DateTime). A null IsExtraCrew becomes false. A blank crew status
                // falls back to the key of _payrollStatus. For example, a row with CrewStatus ""
                // gets the page's current status key as PaymentStatusId. IsLeaver and
                // IsCrewOffsigner are always true from this page.
                var dicCrewSummaryParameter = new Dictionary<string, dynamic>
                {
                    {
                        "PayRollPeriodDate", new PayrollPeriodHeader
                        {
                            PayId = selectedCrew.PayId,
                            PayPeriodStartDate = StartDate.GetValueOrDefault(),
                            PayPeriodEndDate = EndDate.GetValueOrDefault()
                        }
                    },
                    {
                        "CrewDetail", new PayrollCrewSummaryResponse
                        {
                            CrewId = selectedCrew.CrewId,
                            RankDescription = selectedCrew.RankDescription,
                            DepartmentName = selectedCrew.Department,
                            FirstName = selectedCrew.CrewForeName,
                            LastName = selectedCrew.CrewSurname,
                            MiddleName = selectedCrew.CrewMiddleName,
                            SetId = selectedCrew.SetId,
                            PpcId = selectedCrew.PeriodTransactionHeaderId,
                            IsLeaver = true,
                            PaymentStatusId = string.IsNullOrWhiteSpace(selectedCrew.CrewStatus) ? _payrollStatus.GetKeyValue() : selectedCrew.CrewStatus,
                            CrewPCN = selectedCrew.CrewPCN,
                            IsExtraCrew = selectedCrew.IsExtraCrew.GetValueOrDefault()
                        }
                    }, 
                    {
                        "ClientDetail", new ClientSetUpResponse
                        {
                            ClientIdentifier = selectedCrew.ClientId,
                            ClientName = selectedCrew.ClientName,
                            VesselIdentifier = selectedCrew.VesId,
                            VesselName = selectedCrew.VesselName,                       
                            VesselCurrencyId = selectedCrew.CurrencyId,
                        }
                    }, 
                    {
                        "IsCrewOffsigner", true
                    }
                };
                // Navigation happens only after the whole dictionary has been built, so the
                // summary view receives all four entries at once.
                VMService.ModuleNavigationService.GrossPayroll.NavigateCrewSummaryView(dicCrewSummaryParameter);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Builds a request for the calendar month that contains StartDate and hands it to a
        /// freshly created crew collection. EndDate plays no part in the request and is used only
        /// for the period caption.
        /// </summary>
        private void InitialiseOffSignerCrewList(List<string> payrollStatus)
        {
            PayrollSummaryRequest request = null;
            // The fleet filter is only applied when the selected menu item is a fleet; any other
            // menu type, or no selection, sends a null FleetId.
            var fleetId = (_selectedMenu != null && _selectedMenu.MenuItemType == UserMenuItemType.Fleet) ? _selectedMenu.Identifier : null;
            
            // FromDate is the first day of StartDate's month at midnight. ToDate is one month
            // later minus one second. For example, a StartDate in mid-March gives March 1 at
            // 00:00:00 through March 31 at 23:59:59. With no StartDate both bounds are
            // default(DateTime).
            request = new PayrollSummaryRequest
            {
                FleetId = fleetId,
                FromDate = StartDate.HasValue ? new DateTime(StartDate.Value.Year, StartDate.Value.Month, 1) : default(DateTime),
                ToDate = StartDate.HasValue ? new DateTime(StartDate.Value.Year, StartDate.Value.Month, 1).AddMonths(1).AddSeconds(-1) : default(DateTime),
                StatusIdList = payrollStatus
            };
            // A new collection is created on every stage change, so the selection handler is
            // attached to the new instance each time. The previous collection is replaced rather
            // than reused.
            OffsignerCrewList = new Framework.GrossPayroll.ViewModel.Data.OffSignerCrewDetailCollectionViewModel(NavigationContext);
            // The request must be set before Refresh, because the load started by Refresh reads
            // it.
            OffsignerCrewList.SetRequestParameter(request);
            // The period caption is set only when both dates are present. With either one missing,
            // PeriodDate keeps the collection's own initial value.
            if (StartDate != null && EndDate != null)
            {
                // ToShortDateString follows the current culture, so the caption's date format
                // depends on the machine's regional settings.
                OffsignerCrewList.PeriodDate = StartDate.Value.ToShortDateString() + " - " + EndDate.Value.ToShortDateString();
            }
            // Refresh runs after the request and the period caption are in place, so the first
            // load uses this stage's filters.
            OffsignerCrewList.Refresh();
            // The handler is attached after Refresh, so selection changes raised while the first
            // load runs are not passed on to RaiseCommandChanges.
            OffsignerCrewList.OnSelectedItemsChanged += OnSelectedCrewChanged;
        }
        /// <summary>
        /// Forwards every selection change in the crew list to RaiseCommandChanges. This way
        /// commands that depend on a selected crew member, as the crew summary navigation does,
        /// re-check whether they can run.
        /// </summary>
        private void OnSelectedCrewChanged()
        {
            RaiseCommandChanges();
        }
    }
    #endregion
}

/*
 * Implements the crew-level payroll actions: payslips without a password, offsigner rollback, crew
 * reset, portage bill download, re-running payroll, opening balance editing, removing extra crew
 * and the seniority rate export. Most actions pair a Can… predicate with an executor, and both
 * read the selected crew from whichever grid is visible, chosen by
 * IsCrewOnBoardDetailsViewVisible. The two grids name the crew service id PpcId and PPCId. Each
 * server call is wrapped in AddIsBusy/RemoveIsBusy with a cancellation token, swallows
 * OperationCanceledException, and reports the outcome through AlertOnUI. Batch requests count as
 * started when the service returns a non-blank id or a non-empty response, which is kept in shared
 * fields such as _resetCrewInPayrollBatchResponseId and _portageSendResponse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.DataServices.ShipSure.DAL.TypedViewClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public partial class PayrollItemViewModel : DetailViewModel<ClientSetUpResponseViewModel>
    {
        /// <summary>
        /// Builds a payslip for the one selected crew of the selected pay period at the
        /// PayPeriodViewed_RejectionReasonUpdated stage. The crew id comes from the visible grid,
        /// and nothing happens unless that grid's exclude check passes and a pay period is
        /// selected.
        /// </summary>
        private async void ViewCrewPayslipWithoutPassword()
        {
            if (IsCrewOnBoardDetailsViewVisible)
            {
                if (CrewGridListSelectedItemExcludeCheck() && PayPeriodListSelectedItem != null)
                {
                    await CreatePayslip(PayPeriodListSelectedItem.PayId, CrewViewModel.GetCrewGridListSelectedItem().PpcId, PayslipGenerationStage.PayPeriodViewed_RejectionReasonUpdated);
                }
            }
            else
            {

                if (EarningDeductionListSelectedItemExcludeCheck() && PayPeriodListSelectedItem != null)
                {
                    await CreatePayslip(PayPeriodListSelectedItem.PayId, GetEarningDeductionListSelectedItem().PPCId, PayslipGenerationStage.PayPeriodViewed_RejectionReasonUpdated);
                }

            }
        }

        /// <summary>
        /// Same as the crew payslip, but no crew id is passed and the stage is
        /// PayPeriodClosed_TransactionXMLDownloaded, so the request is scoped by pay id alone.
        /// </summary>
        private async void ViewPeriodPayslipWithoutPassword()
        {
            if (PayPeriodListSelectedItem != null)
            {
                await CreatePayslip(PayPeriodListSelectedItem.PayId, null, PayslipGenerationStage.PayPeriodClosed_TransactionXMLDownloaded);
            }
        }
        /// <summary>
        /// Both the period status and the crew status are checked. The period in _status must be
        /// set and must not be closed, included in Sage or posted to account. The selected crew
        /// must be a leaver whose own status is closed or included in Sage. Example: period
        /// PayrollProcessed, crew a leaver at PayPeriodClosed gives true; the same crew with
        /// IsLeaver null gives false.
        /// </summary>
        private Boolean CanRollbackOffsigner()
        {
            if (CheckCrewSelected() && _status != null && _status != PayrollStatus.PayPeriodClosed && _status != PayrollStatus.APIncludedinSage && _status != PayrollStatus.PostToAccount)
            {
                // The crew status is read once, before the branch, so both grids test it the same
                // way; only the source of IsLeaver differs.
                var CrewStatus = GetSelectedCrewStatus();
                if (IsCrewOnBoardDetailsViewVisible)
                {
                    return CrewViewModel.GetCrewGridListSelectedItem().IsLeaver.GetValueOrDefault() && CheckCrewStatusForRollbackOffsigner(CrewStatus);
                }
                else
                {
                    return GetEarningDeductionListSelectedItem().IsLeaver.GetValueOrDefault() && CheckCrewStatusForRollbackOffsigner(CrewStatus);
                }
            }
            return false;
        }
        /// <summary>
        /// Accepts exactly two crew statuses. A null status never matches, so a crew without a
        /// status cannot be rolled back.
        /// </summary>
        private static Boolean CheckCrewStatusForRollbackOffsigner(PayrollStatus? crewStatus)
        {
            return crewStatus == PayrollStatus.PayPeriodClosed || crewStatus == PayrollStatus.APIncludedinSage;
        }
        /// <summary>
        /// Rolls the selected offsigner back to payroll processed, identified by the PPC id from
        /// the visible grid. The service returns error rows, and the first one is shown if any
        /// exist.
        /// </summary>
        private async void RollbackOffsigner()
        {
            String offsignerPpcId;
            if (IsCrewOnBoardDetailsViewVisible)
            {
                offsignerPpcId = CrewViewModel.GetCrewGridListSelectedItem().PpcId;
            }
            else
            {
                offsignerPpcId = GetEarningDeductionListSelectedItem().PPCId;
            }
            // The previous token is released before a new one is taken, so an earlier in-flight
            // request is not tied to this call. The error list starts empty rather than null; if
            // the call is cancelled it stays empty and the success branch runs.
            ReleaseCurrentCancelationToken(); var token = GetCurrentCancellationToken(); var errorList = new List<ProcSsftpPRLRollbackCrewProjectionRow>();

            AddIsBusy();
            try
            {
                errorList = await VMService.DataService.GrossPayrollServiceCoreAPI.RollBackCrewByTranHeaderId(offsignerPpcId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (errorList != null && errorList.Any())
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, errorList.FirstOrDefault());
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Crew rollbacked to payroll processed successfully.");
                // Refreshes the page data only after a successful rollback, so the grids show the
                // crew's new status.
                SearchData();
            }
        }
        /// <summary>
        /// Enabled only when crews are selected and every selected crew's status is in the accepted
        /// reset list.
        /// </summary>
        private Boolean CanResetCrew()
        {
            if (CheckCrewsSelected())
            {
                List<PayrollStatus?> CrewStatus = null;
                CrewStatus = GetSelectedCrewsStatus();
                return CheckCrewsStatusForResetCrew(CrewStatus);
            }
            return false;
        }
        private static Boolean CheckCrewStatusForResetCrew(PayrollStatus? crewStatus)
        {
            return crewStatus == PayrollStatus.PayPeriodClosed || crewStatus == PayrollStatus.APIncludedinSage;
        }
        /// <summary>
        /// The accepted list runs from Offboarded through AccountsPosted. All must hold for each
        /// element, so one null or unlisted status blocks the reset. A null list gives false, but
        /// an empty list gives true because All holds vacuously. Example: [PayslipGenerated,
        /// AccountsPosted] gives true; [PayslipGenerated, null] gives false.
        /// </summary>
        private static Boolean CheckCrewsStatusForResetCrew(List<PayrollStatus?> crewStatus)
        {
            List<PayrollStatus?> acceptedStatus = new List<PayrollStatus?>
            {
                PayrollStatus.Offboarded,
                PayrollStatus.PayrollProcessed,
                PayrollStatus.PayrollProcessedWithrecovery,
                PayrollStatus.PayslipGenerated,
                PayrollStatus.PASendforApproval,
                PayrollStatus.PAReviewCompleted,
                PayrollStatus.PayPeriodClosed,
                PayrollStatus.APIncludedinSage,
                PayrollStatus.AccountsPosted 

            };
            return crewStatus != null && crewStatus.All(x => x != null && acceptedStatus.Contains(x.Value));
        }
        /// <summary>
        /// Checks the statuses again at execution time because the selection may have changed since
        /// the predicate ran, then asks for confirmation before resetting.
        /// </summary>
        private async void ResetCrew()
        {
            Boolean allServiceDetailsAreValid = false;
            
                allServiceDetailsAreValid = CheckCrewsStatusForResetCrew(GetSelectedCrewsStatus());
            if (allServiceDetailsAreValid)
            {
                // The confirmation text appends the configured PayrollResetCrewWarning. When that
                // setting is missing or blank, no dialog opens and no reset is sent.
                var PayrollResetCrewWarningMessage = VMService.ModuleService.GlobalSettings?.PayrollResetCrewWarning;
                if (!string.IsNullOrWhiteSpace(PayrollResetCrewWarningMessage))
                {
                    var dialogParameters = new DialogParameters
                    {
                        OkButtonContent = "Yes",
                        CancelButtonContent = "No",
                        Content = "Following events will take place on resetting the crew to all the associated services. Do you wish to proceed?\n\n" + Convert.ToString(PayrollResetCrewWarningMessage),
                        Closed = async response =>
                        {
                            // The dialog result is a nullable bool, so closing the dialog without
                            // choosing counts as No. Only Yes starts a crew reset, with
                            // resetPayPeriod false.
                            if (response.HasValue && response.Value)
                            {
                                await ResetCrewInPayroll(false);
                            }
                        }
                    };
                    VMService.DialogService.Confirm(dialogParameters);
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot reset crew, as not all the associated services are in payroll closed or payslip generated stage.");
            }
        }
        /// <summary>
        /// Sends a batch reset either for the selected crews (resetPayPeriod false) or for the
        /// whole pay period (true). It stops first if the process tracker shows a completed
        /// PostToAccount step.
        /// </summary>
        private async Task ResetCrewInPayroll(Boolean resetPayPeriod)
        {
            if (PayrollProcessTrackerList != null && PayrollProcessTrackerList.Any(x => x.PalIdStatus == PayrollStatus.PostToAccount.GetKeyValue() && x.IsCompleted))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot reset as pay period is posted to accounts.");
                return;
            }

            List<CrewServiceDetails> crewList = null;
            String payId = PayPeriodListSelectedItem?.PayId;

            // For a crew reset the crew list is rebuilt from all selected rows of the visible
            // grid, each as a crew id and service id pair. The exclude list is cleared so it plays
            // no part; for a pay period reset crewList stays null and the current exclude list is
            // sent.
            if (!resetPayPeriod)
            {
                crewList = new List<CrewServiceDetails>();
                if (IsCrewOnBoardDetailsViewVisible)
                {
                    crewList.AddRange(CrewViewModel.GetCrewGridListSelectedItems().Select(x => new CrewServiceDetails { CrewId = x.CrewId, ServiceId = x.PpcId }));
                }
                else
                {
                    crewList.AddRange(GetEarningDeductionListSelectedItems().Select(x => new CrewServiceDetails { CrewId = x.CrewId, ServiceId = x.PPCId }));
                }
                _excludeCrewPpcIdList = null;
            }

            ReleaseCurrentCancelationToken(); var token = GetCurrentCancellationToken();

            AddIsBusy();
            try
            {
                _resetCrewInPayrollBatchResponseId = await VMService.DataService.GrossPayrollServiceCoreAPI.ResetCrewInPayrollBatch(payId, crewList, _excludeCrewPpcIdList, resetPayPeriod, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Success is judged only by the field holding a non-blank batch id after the call. The
            // message wording follows resetPayPeriod.
            if (!String.IsNullOrWhiteSpace(_resetCrewInPayrollBatchResponseId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, $"Reset {(resetPayPeriod ? "pay period" : "crew")} request initiated successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, $"Failed to initiate request for resetting {(resetPayPeriod ? "pay period" : "crew")}.");
            }
        }
        /// <summary>
        /// Needs only a selected crew. The pay period and exclude checks happen in the executor,
        /// which does nothing if they fail.
        /// </summary>
        private Boolean CanOffsignerDownloadPortageBill()
        {
            return CheckCrewSelected();
        }
        /// <summary>
        /// Builds a portage bill request holding one pay period and a single PPC id from the
        /// visible grid, then hands it to the shared download routine.
        /// </summary>
        private async void DownloadOffsignerPortageBill()
        {
            List<PayrollPeriodRequest> payrollExcelRequest = new List<PayrollPeriodRequest>();

            if (IsCrewOnBoardDetailsViewVisible)
            {

                if (CrewGridListSelectedItemExcludeCheck() && PayPeriodListSelectedItem != null)
                {
                    payrollExcelRequest.Add(new PayrollPeriodRequest
                    {
                        PayId = PayPeriodListSelectedItem.PayId,
                        PPC_IdList = new List<string>
                        {
                            CrewViewModel.GetCrewGridListSelectedItem().PpcId
                        }
                    });

                    await DownloadOffsignerPortage(payrollExcelRequest);
                }

            }
            else
            {

                if (EarningDeductionListSelectedItemExcludeCheck() && PayPeriodListSelectedItem != null)
                {
                    payrollExcelRequest.Add(new PayrollPeriodRequest
                    {
                        PayId = PayPeriodListSelectedItem.PayId,
                        PPC_IdList = new List<string>
                        {
                            GetEarningDeductionListSelectedItem().PPCId
                        }
                    });

                    await DownloadOffsignerPortage(payrollExcelRequest);
                }

            }
        }
        /// <summary>
        /// Starts the portage Excel batch, passing false for the service's flag. Unlike the other
        /// calls here, it takes the current token without releasing it first. A non-empty
        /// _portageSendResponse means the request started.
        /// </summary>
        private async Task DownloadOffsignerPortage(List<PayrollPeriodRequest> payrollExcelRequest)
        {
            AddIsBusy();
            var token = GetCurrentCancellationToken();
            try
            {
                _portageSendResponse = await VMService.DataService.GrossPayrollServiceCoreAPI.GeneratePayrollPortageExcelBatch(payrollExcelRequest, false, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (_portageSendResponse != null && _portageSendResponse.Any())
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Portage generate process request initialized successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Portage generate process request initialized failed.");
            }
        }

        /// <summary>
        /// On the onboard grid an extra crew may be re-run even without a contract id. On the
        /// earning and deduction grid a contract id is always required.
        /// </summary>
        private Boolean CanReRunCrew()
        {
            if (IsCrewOnBoardDetailsViewVisible)
                return CrewGridListSelectedItemExcludeCheck() && PayPeriodListSelectedItem != null && (CrewViewModel.GetCrewGridListSelectedItem().IsExtraCrew || !String.IsNullOrWhiteSpace(CrewViewModel.GetCrewGridListSelectedItem().ContractId));
            else
                return EarningDeductionListSelectedItemExcludeCheck() && PayPeriodListSelectedItem != null && !String.IsNullOrWhiteSpace(GetEarningDeductionListSelectedItem().ContractId);

        }
        /// <summary>
        /// Re-runs payroll for one pay period and one crew. The pay period is read before any
        /// check, so this relies on the predicate having confirmed a selection. ProcessPayrollAsync
        /// is called without await, so this method returns before processing ends.
        /// </summary>
        private void ReRunCrew()
        {
            var ppSummaryRequest = new PayrollProcessRequest
            {
                
                    PayperiodList = new List<String> { PayPeriodListSelectedItem.PayId }
                

            };
            if (IsCrewOnBoardDetailsViewVisible)
            {
                if (CrewGridListSelectedItemExcludeCheck())
                {
                    ppSummaryRequest.CrewList = new List<String> { CrewViewModel.GetCrewGridListSelectedItem().PpcId };

                    ProcessPayrollAsync(ppSummaryRequest);

                }
            }
            else
            {
                if (EarningDeductionListSelectedItemExcludeCheck() && PayPeriodListSelectedItem != null)
                {
                    ppSummaryRequest.CrewList = new List<String> { GetEarningDeductionListSelectedItem().PPCId };

                    ProcessPayrollAsync(ppSummaryRequest);

                }
            }
        }

        /// <summary>
        /// Like the portage predicate, it needs only a selected crew; the executor checks the pay
        /// period and _tempobj.Entity.
        /// </summary>
        private Boolean CanEditSingleCrewOpeningBalance()
        {
            return CheckCrewSelected();
        }
        /// <summary>
        /// Opens the opening balance editor for one crew once every earlier pay period is closed.
        /// When the previous-period check is skipped or returns nothing, previousPayperiod stays
        /// null or empty and navigation goes ahead.
        /// </summary>
        private async void EditSingleCrewOpeningBalance()
        {
            if (PayPeriodListSelectedItem != null && _tempobj != null && _tempobj.Entity != null)
            {
                List<PreviousPayPeriodResponse> previousPayperiod = null;
                // Extra crew skip the previous-period check. This reads whichever grid is
                // currently visible.
                if (!(IsCrewOnBoardDetailsViewVisible ? CrewViewModel.GetCrewGridListSelectedItem().IsExtraCrew : EarningDeductionList.SelectedItem.IsExtraCrew))
                {
                    var payIds = new List<String> { PayPeriodListSelectedItem.PayId };
                    AddIsBusy();
                    try
                    {
                        previousPayperiod = await VMService.DataService.GrossPayrollServiceCoreAPI.CheckPreviousPayPeriodClosed(payIds, GetCurrentCancellationToken());
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }

                if (previousPayperiod != null && previousPayperiod.Any())
                {
                    // Shows one error alert for each unclosed previous pay period and then does
                    // not navigate.
                    foreach (var payPeriod in previousPayperiod)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, $"Cannot edit opening balance of crew(s) for pay period {payPeriod.PayName} as previous pay period is not closed.");
                    }
                }
                else
                {
                    // The transaction month is the pay period start date, and the vessel and
                    // client ids come from the loaded client setup in _tempobj.
                    var request = new PayrollSummaryRequest
                    {
                        FromDate = PayPeriodListSelectedItem.PayPeriodStartDate,
                        ToDate = PayPeriodListSelectedItem.PayPeriodEndDate,
                        PayId = PayPeriodListSelectedItem.PayId,
                        VesselId = _tempobj.Entity.VesselIdentifier,
                        TransactionMonth = PayPeriodListSelectedItem.PayPeriodStartDate,
                        StatusId = PayPeriodListSelectedItem.PalIdStatus,
                        ClientId = _tempobj.Entity.ClientIdentifier
                    };
                    // PpcId narrows the editor to this crew; the multiple-crew version leaves it
                    // unset.
                    var parameter = new GrossPayrollNavParameter
                    {
                        SharedObject = request,
                        ClientSetupId = _clientId,
                        VesselName = _tempobj.VesselName,
                        PpcId = IsCrewOnBoardDetailsViewVisible ? CrewViewModel.GetCrewGridListSelectedItem().PpcId : GetEarningDeductionListSelectedItem().PPCId
                    };
                    VMService.ModuleNavigationService.GrossPayroll.NavigateToEditCrewOpeningBalance(NavigationContext, parameter);
                }
            }

        }
        /// <summary>
        /// Same flow as the single-crew edit, but the previous-period check always runs, with no
        /// extra-crew exemption, and no PpcId is passed to the editor.
        /// </summary>
        private async void EditMultipleCrewOpeningBalance()
        {
            if (PayPeriodListSelectedItem != null && _tempobj != null && _tempobj.Entity != null)
            {
                AddIsBusy();
                var payIds = new List<String> { PayPeriodListSelectedItem.PayId };
                List<PreviousPayPeriodResponse> previousPayperiod = null;
                try
                {
                    previousPayperiod = await VMService.DataService.GrossPayrollServiceCoreAPI.CheckPreviousPayPeriodClosed(payIds, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (previousPayperiod != null && previousPayperiod.Any())
                {
                    foreach (var payPeriod in previousPayperiod)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, $"Cannot edit opening balance of crew(s) for pay period {payPeriod.PayName} as previous pay period is not closed.");
                    }
                }
                else
                {
                    var request = new PayrollSummaryRequest
                    {
                        FromDate = PayPeriodListSelectedItem.PayPeriodStartDate,

                        ToDate = PayPeriodListSelectedItem.PayPeriodEndDate,
                        PayId = PayPeriodListSelectedItem.PayId,

                        VesselId = _tempobj.Entity.VesselIdentifier,
                        TransactionMonth = PayPeriodListSelectedItem.PayPeriodStartDate,
                        StatusId = PayPeriodListSelectedItem.PalIdStatus,
                        ClientId = _tempobj.Entity.ClientIdentifier
                    };
                    var parameter = new GrossPayrollNavParameter
                    {
                        SharedObject = request,
                        ClientSetupId = _clientId,
                        VesselName = _tempobj.VesselName
                    };
                    VMService.ModuleNavigationService.GrossPayroll.NavigateToEditCrewOpeningBalance(NavigationContext, parameter);
                }
            }

        }

        /// <summary>
        /// Only an extra crew can be removed. This reads SelectedItem directly, and an empty or
        /// null list disables the action.
        /// </summary>
        private Boolean CanRemoveExtraCrew()
        {
            if (IsCrewOnBoardDetailsViewVisible)
                return CrewViewModel != null && CrewViewModel.Any() && CrewViewModel.SelectedItem != null && CrewViewModel.SelectedItem.IsExtraCrew;
            else
                return EarningDeductionList != null && EarningDeductionList.Any() && EarningDeductionList.SelectedItem != null && EarningDeductionList.SelectedItem.IsExtraCrew;
        }
        /// <summary>
        /// The selected PPC id is read inside the dialog callback, so it is the selection at
        /// confirmation time, not when the dialog opened.
        /// </summary>
        private void RemoveExtraCrew()
        {
            var dialogParameters = new DialogParameters
            {
                OkButtonContent = "Yes",
                CancelButtonContent = "No",
                Content = Messages.RemoveExtraCrewFromPayrollConfirmationMessage,
                Closed = async response =>
                {
                    if (response.HasValue && response.Value)
                    {
                        var ppcId = IsCrewOnBoardDetailsViewVisible ? CrewViewModel.SelectedItem.PpcId : EarningDeductionList.SelectedItem.PPCId;
                        await RemoveCrewFromPayroll(ppcId);
                    }
                }
            };

            VMService.DialogService.Confirm(dialogParameters);
        }

        /// <summary>
        /// Removes an extra crew on the server. It succeeds only when OperationSuccess is set and
        /// there is either no result or a result with a blank ErrorMessage. A non-blank
        /// ErrorMessage is shown as given.
        /// </summary>
        private async Task RemoveCrewFromPayroll(String ppcId)
        {
            // This takes a token through CreateCurrentCancelationToken, unlike the
            // GetCurrentCancellationToken used by the other actions.
            ReleaseCurrentCancelationToken(); var token = CreateCurrentCancelationToken();
            UpdateResponse<SaveExtraCrewResponse> result = new UpdateResponse<SaveExtraCrewResponse>();

            AddIsBusy();
            try
            {
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.RemoveExtraCrewFromPayroll(ppcId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.OperationSuccess)
            {
                if (result.Result == null || String.IsNullOrWhiteSpace(result.Result.ErrorMessage))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, Messages.ExtraCrewRemovedFromPayrollSuccessfullyMessage);

                    UpdateExtraCrewListAfterRemoveCrew();
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, result.Result.ErrorMessage);
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, Messages.FailedToRemoveExtraCrewFromPayrollMessage);
            }
        }

        /// <summary>
        /// Removes the selected row from EarningDeductionList whichever grid is visible, then
        /// selects the first remaining row and renumbers the rows.
        /// </summary>
        private void UpdateExtraCrewListAfterRemoveCrew()
        {
            var removeItem = EarningDeductionList.SelectedItem;
            EarningDeductionList.Remove(removeItem);
            // If no rows remain, there is no reselection, no renumbering, no count update and no
            // SearchData.
            if (EarningDeductionList != null && EarningDeductionList.Any())
            {
                EarningDeductionList.SelectedItem = EarningDeductionList.FirstOrDefault();
                var srNo = 1;
                // Serial numbers restart from 1 in list order. Example: after removing the second
                // of three rows, the remaining two become 1 and 2.
                EarningDeductionList.ToList().ForEach(x =>
                {
                    x.SerialNumber = srNo;
                    srNo++;
                });
                // Keeps the displayed count in step with the list after the removal.
                EarningDeductionList.ListItemCount = EarningDeductionList.ItemsCount;
                SearchData();
            }
        }

        /// <summary>
        /// Starts the CALNEVIO seniority rate export for the selected pay period. It needs a
        /// non-blank PayId, and success means the service returned a non-blank export id.
        /// </summary>
        private async void ExportSeniorityRateFile()
        {
            if (PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId))
            {
                ReleaseCurrentCancelationToken(); var token = GetCurrentCancellationToken();

                String _exportId = null;

                AddIsBusy();
                try
                {
                    _exportId = await VMService.DataService.GrossPayrollServiceCoreAPI.ExportCALNEVIOSeniorityRateFileTemplateBatch(PayPeriodListSelectedItem.PayId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (!String.IsNullOrWhiteSpace(_exportId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Export CALNEVIO seniority rate process request initialized successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Export CALNEVIO seniority rate process request initialization failed.");
                }
            }
        }


        /// <summary>
        /// Always enabled; the executor does its own pay period check.
        /// </summary>
        private Boolean CanExportSeniorityRateFile()
        {
            return true;
        }
    }
}

/*
 * Runs the per-crew payroll actions on a multi-vessel payroll screen: rolling back an offsigner,
 * resetting a crew, exporting a pay period summary, requesting an offsigner portage bill,
 * re-running a crew's calculation and opening a crew's opening-balance editor. Each action reads
 * the selected crew from whichever grid is showing. The crew-on-board grid is used when
 * IsCrewOnBoardDetailsViewVisible is true, and the earning/deduction list otherwise. Server calls
 * follow one pattern: take a cancellation token, mark busy, await the GrossPayrollServiceCoreAPI
 * call, clear busy in finally, then report success or failure through DialogService. Some results
 * are kept in fields such as _resetCrewInPayrollBatchResponseId, _payrollSummaryReportRequestId
 * and _portageSendResponse, and are checked after the awaited call.
 */
using GalaSoft.MvvmLight.Messaging;
using Unity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Utilities;
using Telerik.Windows.Documents.Spreadsheet.Worksheets;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.DataServices.ShipSure.DAL.TypedViewClasses;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using EvraTo.Framework.Resource;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.ModuleNavigation.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public partial class PayrollItemViewModel_MV : DetailViewModel<ClientSetUpResponseViewModel>
    {
        #region Private Methods
        #region RollBackOffSigner

        /// <summary>
        /// Lets an offsigner be rolled back only when every row of the selected crew in the visible
        /// grid is Closed or PayslipGenerated. After the user confirms, it sends all of that crew's
        /// PPC ids to the rollback service.
        /// </summary>
        private async void RollbackOffsigner()
        {
            string offsignerCrewId = null;
            bool allServiceDetailsAreValid = false;
            // The two grids store status in different columns: PaymentStatusId on crew-on-board
            // rows and CrewStatus on earning/deduction rows. Each branch compares its column
            // against the EnumsHelper key of the status.
            if (IsCrewOnBoardDetailsViewVisible)
            {
                offsignerCrewId = CrewViewModel.GetCrewGridListSelectedItem().CrewId;

                // A crew can have one row per service. For example, rows with statuses Closed and
                // PayslipGenerated give true, but one row in any other status gives false. LINQ
                // All returns true when no row matches the crew id.
                allServiceDetailsAreValid = CrewViewModel.CrewGridList.Where(cw => cw.CrewId == offsignerCrewId).All(
                    c => EnumsHelper.GetKeyValue(PayrollStatus.Closed).Equals(c.PaymentStatusId) ||
                    EnumsHelper.GetKeyValue(PayrollStatus.PayslipGenerated).Equals(c.PaymentStatusId));
            }
            else
            {
                offsignerCrewId = GetEarningDeductionListSelectedItem().CrewId;
                allServiceDetailsAreValid = EarningDeductionList.Where(cw => cw.CrewId == offsignerCrewId).All(
                    c => EnumsHelper.GetKeyValue(PayrollStatus.Closed).Equals(c.CrewStatus) ||
                    EnumsHelper.GetKeyValue(PayrollStatus.PayslipGenerated).Equals(c.CrewStatus));
            }
            if (allServiceDetailsAreValid)
            {
                // Collects the PPC id of every row of the crew, one per service, so the whole set
                // is rolled back in one call.
                List<string> offsignerPPCIds = new List<string>();
                if (IsCrewOnBoardDetailsViewVisible)
                {
                    offsignerPPCIds.AddRange(CrewViewModel.CrewGridList.Where(cw => cw.CrewId == offsignerCrewId).
                        Select(c => c.PpcId));
                }
                else
                {
                    offsignerPPCIds.AddRange(EarningDeductionList.Where(cw => cw.CrewId == offsignerCrewId)
                        .Select(c => c.PPCId));
                }

                // Only an answer that has a value and is true starts the rollback. Choosing No, or
                // closing the dialog without an answer, does nothing.
                var dialogParameters = new DialogParameters
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "All the associated services and transactions for the offsigner crew will be rollbacked. Do you wish to proceed?\n\n",
                    Closed = async response =>
                    {
                        if (response.HasValue)
                        {
                            if (response.Value)
                            {
                                await RollbackOffsignersByTranHeaderIds(offsignerPPCIds);
                            }
                        }
                    }
                };
                // Confirm does not wait for the answer. The rollback runs later in the Closed
                // callback, which captures offsignerPPCIds.
                VMService.DialogService.Confirm(dialogParameters);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot rollback crew, as not all the associated services are in payroll closed or payslip generated stage.");
            }
        }

        /// <summary>
        /// Sends the PPC ids to the rollback service and turns its list of error rows into a single
        /// alert.
        /// </summary>
        private async Task RollbackOffsignersByTranHeaderIds(List<string> offsignerPPCIds)
        {
            List<PROCPRLRollbackCrewMVResultRow> errorList = new List<PROCPRLRollbackCrewMVResultRow>();
            // Each server call in this file gets its token right after
            // ReleaseCurrentCancelationToken, except DownloadOffsignerPortage and
            // EditSingleCrewOpeningBalance, which take the current token without releasing it
            // first.
            ReleaseCurrentCancelationToken();

            var token = GetCurrentCancellationToken();

            // Every AddIsBusy here is paired with a RemoveIsBusy in finally, so busy is cleared
            // whether the call succeeds, throws or is cancelled.
            AddIsBusy();
            try
            {
                // The service returns a list of error rows. An empty or null list counts as
                // success. If the call is cancelled, nothing is reported and the data is not
                // searched again.
                errorList = await VMService.DataService.GrossPayrollServiceCoreAPI.RollBackCrewByTranHeaderIds_MV(
                        offsignerPPCIds, token);
            }
            catch (OperationCanceledException) { return; }
            finally
            {
                RemoveIsBusy();
            }

            if (errorList != null && errorList.Any())
            {
                // Only the first error row is shown, even when the service returns several.
                VMService.DialogService.AlertOnUI(MessageType.Error, errorList.FirstOrDefault());
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Crew rollbacked to payroll processed successfully.");
                // The data is searched again only after a successful rollback, so the grids
                // reflect the new state.
                SearchData();
            }
        }

        #endregion RollBackOffSigner

        #region ResetCrew
        /// <summary>
        /// Gives false when no crew is selected. Otherwise only the selected row's status is
        /// checked, while ResetCrew later checks every service row of that crew.
        /// </summary>
        private bool CanResetCrew()
        {
            if (CheckCrewSelected())
            {
                PayrollStatus? crewStatus;
                crewStatus = GetSelectedCrewStatus();
                return CheckCrewStatusForResetCrew(crewStatus);
            }
            return false;
        }

        private static bool CheckCrewStatusForResetCrew(PayrollStatus? crewStatus)
        {
            // A null status never equals an enum value here, so a crew without a known status
            // cannot be reset.
            return crewStatus == PayrollStatus.Closed || crewStatus == PayrollStatus.PayslipGenerated;
        }


        /// <summary>
        /// Uses the same all-rows status rule as RollbackOffsigner. Unlike rollback, it sends crew
        /// and service pairs, and the confirmation text includes the configured reset warning.
        /// </summary>
        private async void ResetCrew()
        {
            string crewId = null;
            bool allServiceDetailsAreValid = false;
            if (IsCrewOnBoardDetailsViewVisible)
            {
                crewId = CrewViewModel.GetCrewGridListSelectedItem().CrewId;

                allServiceDetailsAreValid = CrewViewModel.CrewGridList.Where(cw => cw.CrewId == crewId).All(
                    c => EnumsHelper.GetKeyValue(PayrollStatus.Closed).Equals(c.PaymentStatusId) ||
                    EnumsHelper.GetKeyValue(PayrollStatus.PayslipGenerated).Equals(c.PaymentStatusId));
            }
            else
            {
                crewId = GetEarningDeductionListSelectedItem().CrewId;
                allServiceDetailsAreValid = EarningDeductionList.Where(cw => cw.CrewId == crewId).All(
                    c => EnumsHelper.GetKeyValue(PayrollStatus.Closed).Equals(c.CrewStatus) ||
                    EnumsHelper.GetKeyValue(PayrollStatus.PayslipGenerated).Equals(c.CrewStatus));
            }

            if (allServiceDetailsAreValid)
            {
                // When GlobalSettings is null, the message is null as well.
                var PayrollResetCrewWarningMessage = VMService.ModuleService.GlobalSettings?.PayrollResetCrewWarning;
                // The confirmation, and so the reset, goes ahead only when a non-blank warning
                // text is configured. Otherwise the method ends silently.
                if (!string.IsNullOrWhiteSpace(PayrollResetCrewWarningMessage))
                {
                    var dialogParameters = new DialogParameters
                    {
                        OkButtonContent = "Yes",
                        CancelButtonContent = "No",
                        Content = "Following events will take place on resetting the crew to all the associated services. Do you wish to proceed?\n\n" + Convert.ToString(PayrollResetCrewWarningMessage),
                        Closed = async response =>
                        {
                            if (response.HasValue)
                            {
                                if (response.Value)
                                {
                                    // False asks for a crew reset, which makes ResetCrewInPayroll
                                    // build the crew and service list from the selected crew.
                                    await ResetCrewInPayroll(false);
                                }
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
        /// With resetPayPeriod false, it resets the selected crew's services and clears
        /// _excludeCrewPpcIdList. With true, it sends a null crew list and the exclusion list as it
        /// stands, so the pay period is reset minus those PPC ids. The service answers with a batch
        /// response id.
        /// </summary>
        private async Task ResetCrewInPayroll(bool resetPayPeriod)
        {
            string crewId = null;
            string payId;
            // payId is null when no pay period is selected, and that null is passed on to the
            // service.
            payId = PayPeriodListSelectedItem?.PayId;

            List<CrewServiceDetails> crewList = null;
            if (!resetPayPeriod)
            {
                crewList = new List<CrewServiceDetails>();
                if (IsCrewOnBoardDetailsViewVisible)
                {
                    crewId = CrewViewModel.GetCrewGridListSelectedItem().CrewId;
                    // Each row becomes a pair of CrewId and SetId. For example, a crew with rows
                    // for services S1 and S2 sends two CrewServiceDetails, one for each service.
                    crewList.AddRange(CrewViewModel.CrewGridList.Where(cw => cw.CrewId == crewId).Select(c => new CrewServiceDetails() { CrewId = c.CrewId, ServiceId = c.SetId }));
                }
                else
                {
                    crewId = GetEarningDeductionListSelectedItem().CrewId;
                    crewList.AddRange(EarningDeductionList.Where(cw => cw.CrewId == crewId).
                        Select(c => new CrewServiceDetails() { CrewId = c.CrewId, ServiceId = c.SetId }));
                }
                // A crew reset sends no exclusions, whatever an earlier pay-period reset left in
                // the field.
                _excludeCrewPpcIdList = null;
            }

            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                // A non-blank batch id is treated as proof that the request was accepted. The
                // result is stored in a field rather than a local variable.
                _resetCrewInPayrollBatchResponseId = await VMService.DataService.GrossPayrollServiceCoreAPI.ResetCrewInPayrollBatch(
                        payId, crewList, _excludeCrewPpcIdList, resetPayPeriod, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (!string.IsNullOrWhiteSpace(_resetCrewInPayrollBatchResponseId))
            {
                // The flag picks the wording, so one method reports both a crew reset and a
                // pay-period reset.
                VMService.DialogService.AlertOnUI(MessageType.Success, $"Reset {(resetPayPeriod ? "pay period" : "crew")} request initiated successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, $"Failed to initiate request for resetting {(resetPayPeriod ? "pay period" : "crew")}.");
            }
        }
        #endregion ResetCrew

        #region ExportSummary
        /// <summary>
        /// The summary is requested by pay id, so both a selected pay period and a non-blank PayId
        /// are required.
        /// </summary>
        private bool CanExportSummary()
        {
            return PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId);
        }

        /// <summary>
        /// Starts the asynchronous export and returns without awaiting it.
        /// </summary>
        private void ExportSummary()
        {
            ExportSummaryAsync();
        }

        private async Task ExportSummaryAsync()
        {
            // Clearing the id first means a cancelled or failed call leaves it null, which leads
            // to the error alert rather than a stale success.
            _payrollSummaryReportRequestId = null;
            ReleaseCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // This call is the only one here that takes its token from
                // CreateCurrentCancelationToken instead of GetCurrentCancellationToken.
                _payrollSummaryReportRequestId = await VMService.DataService.GrossPayrollServiceCoreAPI.GeneratePayrollSummaryReport_MV(
                    PayPeriodListSelectedItem.PayId, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (!string.IsNullOrWhiteSpace(_payrollSummaryReportRequestId))
            {
                // The message is built from _payrollSummaryReportRequestId, so it must be sent
                // after that field is set.
                SendRequestMessengerForPayrollSummaryReport();
                VMService.DialogService.AlertOnUI(MessageType.Success, "Report will be downloaded shortly.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
            }
        }

        private void SendRequestMessengerForPayrollSummaryReport()
        {
            CustomQueueRequest queueRequest = new CustomQueueRequest();
            queueRequest.RequestId = _payrollSummaryReportRequestId;
            queueRequest.OpenDownloadedFile = true;
            // MvvmLight's default Messenger passes the request, marked Modified and tagged with
            // this view's NavigationContext.ID, to every recipient registered for this message
            // type. OpenDownloadedFile asks for the file to be opened once it is downloaded.
            Messenger.Default.Send(new EntityChangedMessage<CustomQueueRequest>(queueRequest, ChangeTypes.Modified, NavigationContext.ID));
        }
        #endregion ExportSummary

        #region DownloadOffsignerPortageBill
        private bool CanOffsignerDownloadPortageBill()
        {
            return CheckCrewSelected();
        }

        /// <summary>
        /// Builds one request holding the selected pay period and the single PPC id of the selected
        /// row. Nothing is sent when the exclude check fails or no pay period is selected.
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
                        PPC_IdList = new List<string> { CrewViewModel.GetCrewGridListSelectedItem().PpcId }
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
                        PPC_IdList = new List<string> { GetEarningDeductionListSelectedItem().PPCId }
                    });
                    await DownloadOffsignerPortage(payrollExcelRequest);
                }
            }
        }

        private async Task DownloadOffsignerPortage(List<PayrollPeriodRequest> payrollExcelRequest)
        {
            AddIsBusy();
            var token = GetCurrentCancellationToken();
            try
            {
                // The response is stored in a field, and any non-empty list counts as a started
                // process.
                _portageSendResponse = await VMService.DataService.GrossPayrollServiceCoreAPI.GeneratePayrollPortageExcelBatch(
                    payrollExcelRequest, false, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (_portageSendResponse != null && _portageSendResponse.Any())
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, $"Portage generate process request initialized successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, $"Portage generate process request initialized failed.");
            }
        }
        #endregion DownloadOffsignerPortageBill

        #region Re-Run Crew Calculation

        /// <summary>
        /// Re-running needs an allowed selected row, a selected pay period and a non-blank
        /// ContractId on that row, read from whichever grid is visible.
        /// </summary>
        private bool CanReRunCrew()
        {
            if (IsCrewOnBoardDetailsViewVisible)
            {
                return CrewGridListSelectedItemExcludeCheck() && PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(CrewViewModel.GetCrewGridListSelectedItem().ContractId);
            }
            else
            {
                return EarningDeductionListSelectedItemExcludeCheck() && PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(GetEarningDeductionListSelectedItem().ContractId);
            }
        }

        private async void ReRunCrew()
        {
            PayrollProcessRequest_MV request = null;
            // The request always carries exactly one pay id, the selected pay period.
            request = new PayrollProcessRequest_MV { PayperiodList = new List<string> { PayPeriodListSelectedItem.PayId } };
            if (IsCrewOnBoardDetailsViewVisible)
            {
                if (CrewGridListSelectedItemExcludeCheck())
                {
                    // The crew list holds one PPC id, so only the selected service row is
                    // recalculated.
                    request.CrewList = new List<string> { CrewViewModel.GetCrewGridListSelectedItem().PpcId };
                    await CheckForNonApprovedCrewAndProcess(request);
                }
            }
            else
            {
                if (EarningDeductionListSelectedItemExcludeCheck() && PayPeriodListSelectedItem != null)
                {
                    request.CrewList = new List<string> { GetEarningDeductionListSelectedItem().PPCId };
                    await CheckForNonApprovedCrewAndProcess(request);
                }
            }
        }

        /// <summary>
        /// When timesheets apply and the service reports non-approved crew, processing is deferred.
        /// The request is stored in _payrollProcessRequest and the non-approved crew view opens
        /// with the list. In every other case the payroll is processed at once.
        /// </summary>
        private async Task CheckForNonApprovedCrewAndProcess(PayrollProcessRequest_MV request)
        {
            if (request != null)
            {
                if (IsTimesheetApplicable)
                {
                    List<NonApprovedCrewDetailResponse> nonApprovedCrews = await GetNonApprovedCrewDetails(request.CrewList);
                    if (nonApprovedCrews != null && nonApprovedCrews.Any())
                    {
                        _payrollProcessRequest = request;
                        var navigationParameter = new Dictionary<string, object>
                        {
                            { "NonApprovedCrews", nonApprovedCrews }
                        };
                        VMService.ModuleNavigationService.GrossPayroll.NavigateToNonApprovedCrewDetailsViewModel_MV(NavigationContext, navigationParameter);
                    }
                    else
                    {
                        // The returned task is not awaited, so this method ends before processing
                        // finishes.
                        var result = ProcessPayrollAsync(request);
                    }
                }
                else
                {
                    var result = ProcessPayrollAsync(request);
                }
            }
        }

        #endregion

        #region OpeningSingleBalance
        private bool CanEditSingleCrewOpeningBalance()
        {
            return CheckCrewSelected();
        }

        /// <summary>
        /// Needs a selected pay period and a loaded _tempobj entity, because the navigation request
        /// takes the vessel and client identifiers from that entity.
        /// </summary>
        private async void EditSingleCrewOpeningBalance()
        {
            if (PayPeriodListSelectedItem != null && _tempobj != null && _tempobj.Entity != null)
            {
                var payIds = new List<string> { PayPeriodListSelectedItem.PayId };
                List<PreviousPayPeriodResponse> previousPayperiod = null;
                AddIsBusy();
                try
                {
                    // The service returns the pay periods whose previous period is still open. An
                    // empty or null result lets editing go ahead.
                    previousPayperiod = await VMService.DataService.GrossPayrollServiceCoreAPI.CheckPreviousPayPeriodClosed(payIds, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
                if (previousPayperiod != null && previousPayperiod.Any())
                {
                    foreach (var payPeriod in previousPayperiod)
                    {
                        // One error alert is shown for each returned period. For example, two open
                        // previous periods give two alerts and no navigation.
                        VMService.DialogService.AlertOnUI(MessageType.Error, $"Cannot edit opening balance of crew(s) for pay period {payPeriod.PayName} as previous pay period is not closed.");
                    }
                }
                else
                {
                    // The summary request spans the selected pay period's start and end dates, and
                    // the start date also serves as TransactionMonth.
                    var request = new PayrollSummaryRequest
                    {
                        FromDate = PayPeriodListSelectedItem.PayPeriodStartDate,
                        ToDate = PayPeriodListSelectedItem.PayPeriodEndDate,
                        PayId = PayPeriodListSelectedItem.PayId,
                        VesselId = _tempobj.Entity.VesselIdentifier,
                        TransactionMonth = PayPeriodListSelectedItem.PayPeriodStartDate,
                        StatusId = PayPeriodListSelectedItem.PalIdStatus,
                        ClientId = _tempobj.Entity.ClientIdentifier,
                    };
                    var parameter = new GrossPayrollNavParameter
                    {
                        SharedObject = request,
                        ClientSetupId = _clientId,
                        VesselName = _tempobj.VesselName,
                        PpcId = IsCrewOnBoardDetailsViewVisible ? CrewViewModel.GetCrewGridListSelectedItem().PpcId : GetEarningDeductionListSelectedItem().PPCId,
                        ClientName = _tempobj != null && _tempobj.Entity != null ? _tempobj.Entity.ClientName : string.Empty,
                        HasCrewListAccess = HasCrewListAccess
                    };
                    VMService.ModuleNavigationService.GrossPayroll.NavigateToEditCrewOpeningBalanceByCrewId_MV(NavigationContext, parameter);
                }
            }
        }
        #endregion OpeningSingleBalance
        #endregion Private Methods
    }
}

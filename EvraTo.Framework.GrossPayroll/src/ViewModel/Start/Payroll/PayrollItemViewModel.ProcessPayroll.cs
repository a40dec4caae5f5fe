/*
 * Starts payroll batch jobs for the selected pay period and reloads the view when the queue
 * reports that a job has finished. The action methods call GrossPayrollServiceCoreAPI and store
 * the request or batch ids it returns in fields. RefreshAfterQueuingProcessCompleted later
 * compares each incoming CustomQueueResponse.ResponseId with those fields and calls SearchData or
 * Refresh when one matches. Most branches also require the current PayPeriodListSelectedItem to
 * match the pay period recorded when the job started. The Can methods check the selection, loaded
 * lists and _status before their matching action runs. Every service call is wrapped in AddIsBusy
 * and RemoveIsBusy inside try/finally, so the busy count is restored even when the call is
 * cancelled.
 */
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using Spire.Xls.Core.Spreadsheet;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public partial class PayrollItemViewModel : DetailViewModel<ClientSetUpResponseViewModel>
    {
        /// <summary>
        /// Each block below is a separate if, not an else-if, so a response that matches several
        /// stored ids triggers every matching reload. Every block first rejects a null response.
        /// </summary>
        private void RefreshAfterQueuingProcessCompleted(object sender, CustomQueueResponse response)
        {
            // Export, crew sync and crew reset completions reload whatever pay period is selected,
            // with no pay period comparison.
            if (response != null && string.Equals(response.ResponseId, _exportRequestId) && response.IsSuccess)
            {
                this.SearchData();
            }
            
            if (response != null && string.Equals(response.ResponseId, _syncCrewBatchResponseId) && response.IsSuccess){
                this.SearchData();
            }
            if (response != null && string.Equals(response.ResponseId, _resetCrewInPayrollBatchResponseId) && response.IsSuccess){
                this.SearchData();
            }
            // The response id is matched against the Description of any item returned by
            // ProcessPayrollBatch. The reload happens only if the user still has the pay period
            // recorded in _payrollProcessPayPeriodId selected. For example, if processing started
            // on period A and the user has moved to B, the completion is ignored.
            if (response != null && _payrollProcessRequestIds != null && _payrollProcessRequestIds.Any(x => x.Description == response.ResponseId) && response.IsSuccess &&
                PayPeriodListSelectedItem != null && string.Equals(PayPeriodListSelectedItem.PayId, _payrollProcessPayPeriodId))
            {
                this.SearchData();
            }

            // Import completions need a non-blank _importPayPeriodId that equals the selected
            // PayId, so an import finishing after the user switches periods does not reload the
            // wrong list.
            if (response != null && !string.IsNullOrWhiteSpace(_importPayPeriodId) && string.Equals(response.ResponseId, _importRequestId) && response.IsSuccess &&
                PayPeriodListSelectedItem != null && string.Equals(PayPeriodListSelectedItem.PayId, _importPayPeriodId))
            {
                if (!string.IsNullOrWhiteSpace(_excludedCrewForImportMessage))
                {
                    this.VMService.DialogService.Alert(_excludedCrewForImportMessage);
                }
                // The message is cleared after the first matching completion so that a later
                // completion cannot show it a second time.
                _excludedCrewForImportMessage = null;

                this.SearchData();
            }
            if (response != null && !string.IsNullOrWhiteSpace(_importPayPeriodId) && string.Equals(response.ResponseId, _bulkAdjustmentImportRequestId) && response.IsSuccess &&
                PayPeriodListSelectedItem != null && string.Equals(PayPeriodListSelectedItem.PayId, _importPayPeriodId))
            {
                if (!string.IsNullOrWhiteSpace(_excludedCrewForImportMessage))
                {
                    this.VMService.DialogService.Alert(_excludedCrewForImportMessage);
                }
                _excludedCrewForImportMessage = null;

                this.SearchData();
            }
            if (response != null && !string.IsNullOrWhiteSpace(_importPayPeriodId) && string.Equals(response.ResponseId, _bulkAdjustmentMultiTypeImportRequestId) && response.IsSuccess &&
                PayPeriodListSelectedItem != null && string.Equals(PayPeriodListSelectedItem.PayId, _importPayPeriodId))
            {
                if (!string.IsNullOrWhiteSpace(_excludedCrewForImportMessage))
                {
                    this.VMService.DialogService.Alert(_excludedCrewForImportMessage);
                }
                _excludedCrewForImportMessage = null;

                this.SearchData();
            }
            // The crew detail import completion reloads through Refresh(_tempobj) instead of
            // SearchData.
            if (response != null && !string.IsNullOrWhiteSpace(_importPayPeriodId) && string.Equals(response.ResponseId, _crewDetailCALNEVIORequestId) && response.IsSuccess &&
                PayPeriodListSelectedItem != null && string.Equals(PayPeriodListSelectedItem.PayId, _importPayPeriodId))
            {
                this.Refresh(_tempobj);
            }
          
            // This branch does not test IsSuccess and also runs when no pay period is selected. It
            // refreshes with this.Parameter rather than _tempobj.
            if (response != null && !string.IsNullOrWhiteSpace(_openpayrollBatchId) && string.Equals(response.ResponseId, _openpayrollBatchId ) && (PayPeriodListSelectedItem == null
                || string.Equals(PayPeriodListSelectedItem.PayId, _importPayPeriodId)))
            {
                this.Refresh(this.Parameter);
            }
            if (response != null && !string.IsNullOrWhiteSpace(_importAllotmentRequestId) && string.Equals(response.ResponseId, _importAllotmentRequestId) && response.IsSuccess &&
                PayPeriodListSelectedItem != null && string.Equals(PayPeriodListSelectedItem.PayId, _importPayPeriodId))
            {
                if (!string.IsNullOrWhiteSpace(_excludedCrewForImportMessage))
                {
                    this.VMService.DialogService.Alert(_excludedCrewForImportMessage);
                }
                _excludedCrewForImportMessage = null;

                this.SearchData();
            }
            // A pushed allotment only needs some pay period to be selected; it is not compared
            // with a stored pay period id.
            if (response != null && !string.IsNullOrWhiteSpace(_pushAllotmentRequestId) && string.Equals(response.ResponseId, _pushAllotmentRequestId) && response.IsSuccess &&
                PayPeriodListSelectedItem != null)
            {
                this.SearchData();
            }

            // _portageSendResponse holds pairs, so both the response id (Description) and the
            // selected PayId (Identifier) must match. A completion for a period other than the
            // selected one is ignored.
            if (response != null && _portageSendResponse != null && PayPeriodListSelectedItem != null && _portageSendResponse.Any(x => x.Description == response.ResponseId && x.Identifier == PayPeriodListSelectedItem.PayId)
                && response.IsSuccess && PayPeriodListSelectedItem != null)
            {
                if (!string.IsNullOrWhiteSpace(response.FilePath))
                {
                    // The returned file path is passed to Process.Start so that the generated file
                    // is opened, and then the list is reloaded.
                    System.Diagnostics.Process.Start(response.FilePath);
                }

                this.SearchData();
            }
            //Close Payroll
            if (response != null && _closePayrollResponse != null && PayPeriodListSelectedItem != null && _closePayrollResponse.Any(x => x.Description == response.ResponseId && x.Identifier == PayPeriodListSelectedItem.PayId)
                && response.IsSuccess && PayPeriodListSelectedItem != null)
            {
                // A close completion counts only when the closed period is the selected one,
                // checked with the same id-and-PayId pairing.
                this.Refresh(_tempobj);
            }
            //initial excel file send to master
            if (response != null && _initialExcelSendResponse != null && PayPeriodListSelectedItem != null && _initialExcelSendResponse.Any(x => x.Description == response.ResponseId && x.Identifier == PayPeriodListSelectedItem.PayId) 
                && response.IsSuccess && PayPeriodListSelectedItem != null)
            {
                // The selected PayId is stored before the refresh runs, so _navigatedPayId already
                // holds it when Refresh(_tempobj) executes.
                this._navigatedPayId = PayPeriodListSelectedItem.PayId;
                this.Refresh(_tempobj);
            }
            //initial excel file import from master
            if (response != null && !string.IsNullOrWhiteSpace(_importPayPeriodId) && _initialExcelImportResponse != null && _initialExcelImportResponse == response.ResponseId
                && response.IsSuccess && PayPeriodListSelectedItem != null && string.Equals(PayPeriodListSelectedItem.PayId, _importPayPeriodId))
            {
                // The import from master is single-valued: it is compared directly with
                // _initialExcelImportResponse and with _importPayPeriodId.
                this._navigatedPayId = PayPeriodListSelectedItem.PayId;
                this.Refresh(_tempobj);
            }
            // Payslip results are matched against a plain list of ids with no pay period check, so
            // the file is opened even if the user has since selected another period.
            if (response != null && _payslipResultResponse != null && response.IsSuccess && _payslipResultResponse.Any(x => string.Equals(x, response.ResponseId)))
            {
                if (!string.IsNullOrWhiteSpace(response.FilePath))
                {
                    System.Diagnostics.Process.Start(response.FilePath);
                }

                this.SearchData();
            }
            if (response != null && !string.IsNullOrWhiteSpace(_importPayPeriodId) && string.Equals(response.ResponseId, _importExternalAdjustmentBatchId) && response.IsSuccess &&
               PayPeriodListSelectedItem != null && string.Equals(PayPeriodListSelectedItem.PayId, _importPayPeriodId))
            {
                // External adjustment imports use the same pay period guard as the other imports,
                // then refresh through _tempobj.
                this.Refresh(_tempobj);
            }
        }

        /// <summary>
        /// Allowed only when a pay period with a PayId is selected and the tracker list is loaded.
        /// No tracker entry may be Complete while its PalIdStatus differs from the Initiate key
        /// value. For example, a Complete entry still at Initiate allows sending, a Complete entry
        /// at any other status blocks it, and an empty tracker list allows it.
        /// </summary>
        private bool CanSendExcelToMaster()
        {
            return this.PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId) &&
                this.PayrollProcessTrackerList != null && !this.PayrollProcessTrackerList.Any(x => x.TrackerStatus == CustomTrackerStatus.Complete &&
                x.PalIdStatus != PayrollStatus.Initiate.GetKeyValue());
        }

        /// <summary>
        /// Runs in two phases: it first asks whether earlier pay periods are still open and only
        /// queues the batch when none are. PayPeriodListSelectedItem must be non-null, because it
        /// is read without a check.
        /// </summary>
        private async Task ProcessPayrollAsync(PayrollProcessRequest request)
        {
            // The period is recorded and any earlier ids are cleared, so a completion from a
            // previous run cannot match this run in RefreshAfterQueuingProcessCompleted.
            _payrollProcessPayPeriodId = PayPeriodListSelectedItem.PayId;
            _payrollProcessRequestIds = null;

            var payIds = request.PayperiodList;

            List<PreviousPayPeriodResponse> previousPayperiod = null;

            this.AddIsBusy();
            try
            {
                // A cancellation is swallowed and leaves previousPayperiod null. The check below
                // treats null the same as having no blocking period.
                previousPayperiod = await this.VMService.DataService.GrossPayrollServiceCoreAPI.CheckPreviousPayPeriodClosed(payIds, this.GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (previousPayperiod != null && previousPayperiod.Any())
            {
                // One warning is shown for each unclosed previous period, and nothing is queued
                // while any of them exists.
                foreach (var payPeriod in previousPayperiod)
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Warning, $"Cannot process for pay period {payPeriod.PayName} as previous pay period is not closed.");
                }
            }
            else
            {
                this.AddIsBusy();
                try
                {
                    // The returned items become the ids that the completion handler matches by
                    // Description.
                    this._payrollProcessRequestIds = await this.VMService.DataService.GrossPayrollServiceCoreAPI.ProcessPayrollBatch(
                        request, this.GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                // Only the first item's LongDescription is checked: a non-blank text is shown as a
                // warning, otherwise an information message is shown. A null or empty result,
                // including one caused by cancellation, is reported as a failure.
                if (this._payrollProcessRequestIds != null && this._payrollProcessRequestIds.Any())
                {
                    if (!string.IsNullOrWhiteSpace(this._payrollProcessRequestIds.FirstOrDefault().LongDescription))
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Warning, this._payrollProcessRequestIds.FirstOrDefault().LongDescription);
                    }
                    else
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Information, "The payroll process will be complete shortly. You will get a system notification once it is processed.");
                    }
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Payroll process failed.");
                }
            }
        }

        //shall not applicable for multi vessel client
        private bool CanSyncCrewList()
        {
            // A full crew sync is offered only in the Initiate, BeforeExcelFile and Close
            // statuses.
            return this.PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId) &&
                (this._status == PayrollStatus.Initiate || this._status == PayrollStatus.BeforeExcelFile || this._status == PayrollStatus.Close);
        }

        //shall not applicable for multi vessel client
        private void SyncCrewListToPayroll()
        {
            // The returned task is not awaited, so this method returns before the request
            // finishes. Passing false syncs the whole pay period, and PayId is null when nothing
            // is selected.
            this.InvokeSyncCrewDataToPayroll(PayPeriodListSelectedItem != null ? PayPeriodListSelectedItem.PayId : null, false);
        }

        //shall not applicable for multi vessel client
        private bool CanSyncSelectedCrews()
        {
            // The selection comes from the crew-on-board grid when that view is visible, otherwise
            // from EarningDeductionList. A single excluded crew in the selection disables the
            // action. The status rule is the same as in CanSyncCrewList.
            if (this.IsCrewOnBoardDetailsViewVisible)
            {
                return this.CrewViewModel != null && this.CrewViewModel != null && this.CrewViewModel.Any() && this.CrewViewModel.SelectedItems != null &&
                    this.CrewViewModel.SelectedItems.Any() && this.CrewViewModel.SelectedItems.All(crew => !crew.IsExcluded) && PayPeriodListSelectedItem != null 
                    && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId) && (this._status == PayrollStatus.Initiate || this._status == PayrollStatus.BeforeExcelFile  || this._status == PayrollStatus.Close);
            }
            else
            {
                return this.EarningDeductionList != null && this.EarningDeductionList.SelectedItems != null && this.EarningDeductionList.SelectedItems.Any() &&
                    this.EarningDeductionList.SelectedItems.All(crew => !crew.IsExcluded) && PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId) 
                    && (this._status == PayrollStatus.Initiate || this._status == PayrollStatus.BeforeExcelFile || this._status == PayrollStatus.Close);
            }
        }

        //shall not applicable for multi vessel client
        private void SyncSelectedCrewDataToPayroll()
        {
            this.InvokeSyncCrewDataToPayroll(PayPeriodListSelectedItem != null ? PayPeriodListSelectedItem.PayId : null, true);
        }

        //shall not applicable for multi vessel client
        private async System.Threading.Tasks.Task InvokeSyncCrewDataToPayroll(string payId, bool isForSelectedCrew)
        {
            string selectedCrewIds = null;

            // Without a selection, selectedCrewIds stays null: the whole pay period is synced, or
            // nothing when the sync is for selected crew.
            if (isForSelectedCrew)
            {
                if (this.IsCrewOnBoardDetailsViewVisible)
                {
                    if (this.CanSyncSelectedCrews())
                    {
                        // Excluded crew and blank ids are dropped. The ids are joined with a
                        // leading and trailing comma, for example A12 and B7 become ",A12,B7,".
                        var crewIds = this.CrewViewModel.SelectedItems.Where(crew => !crew.IsExcluded && !string.IsNullOrWhiteSpace(crew.CrewId)).Select(crew => crew.CrewId)?.ToList();

                        selectedCrewIds = crewIds != null && crewIds.Any() ? "," + string.Join(",", crewIds) + "," : null;
                    }
                }
                else
                {
                    if (this.CanSyncSelectedCrews())
                    {
                        var crewIds = this.EarningDeductionList.SelectedItems.Where(crew => !crew.IsExcluded && !string.IsNullOrWhiteSpace(crew.CrewId)).Select(crew => crew.CrewId)?.ToList();

                        selectedCrewIds = crewIds != null && crewIds.Any() ? "," + string.Join(",", crewIds) + "," : null;
                    }
                }
            }

            if (isForSelectedCrew && selectedCrewIds == null)
            {
                return;
            }

            // The token is taken before the busy count is raised and is passed to the service
            // call.
            var token = this.GetCurrentCancellationToken();

            this.AddIsBusy();
            try
            {
                //shall not applicable for multi vessel client
                SyncCrewDataRequest syncCrewDataRequest = new SyncCrewDataRequest()
                {
                    PayId = payId,
                    Crewid = selectedCrewIds,
                    ProcessEstimatedEarnings = true,
                    IsSingleVesselClient = true
                };

                // Stores the batch id so that RefreshAfterQueuingProcessCompleted reloads the list
                // when the queue reports this sync as successful. ProcessEstimatedEarnings and
                // IsSingleVesselClient are always sent as true.
                this._syncCrewBatchResponseId = await this.VMService.DataService.GrossPayrollServiceCoreAPI.SyncPayrollCrewDataBatch(syncCrewDataRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
            // A blank id is reported as a failed initiation.
            if (!string.IsNullOrWhiteSpace(this._syncCrewBatchResponseId))
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Information, "Crew data sync initiated.");
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Warning, "Crew data sync initiation failed.");
            }
        }
        
        private bool CanTransactionSummary()
        {
            // The transaction summary needs a selected period with a PayId and a date range, a
            // _tempobj with a VesselIdentifier, and a non-blank VesselCurrency.
            return this.PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId) && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayPeriodStartAndEndDate) &&
                this._tempobj != null && !string.IsNullOrWhiteSpace(this._tempobj.VesselIdentifier) && !string.IsNullOrWhiteSpace(this.VesselCurrency);
        }

        private void TransactionSummary()
        {
            // This call reads the same values without null checks, so it must run only after
            // CanTransactionSummary returns true.
            this.VMService.ModuleNavigationService.GrossPayroll.NavigateVesselTransactionSummary(this.NavigationContext, this.PayPeriodListSelectedItem.PayId, this.PayPeriodListSelectedItem.PayPeriodStartAndEndDate, this._tempobj.VesselIdentifier, this.VesselCurrency);
        }
    }
}

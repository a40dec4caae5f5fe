/*
 * Builds and refreshes the crew earning/deduction list for the selected pay period across every
 * vessel in _tempobj, and reacts to completed background queue jobs by reloading the page.
 * GetEarningDeductionList creates the list collection and passes OnRefreshCompleted as its load
 * callback, which restores the previous selection and recomputes the crew counters. Long-running
 * actions such as export, process, import, close and payslip store the request id the server
 * returns in a field. RefreshAfterQueuingProcessCompleted later matches incoming notifications
 * against those ids, mostly also checking that the user is still on the same pay period. Each
 * AddIsBusy is paired with a RemoveIsBusy, sometimes in a different method or a dialog callback.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using EvraTo.Framework.Common.Model.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public partial class PayrollItemViewModel_MV : DetailViewModel<ClientSetUpResponseViewModel>
    {

        #region Fields homeback to single vessel payroll page
        #endregion
        #region Properties to home back to single vessel payroll page


        #endregion

        #region Methods to home back to single vessel payroll page

        /// <summary>
        /// Does nothing unless a pay period is selected and _tempobj carries both an entity and
        /// vessel details, so an existing list is left as it was when any of these is missing.
        /// </summary>
        private void GetEarningDeductionList(bool isForOpenPayroll)
        {
            if (PayPeriodListSelectedItem != null && _tempobj != null && _tempobj.Entity != null && _tempobj.VesselDetails != null)
            {
                // The request spans the selected pay period's start and end dates and lists every
                // vessel identifier in _tempobj.VesselDetails; TransactionMonth reuses the period
                // start date.
                var request = new PayrollSummaryRequest_MV
                {
                    FromDate = PayPeriodListSelectedItem.PayPeriodStartDate,
                    ToDate = PayPeriodListSelectedItem.PayPeriodEndDate,
                    PayId = PayPeriodListSelectedItem.PayId,
                    VesselIds = _tempobj.VesselDetails.Select(x => x.VesselIdentifier).ToList(),
                    TransactionMonth = PayPeriodListSelectedItem.PayPeriodStartDate,
                    StatusId = PayPeriodListSelectedItem.PalIdStatus,
                    ClientId = _tempobj.Entity.ClientIdentifier,
                };
                // Runs before EarningDeductionList is reassigned, so it acts on the previous
                // collection instance.
                CleanupEarningDeductionList();
                // OnRefreshCompleted reads EarningDeductionList, so the new collection has to be
                // assigned to the property before Refresh is called at the end of this block.
                EarningDeductionList = new CrewTransactionCollectionViewModel_MV(NavigationContext, request, isForOpenPayroll,_vesselCurrency, _isVesselOnboard, OnRefreshCompleted, _tempobj.Entity.ClientName);
                // Both selection events only re-evaluate command availability through
                // RaiseCommandChanges.
                EarningDeductionList.OnSelectedItemsChanged += OnEarningDeductionListSelectedItemsChanged;
                EarningDeductionList.OnSelectedItemChanged += OnEarningDeductionListSelectedItemChanged;
                EarningDeductionList.PeriodDate = PayPeriodListSelectedItem != null ? PayPeriodListSelectedItem.PayPeriodStartAndEndDate : null;
                EarningDeductionList.VesselName = _tempobj != null && _tempobj.Entity != null ? _tempobj.Entity.VesselName : null;
                EarningDeductionList.HasCrewListAccess = HasCrewListAccess;
                IsActiveInPayroll = true;
                IsExtraCrewGridVisible = false;
                // Refresh comes after the events and display properties are set, so the load and
                // its completion callback see the fully configured collection.
                EarningDeductionList.Refresh();
                
                // The export menu is rebuilt every time a new list is created.
                ExportToExcelsMenu = CreateExportToExcelAction();
            }
        }

        private void OnRefreshCompleted()
        {
            // _selectedPPCId is captured by RefreshList or RefreshSelectedCrew before reloading,
            // so the same crew row is selected again by PPCId; if no row matches, SelectedItem
            // becomes null.
            if (!string.IsNullOrWhiteSpace(_selectedPPCId))
            {
                EarningDeductionList.SelectedItem = EarningDeductionList.FirstOrDefault(x => x.PPCId == _selectedPPCId);
            }
            // Only ValidatedCrewCount is reset here; AllCrewCount and AwaitingValidationCrewCount
            // keep their previous values when the list is empty or neither filter flag is set.
            All = true;
            ValidatedCrewCount = 0;
            // With the active-in-payroll filter only non-excluded rows are counted. For example,
            // 10 rows with 2 excluded and 5 of the other 8 approved give All 8, Awaiting 3 and
            // Validated 5.
            if(EarningDeductionList != null && EarningDeductionList.Any() && EarningDeductionList.IncludeExcludeTypeFilter!= null && EarningDeductionList.IncludeExcludeTypeFilter.IsActiveInPayroll)
            {
                AllCrewCount = EarningDeductionList.Count(x => !x.IsExcluded);
                AwaitingValidationCrewCount = EarningDeductionList.Count(x => !x.IsExcluded && !x.IsApproved);
                ValidatedCrewCount = EarningDeductionList.Count(x => !x.IsExcluded && x.IsApproved);
            }
            // With the excluded filter the same three counts are taken over excluded rows only; if
            // both filter flags were set, this block runs second and its values win.
            if (EarningDeductionList != null && EarningDeductionList.Any() && EarningDeductionList.IncludeExcludeTypeFilter != null && EarningDeductionList.IncludeExcludeTypeFilter.IsExcluded)
            {
                AllCrewCount = EarningDeductionList.Count(x => x.IsExcluded);
                AwaitingValidationCrewCount = EarningDeductionList.Count(x => x.IsExcluded && !x.IsApproved);
                ValidatedCrewCount = EarningDeductionList.Count(x => x.IsExcluded && x.IsApproved);
            }
        }

        private void OnEarningDeductionListSelectedItemChanged(CrewTransactionContracViewModel selectedItem)
        {
            RaiseCommandChanges();
        }

        private void OnEarningDeductionListSelectedItemsChanged()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Clears the local lists and selection of the earning/deduction list and empties the
        /// crew-on-board view, checking each for null first.
        /// </summary>
        private void ResetList()
        {
            if (EarningDeductionList != null)
            {
                EarningDeductionList.RaiCommandChanged();
                EarningDeductionList.CleanupLocalLists();
                EarningDeductionList.SelectedItem = null;
            }
            if(CrewViewModel != null)
            {
                CrewViewModel.Clear();
            }
        }

        private void RefreshList(PayrollItemViewModel_MV input)
        {
            // Selection and pay id are remembered before reloading so OnRefreshCompleted can
            // reselect the row and the page can return to the same period.
            _selectedPPCId = EarningDeductionList != null && GetEarningDeductionListSelectedItem() != null ? GetEarningDeductionListSelectedItem().PPCId : null;
            _navigatedPayId = PayPeriodListSelectedItem != null ? PayPeriodListSelectedItem.PayId : null;
            // Only one view is reloaded: the crew-on-board details view when it is visible,
            // otherwise the earning/deduction list if CanSearch allows it.
            if (IsCrewOnBoardDetailsViewVisible)
            {
               var task = CrewViewModel.RefreshPayrollSummaryList(null);
            }
            else if(CanSearch())
            {
                EarningDeductionList.Refresh();
            }

            // Tracker details and the include/exclude summary are reloaded whichever view was
            // refreshed; the combined task is not awaited, so this method returns before they
            // finish.
            var task1 = Task.WhenAll(GetTrackerDetails(GetCurrentCancellationToken()), GetCrewIncludeExcludeSummary(GetCurrentCancellationToken()));
        }

        /// <summary>
        /// Same flow as RefreshList, but both views reload only the crew rows whose PPC ids are
        /// passed in.
        /// </summary>
        private void RefreshSelectedCrew(List<string> ppcIds)
        {
            _selectedPPCId = EarningDeductionList != null && GetEarningDeductionListSelectedItem() != null ? GetEarningDeductionListSelectedItem().PPCId : null;
            _navigatedPayId = PayPeriodListSelectedItem != null ? PayPeriodListSelectedItem.PayId : null;
            if (IsCrewOnBoardDetailsViewVisible)
            {
                var task = CrewViewModel.RefreshPayrollSummaryList(ppcIds);
            }
            else if (CanSearch())
            {
                EarningDeductionList.Refresh(ppcIds);
            }

            var task1 = Task.WhenAll(GetTrackerDetails(GetCurrentCancellationToken()), GetCrewIncludeExcludeSummary(GetCurrentCancellationToken()));
        }

        private void RefreshSelectedExtraCrew(List<string> pecIds)
        {
            // Remembers the selected extra-crew PECId and the current pay id before the extra-crew
            // summary is fetched again.
            _selectedExtraCrewId = GetExtraCrewBeforeProcessSelectedItem() != null ? ExtraCrewTransactionSummaryResponseList.SelectedItem.PECId : null;
            _navigatedPayId = PayPeriodListSelectedItem != null ? PayPeriodListSelectedItem.PayId : null;
            // Nothing is reloaded while the crew-on-board details view is visible.
            if (IsCrewOnBoardDetailsViewVisible)
            {
            }
            else if (CanSearch())
            {
                var request = new ExtraCrewSummaryRequest
                {
                    PayId = PayPeriodListSelectedItem.PayId,
                    PecIds = pecIds,
                };
                // The request is stored in FetchExtraCrewSummaryRequest first because
                // FetchExtraCrewTransactionDetails takes no arguments. The request limits the
                // fetch to the given PEC ids within the selected pay id.
                FetchExtraCrewSummaryRequest = request;
                var task = FetchExtraCrewTransactionDetails();
            }
        }

        private void RefreshCrewList(bool input)
        {
            // Reloads only when the caller passes true.
            if (input)
            {
                SearchData();
            }
        }

        

        private async Task GeneratePayrollExcelAndSendToMaster()
        {
            // The export request always holds exactly one item, for the selected pay period.
            var request = new PayrollExcelRequest
            {
                TRExcelExportList = new List<Framework.Common.Model.GrossPayroll.TRExcelExportRequest>
                {
                    new Framework.Common.Model.GrossPayroll.TRExcelExportRequest
                    {
                        PayId = PayPeriodListSelectedItem.PayId,
                    }
                }
            };
            var token = GetCurrentCancellationToken();
            // Until the initial rollover is known to be imported, the server is asked whether the
            // master's initial balances are still missing. If they are, the user must confirm
            // before the file is sent.
            if (!_isInitialRolloverAlreadyImported)
            {
                // Each AddIsBusy here is matched by one RemoveIsBusy call, in SendTransactionFile,
                // in the dialog's No branch, or in the finally block below.
                AddIsBusy();
                // Set to true once responsibility for the matching RemoveIsBusy has passed to
                // SendTransactionFile or to the dialog callback, so the finally block does not
                // release the busy state twice.
                var busyHandedOff = false;
                try
                {
                    var initialFileNotImported = await VMService.DataService.GrossPayrollServiceCoreAPI.CheckInitialBalancesNotSubmittedByMaster(PayPeriodListSelectedItem.PayId, token);
                    if (initialFileNotImported)
                    {
                        var parameters = new DialogParameters
                        {
                            OkButtonContent = "Yes",
                            CancelButtonContent = "No",
                            Content = "The initial balances excel yet not uploaded for the current period. Are you sure there is no initial balances to import against action 'Initial Balance File Import'?",
                            Closed = async (response) =>
                            {
                                // Yes marks the initial balances as imported and sends the file;
                                // SendTransactionFile then releases the busy state. Any other
                                // result, including a dialog closed without a value, releases it
                                // directly.
                                if (response.HasValue && response.Value)
                                {
                                    request.MarkInitialBalancesImported = true;
                                    await SendTransactionFile(request, token);
                                }
                                else
                                {
                                    RemoveIsBusy();
                                    return;
                                }
                            }
                        };
                        VMService.DialogService.Confirm(parameters);
                        // From here on the busy state stays raised until the dialog's Closed
                        // callback runs.
                        busyHandedOff = true;
                    }
                    else
                    {
                        // Set before the await because SendTransactionFile always calls
                        // RemoveIsBusy in its own finally block.
                        busyHandedOff = true;
                        await SendTransactionFile(request, token);
                    }
                }
                catch (OperationCanceledException) { return; }
                finally
                {
                    if (!busyHandedOff)
                    {
                        RemoveIsBusy();
                    }
                }
            }
            else
            {
                // When the rollover is already imported, the check is skipped and
                // SendTransactionFile releases this busy state.
                AddIsBusy();
                await SendTransactionFile(request, token);
            }

        }

        private async Task SendTransactionFile(PayrollExcelRequest request, System.Threading.CancellationToken token)
        {
            // Cleared first so that a cancelled or failed call leaves null. A stale id from an
            // earlier export therefore cannot match a later queue notification, and the error
            // alert is shown.
            _exportRequestId = null;
            try
            {
                _exportRequestId = await VMService.DataService.GrossPayrollServiceCoreAPI.GeneratePayrollExcelTemplateBatch(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (!string.IsNullOrWhiteSpace(_exportRequestId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Payroll excel sending process request initialized successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Payroll excel sending process request initialization failed.");
            }
        }

        /// <summary>
        /// Each block below compares response.ResponseId with an id stored when the corresponding
        /// action started. The blocks are checked one after another, not as else-ifs, so several
        /// can fire for one response.
        /// </summary>
        private void RefreshAfterQueuingProcessCompleted(object sender, CustomQueueResponse response)
        {
            #region Generate and send payroll excel

            if (response != null && string.Equals(response.ResponseId, _exportRequestId) && response.IsSuccess)
            {
                SearchData();
            }

            #endregion

            #region Sync crew list to payroll(enroll all applicable crew to payroll batch).

            if (response != null && string.Equals(response.ResponseId, _syncCrewBatchResponse) && response.IsSuccess)
            {
                SearchData();
            }

            if (response != null && string.Equals(response.ResponseId, _resetCrewInPayrollBatchResponseId) && response.IsSuccess)
            {
                SearchData();
            }

            #endregion

            #region Process payroll

            // Payroll processing can return several request ids; any of them matches. The reload
            // happens only if the user is still on the pay period recorded when processing
            // started.
            if (response != null && _payrollProcessRequestIds != null && _payrollProcessRequestIds.Any(x => x.Description == response.ResponseId) && response.IsSuccess
                && PayPeriodListSelectedItem != null && string.Equals(PayPeriodListSelectedItem.PayId, _payrollProcessPayPeriodId))
            {
                SearchData();
            }

            #endregion


            #region Import transaction excel

            // The import blocks require the current pay period to equal _importPayPeriodId. The
            // excluded-crew message is shown at most once and then cleared, even if it was empty.
            if (response != null && !string.IsNullOrWhiteSpace(_importPayPeriodId)
                && string.Equals(response.ResponseId, _importRequestId) && response.IsSuccess
                && PayPeriodListSelectedItem != null && string.Equals(PayPeriodListSelectedItem.PayId, _importPayPeriodId))
            {
                if (!string.IsNullOrWhiteSpace(_excludedCrewForImportMessage))
                {
                    VMService.DialogService.Alert(_excludedCrewForImportMessage);
                }
                _excludedCrewForImportMessage = null;
                SearchData();
            }

            if (response != null && !string.IsNullOrWhiteSpace(_importPayPeriodId)
                && string.Equals(response.ResponseId, _bulkAdjustmentImportRequestId) && response.IsSuccess
                && PayPeriodListSelectedItem != null && string.Equals(PayPeriodListSelectedItem.PayId, _importPayPeriodId))
            {
                if (!string.IsNullOrWhiteSpace(_excludedCrewForImportMessage))
                {
                    VMService.DialogService.Alert(_excludedCrewForImportMessage);
                }
                _excludedCrewForImportMessage = null;
                SearchData();
            }

            if (response != null && !string.IsNullOrWhiteSpace(_importPayPeriodId)
                && string.Equals(response.ResponseId, _bulkAdjustmentMultiTypeImportRequestId) && response.IsSuccess
                && PayPeriodListSelectedItem != null && string.Equals(PayPeriodListSelectedItem.PayId, _importPayPeriodId))
            {
                if (!string.IsNullOrWhiteSpace(_excludedCrewForImportMessage))
                {
                    VMService.DialogService.Alert(_excludedCrewForImportMessage);
                }
                _excludedCrewForImportMessage = null;
                SearchData();
            }

            // Unlike the other blocks, this one does not check IsSuccess and also fires when no
            // pay period is selected. It reloads the whole page with Refresh(Parameter) instead of
            // SearchData.
            if (response != null && !string.IsNullOrWhiteSpace(_openpayrollBatchId)
               && string.Equals(response.ResponseId, _openpayrollBatchId) && (PayPeriodListSelectedItem == null || string.Equals(PayPeriodListSelectedItem.PayId, _importPayPeriodId)))
            {
                Refresh(Parameter);
            }

            #endregion

            #region Import allotment excel

            if (response != null && !string.IsNullOrWhiteSpace(_importAllotmentRequestId)
                && string.Equals(response.ResponseId, _importAllotmentRequestId) && response.IsSuccess
                && PayPeriodListSelectedItem != null && string.Equals(PayPeriodListSelectedItem.PayId, _importPayPeriodId))
            {
                if (!string.IsNullOrWhiteSpace(_excludedCrewForImportMessage))
                {
                    VMService.DialogService.Alert(_excludedCrewForImportMessage);
                }
                _excludedCrewForImportMessage = null;
                SearchData();
            }

            #endregion

            #region Push allotment to accounting system

            // The only match condition is the request id and a selected pay period; the pay id
            // itself is not compared.
            if (response != null && !string.IsNullOrWhiteSpace(_pushAllotmentRequestId)
                && string.Equals(response.ResponseId, _pushAllotmentRequestId) && response.IsSuccess
                && PayPeriodListSelectedItem != null)
            {
                SearchData();
            }
            

            #endregion

            #region Close payroll

            // Portage send entries pair a request id in Description with a pay id in Identifier,
            // so only a job for the currently selected period matches. A returned file path is
            // opened with the shell.
            if (response != null && PayPeriodListSelectedItem != null && _portageSendResponse != null && _portageSendResponse.Any(x => x.Description == response.ResponseId && x.Identifier == PayPeriodListSelectedItem.PayId) && response.IsSuccess)
            {
                if (!string.IsNullOrWhiteSpace(response.FilePath))
                {
                    Process.Start(response.FilePath);
                }
                SearchData();
            }

            if (response != null && PayPeriodListSelectedItem != null && _closePayrollResponse != null && _closePayrollResponse.Any(x => x.Description == response.ResponseId && x.Identifier == PayPeriodListSelectedItem.PayId) && response.IsSuccess)
            {
                // _navigatedPayId is set before the full Refresh so the page returns to the same
                // period after closing.
                _navigatedPayId = PayPeriodListSelectedItem.PayId;
                Refresh(_tempobj);
            }

            #endregion

            #region Set Initial Rollover

            if (response != null && PayPeriodListSelectedItem != null && _initialExcelSendResponse != null && _initialExcelSendResponse.Any(x => x.Description == response.ResponseId && x.Identifier == PayPeriodListSelectedItem.PayId) && response.IsSuccess)
            {
                _navigatedPayId = PayPeriodListSelectedItem.PayId;
                Refresh(_tempobj);
            }

            // The initial excel import stores a single id, compared directly instead of through a
            // list.
            if (response != null && !string.IsNullOrWhiteSpace(_importPayPeriodId) && _initialExcelImportResponse != null && _initialExcelImportResponse == response.ResponseId && response.IsSuccess
                && PayPeriodListSelectedItem != null && string.Equals(PayPeriodListSelectedItem.PayId, _importPayPeriodId))
            {
                _navigatedPayId = PayPeriodListSelectedItem.PayId;
                Refresh(_tempobj);
            }

            #endregion

            #region Payslip

            // Any id in the payslip list matches; the generated file is opened when a path is
            // returned, then the list is reloaded.
            if (response != null && _payslipResultResponse != null && response.IsSuccess && _payslipResultResponse.Any(x => string.Equals(x, response.ResponseId)))
            {
                if (!string.IsNullOrWhiteSpace(response.FilePath))
                {
                    Process.Start(response.FilePath);
                }
                SearchData();
            }

            #endregion

            #region Payroll summary report

            // The summary report only opens the file; no data is reloaded.
            if (response != null && _payrollSummaryReportRequestId != null && response.IsSuccess && Equals(_payrollSummaryReportRequestId, response.ResponseId))
            {
                if (!string.IsNullOrWhiteSpace(response.FilePath))
                {
                    Process.Start(response.FilePath);
                }
            }

            #endregion
        }

        private bool CanSendExcelToMaster()
        {
            // False when no pay id is selected or the tracker list is null. Otherwise true unless
            // some tracker entry is Complete while its status is not Open; for example, one
            // Complete entry with a Closed status blocks sending.
            return PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId) && PayrollProcessTrackerList != null && !PayrollProcessTrackerList.Any(x => x.TrackerStatus == Framework.GrossPayroll.ViewModel.Data.Enumerations.CustomTrackerStatus.Complete && x.PalIdStatus != EnumsHelper.GetKeyValue(PayrollStatus.Open));
        }

        private async Task ProcessPayrollAsync(PayrollProcessRequest_MV request)
        {
            // Recorded before any call so the queue handler reloads only if the user is still on
            // this pay period. The ids are cleared so an earlier run's ids cannot match.
            _payrollProcessPayPeriodId = PayPeriodListSelectedItem.PayId;
            _payrollProcessRequestIds = null;
            var payIds = request.PayperiodList;
            List<PreviousPayPeriodResponse> previousPayperiod = null;
            AddIsBusy();
            try
            {
                // Returns the periods whose previous pay period is not closed. A cancelled check
                // leaves the list null, which leads into the processing branch the same way an
                // empty result does.
                previousPayperiod = await VMService.DataService.GrossPayrollServiceCoreAPI.CheckPreviousPayPeriodClosed(payIds, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (previousPayperiod != null && previousPayperiod.Any())
            {
                // One error alert per blocking period, and no processing request is sent.
                foreach (var payPeriod in previousPayperiod)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, $"Cannot process for pay period {payPeriod.PayName} as previous pay period is not closed.");
                }
            }
            else
            {
                AddIsBusy();
                try
                {
                    _payrollProcessRequestIds = await VMService.DataService.GrossPayrollServiceCoreAPI.ProcessPayrollBatch_MV(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (_payrollProcessRequestIds != null && _payrollProcessRequestIds.Any())
                {
                    // Only the first returned entry is inspected; a non-empty LongDescription is
                    // shown as an error, otherwise the request is reported as queued.
                    if (!string.IsNullOrWhiteSpace(_payrollProcessRequestIds.FirstOrDefault().LongDescription))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, _payrollProcessRequestIds.FirstOrDefault().LongDescription);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, $"The payroll process will be complete shortly. You will get a system notification once it is processed.");
                    }
                }
                else
                {
                    // A null or empty result, including after cancellation, is reported as a
                    // failure.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Payroll process failed.");
                }
            }
        }

        private bool CanSyncCrewList()
        {
            // Syncing needs a selected pay id and a status of Open, AwaitingProcess or Incomplete.
            return PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId) &&
                (_status == PayrollStatus.Open || _status == PayrollStatus.AwaitingProcess || _status == PayrollStatus.Incomplete);
        }

        private void SyncCrewListToPayroll()
        {
            // The returned task is not awaited. A null pay id is passed when no period is
            // selected, together with false as the second argument.
            var task = InvokeSyncCrewDataToPayroll(PayPeriodListSelectedItem != null ? PayPeriodListSelectedItem.PayId : null, false);
        }

        #endregion
    }
}

/*
 * Loads and shows the crew earnings and deductions list for the selected pay period, and starts
 * payroll processing and crew data sync as server batch jobs. A search request is built from the
 * selected pay period and `_tempobj`, then handed to a new list view model. Events from that list
 * restore the selected row, recount overdue contracts, recompute the footers and re-evaluate the
 * commands. Each batch call stores the request id it gets back; queue completion notifications are
 * later matched against those ids to decide what to reload. Service calls run between `AddIsBusy`
 * and `RemoveIsBusy`, and a cancellation leaves the result null rather than throwing.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Data;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;

namespace EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Payroll
{
    public partial class PayrollItemViewModel_NS : DetailViewModel<ClientSetUpResponseViewModel>
    {
        /// <summary>
        /// Every property here is read without a null check, so callers must make sure
        /// `_payPeriodListSelectedItem`, `_tempobj`, its `Entity` and its `VesselDetails` exist.
        /// `TransactionMonth` reuses the period start date, and `VesselIds` gets one identifier per
        /// vessel detail.
        /// </summary>
        private PayrollSummaryRequest_NS SetSearchRequest()
        {
            PayrollSummaryRequest_NS request = new PayrollSummaryRequest_NS()
            {
                FromDate = _payPeriodListSelectedItem.PayPeriodStartDate,
                ToDate = _payPeriodListSelectedItem.PayPeriodEndDate,
                PayId = _payPeriodListSelectedItem.PayId,
                VesselIds = _tempobj.VesselDetails.Select(x => x.VesselIdentifier).ToList(),
                TransactionMonth = _payPeriodListSelectedItem.PayPeriodStartDate,
                StatusId = _payPeriodListSelectedItem.PalIdStatus,
                ClientId = _tempobj.Entity.ClientIdentifier,
            };

            return request;
        }
        /// <summary>
        /// A new list is built only when the selected period, `_tempobj`, its `Entity` and
        /// `VesselDetails` all exist; otherwise the current list stays as it was.
        /// </summary>
        private void GetEarningDeductionList()
        {
            if (_payPeriodListSelectedItem != null && _tempobj != null && _tempobj.Entity != null
                && _tempobj.VesselDetails != null)
            {
                // This runs while `EarningDeductionList` still points at the old list, before the
                // field is replaced.
                CleanupEarningDeductionList();

                // `OnSummaryViewToggled` is passed in as a callback, so the list can reset the
                // column-loaded state when its summary view changes.
                EarningDeductionList = new CrewTransactionCollectionViewModel_NS(this.NavigationContext, _tempobj.Entity.ClientName, _payPeriodListSelectedItem != null ? this._payPeriodListSelectedItem.PayPeriodStartAndEndDate: null,
                _tempobj != null && _tempobj.Entity != null ? _tempobj.Entity.VesselName : null, _vesselCurrency, OnSummaryViewToggled);


                // After a refresh the remembered row is selected again and overdue contracts are
                // recounted; after a selection change the footers and command states are
                // recomputed.
                EarningDeductionList.OnRefreshComplete += OnRefreshCompleted;
                EarningDeductionList.OnSelectedItemsChanged += OnEarningDeductionListSelectedItemsChanged;
                EarningDeductionList.OnSelectedItemChanged += OnEarningDeductionListSelectedItemChanged;

                EarningDeductionList.HasCrewListAccess = HasCrewListAccess;
                // The request and the unloaded-columns flag must be set before `Refresh`, so the
                // load uses this pay period. `OnRefreshCompleted` sets the flag back to true.
                EarningDeductionList.RequestObject = SetSearchRequest();
                EarningDeductionList.IsColumnLoaded = false;
                IsActiveInPayroll = true;
                EarningDeductionList.Refresh();

                // The export menu is rebuilt for each new list.
                ExportToExcelsMenu = CreateExportToExcelAction();
            }
        }

        /// <summary>
        /// Puts back the same state that `GetEarningDeductionList` sets just before a refresh.
        /// </summary>
        private void OnSummaryViewToggled()
        {
            EarningDeductionList.IsColumnLoaded = false;
            IsActiveInPayroll = true;
        }

        /// <summary>
        /// Runs after each list refresh. If `RefreshList` or `RefreshSelectedCrew` remembered a
        /// `PPCId`, the row with that id is selected again. When that row is gone, `FirstOrDefault`
        /// returns null and the selection is cleared.
        /// </summary>
        private void OnRefreshCompleted()
        {
            EarningDeductionList.IsColumnLoaded = true;
            if (!string.IsNullOrWhiteSpace(_selectedPPCId))
            {
                EarningDeductionList.SelectedItem = EarningDeductionList.FirstOrDefault(x => x.PPCId == _selectedPPCId);
            }
            CheckOverdueContractCount();
            EarningDeductionList.RaiseCommandChanges();
        }

        /// <summary>
        /// Counts the rows whose contract has expired and whose status key equals the Onboard key.
        /// The badge shows only when `_isOverdueContractRestricted` is set and the count is above
        /// zero. For example, 3 such rows with the restriction off give a count of 3 but keep the
        /// badge hidden.
        /// </summary>
        private void CheckOverdueContractCount()
        {
            if (EarningDeductionList != null)
            {
                OverDueContractCount = EarningDeductionList.Where(x => x.IsCrewContractExpired && x.StsId == CrewStatus.Onboard.GetKeyValue()).Count();
                IsOverDueCountVisible = _isOverdueContractRestricted && OverDueContractCount > 0;
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Selection changes only affect footers and command enablement, so both selection handlers
        /// just call `RaiseCommandChanges`.
        /// </summary>
        private void OnEarningDeductionListSelectedItemChanged(CrewTransactionContracViewModel selectedItem)
        {
            RaiseCommandChanges();
        }
        private void OnEarningDeductionListSelectedItemsChanged()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Clears the local data and the selection of the existing list without building a new one;
        /// does nothing when there is no list.
        /// </summary>
        private void ResetList()
        {
            if (EarningDeductionList != null)
            {
                EarningDeductionList.CleanupLocalLists();
                EarningDeductionList.SelectedItem = null;
                EarningDeductionList.RaiseCommandChanges();
            }
        }

        /// <summary>
        /// The selected row's `PPCId` and the current `PayId` are saved before the reload, so
        /// `OnRefreshCompleted` can select that row again.
        /// </summary>
        private void RefreshList(PayrollItemViewModel_NS input)
        {
            _selectedPPCId = (EarningDeductionList != null && GetEarningDeductionListSelectedItem() != null) ? this.GetEarningDeductionListSelectedItem().PPCId : null;
            _navigatedPayId = _payPeriodListSelectedItem != null ? _payPeriodListSelectedItem.PayId : null;
            if (CanSearch(false))
            {
                EarningDeductionList.RequestObject = SetSearchRequest();
                EarningDeductionList.IsColumnLoaded = false;
                EarningDeductionList.Refresh();
            }

            // The three loads start together; the combined task is not awaited, so
            // `GetLatestPayrollStatus` starts while they are still running.
            Task.WhenAll(new List<Task> { GetTrackerDetails(GetCurrentCancellationToken()), GetCrewIncludeExcludeSummary(base.GetCurrentCancellationToken()), GetServiceValidationCount()});
            GetLatestPayrollStatus();
        }

        /// <summary>
        /// Saves the selection the same way as `RefreshList`, but reloads through `SearchData` and
        /// leaves the request object unchanged.
        /// </summary>
        private void RefreshSelectedCrew(List<string> ppcIds)
        {
            _selectedPPCId = (EarningDeductionList != null && GetEarningDeductionListSelectedItem() != null) ? this.GetEarningDeductionListSelectedItem().PPCId : null;
            _navigatedPayId = _payPeriodListSelectedItem != null ? _payPeriodListSelectedItem.PayId : null;
            if (CanSearch(false))
            {
                SearchData(false);
            }
        }

        /// <summary>
        /// Reloads only when the flag is true; false does nothing.
        /// </summary>
        private void RefreshCrewList(bool input)
        {
            if (input)
            {
                SearchData(false);
            }
        }

        /// <summary>
        /// Fire-and-forget wrapper that skips the status lookup while no payroll year is set.
        /// </summary>
        private async void GetLatestPayrollStatus()
        {
            if (PayrollYear.HasValue)
            {
                await GetLatestPayrollStatusAsync(PayrollYear);
            }
        }

        /// <summary>
        /// Only the year part of `payrollYear` is sent. When headers come back, the one with the
        /// selected `PayId` is looked up, so a selected period must exist at that point.
        /// </summary>
        private async Task GetLatestPayrollStatusAsync(DateTime? payrollYear)
        {
            CancellationToken token = GetCurrentCancellationToken();
            List<PayrollPeriodHeader> result = null;
            AddIsBusy();
            try
            {
                result = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollPeriodHeader(_clientId, payrollYear.Value.Year, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.Any())
            {
                PayrollPeriodHeader selectedPayrollPeriodHeader = result.Find(x => x.PayId == _payPeriodListSelectedItem.PayId);
                if (selectedPayrollPeriodHeader != null && !string.IsNullOrWhiteSpace(selectedPayrollPeriodHeader.PalIdStatus))
                {
                    // `PalIdStatus` holds a key value. It is turned into the matching enum item
                    // name and then parsed into `PayrollStatus`, and the status text and the
                    // visibility states are updated from the result.
                    _status = (PayrollStatus)Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), selectedPayrollPeriodHeader.PalIdStatus));
                    if (_status.HasValue)
                    {
                        SetStatus(_status.Value);
                        SetVisibility(_status.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Handles queue completion notifications. Each block compares the response id with the id
        /// saved by the operation that started the job, and more than one block can run for the
        /// same response. The sync job reloads status and data, the process and close jobs refresh
        /// the whole view for the same pay period, and the import job shows its excluded-crew
        /// message and reloads. Unlike the other blocks, the open-payroll block does not check
        /// `IsSuccess`.
        /// </summary>
        private void RefreshAfterQueuingProcessCompleted(object sender, CustomQueueResponse response)
        {
            if (response != null && string.Equals(response.ResponseId, _syncCrewBatchResponse) && response.IsSuccess)
            {
                GetLatestPayrollStatus();
                SearchData(false);
            }

            // Only reacts when the selected period is still the one that processing was started
            // for, so switching periods in the meantime stops the refresh.
            if (response != null && _payrollProcessRequestIds != null && _payrollProcessRequestIds.Any(x => x.Description == response.ResponseId)
                && response.IsSuccess && _payPeriodListSelectedItem != null && string.Equals(_payPeriodListSelectedItem.PayId, _payrollProcessPayPeriodId))
            {
                _navigatedPayId = _payPeriodListSelectedItem.PayId;
                Refresh(_tempobj);
            }

            if (response != null && !string.IsNullOrWhiteSpace(_importPayPeriodId) && string.Equals(response.ResponseId, _bulkAdjustmentImportRequestId) && response.IsSuccess && _payPeriodListSelectedItem != null && string.Equals(_payPeriodListSelectedItem.PayId, _importPayPeriodId))
            {
                if (!string.IsNullOrWhiteSpace(_excludedCrewForImportMessage))
                {
                    VMService.DialogService.Alert(_excludedCrewForImportMessage);
                }
                // The message is cleared after it is shown, so a later completion does not show it
                // again.
                _excludedCrewForImportMessage = null;
                SearchData(false);
            }

            // Matches when no period is selected, or when the selected one is the import pay
            // period.
            if (response != null && !string.IsNullOrWhiteSpace(_openpayrollBatchId) && string.Equals(response.ResponseId, _openpayrollBatchId)
                && (_payPeriodListSelectedItem == null || string.Equals(_payPeriodListSelectedItem.PayId, _importPayPeriodId)))
            {
                Refresh(Parameter);
            }

            // A close response counts only when both its description (the response id) and its
            // identifier (the selected `PayId`) match.
            if (response != null && _closePayrollResponse != null && _payPeriodListSelectedItem != null && _closePayrollResponse.Any(x => x.Description == response.ResponseId && x.Identifier == _payPeriodListSelectedItem.PayId)
                && response.IsSuccess)
            {
                _navigatedPayId = _payPeriodListSelectedItem.PayId;
                Refresh(_tempobj);
            }
        }

        /// <summary>
        /// The pay period is saved and the old request ids are cleared first, so a late
        /// notification from an earlier run no longer matches. The request is changed in place to
        /// direct employment. If the previous-period check is cancelled, `previousPayperiod` stays
        /// null and the code goes on to processing.
        /// </summary>
        private async Task ProcessPayrollAsync(PayrollProcessRequest_MV request)
        {
            CancellationToken token = GetCurrentCancellationToken();
            _payrollProcessPayPeriodId = _payPeriodListSelectedItem.PayId;
            _payrollProcessRequestIds = null;

            List<string> payIds = request.PayperiodList;
            request.IsForDirectEmployment = true;

            List<PreviousPayPeriodResponse> previousPayperiod = null;

            AddIsBusy();
            try
            {
                previousPayperiod = await base.VMService.DataService.GrossPayrollServiceCoreAPI.CheckPreviousPayPeriodClosed(payIds, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }


            // Each returned entry is a previous period that is still open. Each one gets its own
            // error alert, and nothing is processed.
            if (previousPayperiod != null && previousPayperiod.Any())
            {
                foreach (PreviousPayPeriodResponse payPeriod in previousPayperiod)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot process for pay period " + payPeriod.PayName + " as previous pay period is not closed.");
                }
            }
            else
            {
                AddIsBusy();
                try
                {
                    _payrollProcessRequestIds = await base.VMService.DataService.GrossPayrollServiceCoreAPI.ProcessPayrollBatch_MV(request, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
                // A non-empty `LongDescription` on the first returned entry means a server error.
                // An empty or missing result counts as failure.
                if (_payrollProcessRequestIds != null && _payrollProcessRequestIds.Any())
                {
                    if (!string.IsNullOrWhiteSpace(_payrollProcessRequestIds.FirstOrDefault().LongDescription))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, _payrollProcessRequestIds.FirstOrDefault().LongDescription);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "The payroll process will be complete shortly. You will get a system notification once it is processed.");
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Payroll process failed.");
                }
            }
        }

        /// <summary>
        /// Allowed only when a selected period with a `PayId` exists and the status is `Created` or
        /// `Closed`. A null `_status` matches neither, so it returns false.
        /// </summary>
        private bool CanSyncCrewList()
        {
            return _payPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(_payPeriodListSelectedItem.PayId)
                && (_status == PayrollStatus.Created || _status == PayrollStatus.Closed);
        }

        private void SyncCrewListToPayroll()
        {
            InvokeSyncCrewDataToPayroll(_payPeriodListSelectedItem != null ? _payPeriodListSelectedItem.PayId : null, false);
        }

        /// <summary>
        /// Same rule as `CanSyncCrewList`, plus at least one selected row and no excluded rows
        /// among the selection.
        /// </summary>
        private bool CanSyncSelectedCrews()
        {
            return EarningDeductionList != null
                && EarningDeductionList.SelectedItems != null
                && EarningDeductionList.SelectedItems.Any()
                && EarningDeductionList.SelectedItems.All(crew => !crew.IsExcluded)
                && _payPeriodListSelectedItem != null
                && !string.IsNullOrWhiteSpace(_payPeriodListSelectedItem.PayId)
                && (_status == PayrollStatus.Created || _status == PayrollStatus.Closed);
        }

        /// <summary>
        /// Starts the sync without awaiting it; messages are shown from inside
        /// `InvokeSyncCrewDataToPayroll`.
        /// </summary>
        private void SyncSelectedCrewDataToPayroll()
        {
            InvokeSyncCrewDataToPayroll(_payPeriodListSelectedItem != null ? _payPeriodListSelectedItem.PayId : null, true);
        }

        /// <summary>
        /// A full sync sends a null `Crewid`. A selected-crew sync checks `CanSyncSelectedCrews`
        /// again and returns early when that fails. The returned batch id is saved in
        /// `_syncCrewBatchResponse` so `RefreshAfterQueuingProcessCompleted` can recognise its
        /// completion.
        /// </summary>
        private async Task InvokeSyncCrewDataToPayroll(string payId, bool isForSelectedCrew)
        {
            string selectedCrewIds = null;
            if (isForSelectedCrew && CanSyncSelectedCrews())
            {
                List<string> crewIds = EarningDeductionList.SelectedItems.Where(crew => !crew.IsExcluded && !string.IsNullOrWhiteSpace(crew.CrewId))
                    .Select(crew => crew.CrewId).ToList();
                // Ids are wrapped in leading and trailing commas, so a and b become ",a,b,". With
                // no usable ids the value is null, and nothing is synced.
                selectedCrewIds = crewIds != null && crewIds.Any() ? $",{ string.Join(",", crewIds)},"  : null;
            }

            if (isForSelectedCrew && selectedCrewIds == null)
            {
                return;
            }

            SyncCrewDataRequest request = new SyncCrewDataRequest()
            {
                PayId = payId,
                Crewid = selectedCrewIds,
                ProcessEstimatedEarnings = true,
                IsDirectEmploymentClient = true
            };

            CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                _syncCrewBatchResponse = await base.VMService.DataService.GrossPayrollServiceCoreAPI.SyncPayrollCrewDataBatch(request, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (!string.IsNullOrWhiteSpace(_syncCrewBatchResponse))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Crew data sync initiated.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Crew data sync initiation failed.");
            }
        }

        /// <summary>
        /// Also notifies every command that has been created, and raises a change for
        /// `ContextMenuActions` so the menu is re-evaluated. Commands that have not been assigned
        /// are skipped.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (EarningDeductionList != null)
            {
                // Footers are recalculated whenever the list exists; on an empty list the totals
                // become zero. Null amounts count as zero, so for example rows of 100,
                // null and 50 give a footer of 150.
                EstContractualEarningsFooter = EarningDeductionList.Sum(x => x.EstContractualEarnings.GetValueOrDefault());
                FinalBalanceFooter = EarningDeductionList.Sum(x => x.FinalBalance.GetValueOrDefault());
                BalanceFooter = EarningDeductionList.Sum(x => x.Balance.GetValueOrDefault());
            }

            // Each command is checked for null, because any of them may not have been assigned
            // when this runs.
            if (_syncSelectedCrewDataCommand != null)
            {
                _syncSelectedCrewDataCommand.RaiseCanExecuteChanged();
            }
            if (_syncCrewDataCommand != null)
            {
                _syncCrewDataCommand.RaiseCanExecuteChanged();
            }
            if (_searchCommand != null)
            {
                _searchCommand.RaiseCanExecuteChanged();
            }
            if (_refreshCommand != null)
            {
                _refreshCommand.RaiseCanExecuteChanged();
            }
            if (_reRunCommand != null)
            {
                _reRunCommand.RaiseCanExecuteChanged();
            }
            if (_closeCurrentPeriodCommand != null)
            {
                _closeCurrentPeriodCommand.RaiseCanExecuteChanged();
            }
            if (_addAdjustmentCommand != null)
            {
                _addAdjustmentCommand.RaiseCanExecuteChanged();
            }
            if (_crewLogCommand != null)
            {
                _crewLogCommand.RaiseCanExecuteChanged();
            }
            if (_vesselLogCommand != null)
            {
                _vesselLogCommand.RaiseCanExecuteChanged();
            }
            if (_viewCrewSummaryCommand != null)
            {
                _viewCrewSummaryCommand.RaiseCanExecuteChanged();
            }
            if (ReRunCrewCommand != null)
            {
                ReRunCrewCommand.RaiseCanExecuteChanged();
            }
            if (NavigateToSyncMismatchCrewCommand != null)
            {
                NavigateToSyncMismatchCrewCommand.RaiseCanExecuteChanged();
            }
            if (NavigateToOverDueContractCommand != null)
            {
                NavigateToOverDueContractCommand.RaiseCanExecuteChanged();
            }

            RaisePropertyChanged(() => ContextMenuActions);
        }

        /// <summary>
        /// Two rules: a payroll year and a pay period must both be chosen. Returning null means the
        /// value is valid.
        /// </summary>
        private void AddValidationRules()
        {
            AddPropertyValidation(() => PayrollYear, () =>
            {
                if (!PayrollYear.HasValue)
                {
                    return "Payroll year is missing";
                }

                return null;
            });

            AddPropertyValidation(() => PayPeriodList.SelectedItem, () =>
            {
                if (PayPeriodList.SelectedItem == null)
                {
                   
                        return "Payroll period is missing.";
                    
                }
                return null;
            });
        }

        /// <summary>
        /// The identifier is passed on, but the load checks the `_clientId` field rather than this
        /// parameter, so that field must already be set.
        /// </summary>
        public async Task InitialiseFields(string Identifier)
        {
            await this.GetListOfPayPeriodList(Identifier);
        }

        /// <summary>
        /// Does nothing when `_clientId` is empty. When years come back, it sets the year range and
        /// the default year; otherwise it searches right away.
        /// </summary>
        private async Task GetListOfPayPeriodList(string clientId)
        {
            if (!string.IsNullOrEmpty(_clientId))
            {
                CancellationToken token = GetCurrentCancellationToken();
                List<int> result = null;
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollYearsById(_clientId, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }

              

                if (result != null && result.Any())
                {
                    // Only the smallest and largest returned years are used, each as the first day
                    // of the current month. For example, with three years returned and the current
                    // month being March, the range runs from March 1 of the earliest year to March
                    // 1 of the latest.
                    PayPeriodStartYear = Convert.ToDateTime(new DateTime(Convert.ToInt32(result.Min()), DateTime.Now.Month, 1));
                    PayPeriodEndYear = Convert.ToDateTime(new DateTime(Convert.ToInt32(result.Max()), DateTime.Now.Month, 1));
                    // A year remembered by `_navigatedPeriodYear` takes priority; otherwise the
                    // latest year is chosen.
                    PayrollYear = _navigatedPeriodYear.HasValue ? _navigatedPeriodYear.Value : PayPeriodEndYear;
                }
                else
                {
                    // With no payroll years, the year fields stay unset and the search runs
                    // directly.
                    SearchData(false);
                }
            }
        }

    }
}

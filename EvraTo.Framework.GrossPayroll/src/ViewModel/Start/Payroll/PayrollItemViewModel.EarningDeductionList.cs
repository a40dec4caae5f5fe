/*
 * Builds the earnings and deductions grid for the selected pay period and vessel, then sends the
 * payroll excel request. GetEarningDeductionList creates a CrewTransactionCollectionViewModel from
 * a summary request, wires its refresh and selection events, and starts Refresh. When the refresh
 * completes, OnRefreshCompleted reselects the saved PPCId row. It then loads seniority reasons,
 * the pending overtime sync count and the overdue contract count, and derives the note separator
 * flags from them. RefreshList saves the current selection and pay id before SearchData so the
 * reload can restore them. GeneratePayrollExcelAndSendToMaster may ask for confirmation before
 * SendTransactionFile posts the batch request.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewAttendance;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Data.Entity;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public partial class PayrollItemViewModel : DetailViewModel<ClientSetUpResponseViewModel>
    {
        #region instantiate functions
        /// <summary>
        /// Does nothing unless a pay period is selected and _tempobj has an entity, so the existing
        /// list is kept in that case; TransactionMonth reuses the period start date.
        /// </summary>
        private void GetEarningDeductionList(bool isForOpenPayroll)
        {
            if (PayPeriodListSelectedItem != null && _tempobj != null && _tempobj.Entity != null)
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
                // The previous list is cleaned up while the property still refers to it, before a
                // new instance replaces it.
                CleanupEarningDeductionList();
                EarningDeductionList = new CrewTransactionCollectionViewModel(NavigationContext, request, isForOpenPayroll, _vesselCurrency, _isVesselOnboard, _tempobj.Entity.ClientName);
                // Handlers are attached before Refresh at the end, so the completion and selection
                // events of this load reach this view model.
                EarningDeductionList.OnRefreshComplete += OnRefreshCompleted;
                EarningDeductionList.OnSelectedItemsChanged += OnEarningDeductionListSelectedItemsChanged;
                EarningDeductionList.OnSelectedItemChanged += OnEarningDeductionListSelectedItemChanged;
                EarningDeductionList.PeriodDate = PayPeriodListSelectedItem != null ? PayPeriodListSelectedItem.PayPeriodStartAndEndDate : null;
                EarningDeductionList.VesselName = _tempobj != null && _tempobj.Entity != null ? _tempobj.Entity.VesselName : null;
                // Stays false until OnRefreshCompleted sets it back to true.
                EarningDeductionList.IsColumnLoaded = false;
                if (PayPeriodListSelectedItem != null)
                {
                    EarningDeductionList.PayPeriodStartDate = PayPeriodListSelectedItem.PayPeriodStartDate;
                    EarningDeductionList.PayPeriodEndDate = PayPeriodListSelectedItem.PayPeriodEndDate;
                }
                IsActiveInPayroll = true;
                EarningDeductionList.Refresh();
                ExportToExcelsMenu = CreateExportToExcelAction();
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Steps run in order: restore the selection, start the seniority lookup, await the
        /// overtime count, then count overdue contracts. The separator flags are set last, so they
        /// see the awaited pending count.
        /// </summary>
        private async void OnRefreshCompleted()
        {
            EarningDeductionList.IsColumnLoaded = true;
            if (!string.IsNullOrWhiteSpace(_selectedPPCId))
            {
                EarningDeductionList.SelectedItem = EarningDeductionList.FirstOrDefault(x => x.PPCId == _selectedPPCId);
            }
            GetPayrollCALNEVIOCrewSeniorityDetails();
            await GetPendingToSyncOTHoursCount();
            CheckOverdueContractCount();

            // && binds tighter than ||, so this means overdue AND (missing crew OR pending sync);
            // for example overdue true, missing false, pending true gives true.
            IsOverdueSeparatorVisible = IsOverDueCountVisible && IsMissingCrewNoteVisible || (IsOverDueCountVisible && IsPendingSyncOTHoursNoteVisible);
            IsPendingOTHoursSeparatorVisible = IsPendingSyncOTHoursNoteVisible && IsMissingCrewNoteVisible;
        }

        private void CheckOverdueContractCount()
        {
            if (EarningDeductionList != null)
            {
                // Counts rows whose contract is expired; the note shows only when
                // _isOverdueContactRestricted is set, so 3 expired rows with the flag off give a
                // count of 3 but a hidden note.
                OverDueContractCount = EarningDeductionList.Where(x => x.IsCrewContractExpired).Count();
                IsOverDueCountVisible = _isOverdueContactRestricted && OverDueContractCount > 0;
                // Lets commands such as the overdue-contract navigation re-check
                // CanNavigateToOverDueContract against the new count.
                RaiseCommandChanges();
            }
        }

        private bool CanNavigateToOverDueContract()
        {
            return OverDueContractCount > 0;
        }

        private void GetPayrollCALNEVIOCrewSeniorityDetails()
        {
            // Runs only with seniority rates enabled, a selected period whose status is Open or
            // Rollover, and a non-empty list.
            if (IsSeniorityRateEnabled && (this.PayPeriodListSelectedItem != null && _status.HasValue && (Object.Equals(_status.Value, PayrollStatus.Open) || Object.Equals(_status.Value, PayrollStatus.Rollover))) && EarningDeductionList != null && EarningDeductionList.Any())
            {
                // The busy mark added here is cleared in
                // CalnevioCrewDetails_CollectionRangeChanged when the details arrive, not in this
                // method.
                EarningDeductionList.AddIsBusy();
                var paySlipCalnevioCrewDetailVm = new PayrollCrewCALNEVIODetailsCollectionViewModel(null, this.PayPeriodListSelectedItem.PayId, this.NavigationContext);
                paySlipCalnevioCrewDetailVm.PayPeriodStartDate = this.PayPeriodListSelectedItem.PayPeriodStartDate;
                // Results are applied through this event after Refresh loads the details, not by
                // reading the collection here.
                paySlipCalnevioCrewDetailVm.CollectionRangeChanged += CalnevioCrewDetails_CollectionRangeChanged;
                paySlipCalnevioCrewDetailVm.DisplayDynamicColumns(false);
                paySlipCalnevioCrewDetailVm.Refresh();
            }
        }

        private void CalnevioCrewDetails_CollectionRangeChanged(object sender, NotifyCollectionRangeChangedEventArgs<PayrollCrewCALNEVIODetailsViewModel> e)
        {
            // Only an Add range change from the details collection is handled; other actions leave
            // the busy mark in place.
            if (sender != null && sender is PayrollCrewCALNEVIODetailsCollectionViewModel && e != null && Object.Equals(e.Action, NotifyCollectionChangedAction.Add))
            {
                var paySlipCalnevioCrewDetails = sender as PayrollCrewCALNEVIODetailsCollectionViewModel;
                if (EarningDeductionList != null && EarningDeductionList.Any() && paySlipCalnevioCrewDetails != null && paySlipCalnevioCrewDetails.Any())
                {
                    foreach (var crew in this.EarningDeductionList)
                    {
                        // Rows are matched on PPCId using the first detail found; crews without a
                        // match keep their current SeniorityApplicableReason.
                        var calnevioCrew = paySlipCalnevioCrewDetails.FirstOrDefault(x => string.Equals(x.PpcId, crew.PPCId));
                        if (calnevioCrew != null)
                        {
                            crew.SeniorityApplicableReason = calnevioCrew.SeniorityApplicableReason;
                        }
                    }
                }
                // This pairs with AddIsBusy in GetPayrollCALNEVIOCrewSeniorityDetails. It is only
                // reached for an Add action, even when either list is empty.
                EarningDeductionList.RemoveIsBusy();
            }
        }
        private async Task GetPendingToSyncOTHoursCount()
        {
            if (this.IsImportOTHoursTA && this.PayPeriodListSelectedItem != null && this.EarningDeductionList != null && this.EarningDeductionList.Any(crew => !string.IsNullOrWhiteSpace(crew.SetId)))
            {
                try
                {
                    EarningDeductionList.AddIsBusy();
                    List<AttendanceSessionTimesheetResponse> timesheetResponse = new List<AttendanceSessionTimesheetResponse>();
                    List<AttendanceSessionTimesheetDetailResponse> timesheetDetailResponse = new List<AttendanceSessionTimesheetDetailResponse>();

                    AttendanceSessionTimesheetRequest timesheetRequest = new AttendanceSessionTimesheetRequest();
                    // Only the date parts of the period bounds are sent.
                    timesheetRequest.FromDate = this.PayPeriodListSelectedItem.PayPeriodStartDate.Date;
                    timesheetRequest.ToDate = this.PayPeriodListSelectedItem.PayPeriodEndDate.Date;
                    timesheetRequest.FetchSyncedToPayroll = false;
                    // A null response becomes an empty list. Because of ConfigureAwait(false), the
                    // code after this await may continue on a thread-pool thread instead of the UI
                    // thread.
                    timesheetResponse = await VMService.DataService.CrewAttendanceAPI.GetAttendanceSessionTimesheets(timesheetRequest, GetCurrentCancellationToken()).ConfigureAwait(false) ?? new List<AttendanceSessionTimesheetResponse>();

                    // Details are fetched only for sessions that have an AstsId; otherwise the
                    // detail list stays empty and the count below is 0.
                    if (timesheetResponse != null && timesheetResponse.Any(response => !string.IsNullOrWhiteSpace(response.AstsId)))
                    {
                        AttendanceSessionTimesheetDetailRequest timesheetDetailRequest = new AttendanceSessionTimesheetDetailRequest();
                        timesheetDetailRequest.AstsIds = timesheetResponse.Where(response => !string.IsNullOrWhiteSpace(response.AstsId)).Select(response => response.AstsId).ToList();
                        // Details are limited to the SetIds of crews currently in the grid.
                        timesheetDetailRequest.SetIds = this.EarningDeductionList.Where(crew => !string.IsNullOrWhiteSpace(crew.SetId)).Select(crew => crew.SetId).ToList();
                        timesheetDetailResponse = await VMService.DataService.CrewAttendanceAPI.GetAttendanceSessionTimesheetDetails(timesheetDetailRequest, GetCurrentCancellationToken()).ConfigureAwait(false) ?? new List<AttendanceSessionTimesheetDetailResponse>();

                    }

                    // Each crew, detail and session triple matching on SetId and AstsId counts
                    // once. A crew with two matching detail rows in returned sessions adds 2, so
                    // this counts rows, not distinct crews.
                    PendingSyncOTHoursFromTACrewCount = (from ppc in this.EarningDeductionList from tsd in timesheetDetailResponse where ppc != null && tsd != null && string.Equals(ppc.SetId, tsd.SetId) from asts in timesheetResponse where asts != null && string.Equals(asts.AstsId, tsd.AstsId) select new PayrollOTHoursTA { PpcId = ppc?.PPCId }).ToList().Count;
                }
                catch (Exception ex)
                {

                }
                finally
                {
                    // Clears the busy mark set above whether the calls succeed or throw.
                    EarningDeductionList.RemoveIsBusy();
                }
            }
            IsPendingSyncOTHoursNoteVisible = IsImportOTHoursTA && PendingSyncOTHoursFromTACrewCount > 0;
        }
        /// <summary>
        /// Selection changes re-evaluate command availability.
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
        /// Clears the list's local data and selection and resets the crew view; the list object
        /// itself is kept.
        /// </summary>
        private void ResetList()
        {
            if (EarningDeductionList != null)
            {
                EarningDeductionList.RaiseCommandChanged();
                EarningDeductionList.CleanupLocalLists();
                EarningDeductionList.SelectedItem = null;
            }

            if (CrewViewModel != null)
            {
                CrewViewModel.Reset();
            }
        }
        /// <summary>
        /// The selected row's PPCId is saved so OnRefreshCompleted can reselect it after SearchData
        /// reloads the grid.
        /// </summary>
        private void RefreshList(PayrollItemViewModel input)
        {
            if (_tempobj != null)
            {
                if (EarningDeductionList != null)
                {
                    // Marks the columns as not loaded until the coming refresh completes.
                    EarningDeductionList.IsColumnLoaded = false;
                }
                _selectedPPCId = EarningDeductionList != null && GetEarningDeductionListSelectedItem() != null ? GetEarningDeductionListSelectedItem().PPCId : null;
                if (PayPeriodListSelectedItem != null)
                {
                    // The current pay id is kept in _navigatedPayId for the reload.
                    _navigatedPayId = PayPeriodListSelectedItem.PayId;
                }
                SearchData();
            }
        }
        /// <summary>
        /// A blank id means no reload; the id is not used to select the new crew.
        /// </summary>
        private void RefreshPayrollAfterAddingExtraCrew(string ppcId)
        {
            if (!string.IsNullOrEmpty(ppcId))
            {
                SearchData();
            }
        }

        /// <summary>
        /// Reloads only when true is passed.
        /// </summary>
        private void RefreshCrewList(bool input)
        {
            if (input)
            {
                SearchData();
            }
        }

        #endregion
        private async Task GeneratePayrollExcelAndSendToMaster()
        {
            {
                var request = new PayrollExcelRequest();
                // The request carries one export entry for the selected pay period.
                request.TRExcelExportList = new List<TRExcelExportRequest>()
                {
                    new TRExcelExportRequest()
                    {
                        PayId = PayPeriodListSelectedItem.PayId
                    }
                };
                var cancellationToken = GetCurrentCancellationToken();

                // The initial balances check and confirmation are skipped once
                // _isInitialRolloverAlreadyImported is set; the request is then sent directly.
                if (!_isInitialRolloverAlreadyImported)
                {
                    AddIsBusy();
                    try
                    {
                        // True means the initial balances file has not been submitted by the
                        // master for this pay id.
                        var initialFileNotImported = await VMService.DataService.GrossPayrollServiceCoreAPI.CheckInitialBalancesNotSubmittedByMaster(PayPeriodListSelectedItem.PayId, cancellationToken);

                        if (initialFileNotImported)
                        {
                            var dialogParameters = new DialogParameters()
                            {
                                OkButtonContent = "Yes",
                                CancelButtonContent = "No",
                                Content = "The initial balances excel yet not uploaded for the current period. Are you sure there is no initial balances to import against action 'Initial Balance File Import'?",
                                Closed = new Action<bool?>(async (response) =>
                                {
                                    if (response.HasValue && response.Value)
                                    {
                                        // On Yes, the request also marks initial balances as
                                        // imported before it is sent; on No, nothing is sent.
                                        request.MarkInitialBalancesImported = true;
                                        await SendTransactionFile(request, cancellationToken);
                                    }
                                    else
                                    {
                                        RemoveIsBusy();
                                        return;
                                    }
                                })
                            };

                            VMService.DialogService.Confirm(dialogParameters);
                        }
                        else
                        {
                            await SendTransactionFile(request, cancellationToken);
                        }
                    }
                    catch (OperationCanceledException ex)
                    {
                        //no need to handle User cancellation here
                        //just skip the error/exception
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
                else
                {
                    await SendTransactionFile(request, cancellationToken);
                }
            }
        }

        private async Task SendTransactionFile(PayrollExcelRequest payrollExcelRequest, CancellationToken token)
        {
            // Cleared first so a canceled or failed call leaves it null and leads to the error
            // alert below.
            _exportRequestId = null;
            try
            {
                // The returned id identifies the batch request; a blank id is treated as failure.
                _exportRequestId = await VMService.DataService.GrossPayrollServiceCoreAPI.GeneratePayrollExcelTemplateBatch(payrollExcelRequest, token);
            }
            catch (OperationCanceledException ex)
            {
                //no need to handle User cancellation here
                //just skip the error/exception
            }
            finally
            {
                // Clears a busy mark that this method does not add itself.
                RemoveIsBusy();
            }

            // Success depends only on receiving a non-blank request id, so a cancellation also
            // ends in the error message.
            if (!string.IsNullOrWhiteSpace(_exportRequestId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Payroll excel sending process request initialized successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Payroll excel sending process request initialization failed.");
            }

        }        

    }
}

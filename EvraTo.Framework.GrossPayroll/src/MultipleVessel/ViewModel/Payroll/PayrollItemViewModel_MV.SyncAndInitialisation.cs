/*
 * Keeps a payroll screen in step with its data: it loads a client's payroll years and pay periods,
 * sends crew data to payroll for the chosen period, opens the vessel transaction summary, and
 * refreshes footer totals and command states. Loading runs InitialiseFields, then
 * GetListOfPayPeriodList, which picks a year and starts OnPayRollYearSelectionChanged; that method
 * fills PayPeriodList, selects a period and ends in SearchData. A sync builds a crew filter from
 * whichever grid is visible, calls the service and reports the outcome in a dialog. The methods
 * share PayPeriodListSelectedItem, _status, _clientId and the navigation values, and each service
 * call is wrapped in AddIsBusy and RemoveIsBusy.
 */
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Model.Shapes;
using Telerik.Windows.Documents.Spreadsheet.Utilities;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.DataServices.Shared.Models;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.GrossPayroll.MultipleVessel.View.Payroll;
using EvraTo.Framework.GrossPayroll.View;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public partial class PayrollItemViewModel_MV :
        DetailViewModel<ClientSetUpResponseViewModel>
    {
        /// <summary>
        /// Returns true only when the visible grid has at least one selected row, no selected row
        /// is excluded, a period with a non-blank PayId is selected, and _status is None,
        /// InProgress or Updated. For example, three selected crew with one excluded gives false,
        /// and so does a valid selection while the period has any other status.
        /// </summary>
        private bool CanSyncSelectedCrews()
        {
            // The on-board details view reads the selection from CrewViewModel's grid; every other
            // view uses EarningDeductionList.
            if (IsCrewOnBoardDetailsViewVisible)
            {
                return CrewViewModel?.CrewGridList != null &&
                    CrewViewModel.CrewGridList.SelectedItems != null &&
                    CrewViewModel.CrewGridList.SelectedItems.Any() &&
                    CrewViewModel.CrewGridList.SelectedItems.All(
                        crew => !crew.IsExcluded) &&
                    PayPeriodListSelectedItem != null &&
                    !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId) && (_status == PayrollStatus.None || _status == PayrollStatus.InProgress || _status == PayrollStatus.Updated);
            }

            // Applies the same selection, period and status rules to the earning and deduction
            // list.
            return EarningDeductionList != null &&
                EarningDeductionList.SelectedItems != null &&
                EarningDeductionList.SelectedItems.Any() &&
                EarningDeductionList.SelectedItems.All(
                    crew => !crew.IsExcluded) &&
                PayPeriodListSelectedItem != null &&
                !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId) && (_status == PayrollStatus.None || _status == PayrollStatus.InProgress || _status == PayrollStatus.Updated);
        }

        /// <summary>
        /// The task is discarded, so the command returns at once and does not wait for the service
        /// call or the alert. A null period passes a null PayId, but the selected-crew guard then
        /// stops the sync before any request is made.
        /// </summary>
        private void SyncSelectedCrewDataToPayroll()
        {
            _ = InvokeSyncCrewDataToPayroll(PayPeriodListSelectedItem?.PayId);
        }

        /// <summary>
        /// With isForSelectedCrew left at true, only the selected crew of the visible grid are
        /// synced; passing false skips the selection checks and sends the request for the whole
        /// period.
        /// </summary>
        private async Task InvokeSyncCrewDataToPayroll(string payId, bool isForSelectedCrew = true)
        {
            // Stays null when syncing all crew, so the request carries no crew filter and applies
            // to every crew in the period. For selected crew, null means nothing is synced.
            string selectedCrewIds = null;

            if (isForSelectedCrew)
            {
                if (IsCrewOnBoardDetailsViewVisible)
                {
                    // The check is repeated here because the command can run after the selection
                    // or status has changed; if it fails, nothing is synced.
                    if (CanSyncSelectedCrews())
                    {
                        // Excluded rows are filtered out again, and rows with a blank CrewId are
                        // dropped. If every selected row has a blank id, the list is empty and
                        // nothing is sent.
                        List<string> crewIds = CrewViewModel.CrewGridList.SelectedItems
                            .Where(
                                crew =>
                                    !crew.IsExcluded &&
                                    !string.IsNullOrWhiteSpace(crew.CrewId))
                            .Select(crew => crew.CrewId).ToList();

                        // The crew id list is wrapped in leading and trailing commas, so ids A and
                        // B become ",A,B,". An empty list yields null, and nothing is synced.
                        selectedCrewIds =
                            crewIds != null && crewIds.Any()
                                ? "," + string.Join(",", crewIds) + ","
                                : null;
                    }
                }
                else if (CanSyncSelectedCrews())
                {
                    // Takes the same filtered ids from the earning and deduction grid.
                    List<string> crewIds = EarningDeductionList.SelectedItems
                        .Where(
                            crew =>
                                !crew.IsExcluded &&
                                !string.IsNullOrWhiteSpace(crew.CrewId))
                        .Select(crew => crew.CrewId).ToList();

                    // Uses the same comma-wrapped format as the on-board branch, so ids A and B
                    // become ",A,B,".
                    selectedCrewIds =
                        crewIds != null && crewIds.Any()
                            ? "," + string.Join(",", crewIds) + ","
                            : null;
                }
            }

            // This stop applies only in selected-crew mode. In all-crew mode a null filter is
            // expected and the request goes ahead.
            if (isForSelectedCrew && selectedCrewIds == null)
            {
                return;
            }

            // ProcessEstimatedEarnings is always true for requests built here.
            var request = new SyncCrewDataRequest
            {
                PayId = payId,
                Crewid = selectedCrewIds,
                ProcessEstimatedEarnings = true
            };

            // The token is taken before the busy count rises, so a cancellation raised during the
            // call ends the await with OperationCanceledException, which is swallowed below.
            CancellationToken token = GetCurrentCancellationToken();
            // Paired with RemoveIsBusy in the finally block, so the busy indicator is cleared
            // after success, cancellation or any other exception.
            AddIsBusy();

            try
            {
              // The response goes into a field rather than a local. If the call is cancelled, the
              // assignment is skipped and the field keeps whatever value it held before.
              _syncCrewBatchResponse= await VMService.DataService.GrossPayrollServiceCoreAPI.SyncCrewDataToPayrollBatch_MV(request, token);

            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                
            }

            // Any non-blank response string counts as success. The message only says that the sync
            // was started, not that it finished.
            if (!string.IsNullOrWhiteSpace(_syncCrewBatchResponse))
            {
             
                VMService.DialogService.AlertOnUI(
                   MessageType.Confirmation,
                   "Crew data sync initiated.");
            }
            else
            {
              
                VMService.DialogService.AlertOnUI(
                    MessageType.Error,
                    "Crew data sync initiation failed.");
            }
        }

        /// <summary>
        /// Enables the summary only when the period has a PayId and a start-and-end date text,
        /// _tempobj has a VesselIdentifier, and VesselCurrency is set. A blank currency alone is
        /// enough to disable it.
        /// </summary>
        private bool CanTransactionSummary()
        {
            return PayPeriodListSelectedItem != null &&
                !string.IsNullOrWhiteSpace(
                    PayPeriodListSelectedItem.PayId) &&
                !string.IsNullOrWhiteSpace(
                    PayPeriodListSelectedItem.PayPeriodStartAndEndDate) &&
                _tempobj != null &&
                !string.IsNullOrWhiteSpace(
                    _tempobj.VesselIdentifier) &&
                !string.IsNullOrWhiteSpace(VesselCurrency);
        }

        /// <summary>
        /// Reads the values that CanTransactionSummary checked without testing them for null again,
        /// so it depends on that guard having passed.
        /// </summary>
        private void TransactionSummary()
        {
            VMService
                .ModuleNavigationService
                .GrossPayroll
                .NavigateVesselTransactionSummary_MV(
                    NavigationContext,
                    PayPeriodListSelectedItem.PayId,
                    PayPeriodListSelectedItem.PayPeriodStartAndEndDate,
                    _tempobj.VesselIdentifier, VesselCurrency);
        }

        #region Methods
        /// <summary>
        /// Recalculates the grid footers, asks every command that exists to re-evaluate CanExecute,
        /// and refreshes the context menu. The crew selection handlers below call it so that
        /// buttons follow the current selection.
        /// </summary>
        private void RaiseCommandChanges()
        {
            // The footers are recalculated whenever the list exists; an empty list gives zero
            // totals.
            if (EarningDeductionList != null)
            {
                // Null balances count as zero. For example, final balances of 100, null and 50
                // give a footer of 150.
                FinalBalanceFooter =
                    EarningDeductionList
                        .Sum(x => x.FinalBalance.GetValueOrDefault());

                BalanceFooter =
                    EarningDeductionList
                        .Sum(x => x.Balance.GetValueOrDefault());

                // AccumulatedAmount is summed as it is, without the null defaulting used for the
                // two footers above.
                AccumulativeBalance =
                    EarningDeductionList
                        .Sum(x => x.AccumulatedAmount);
            }

            // The extra-crew footer is updated only while that grid is visible and has rows.
            // Otherwise it keeps its previous value rather than being reset to zero.
            if (IsExtraCrewGridVisible &&
                ExtraCrewTransactionSummaryResponseList != null &&
                ExtraCrewTransactionSummaryResponseList.Any())
            {
                FinalBalanceExtraCrewFooter =
                    ExtraCrewTransactionSummaryResponseList
                        .Sum(x => x.FinalBalance.GetValueOrDefault());
            }
            
            // Each command is tested for null because it may not have been assigned yet. Only the
            // commands that exist are re-queried.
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
            if (_syncFromOnboardCommand != null)
            {
                _syncFromOnboardCommand.RaiseCanExecuteChanged();
            }
            if (_sendToMasterCommand != null)
            {
                _sendToMasterCommand.RaiseCanExecuteChanged();
            }
            if (_sendPortageToMasterCommand != null)
            {
                _sendPortageToMasterCommand.RaiseCanExecuteChanged();
            }
            if (_earningDeductionSummaryCommand != null)
            {
                _earningDeductionSummaryCommand.RaiseCanExecuteChanged();
            }
            if (_downloadPortageBillCommand != null)
            {
                _downloadPortageBillCommand.RaiseCanExecuteChanged();
            }
            if (_reRunCommand != null)
            {
                _reRunCommand.RaiseCanExecuteChanged();
            }
            if (_viewPaySlipCommand != null)
            {
                _viewPaySlipCommand.RaiseCanExecuteChanged();
            }
            if (_downloadPayslipsIndividualCommand != null)
            {
                _downloadPayslipsIndividualCommand.RaiseCanExecuteChanged();
            }
            if (_downloadPayslipsInZipCommand != null)
            {
                _downloadPayslipsInZipCommand.RaiseCanExecuteChanged();
            }
            if (_closeCurrentPeriodCommand != null)
            {
                _closeCurrentPeriodCommand.RaiseCanExecuteChanged();
            }
            if (_unlockCurrentPeriodCommand != null)
            {
                _unlockCurrentPeriodCommand.RaiseCanExecuteChanged();
            }
            if (_importCommand != null)
            {
                _importCommand.RaiseCanExecuteChanged();
            }
            if (_importOffsignersCommand != null)
            {
                _importOffsignersCommand.RaiseCanExecuteChanged();
            }
            if (_addAdjustmentCommand != null)
            {
                _addAdjustmentCommand.RaiseCanExecuteChanged();
            }
            if (_viewTransactionCommand != null)
            {
                _viewTransactionCommand.RaiseCanExecuteChanged();
            }
            if (_crewLogCommand != null)
            {
                _crewLogCommand.RaiseCanExecuteChanged();
            }
            if (_crewAllowanceCommand != null)
            {
                _crewAllowanceCommand.RaiseCanExecuteChanged();
            }
            if (_vesselLogCommand != null)
            {
                _vesselLogCommand.RaiseCanExecuteChanged();
            }
            if (_viewCrewSummaryCommand != null)
            {
                _viewCrewSummaryCommand.RaiseCanExecuteChanged();
            }
            if (_importAllotmentCommand != null)
            {
                _importAllotmentCommand.RaiseCanExecuteChanged();
            }
            if (_sendAllotmentCommand != null)
            {
                _sendAllotmentCommand.RaiseCanExecuteChanged();
            }
            if (_crewAllotmentSummaryCommand != null)
            {
                _crewAllotmentSummaryCommand.RaiseCanExecuteChanged();
            }
            if (_downloadPayslipForPeriodCommand != null)
            {
                _downloadPayslipForPeriodCommand.RaiseCanExecuteChanged();
            }
            // The public command properties get the same null test and refresh as the private
            // command fields above.
            if (PostToAccountsCommand != null)
            {
                PostToAccountsCommand.RaiseCanExecuteChanged();
            }
            if (PushAllotmentCommand != null)
            {
                PushAllotmentCommand.RaiseCanExecuteChanged();
            }
            if (RegenerateCrewPayslipCommand != null)
            {
                RegenerateCrewPayslipCommand.RaiseCanExecuteChanged();
            }
            if (ViewCrewPayslipWithoutPasswordCommand != null)
            {
                ViewCrewPayslipWithoutPasswordCommand.RaiseCanExecuteChanged();
            }
            if (DownloadOffsignerPortageBillCommand != null)
            {
                DownloadOffsignerPortageBillCommand.RaiseCanExecuteChanged();
            }
            if (ReRunCrewCommand != null)
            {
                ReRunCrewCommand.RaiseCanExecuteChanged();
            }
            if (EditSingleCrewOpeningBalanceCommand != null)
            {
                EditSingleCrewOpeningBalanceCommand.RaiseCanExecuteChanged();
            }
            if (RollbackOffsignerCommand != null)
            {
                RollbackOffsignerCommand.RaiseCanExecuteChanged();
            }
            if (ResetCrewCommand != null)
            {
                ResetCrewCommand.RaiseCanExecuteChanged();
            }
            if (NavigateToSyncMismatchCrewCommand != null)
            {
                NavigateToSyncMismatchCrewCommand.RaiseCanExecuteChanged();
            }
            if (PreviewPortageBillCommand != null)
            {
                PreviewPortageBillCommand.RaiseCanExecuteChanged();
            }
            if (ExportSummaryCommand != null)
            {
                ExportSummaryCommand.RaiseCanExecuteChanged();
            }
            if (RemoveExtraCrewCommand != null)
            {
                RemoveExtraCrewCommand.RaiseCanExecuteChanged();
            }
            // Raising the change makes the view fetch ContextMenuActions again, so its menu items
            // reflect the new state.
            RaisePropertyChanged(() => ContextMenuActions);
        }

        /// <summary>
        /// Adds two rules: a payroll year must have a value, and a period must be selected. Each
        /// rule returns its message when it fails and null when the property is valid.
        /// </summary>
        private void AddValidationRules()
        {
            AddPropertyValidation(
                () => PayrollYear,
                () =>
                {
                    return !PayrollYear.HasValue
                               ? "Payroll year is missing"
                               : null;
                });

            AddPropertyValidation(
                () => PayPeriodListSelectedItem,
                () =>
                {
                    return PayPeriodListSelectedItem == null
                               ? "Payroll period is missing."
                               : null;
                });
        }

        /// <summary>
        /// Awaiting this covers only the year lookup. The period load it starts is not awaited, so
        /// pay periods may still be loading when this returns.
        /// </summary>
        public async Task InitialiseFields(string Identifier)
        {
            await GetListOfPayPeriodList(Identifier);
        }

        /// <summary>
        /// Gets the List of Pay Period
        /// </summary>
        private async Task GetListOfPayPeriodList(string clientId)
        {
            // Nothing happens unless the _clientId field is set. The clientId argument is not used
            // in the check or in the lookup.
            if (!string.IsNullOrEmpty(_clientId))
            {
                CancellationToken token = GetCurrentCancellationToken();
                List<int> result = null;
                AddIsBusy();
                try
                {
                    // If the call is cancelled, result stays null and the else branch below runs
                    // SearchData.
                    result =
                        await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollYearsById(_clientId, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (result != null && result.Any())
                {
                    // Each bound is built from the smallest or largest returned year, using the
                    // current month and day 1. Convert.ToDateTime returns the DateTime it is given
                    // unchanged.
                    PayPeriodStartYear = Convert.ToDateTime(new DateTime(result.Min(), DateTime.Now.Month, 1));
                    PayPeriodEndYear = Convert.ToDateTime(new DateTime(result.Max(), DateTime.Now.Month, 1));
                    // A year passed in through navigation takes priority; otherwise the latest
                    // year is used. The backing field is written directly, so the change is raised
                    // by hand and the period load is started explicitly.
                    _payrollYear = _navigatedPeriodYear.HasValue ? _navigatedPeriodYear.Value : PayPeriodEndYear;
                    
                    RaisePropertyChanged(
                    () =>
                    PayrollYear);
                    // Not awaited, so the year is shown before its pay periods have loaded.
                    _ = OnPayRollYearSelectionChanged(
                                PayrollYear);
                } else
                {
                    // When no years come back, the search still runs with the current state.
                    SearchData();
                }
            }
        }

        /// <summary>
        /// Loads static payscales into _staticPayScaleItem without a busy indicator. If the call is
        /// cancelled, the field keeps its previous value.
        /// </summary>
        public async Task GetStaticPayscales()
        {
            try
            {
                _staticPayScaleItem = await base.VMService.DataService.CrewingDataserviceAPI.GetStaticPayscales(GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Reset Fields
        /// </summary>
        private void Reset()
        {
            // Clears the status and the year fields through their properties, so any logic in
            // those setters runs as well.
            StatusDescription = null;
            StatusShortCode = null;
            PayPeriodStartYear = null;
            PayPeriodEndYear = null;
            PayrollYear = null;

            if (_payperiodListSelectedItem != null)
            {
                // Cleanup is called on the selected period before the reference is dropped.
                _payperiodListSelectedItem.Cleanup();
                _payperiodListSelectedItem = null;
            }

            if (_payrollProcessTrackerList != null)
            {
                // The tracker list is cleaned up but the reference is kept. SetData later replaces
                // it with a new collection.
                _payrollProcessTrackerList.Cleanup();
            }

            if (_staticPayScaleItem != null)
            {
                _staticPayScaleItem = null;
            }

            IsGrouping = false;
        }

        /// <summary>
        /// Event handled for PayRollYear Selection Changed Event
        /// </summary>
        private async Task OnPayRollYearSelectionChanged(DateTime? payrollYear)
        {
            // All three branches end in SearchData. They differ only in what PayPeriodList holds
            // afterwards.
            if (payrollYear.HasValue && !string.IsNullOrEmpty(_clientId))
            {
                CancellationToken token = GetCurrentCancellationToken();
                List<PayrollPeriodHeader> result = null;
                AddIsBusy();

                try
                {
                    // Periods are requested for the year part of the given date only; its month
                    // and day are ignored.
                    result =
                        await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollPeriodHeader(
                            _clientId,
                            payrollYear.Value.Year, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (result != null &&
                    result.Any())
                {
                    // The old collection is emptied before it is replaced, so anything still
                    // holding a reference to it sees an empty list.
                    if (PayPeriodList != null &&
                    PayPeriodList.Any())
                    {
                        PayPeriodList.Clear();
                    }
                    PayPeriodList = new SpecialisedObservableCollection<PayrollPeriodHeaderViewModel>(
                        result.Select(
                            x => new PayrollPeriodHeaderViewModel(
                                x,
                                NavigationContext, false)));

                    // A pay id passed in through navigation selects the matching period, or null
                    // if none matches. Both navigation values are then cleared, so only the first
                    // load after navigating uses them.
                    if (!string.IsNullOrWhiteSpace(_navigatedPayId))
                    {
                        PayPeriodListSelectedItem =
                            PayPeriodList
                                .Where(x => x.PayId == _navigatedPayId)
                                .FirstOrDefault();

                        _navigatedPayId = null;
                        _navigatedPeriodYear = null;
                    }
                    else
                    {
                        // Without a navigated pay id, the first period in the order the service
                        // returned is selected.
                        PayPeriodListSelectedItem = 
                            PayPeriodList.FirstOrDefault();
                    }

                    SearchData();
                }
                else
                {
                    // An empty result or a cancelled call leaves the existing collection in place
                    // but emptied.
                    if (PayPeriodList != null)
                    {
                        PayPeriodList.Clear();
                    }

                    SearchData();
                }
            }
            else
            {
                if (PayPeriodList != null)
                {
                    PayPeriodList.Clear();
                }
                SearchData();
            }
        }

        /// <summary>
        /// Initialize and set data for Static Report Control
        /// </summary>
        private void SetData()
        {
            // A new, empty tracker collection is created for each call, replacing the old one.
            PayrollProcessTrackerList =
                new SpecialisedObservableCollection
                    <PayrollTrackerDetailWrapperViewModel>(
                        NavigationContext);

            if (SelectedPeriod != null)
            {
                // Sends the selected period through the MVVM Light messenger with the token
                // "SearchCrewDetails", so only recipients registered for that token receive it.
                Messenger.Default.Send(
                SelectedPeriod,
                "SearchCrewDetails");
            }
        }

        /// <summary>
        /// On Selected Crew CHanged
        /// </summary>
        private void OnSelectedCrewChanged(PayrollCrewSummaryResponseViewModel selectedCrew)
        {
            // In the on-board view, the crew grid's context menu is rebuilt, using the extra-crew
            // actions while the extra-crew grid is visible and the normal actions otherwise.
            if (IsCrewOnBoardDetailsViewVisible)
            {
                if (CrewViewModel != null)
                    CrewViewModel.ContextMenuActions = _isExtraCrewGridVisible ? GetContextMenuForExtraCrewActions() : GetContextMenuActions();
            }
            
            RaiseCommandChanges();
        }

        /// <summary>
        /// Raised when the multi-row selection changes, so the selected-crew sync command and the
        /// other commands re-check whether they can run.
        /// </summary>
        private void OnSelectedCrewsChanged()
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Search needs both a payroll year and a selected period, the same two values that
        /// AddValidationRules checks.
        /// </summary>
        private bool CanSearch()
        {
            return PayrollYear.HasValue && PayPeriodListSelectedItem != null;
        }
        #endregion
    }
}

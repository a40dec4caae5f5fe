/*
 * Handles the commands on the awaiting-review-in-office screen that act on the selected rows of
 * EarningDeductionList: opening crew or earning-deduction views, syncing onboard transactions for
 * one pay id, importing, and approving payrolls. Approval runs in stages.
 * GetInvalidCrewContractDetails checks the selected pay ids, and if any have invalid contracts,
 * the valid rest is kept in _validPayIdsForApproveAndProcess and a dialog is opened whose OnClosed
 * callback is ProcessValidPayPeriods; otherwise PayrollProcessAsync runs at once.
 * PayrollProcessAsync drops pay ids whose previous pay period is still open, sends the rest as one
 * batch and reports the responses. Service calls are bracketed by AddIsBusy/RemoveIsBusy and use
 * the current cancellation token.
 */
namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    #region namespace
    using System.Collections.Generic;
    using EvraTo.Framework.Common.Model.GrossPayroll;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.ViewModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Media.Animation;
    using EvraTo.Contracts.Custom.GrossPayroll;
    using EvraTo.Framework.GrossPayroll.ViewModel.Data;
    using System;
    using System.ComponentModel;
    using Framework.GrossPayroll.ViewModel.Start;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    #endregion namespace

    public partial class AwaitingReviewInOfficeViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Nothing happens when no row is passed or the row's vessel name is blank.
        /// </summary>
        private void CrewContractDetails(AwaitingReviewEarningDeductionWrapperViewModel selectedOnBoardCrew)
        {
            if (selectedOnBoardCrew != null && !string.IsNullOrWhiteSpace(selectedOnBoardCrew.VesselName))
            {
                VMService.ModuleNavigationService.GrossPayroll.OpenOnboardCrewddtailsWithNoContract(NavigationContext, selectedOnBoardCrew.VesselName);
            }
        }

        /// <summary>
        /// Sync uses the same rule as the single-vessel crew details: exactly one selected row.
        /// </summary>
        private bool CanSyncOnBoardData()
        {
            return CanOpenSingleVesselCrewDetails();
        }

        private void SyncDataFromOnboard()
        {
            // Only the first selected row's pay id is used; with no selection or a blank pay id,
            // no sync starts.
            string payId = EarningDeductionList.SelectedItems.Any() ? EarningDeductionList.SelectedItems.FirstOrDefault()?.PayId : null;
            if (!string.IsNullOrWhiteSpace(payId))
            {
                // The task is started without being awaited, so this method returns at once and
                // the task shows its own alerts.
                var result = SyncTaskFromOnboard(payId);
            }
        }

        private async Task SyncTaskFromOnboard(string payId)
        {
            // A cancelled call leaves this false, so cancellation ends in the failure alert.
            bool syncSuccess = false;
            AddIsBusy();
            var token = GetCurrentCancellationToken();
            try
            {
                syncSuccess = await VMService.DataService.GrossPayrollServiceCoreAPI.SyncTransactionsToPayroll(new SyncTransactionsToPayrollRequest()
                {
                    PayId = payId,
                    ServiceIds = null,
                    MarkInitialBalancesImported = false
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs in finally so the busy count drops even when the call throws.
                RemoveIsBusy();
            }

            if (syncSuccess)
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Success, "Onboard transactions synced successfully.");
                // Data is reloaded only after a successful sync.
                RefreshData();
            }
            else
            {
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Danger, "Onboard transactions sync failed.");
            }
        }

        private void CrewEarningDeduction()
        {
            // Uses the single SelectedItem; with none, no navigation happens.
            if (EarningDeductionList.SelectedItem != null)
            {
                Dictionary<string, object> parameters = new Dictionary<string, object> {
                            { "PayRollPeriodStartDate",StartDate },
                            { "PayRollPeriodEndDate",EndDate },
                            { "EarningDeductionItem", EarningDeductionList.SelectedItem },
                            { "Status", _payrollStatusId },
                            { "FleetId", _fleetId }
                            };
                VMService.ModuleNavigationService.GrossPayroll.NavigatePayrollStartView(parameters);
            }


        }

        private bool CanOpenSingleVesselCrewDetails()
        {
            // True only when the list has rows and exactly one is selected; two selected rows give
            // false.
            return EarningDeductionList != null && EarningDeductionList.Any() == true && EarningDeductionList.SelectedItems != null && EarningDeductionList.SelectedItemCount == 1;
        }

        private void OnItemSelectionChanges(List<AwaitingReviewEarningDeductionWrapperViewModel> selectedItems)
        {
            // A selection change re-raises the commands so their Can... checks are evaluated again
            // against the new selection.
            RaiseCommandChanges();
        }

        private void RefreshData()
        {
            // The fleet id is kept only when the selected menu item is an owner fleet; for any
            // other menu type, or no menu, it is null.
            var selectedFleetId = (_selectedMenu?.MenuItemType != EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.VesselFleet && _selectedMenu?.MenuItemType == EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.OwnerFleet) ? _selectedMenu?.Identifier : null;
            inputParameters["FleetId"] = selectedFleetId;
            if (inputParameters != null)
            {
                Refresh(inputParameters);
            }
        }

        private void PrintData()
        {
        }

        private void ViewCrewContracts()
        {
        }

        private async void ApproveTransactions()
        {
            // Runs with one or more selected rows, across any vessels.
            if (CanMultipleVesselSelection())
            {
                var requestedPayIds = EarningDeductionList.SelectedItems.Select(x => x.PayId).ToList();
                List<InvalidCrewContractResponse> invalidCrewContracts = null;
                invalidCrewContracts = await GetInvalidCrewContractDetails(requestedPayIds);

                // Null means the contract check failed and already alerted, so approval stops
                // here.
                if (invalidCrewContracts == null)
                    return;

                if (invalidCrewContracts != null && invalidCrewContracts.Any())
                {
                    // Example: selected P1, P2, P3 with P2 invalid keeps [P1, P3]; these are
                    // processed only when the dialog closes and calls ProcessValidPayPeriods.
                    _validPayIdsForApproveAndProcess = requestedPayIds.Where(x => !invalidCrewContracts.Any(y => y.PayId == x)).ToList();
                    var navigationParameter = SetInputRequest(invalidCrewContracts, ProcessValidPayPeriods);
                    VMService.ModuleNavigationService.GrossPayroll.NavigateToInvalidCrewContractDailog(NavigationContext, navigationParameter);
                }
                else
                {
                    // With no invalid contracts, all selected pay ids are processed directly,
                    // without awaiting.
                    var result = PayrollProcessAsync(requestedPayIds);
                }
            }
        }
        /// <summary>
        /// Missing start or end dates become default DateTime values; PayIds comes from the _payIds
        /// field, not from the requested list.
        /// </summary>
        private InvalidContractsNavParameter SetInputRequest(List<InvalidCrewContractResponse> invalidCrewContracts, Action processValidPayPeriods)
        {
            var navigationParameter = new InvalidContractsNavParameter();
            navigationParameter.InvalidCrewContracts = invalidCrewContracts;
            navigationParameter.IsCalledForOffsigner = false;
            navigationParameter.OnClosed = processValidPayPeriods;
            navigationParameter.PayrollPeriodStartDate = _startDate.GetValueOrDefault();
            navigationParameter.PayrollPeriodEndDate = _endDate.GetValueOrDefault();
            navigationParameter.PayIds = _payIds;
            return navigationParameter;
        }

        private async Task<List<InvalidCrewContractResponse>> GetInvalidCrewContractDetails(List<string> requestedPayIds)
        {
            List<InvalidCrewContractResponse> invalidCrewContracts = null;
            var inputParameter = new List<CrewContractParameter>();
            // One CrewContractParameter per pay id, each holding a one-item list.
            requestedPayIds.ForEach(item => inputParameter.Add(new CrewContractParameter() { PayIds = new List<string> { item } }));

            AddIsBusy();
            try
            {
                // A null service result becomes an empty list, so callers can tell "no invalid
                // contracts" (empty) from failure (null).
                invalidCrewContracts = await VMService.DataService.GrossPayrollServiceCoreAPI.GetInvalidCrewContractDetails(inputParameter, GetCurrentCancellationToken()) ?? new List<InvalidCrewContractResponse>();
            }
            catch (Exception ex)
            {
                // On any failure the alert is shown and null is returned, so approval then stops
                // without processing.
                VMService.DialogService.Alert($"An error occurred {ex.Message}");
            }
            finally
            {
                RemoveIsBusy();
            }

            return invalidCrewContracts;
        }

        public void ProcessValidPayPeriods()
        {
            // Processes the valid ids stored by the last ApproveTransactions run; the task is not
            // awaited.
            var robot = PayrollProcessAsync(_validPayIdsForApproveAndProcess);
        }

        /// <summary>
        /// Busy count is raised once here and lowered at the end; when pay ids remain, the batch
        /// call raises it again and lowers it in its own finally.
        /// </summary>
        private async Task PayrollProcessAsync(List<string> requestedPayIds)
        {
            AddIsBusy();
            var payIds = requestedPayIds;
            List<PreviousPayPeriodResponse> previousPayperiod = null;

            // With a cancelled check, previousPayperiod stays null and every pay id goes on to the
            // batch.
            if (payIds != null && payIds.Any())
            {
                try
                {
                    previousPayperiod = await this.VMService.DataService.GrossPayrollServiceCoreAPI.CheckPreviousPayPeriodClosed(payIds, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {

                }
            }

            if (previousPayperiod != null && previousPayperiod.Any())
            {
                foreach (var payPeriod in previousPayperiod)
                {
                    // payIds is the same list object as the argument, so ids are removed from the
                    // caller's list too, including _validPayIdsForApproveAndProcess. Example: [P1,
                    // P2] with P2's previous period open sends only P1 and shows one error for P2.
                    payIds.Remove(payPeriod.CurrentPayId);
                    this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Danger, $"Cannot process for pay period {payPeriod.PayName} as previous pay period is not closed.");
                }
                requestedPayIds = payIds;
            }

            // Cleared first so a result from an earlier run is never reported for this one.
            _payrollProcessRequestIds = null;
            if (requestedPayIds != null && requestedPayIds.Any())
            {
                AddIsBusy();
                try
                {
                    // All remaining pay ids go in a single batch request.
                    _payrollProcessRequestIds = await VMService.DataService.GrossPayrollServiceCoreAPI.ProcessPayrollBatch(new Contracts.Custom.GrossPayroll.PayrollProcessRequest()
                    {
                        PayperiodList = requestedPayIds,
                    }, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            if (_payrollProcessRequestIds != null && _payrollProcessRequestIds.Any())
            {
                // If any response has a LongDescription, each such one is shown as an error and
                // the success message is skipped, even when other responses carry only a
                // Description.
                if (_payrollProcessRequestIds.Any(r => !string.IsNullOrWhiteSpace(r.LongDescription)))
                {
                    foreach (var response in _payrollProcessRequestIds.Where(r => !string.IsNullOrWhiteSpace(r.LongDescription)).ToList())
                    {
                        VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Danger, response.LongDescription);
                    }
                }
                else if (_payrollProcessRequestIds.Any(r => !string.IsNullOrWhiteSpace(r.Description)))
                {
                    // Shown once, however many responses have a Description; if responses have
                    // neither text, no alert appears.
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Success, $"The process for valid payroll(s) will be complete shortly. You will get a system notification once it is processed.");
                }
            }
            else
            {
                // Reached for a null or empty result, including when every id was removed by the
                // previous-period check or the batch call was cancelled.
                VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Danger, "Payroll process failed.");
            }
            RemoveIsBusy();
        }

        private bool CanMultipleVesselSelection()
        {
            // Any number of selected rows is accepted, unlike the single-row checks.
            return EarningDeductionList != null && EarningDeductionList.SelectedItems != null && EarningDeductionList.SelectedItems.Any();
        }

        private void ImportOnBoardTrx()
        {
            var template = new ImportPayrollTemplate();
            // Started with a new template and not awaited.
            var result = ImportAsync(template);
        }

        private bool CanImportOnBoardTrx()
        {
            // Requires exactly one selected row, and that row must not have IsVesselOnboard set to
            // true.
            return EarningDeductionList != null && EarningDeductionList.Any() && EarningDeductionList.SelectedItems != null && EarningDeductionList.SelectedItemCount == 1 && !EarningDeductionList.SelectedItems.Any(x => x.IsVesselOnboard == true);
        }
    }


}

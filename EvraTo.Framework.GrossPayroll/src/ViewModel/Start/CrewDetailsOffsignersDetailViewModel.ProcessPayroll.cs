/*
 * Runs the actions that start from the selection in the offsigner crew grid: onboard sync,
 * navigation to the start view and to the transaction summary, onboard import, and batch payroll
 * processing. The async actions wrap their service call in AddIsBusy and RemoveIsBusy, ignore
 * cancellation, and report the outcome with an alert. Processing is split into two steps.
 * ApproveAndProcessPayrolls fills _payrollProcessRequest, and ProcessPayrollAsync reads it, checks
 * previous pay periods and stores the returned job IDs in _payrollProcessRequestIds. The queue
 * notification handler later matches those IDs to reload the screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public partial class CrewDetailsOffsignersDetailViewModel
    {
        /// <summary>
        /// Syncs the onboard transactions of the selected row's pay period into the payroll.
        /// </summary>
        private void SyncDataFromOnboard()
        {
            // The first selected row supplies the pay ID. With no selection, or a blank pay ID,
            // nothing is synced.
            string payId = OffsignerCrewList.SelectedItems.Any() ? OffsignerCrewList.SelectedItems.FirstOrDefault()?.PayId : null;
            if (!string.IsNullOrWhiteSpace(payId))
            {
                // The sync is not awaited, so the command returns at once and SyncTaskFromOnboard
                // reports its own outcome.
                _ = SyncTaskFromOnboard(payId);
            }
        }

        private async Task SyncTaskFromOnboard(string payId)
        {
            // Stays false on cancellation, so a cancelled sync is reported as a failure.
            bool syncSuccess = false;
            AddIsBusy();
            try
            {
                syncSuccess = await VMService.DataService.GrossPayrollServiceCoreAPI.SyncTransactionsToPayroll(new SyncTransactionsToPayrollRequest()
                {
                    PayId = payId,
                    ServiceIds = null,
                    MarkInitialBalancesImported = false
                }, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Running this in finally balances AddIsBusy even when the call throws, so the
                // busy state is always released.
                RemoveIsBusy();
            }

            if (syncSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Onboard transactions synced successfully.");
                // The grid reloads only after a successful sync, so it shows the newly synced
                // transactions.
                RefreshData();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Danger, "Onboard transactions sync failed.");
            }
        }

        /// <summary>
        /// Opens the payroll start view on the selected crew row, with the same keys the awaiting
        /// review screen passes.
        /// </summary>
        private void CrewEarningDeduction()
        {
            // This reads SelectedItem rather than SelectedItems, and does nothing when no row is
            // selected.
            if (OffsignerCrewList.SelectedItem != null)
            {
                // Status is the string key held in _payrollStatusId, not the enum, and FleetId is
                // the fleet from the last refresh.
                Dictionary<string, object> parameters = new Dictionary<string, object> {
                    { "PayRollPeriodStartDate", StartDate },
                    { "PayRollPeriodEndDate", EndDate },
                    { "EarningDeductionItem", OffsignerCrewList.SelectedItem },
                    { "Status", _payrollStatusId },
                    { "FleetId", _fleetId }
                };
                VMService.ModuleNavigationService.GrossPayroll.NavigatePayrollStartView(parameters);
            }
        }

        private void ViewCrewContracts()
        {
        }

        /// <summary>
        /// Processes the payroll of the selected crew: extra crew, and crew with a contract.
        /// </summary>
        private void ApproveAndProcessPayrolls()
        {
            if (CanMultipleVesselSelection())
            {
                // This is true only when every selected row is extra crew. A single contracted row
                // among them keeps the previous-period check.
                bool isWithoutContract = OffsignerCrewList.SelectedItems.All(x => x.IsExtraCrew == true);
                // Rows that are neither extra crew nor have a contract ID are left out of both
                // lists. PayperiodList is made distinct but CrewList is not, so three rows in one
                // period give one pay ID and three header IDs.
                _payrollProcessRequest = new PayrollProcessRequest
                {
                    PayperiodList = OffsignerCrewList.SelectedItems.Where(x => x.IsExtraCrew == true || !string.IsNullOrWhiteSpace(x.ContractId)).Select(x => x.PayId).Distinct().ToList(),
                    CrewList = OffsignerCrewList.SelectedItems.Where(x => x.IsExtraCrew == true || !string.IsNullOrWhiteSpace(x.ContractId))
                                                              .Select(x => x.PeriodTransactionHeaderId).ToList(),
                    IsOffSigners = true
                };
                _ = ProcessPayrollAsync(isWithoutContract);
            }
        }

        /// <summary>
        /// Sends the prepared process request. Extra crew alone (no contract) skip the check that
        /// the previous pay period is closed, as editing their opening balance does.
        /// </summary>
        private async Task ProcessPayrollAsync(bool isWithoutContract)
        {
            // If the filter above removed every selected row, the list is empty and processing
            // stops here with a warning.
            if (_payrollProcessRequest == null || _payrollProcessRequest.PayperiodList == null || !_payrollProcessRequest.PayperiodList.Any())
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Payroll process failed.");
                return;
            }

            List<PreviousPayPeriodResponse> previousPayperiod = null;
            // Only a selection made up entirely of extra crew skips the closed-period check.
            if (!isWithoutContract)
            {
                AddIsBusy();
                try
                {
                    previousPayperiod = await VMService.DataService.GrossPayrollServiceCoreAPI.CheckPreviousPayPeriodClosed(_payrollProcessRequest.PayperiodList, GetCurrentCancellationToken());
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
                // One warning is shown for each unclosed previous period, and nothing is processed
                // if any are found.
                foreach (var payPeriod in previousPayperiod)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, $"Cannot process for pay period {payPeriod.PayName} as previous pay period is not closed.");
                }
                return;
            }

            // Cleared before the call, so a notification from an earlier run cannot match this one.
            _payrollProcessRequestIds = null;
            AddIsBusy();
            try
            {
                // Each returned Lookup carries a job ID in Description.
                // RefreshAfterQueuingProcessCompleted matches that ID against later queue
                // responses.
                _payrollProcessRequestIds = await VMService.DataService.GrossPayrollServiceCoreAPI.ProcessPayrollBatch(_payrollProcessRequest, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (_payrollProcessRequestIds != null && _payrollProcessRequestIds.Any())
            {
                // Only the first entry's LongDescription is checked. Non-blank text is shown as a
                // warning in place of the queued message.
                if (!string.IsNullOrWhiteSpace(_payrollProcessRequestIds.FirstOrDefault().LongDescription))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, _payrollProcessRequestIds.FirstOrDefault().LongDescription);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "The payroll process will be complete shortly. You will get a system notification once it is processed.");
                }
            }
            else
            {
                // This is also reached after a cancelled call, because the ID list then stays
                // null.
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Payroll process failed.");
            }
        }

        /// <summary>
        /// Opens the transaction summary of the selected row's pay period.
        /// </summary>
        private void EarnDeductSummary()
        {
            // Both dates are needed to build the period label passed to the summary view.
            if (StartDate.HasValue && EndDate.HasValue && OffsignerCrewList.SelectedItem != null)
            {
                // The label is both dates in dd MMM yyyy form, joined by " - ". Vessel and
                // currency come from the same selected row as the pay ID.
                VMService.ModuleNavigationService.GrossPayroll.NavigateVesselTransactionSummary(NavigationContext, OffsignerCrewList.SelectedItem.PayId,
                     StartDate.Value.ToString("dd MMM yyyy") + " - " + EndDate.Value.ToString("dd MMM yyyy"), OffsignerCrewList.SelectedItem.VesId, OffsignerCrewList.SelectedItem.CurrencyId);
            }
        }

        private void ImportOnBoardTrx()
        {
            // A new template instance is passed on each import, and the task is not awaited.
            _ = ImportAsync(new ImportPayrollTemplate());
        }

        /// <summary>
        /// Import is allowed only for a single selected row whose vessel is not flagged as onboard.
        /// </summary>
        private bool CanImportOnBoardTrx()
        {
            // Exactly one row must be selected. A row with IsVesselOnboard set to true blocks the
            // import, while null or false does not.
            return OffsignerCrewList != null && OffsignerCrewList.Any() && OffsignerCrewList.SelectedItems != null && OffsignerCrewList.SelectedItemCount == 1 && !OffsignerCrewList.SelectedItems.Any(x => x.IsVesselOnboard == true);
        }
    }
}

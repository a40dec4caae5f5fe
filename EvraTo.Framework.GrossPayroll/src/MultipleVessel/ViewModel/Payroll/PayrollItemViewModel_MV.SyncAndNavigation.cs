/*
 * Handles one pay period of the payroll detail screen: it syncs onboard transactions, checks
 * whether payroll commands may run, opens related payroll views, validates and confirms a pay
 * period reset, and downloads or regenerates payslips. Most members read the shared `_tempobj`
 * client setup and `PayPeriodListSelectedItem`, and the enable checks also read `_status` and the
 * selected crew row. Navigation methods pass a dictionary of named values, or a
 * `GrossPayrollNavParameter`, to the module navigation service, so the key strings must match what
 * the target view reads. Each awaited service call is wrapped in `AddIsBusy` and `RemoveIsBusy`,
 * with the remove in `finally` so the busy count is released on every path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.GrossPayroll;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Contracts.Custom.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public partial class PayrollItemViewModel_MV : DetailViewModel<ClientSetUpResponseViewModel>
    {
        #region Private Methods

        /// <summary>
        /// Sends one sync request for the pay id, with `ServiceIds` left null, and shows an outcome
        /// alert. Only `OperationCanceledException` is caught, and a cancelled call leaves
        /// `syncSuccess` false, so the failure alert appears. Any other exception still releases
        /// the busy state in `finally`, then propagates without an alert.
        /// </summary>
        private async Task SyncFromOnboard(string payId, bool markInitialBalancesImported)
        {
            bool syncSuccess = false;
            #region CreateRequest
            AddIsBusy();
            // The token is taken before the call so the user can cancel the request while it is in
            // flight.
            var token = GetCurrentCancellationToken();
            try
            {
                syncSuccess = await VMService.DataService.GrossPayrollServiceCoreAPI.SyncTransactionsToPayroll(new SyncTransactionsToPayrollRequest
                {
                    PayId = payId,
                    ServiceIds = null,
                    MarkInitialBalancesImported = markInitialBalancesImported
                }, token);
                #endregion
            }
            catch (OperationCanceledException ex)
            {
                //Request cancelled by user, ignore the error.
                Debug.WriteLine("Sync transactions to payroll request cancelled");
            }
            finally
            {
                RemoveIsBusy();            
            }
            if (syncSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Onboard transactions synced successfully.");
                // Reloads the screen from the current client setup so the newly synced
                // transactions show up.
                Refresh(_tempobj);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Onboard transactions sync failed.");
            }            
        }

        private bool CanPostToAccounts()
        {
            // A whitespace-only accounting company id counts as missing, so posting stays
            // disabled.
            return _tempobj != null && !string.IsNullOrWhiteSpace(_tempobj.AccountingCompanyId);
        }

        /// <summary>
        /// Does nothing unless both a client setup and a pay period are selected. Keys built with
        /// `nameof` take the property name, so `VesselName` and `PayId` change if those properties
        /// are renamed, while the literal keys do not.
        /// </summary>
        private void NavigatePostToAccount()
        {
            if (_tempobj != null && PayPeriodListSelectedItem != null)
            {
                Dictionary<string, object> inputParam = new Dictionary<string, object>()
                {
                    {nameof(_tempobj.VesselName), _tempobj.VesselName},
                    {"VesselId", _tempobj.VesselIdentifier},
                    {"Currency", VesselCurrency},
                    {"CoyId", _tempobj.AccountingCompanyId},
                    {nameof(PayPeriodListSelectedItem.PayId), PayPeriodListSelectedItem.PayId},
                    {"ChartHeaderId", _tempobj.ChartHeaderIdentifier},
                    {"PayRollPeriodStartDate", PayPeriodListSelectedItem.PayPeriodStartDate},
                    {"PayRollPeriodEndDate", PayPeriodListSelectedItem.PayPeriodEndDate},
                    {"PayPeriodName", PayPeriodListSelectedItem.PayName}
                };
                VMService.ModuleNavigationService.GrossPayroll.NavigatePostToAccountView_MV(NavigationContext, inputParam);
            }
        }

        /// <summary>
        /// Passes the whole client setup object under `ClientDetail`. Unlike the other navigations
        /// here, this call takes no `NavigationContext`.
        /// </summary>
        private void NavigatePostAllotments()
        {
            if (_tempobj != null)
            {
                Dictionary<string, object> inputParam = new Dictionary<string, object>()
                {
                    {"ClientDetail", _tempobj },
                    {"AccountCompanyName", AccountingCompany },
                    {"PayRollPeriodStartDate", PayPeriodListSelectedItem.PayPeriodStartDate },
                    {nameof(PayFrequency), PayFrequency }
                };
                VMService.ModuleNavigationService.GrossPayroll.NavigatePostAllotmentView_MV(inputParam);
            }
        }

        /// <summary>
        /// Opens the crew include/exclude view for the selected period, passing the client's active
        /// flag as `Status` and the crew list access right.
        /// </summary>
        private void NavigateCrewExcludeInclude()
        {
            if (_tempobj != null && PayPeriodListSelectedItem != null)
            {
                Dictionary<string, object> inputParam = new Dictionary<string, object>()
                {
                    {"ClientId", _tempobj.ClientIdentifier},
                    {"PayRollPeriodStartDate", PayPeriodListSelectedItem.PayPeriodStartDate},
                    {"PayRollPeriodEndDate", PayPeriodListSelectedItem.PayPeriodEndDate},
                    {"Status", _tempobj.IsActive },
                    {nameof(PayPeriodListSelectedItem.PayId), PayPeriodListSelectedItem.PayId },
                    { nameof(HasCrewListAccess), HasCrewListAccess }
                };
                VMService.ModuleNavigationService.GrossPayroll.NavigateCrewExcludeIncludeNavigationView_MV(NavigationContext, inputParam);
            }
        }

        /// <summary>
        /// With a mismatch count above zero, this is true outright when post-to-account does not
        /// apply to the payroll. Otherwise the tracker list must exist and contain a Cancelled
        /// entry, and the first such entry must not be completed. For example, count 2 with a
        /// Cancelled entry where `IsCompleted` is false gives true, and the same entry completed
        /// gives false. `Any` is checked first, so `FirstOrDefault` never returns null there.
        /// </summary>
        private bool CanNavigateToSyncMismatchCrew()
        {
            return IncludeExcludeCrewSummary != null &&
                IncludeExcludeCrewSummary.MismatchedCrewCount > 0 &&
                (!_isPostToAccountApplicableForPayroll ? true : (PayrollProcessTrackerList is null ? false : PayrollProcessTrackerList.Any(x => x.PalIdStatus == PayrollStatus.Cancelled.GetKeyValue()) &&
                        !PayrollProcessTrackerList.FirstOrDefault(x => x.PalIdStatus == PayrollStatus.Cancelled.GetKeyValue()).IsCompleted
                ));
        }

        /// <summary>
        /// Opens the mismatch sync dialog for the vessels that had started before the period ended.
        /// </summary>
        private void NavigateToSyncMismatchCrew()
        {
            if (_tempobj != null && PayPeriodListSelectedItem != null)
            {
                Dictionary<string, object> inputParam = new Dictionary<string, object>()
                {
                    {"ClientId", _tempobj.ClientIdentifier},
                    {"PayRollPeriodStartDate", PayPeriodListSelectedItem.PayPeriodStartDate},
                    {"PayRollPeriodEndDate", PayPeriodListSelectedItem.PayPeriodEndDate},
                    {"Status", _tempobj.IsActive },
                    {"VesselId", _tempobj.VesselDetails.Where(cv => cv.StartDate == null || cv.StartDate < PayPeriodListSelectedItem.PayPeriodEndDate ).Select(v => v.VesselIdentifier).ToList()},
                    {nameof(PayPeriodListSelectedItem.PayId), PayPeriodListSelectedItem.PayId },
                };
                VMService.ModuleNavigationService.GrossPayroll.NavigateToSyncMismatchCrewDialogView_MV(NavigationContext, inputParam);
            }
        }

        /// <summary>
        /// An async void handler: the server first validates whether the selected period can be
        /// reset, and the result decides which branch runs.
        /// </summary>
        private async void ResetPayrollPeriod()
        {
            CancellationToken token = GetCurrentCancellationToken();
            UpdateResponse<List<PayrollPeriodResetCrewDetails>> result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.GrossPayrollServiceCoreAPI.ValidatePayrollPeriodForReset(PayPeriodListSelectedItem.PayId, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // A null result, or one without a `RecordsAffected` value, sends the flow to the reset
            // confirmation in the else branch.
            if (result != null && result.RecordsAffected is not null)
            {
                // A non-empty crew list means some crew block the reset, so those crew are shown
                // in a validation error dialog instead of resetting.
                if (this.PayPeriodListSelectedItem is not null && (result.RecordsAffected != null && result.Result is not null) && result.Result.Any())
                {
                    // Replaces any earlier list on the instance with the `PpcId` of each crew
                    // returned for this period.
                    _excludeCrewPpcIdList = result.Result.Select(x => x.PpcId).ToList();
                    SpecialisedObservableCollection<PayrollPeriodResetCrewDetailsViewModel> excludeList = new SpecialisedObservableCollection<PayrollPeriodResetCrewDetailsViewModel>();
                    excludeList.AddRange(result.Result.Select(x => new PayrollPeriodResetCrewDetailsViewModel(x, NavigationContext)));
                    Dictionary<string, object> inputParameter = new()
                    {
                        { "PayId",  this.PayPeriodListSelectedItem.PayId},
                        { "ExcludedCrewList", excludeList}
                    };
                    VMService.ModuleNavigationService.GrossPayroll.NavigateToResetPayPeriodValidationErrorDialogView_MV(NavigationContext, inputParameter);
                }
                else if (result.RecordsAffected.HasValue && result.RecordsAffected.Value == 1 && result.Result is null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "The pay period cannot be reset as the next month pay period is already closed.");
                }

            }
            else
            {
                ResetPayPeriod(true);
            }
        }

        /// <summary>
        /// Does nothing when the flag is false, or when the global warning text is null, empty or
        /// whitespace. The `?.` also covers missing global settings.
        /// </summary>
        private void ResetPayPeriod(bool resetPayPeriod)
        {
            if (resetPayPeriod)
            {
                string resetpayPeriodList = VMService.ModuleService.GlobalSettings?.PayrollResetPayPeriodWarning;
                if (!string.IsNullOrWhiteSpace(resetpayPeriodList))
                {

                    DialogParameters dialogParameters = new DialogParameters
                    {
                        OkButtonContent = "Yes",
                        CancelButtonContent = "No",
                        Content = "Following events will take place on resetting the crew. Do you wish to proceed?\n\n" + Convert.ToString(resetpayPeriodList),
                        Closed = async response =>
                    {
                        // `response` is a nullable bool, so closing the dialog without answering,
                        // or choosing No, skips the reset. Only an explicit Yes runs it.
                        if (response.HasValue && response.Value)
                        {
                            await ResetCrewInPayroll(true);
                        }
                    }
                    };
                    VMService.DialogService.Confirm(dialogParameters);
                }
            }
        }

        private void NavigateAddEditCrewInitialBalance()
        {
            // Navigation still happens when `Entity` is null. In that case `SharedObject` is null
            // and `ClientName` is empty.
            if (_tempobj != null && PayPeriodListSelectedItem != null)
            {
				PayrollSummaryRequest payrollSummaryRequest = null;
				if (PayPeriodListSelectedItem != null && _tempobj != null && _tempobj.Entity != null)
                {
                    payrollSummaryRequest = new PayrollSummaryRequest()
					{
						FromDate = PayPeriodListSelectedItem.PayPeriodStartDate,
						ToDate = PayPeriodListSelectedItem.PayPeriodEndDate,
						PayId = PayPeriodListSelectedItem.PayId,
						TransactionMonth = PayPeriodListSelectedItem.PayPeriodStartDate,
						StatusId = PayPeriodListSelectedItem.PalIdStatus,
						ClientId = _tempobj.Entity.ClientIdentifier,
						VesselId = _tempobj.Entity.VesselIdentifier
					};
                }

                GrossPayrollNavParameter grossPayrollNavParameter = new GrossPayrollNavParameter()
                {
					SharedObject = payrollSummaryRequest,
                    ClientSetupId = _clientId,
                    VesselName = _tempobj.VesselName,
                    PayDays = PayPeriodListSelectedItem != null ? PayPeriodListSelectedItem.PayDays : 0,
                    ClientName = (_tempobj != null && _tempobj.Entity != null) ? _tempobj.Entity.ClientName : string.Empty,
                    HasCrewListAccess = HasCrewListAccess
                };
                VMService.ModuleNavigationService.GrossPayroll.NavigateAddEditCrewInitialBalanceByCrewId_MV(NavigationContext, grossPayrollNavParameter);
            }
        }

        /// <summary>
        /// Downloads a payslip document by identifier. The `EtxId` is one of two fixed codes,
        /// chosen by whether the payslip is for one crew member or for the whole period.
        /// </summary>
        private async void DownloadPayslipForPeirodByIdentifier(string identifier, bool isForCrew, bool isMultipleFiles,CancellationToken token)
        {
            string path = null;
            var request = new DownloadDocumentRequest()
            {
                EttId = identifier,
                EtxId = isForCrew ? "GLAS00000119" : "GLAS00000118"
            };
            AddIsBusy();
            try
            {
                // A cancelled download leaves `path` null, so nothing is opened afterwards.
                path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(request, null, token);
            }
            catch (OperationCanceledException ex)
            {
                //Request cancelled by user, ignore the error.
                Debug.WriteLine("My documents search request cancelled");
            }
            finally
            {
                RemoveIsBusy();                
            }
            // Only single-file requests open the file and confirm. For multi-file requests, the
            // method downloads and shows no alert.
            if (!isMultipleFiles)
            {
                if (!string.IsNullOrWhiteSpace(path))
                {
                    Process.Start(path);
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Payslip downloaded successfully.");
                }
            }
        }

        private async void PushAllotmentToAPS()
        {
        }

        private bool CanPushAllotment()
        {
            // Requires a non-blank pay id and a period status of Payment or Allotment.
            return PayPeriodListSelectedItem != null &&
                   !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId) &&
                   (_status == PayrollStatus.Payment || _status == PayrollStatus.Allotment);
        }

        private bool CanRegenerateCrewPayslip()
        {
            // Enabled only when a crew row is selected and that crew's status is Completed.
            if (CheckCrewSelected())
            {
                PayrollStatus? selectedCrewStatus;
                selectedCrewStatus = GetSelectedCrewStatus();
                return selectedCrewStatus == PayrollStatus.Completed;
            }
            return false;
        }

        private async void RegenerateCrewPayslip()
        {
            // Repeats the Completed check on the crew grid's selected row, comparing key values,
            // then creates the post-payment crew payslip.
            if (CrewViewModel.GetCrewGridListSelectedItem().PaymentStatusId == PayrollStatus.Completed.GetKeyValue())
            {
                await CreatePayslip(this.PayPeriodListSelectedItem.PayId, CrewViewModel.GetCrewGridListSelectedItem().CrewId, PayslipGenerationStage.PostPaymentCrew);
            }
        }

        private async void RegeneratePayPeriodPayslip()
        {
            if (this.PayPeriodListSelectedItem != null)
            {
                List<CloudDocumentSearchResponse> cloudResult = null;
                try
                {
                    // A cancelled lookup exits silently without showing an alert.
                    cloudResult = await GetPayPeriodPayslipFromCloudByPayId(cloudResult);
                }
                catch (OperationCanceledException)
                {
                    return;
                }
                // Regeneration happens only when the cloud search returns at least one document.
                // An empty or null result shows the not-found error.
                if (cloudResult != null && cloudResult.Any())
                {
                    var existingPayPeriodPayslipEttId = cloudResult.Where(y => y.MatchedId == PayPeriodListSelectedItem.PayId && y.DocumentCategory == DocumentCategory.Payroll).Select(x => x.CloudDocumentIdentifier).FirstOrDefault();
                    await CreatePayslip(this.PayPeriodListSelectedItem.PayId, null, PayslipGenerationStage.PostPaymentPeriod);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Existing pay period payslip not found.");
                }
            }
        }

        private bool CanViewCrewPayslip()
        {
            if (CheckCrewSelected())
            {
                PayrollStatus? selectedCrewStatus = GetSelectedCrewStatus();
                return CheckCrewStatusForCrewPayslipWithoutPassword(selectedCrewStatus);
            }
            return false;
        }

        /// <summary>
        /// Blocks only the Payment and Recalculate statuses. A null status passes, because null is
        /// unequal to both.
        /// </summary>
        private bool CheckCrewStatusForCrewPayslipWithoutPassword(PayrollStatus? crewStatus)
        {
            return crewStatus != PayrollStatus.Payment &&
                   crewStatus != PayrollStatus.Recalculate;
        }

        /// <summary>
        /// Takes the crew from the crew grid when the onboard details view is visible, and from the
        /// earning/deduction list otherwise. The matching exclude check must pass before the
        /// password-free payslip is created.
        /// </summary>
        private async void ViewCrewPayslipWithoutPassword()
        {
            if (IsCrewOnBoardDetailsViewVisible)
            {
                if (CrewGridListSelectedItemExcludeCheck() && this.PayPeriodListSelectedItem != null)
                {
                    await CreatePayslip(this.PayPeriodListSelectedItem.PayId, CrewViewModel.GetCrewGridListSelectedItem().CrewId, PayslipGenerationStage.PostPaymentCrewWP);
                }
            }
            else
            {
                if (EarningDeductionListSelectedItemExcludeCheck() && this.PayPeriodListSelectedItem != null)
                {
                   await CreatePayslip(this.PayPeriodListSelectedItem.PayId, GetEarningDeductionListSelectedItem().CrewId, PayslipGenerationStage.PostPaymentCrewWP);
                }
            }
        }

        /// <summary>
        /// Creates the password-free payslip for the whole period, so no crew id is passed.
        /// </summary>
        private async void ViewPeriodPayslipWithoutPassword()
        {
            if (this.PayPeriodListSelectedItem != null)
            {
                await CreatePayslip(this.PayPeriodListSelectedItem.PayId, null, PayslipGenerationStage.PostPaymentPeriodWP);
            }
        }

        private bool CanRollbackOffsigner()
        {
            // The period status must be set and must not be InProgress, Completed or Cancelled,
            // and a crew row must be selected.
            if (CheckCrewSelected() && _status.HasValue &&
                _status.Value != PayrollStatus.InProgress && _status.Value != PayrollStatus.Completed && _status.Value != PayrollStatus.Cancelled)
            {
                PayrollStatus? selectedCrewStatus;
                selectedCrewStatus = GetSelectedCrewStatus();
                if (IsCrewOnBoardDetailsViewVisible)
                {
                    // A null `IsLeaver` counts as false. For example, a period in Payment with a
                    // leaver whose crew status is Completed enables the rollback.
                    return CrewViewModel.GetCrewGridListSelectedItem().IsLeaver.GetValueOrDefault() &&
                        CheckCrewStatusForRollbackOffsigner(selectedCrewStatus);
                }
                else
                {
                    return GetEarningDeductionListSelectedItem().IsLeaver.GetValueOrDefault() &&
                        CheckCrewStatusForRollbackOffsigner(selectedCrewStatus);
                }
            }
          
            return false;
        }

        /// <summary>
        /// Static because it depends only on its argument. The crew itself must be InProgress or
        /// Completed to be rolled back.
        /// </summary>
        private static bool CheckCrewStatusForRollbackOffsigner(PayrollStatus? crewStatus)
        {
            return crewStatus == PayrollStatus.InProgress || crewStatus == PayrollStatus.Completed;
        }

        #endregion

    }
}

/*
 * Partial view-model logic that drives the payroll item screen's sync, navigation, reset and
 * payslip commands. The Can… predicates gate commands on the loaded client record `_tempobj`, the
 * selected pay period, `_status` and the selected rows in whichever crew grid is visible. The
 * action methods either build string-keyed parameter dictionaries for the GrossPayroll navigation
 * service or call the gross payroll and document APIs. Every service call is wrapped in an
 * AddIsBusy/RemoveIsBusy pair, with RemoveIsBusy in a finally block, and a cancelled call is
 * caught and swallowed. Success and error alerts are raised only after the busy indicator is
 * cleared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.ResourcesModules.GrossPayroll;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Module;
using System.Diagnostics;
using EvraTo.Framework.Common.ModuleNavigation.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public partial class PayrollItemViewModel : DetailViewModel<ClientSetUpResponseViewModel> 
    {
        /// <summary>
        /// Opens the crew transaction details dialog for the current vessel and pay period. When
        /// isForSelectedCrew is true and syncing is allowed, the non-excluded selected rows of the
        /// visible grid (crew onboard grid or earning/deduction list) supply a comma-wrapped SetId
        /// filter. Otherwise ServiceIds is passed as null.
        /// </summary>
        private void NavigateCrewOnboardTransactionDetails(bool isForSelectedCrew)
        {
            string selectedCrewServiceIds = null;

            // Only the selected-crew path builds a filter. NavigateToPendingSyncOnboard passes
            // false and always sends a null ServiceIds.
            if (isForSelectedCrew)
            {
                if (IsCrewOnBoardDetailsViewVisible)
                {
                    if (CanSyncSelectedCrewFromOnboardToPayroll())
                    {
                        List<String> crewServiceIdsForSelectedSetId = CrewViewModel.SelectedItems.Where(crew => !crew.IsExcluded && !String.IsNullOrWhiteSpace(crew.SetId)).Select(crew => crew.SetId).ToList();
                        // Wraps the joined ids in leading and trailing commas. For example, SetIds
                        // "A1" and "B2" become ",A1,B2,". An empty selection gives null rather
                        // than ",,".
                        selectedCrewServiceIds = crewServiceIdsForSelectedSetId != null && crewServiceIdsForSelectedSetId.Any() ? "," + String.Join(",", crewServiceIdsForSelectedSetId) + "," : null;
                    }
                }
                else
                {
                    if (CanSyncSelectedCrewFromOnboardToPayroll())
                    {
                        // Same filter as above, but read from the earning/deduction list because
                        // the crew onboard details view is hidden.
                        List<String> crewServiceIdsForSelectedSetId = EarningDeductionList.SelectedItems.Where(crew => !crew.IsExcluded && !String.IsNullOrWhiteSpace(crew.SetId)).Select(crew => crew.SetId).ToList();
                        selectedCrewServiceIds = crewServiceIdsForSelectedSetId != null && crewServiceIdsForSelectedSetId.Any() ? "," + String.Join(",", crewServiceIdsForSelectedSetId) + "," : null;                        
                    }
                }
            }


            // Status and ServiceIds may be null here. PayId and the description are
            // null-propagated when no pay period is selected.
            Dictionary<string, object> inputParameters = new Dictionary<string, object>
            {
                { "VesselId", _tempobj.VesselIdentifier},
                { "VesselName", _tempobj.VesselName},
                { "PayId", PayPeriodListSelectedItem?.PayId },
                { "PayPeriodDescription", PayPeriodListSelectedItem?.PayPeriodStartAndEndDate },
                { "Currency", VesselCurrency },
                { "Status", _status },
                { "ServiceIds", selectedCrewServiceIds }
            };
            VMService.ModuleNavigationService.GrossPayroll.NavigateToCrewTransactionDetailsDialogView(NavigationContext, inputParameters);
        }
        /// <summary>
        /// Allows a selected-crew sync only when three conditions hold: the payroll status is in an
        /// allowed set, a pay period with a non-blank PayId is selected, and the visible grid has
        /// at least one selected row with none excluded. For example, status PayrollGenerated with
        /// two selected crew, one of them excluded, returns false.
        /// </summary>
        private bool CanSyncSelectedCrewFromOnboardToPayroll()
        {
            bool result = false;

            // A null status leaves result false, so the later && checks cannot turn it true.
            if (_status != null)
            {
                switch (_status)
                {
                    // These statuses fall through to a single assignment. Any other status, such
                    // as Initialbalance, keeps result false.
                    case PayrollStatus.New:
                    case PayrollStatus.CrewOnboard:
                    case PayrollStatus.PayrollGenerated:
                    case PayrollStatus.PayCorrected:
                    case PayrollStatus.PayEditAndUpdate:
                    case PayrollStatus.CrewPaySlipGenerated:
                        result = true;
                        break;
                }
            }

            result = result && PayPeriodListSelectedItem != null && !String.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId);

            // Which grid is checked follows the same visibility flag that
            // NavigateCrewOnboardTransactionDetails uses to read the ids, so the check and the
            // read look at the same selection.
            if (IsCrewOnBoardDetailsViewVisible)
            {
                // Selection must be non-empty and fully non-excluded. A single excluded row blocks
                // the whole sync.
                result = result && CrewViewModel != null && CrewViewModel.SelectedItems != null && CrewViewModel.SelectedItems.Any()
                                && CrewViewModel.SelectedItems.All(crew => !crew.IsExcluded);
            }
            else
            {
                result = result && EarningDeductionList != null && EarningDeductionList.SelectedItems != null && EarningDeductionList.SelectedItems.Any()
                                && EarningDeductionList.SelectedItems.All(crew => !crew.IsExcluded);
            }

            return result;
        }
        private void SyncSelectectedCrewFromOnboardToPayroll()
        {
            NavigateCrewOnboardTransactionDetails(true);
        }

        /// <summary>
        /// Before syncing onboard transactions, asks whether initial balances were left unsubmitted
        /// for the period, unless `_isInitialRolloverAlreadyImported` is already set. If they were,
        /// the user must confirm there is nothing to import. Yes syncs with
        /// MarkInitialBalancesImported set to true. No removes the busy flag and returns without
        /// syncing.
        /// </summary>
        private async Task CheckInitialBalanceSubmissionAndSyncTaskFromOnboard(string payId)
        {
            if (!_isInitialRolloverAlreadyImported)
            {
                AddIsBusy();
                var token = GetCurrentCancellationToken();

                try
                {
                    // Asks the server about the selected pay period's PayId. A true result means
                    // the initial balances were not submitted.
                    var initialFileNotImported = await this.VMService.DataService.GrossPayrollServiceCoreAPI.CheckInitialBalancesNotSubmittedByMaster(PayPeriodListSelectedItem.PayId, token);
                    if (initialFileNotImported)
                    {
                        var dialogParameters = new DialogParameters()
                        {
                            OkButtonContent = "Yes",
                            CancelButtonContent = "No",
                            Content = "The initial balances excel yet not uploaded for the current period. Are you sure there is no initial balances to import against action 'Initial Balance File Import'?",
                            Closed = async (response) =>
                            {
                                if (response.HasValue && response.Value)
                                {
                                    // Passing true tells the sync request to record the initial
                                    // balances as imported along with the transactions.
                                    await SyncFromOnboard(payId, markInitialBalancesImported: true);
                                }
                                else
                                {
                                    // On No, nothing is synced. This extra RemoveIsBusy is the
                                    // only cleanup on this path before returning.
                                    RemoveIsBusy();
                                    return;
                                }
                            }
                        };

                        this.VMService.DialogService.Confirm(dialogParameters);
                    }
                    else
                    {
                        await SyncFromOnboard(payId, markInitialBalancesImported: false);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            else
            {
                // With the rollover already imported, the check is skipped and the flag is not
                // set.
                await SyncFromOnboard(payId, markInitialBalancesImported: false);
            }
        }

        /// <summary>
        /// Sends one SyncTransactionsToPayroll request for the whole pay period, with ServiceIds
        /// null so no crew filter is applied. On success it shows a confirmation and reloads the
        /// screen via Refresh(_tempobj). Otherwise it shows an error.
        /// </summary>
        private async Task SyncFromOnboard(string payId, bool markInitialBalancesImported)
        {
            // Starts false, so any path that does not get a true response from the API ends in the
            // error alert.
            bool syncSuccess = false;

            AddIsBusy();
            var token = GetCurrentCancellationToken();
            try
            {
                syncSuccess = await this.VMService.DataService.GrossPayrollServiceCoreAPI.SyncTransactionsToPayroll(new SyncTransactionsToPayrollRequest
                {
                    PayId = payId,
                    ServiceIds = null,
                    MarkInitialBalancesImported = markInitialBalancesImported
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Alerts are raised after the finally block, so the busy indicator is already cleared
            // when the message appears.
            if (syncSuccess)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Successful, "Onboard transactions synced successfully.");
                Refresh(_tempobj);
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Onboard transactions sync failed.");
            }
        }

        /// <summary>
        /// Posting to accounts needs a loaded client with a non-blank AccountingCompanyId.
        /// </summary>
        private bool CanPostToAccounts()
        {
            return _tempobj != null && !String.IsNullOrWhiteSpace(_tempobj.AccountingCompanyId);
        }
        private void NavigatePostToAccount()
        {         
            if (_tempobj != null && PayPeriodListSelectedItem != null)
            {
                // Passes the pay period dates and name so the post-to-account view can work
                // without reloading the pay period.
                Dictionary<string, object> inputParameters = new Dictionary<string, object>
                {
                    { "ClientId", _tempobj.ClientIdentifier},
                    { "PayId", PayPeriodListSelectedItem.PayId },
                     {"PayRollPeriodStartDate",PayPeriodListSelectedItem.PayPeriodStartDate },
                     {"PayRollPeriodEndDate",PayPeriodListSelectedItem.PayPeriodEndDate },
                     { "PayPeriodName", PayPeriodListSelectedItem.PayName }
                };
                VMService.ModuleNavigationService.GrossPayroll.NavigatePostToAccountView(NavigationContext, inputParameters);
            }
        }
        private void NavigatePostAllotments()
        {
            if (_tempobj != null && PayPeriodListSelectedItem != null)
            {
                // Passes the whole client record rather than an id, plus the accounting company
                // name and pay frequency held on this view model.
                Dictionary<string, object> inputParameters = new Dictionary<string, object>
                {
                    { "ClientDetail", _tempobj },
                     { "AccountCompanyName", AccountingCompany },
                     { "PayRollPeriodStartDate",PayPeriodListSelectedItem.PayPeriodStartDate },
                     { "PayFrequency",PayFrequency }
                };
                // This call takes no NavigationContext, unlike the other navigations here.
                VMService.ModuleNavigationService.GrossPayroll.NavigatePostAllotmentView(inputParameters);
            }
        }
        private void NavigateCrewExcludeInclude()
        {            
            if (_tempobj != null && PayPeriodListSelectedItem != null)
            {
                // "Status" carries the client record's IsActive flag, not the payroll status.
                Dictionary<string, object> inputParameters = new Dictionary<string, object>
                {
                    { "ClientId", _tempobj.ClientIdentifier},
                    { "PayRollPeriodStartDate", PayPeriodListSelectedItem.PayPeriodStartDate },
                    { "PayRollPeriodEndDate", PayPeriodListSelectedItem.PayPeriodEndDate },
                    { "Status", _tempobj.IsActive },
                    { "VesselId", _tempobj.VesselIdentifier},
                    { "PayId", PayPeriodListSelectedItem.PayId}
               };

                VMService.ModuleNavigationService.GrossPayroll.NavigateCrewExcludeIncludeNavigationView(NavigationContext, inputParameters);
            }
        }

        /// <summary>
        /// Enables the mismatch sync dialog only when three conditions hold: the crew summary
        /// reports mismatched crew, the process tracker contains a SetIDMismatchedVerified step
        /// (matched by its key value), and that step is not yet completed. The Any check runs
        /// first, so FirstOrDefault is only dereferenced when a matching step exists.
        /// </summary>
        private bool CanNavigateToSyncMismatchCrew()
        {
            return IncludeExcludeCrewSummary != null && IncludeExcludeCrewSummary.MismatchedCrewCount > 0 && PayrollProcessTrackerList != null &&
                PayrollProcessTrackerList.Any(x => x.PalIdStatus == PayrollStatus.SetIDMismatchedVerified.GetKeyValue()) &&
                !PayrollProcessTrackerList.FirstOrDefault(x => x.PalIdStatus == PayrollStatus.SetIDMismatchedVerified.GetKeyValue()).IsCompleted;
        }
        private void NavigateToSyncMismatchCrew()
        {
            if (_tempobj != null && PayPeriodListSelectedItem != null)
            {
                Dictionary<string, object> inputParameters = new Dictionary<string, object>
                {
                    { "ClientId", _tempobj.ClientIdentifier},
                    { "PayRollPeriodStartDate", PayPeriodListSelectedItem.PayPeriodStartDate },
                    { "PayRollPeriodEndDate", PayPeriodListSelectedItem.PayPeriodEndDate },
                    { "Status", _tempobj.IsActive },
                    { "VesselId", _tempobj.VesselDetails.Select(v => v.VesselIdentifier).FirstOrDefault()},
                    { "VesselName", _tempobj.VesselDetails.Select(v => v.VesselName).FirstOrDefault()},
                    { "PayId", PayPeriodListSelectedItem.PayId },
                };

                VMService.ModuleNavigationService.GrossPayroll.NavigateToSyncMismatchCrewDialogView(NavigationContext, inputParameters);
            }
        }

        /// <summary>
        /// Same gating as the mismatch check, applied to the pending onboard sync count and the
        /// PendingOnboardSync tracker step.
        /// </summary>
        private bool CanNavigateToPendingSyncOnboard()
        {
            return IncludeExcludeCrewSummary != null && IncludeExcludeCrewSummary.PendingOnboardSyncCount > 0 && PayrollProcessTrackerList != null &&
                PayrollProcessTrackerList.Any(x => x.PalIdStatus == PayrollStatus.PendingOnboardSync.GetKeyValue()) &&
                !PayrollProcessTrackerList.FirstOrDefault(x => x.PalIdStatus == PayrollStatus.PendingOnboardSync.GetKeyValue()).IsCompleted;
        }
        /// <summary>
        /// Opens the transaction details dialog without a crew filter (ServiceIds null).
        /// </summary>
        private void NavigateToPendingSyncOnboard()
        {
            NavigateCrewOnboardTransactionDetails(false);
        }

        /// <summary>
        /// Validates the selected pay period for reset before any reset happens. The outcome
        /// depends on the response. A non-empty Result lists crew that block the reset and opens
        /// the validation error dialog. RecordsAffected of 1 with a null Result means the next
        /// period is closed. A response that is null or has no RecordsAffected moves on to the
        /// reset confirmation.
        /// </summary>
        private async void ResetPayrollPeriod()
        {
            var token = GetCurrentCancellationToken();
            UpdateResponse<List<PayrollPeriodResetCrewDetails>> result = null;

            AddIsBusy();

            try
            {
                result = await this.VMService.DataService.GrossPayrollServiceCoreAPI.ValidatePayrollPeriodForReset(PayPeriodListSelectedItem.PayId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }


            // If RecordsAffected has a value but neither inner case matches, for example 0 with an
            // empty list, the method ends with no message and no reset.
            if (result != null && result.RecordsAffected.HasValue)
            {


                if (PayPeriodListSelectedItem != null && result.RecordsAffected.HasValue && result.Result != null && result.Result.Any())
                {
                    // Keeps the blocking crew's PpcIds on the view model, separately from the
                    // view-model copies passed to the dialog.
                    _excludeCrewPpcIdList = result.Result.Select(x => x.PpcId).ToList();
                    var excludeList = new SpecialisedObservableCollection<PayrollPeriodResetCrewDetailsViewModel>();
                    excludeList.AddRange(result.Result.Select(x => new PayrollPeriodResetCrewDetailsViewModel(x, NavigationContext)));
                    Dictionary<string, object> inputParameter = new Dictionary<string, object>()
                    {
                        {"PayId",PayPeriodListSelectedItem.PayId},
                         { "ExcludedCrewList", excludeList }
                    };
                    VMService.ModuleNavigationService.GrossPayroll.NavigateToResetPayPeriodValidationErrorDialogView(NavigationContext, inputParameter);
                }
                else if (result.RecordsAffected.HasValue && result.RecordsAffected.Value == 1 && result.Result == null)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, $"The pay period cannot be reset as the next month pay period is already closed.");
                }
            }
            else
            {
                // Reached only when the validation response carries no RecordsAffected. The reset
                // itself still needs user confirmation.
                ResetPayPeriod(true);
            }

        }
        /// <summary>
        /// Shows the reset confirmation only when the global PayrollResetPayPeriodWarning setting
        /// is non-blank, appending that text to the prompt. Yes calls ResetCrewInPayroll(true). If
        /// the setting is missing or blank, or the flag is false, nothing happens.
        /// </summary>
        private void ResetPayPeriod(bool resetPayPeriod)
        {
            if (resetPayPeriod)
            {
                var warning = VMService.ModuleService.GlobalSettings != null ? VMService.ModuleService.GlobalSettings.PayrollResetPayPeriodWarning : null;
                if (!String.IsNullOrWhiteSpace(warning))
                {
                    DialogParameters resetPayPeriodConfirm = new DialogParameters()
                    {
                        OkButtonContent = "Yes",
                        CancelButtonContent = "No",
                        Content = "Following events will take place on resetting the crew. Do you wish to proceed?\n\n" + Convert.ToString(warning),
                        Closed = async (response) =>
                        {
                            if (response.HasValue && response.Value)
                            {
                                await ResetCrewInPayroll(true);
                            }
                        }
                    };

                    this.VMService.DialogService.Confirm(resetPayPeriodConfirm);
                }
            }

        }
        /// <summary>
        /// Opens the add/edit initial balance view with a PayrollSummaryRequest for the selected
        /// period. TransactionMonth is set to the period start date.
        /// </summary>
        private void NavigateAddEditCrewInitialBalance()
        {
            if (_tempobj != null && PayPeriodListSelectedItem != null)
            {
                PayrollSummaryRequest tranSummary = null;
                // If the client record has no Entity, tranSummary stays null and navigation still
                // happens with a null SharedObject.
                if (PayPeriodListSelectedItem != null && _tempobj != null && _tempobj.Entity != null)
                {
                    tranSummary = new PayrollSummaryRequest
                    {
                        FromDate = PayPeriodListSelectedItem.PayPeriodStartDate,
                        ToDate = PayPeriodListSelectedItem.PayPeriodEndDate,
                        PayId = PayPeriodListSelectedItem.PayId,
                        TransactionMonth = PayPeriodListSelectedItem.PayPeriodStartDate,
                        StatusId = PayPeriodListSelectedItem.PalIdStatus,
                        ClientId = _tempobj.Entity.ClientIdentifier,
                        VesselId = _tempobj.Entity.VesselIdentifier,
                    };
                }
                // ClientSetupId comes from `_clientId`, while the client and vessel ids in the
                // summary come from `_tempobj.Entity`.
                GrossPayrollNavParameter navParam = new GrossPayrollNavParameter
                {
                    SharedObject = tranSummary,
                    ClientSetupId = _clientId,
                    VesselName = _tempobj.VesselName,
                    PayDays = PayPeriodListSelectedItem != null ? PayPeriodListSelectedItem.PayDays : 0
                };

                VMService.ModuleNavigationService.GrossPayroll.NavigateAddEditCrewInitialBalance(NavigationContext, navParam);
            }
        }

        /// <summary>
        /// Downloads a stored payslip document identified by identifier. EtxId is picked from two
        /// fixed values depending on whether the payslip is a crew payslip or a pay period payslip.
        /// For a single-file request, a non-blank returned path is passed to Process.Start and a
        /// success alert is shown. For multiple-file requests nothing is opened or announced here.
        /// </summary>
        private async void DownloadPayslipForPeirodByIdentifier(string identifier, bool isForCrew, bool isMultipleFiles, CancellationToken token)
        {
            string tempDownloadedFilepath = null;
            DownloadDocumentRequest CloudDocumentRequest = new DownloadDocumentRequest
            {
                EttId = identifier,
                EtxId = isForCrew ? "GLAS00000119" : "GLAS00000118"
            };
            ProgressIndicator TempProgress = new ProgressIndicator();

            AddIsBusy();

            try
            {
                tempDownloadedFilepath = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(CloudDocumentRequest, null, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // A null or blank path, which includes a cancelled download, produces no alert at all.
            if (!isMultipleFiles)
            {
                if (!String.IsNullOrWhiteSpace(tempDownloadedFilepath))
                {
                    Process.Start(tempDownloadedFilepath);
                    VMService.DialogService.AlertOnUI(MessageType.Successful, "Payslip downloaded successfully.");
                }
            }
        }

        /// <summary>
        /// Regenerates the pay period preview through the shared payslip generation routine, using
        /// the preview stage.
        /// </summary>
        private void RegeneratePayPeriodPreview()
        {
            GeneratePaySlipByPayId(PayslipGenerationStage.PayPeriodPreviewGeneration);
        }
        /// <summary>
        /// True only when a crew row is selected and that crew's status is PayslipGenerated. With
        /// no selection the status is not read.
        /// </summary>
        private bool CanRegenerateCrewPayslip()
        {
            return
                CheckCrewSelected() ? GetSelectedCrewStatus() == PayrollStatus.PayslipGenerated : false;
        }
        private void RegenerateCrewPayslipPreview()
        {
            GeneratePaySlipByPayId(PayslipGenerationStage.CrewPayslipRegeneration);
        }
        /// <summary>
        /// Regenerates the payslip of the single crew returned by GetCrewGridListSelectedItem,
        /// using that crew's PpcId and the selected pay period's PayId. The crew must have a
        /// non-blank CrewEttId and a payment status key equal to PayslipGenerated.
        /// </summary>
        private async void RegenerateCrewPayslip()
        {
            if (!String.IsNullOrWhiteSpace(CrewViewModel.GetCrewGridListSelectedItem().CrewEttId)
                && CrewViewModel.GetCrewGridListSelectedItem().PaymentStatusId == PayrollStatus.PayslipGenerated.GetKeyValue())  //PN219 - Hide Regenerate Payslip option if Payment is Generated.
            {
                #region Generate payslip 

                await CreatePayslip(PayPeriodListSelectedItem.PayId,
                    CrewViewModel.GetCrewGridListSelectedItem().PpcId, PayslipGenerationStage.CrewPayslipRegeneration);

                #endregion
            }
        }
        /// <summary>
        /// Regenerates the pay period payslip only if an existing one is found in cloud storage for
        /// the selected period. Otherwise it shows an error.
        /// </summary>
        private async void RegeneratePayPeriodPayslip()
        {
            if (PayPeriodListSelectedItem != null)
            {
                List<CloudDocumentSearchResponse> cloudResult = null;
                try
                {
                    cloudResult = await GetPayPeriodPayslipFromCloudByPayId(cloudResult);
                }
                catch (OperationCanceledException)
                {
                    // A cancelled lookup returns without any message.
                    return;
                }

                //pay slip available for regenerate. Ideally should not multiple.
                if (cloudResult != null && cloudResult.Any())
                {
                    // Passes a null crew id and the pay period preview stage, so generation covers
                    // the whole pay period.
                    await CreatePayslip(PayPeriodListSelectedItem.PayId, null, PayslipGenerationStage.PayPeriodPreviewGeneration);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Existing pay period payslip not found.");
                }
            }
        }
        /// <summary>
        /// True when a crew row is selected and its status allows viewing the payslip without a
        /// password.
        /// </summary>
        private bool CanViewCrewPayslip()
        {
            return
                CheckCrewSelected() ? CheckCrewStatusForCrewPayslipWithoutPassword(GetSelectedCrewStatus()) : false;
        }

        /// <summary>
        /// Only New and Initialbalance block viewing. Any other status returns true, including a
        /// null status, because null equals neither value.
        /// </summary>
        private bool CheckCrewStatusForCrewPayslipWithoutPassword(PayrollStatus? crewStatus)
        {
            return !(crewStatus == PayrollStatus.New || crewStatus == PayrollStatus.Initialbalance);
        }
    }
}

/*
 * Runs the payroll period actions of a client's payroll screen, where every navigation marks the
 * call as direct employment: single and bulk adjustments, approving or rerunning provisional
 * payroll, closing the period, crew summaries, crew include/exclude, and loading an Excel workbook
 * the user picks. Approval and rerun share one gate. GetInvalidCrewContractDetails must return a
 * list, since null stops them, and GetServiceValidationErrors loads the service errors. Any
 * invalid contract, visible overdue count or positive ServiceValidationCount then opens the
 * invalid-contract dialog with CheckForNonApprovedCrewAndProcess as its continuation; otherwise
 * that method runs at once. Closing chains an optional crew sync prompt and a close-time
 * validation count into either the same dialog or ClosePayroll, which checks earlier periods
 * before sending the close request. The methods share the selected pay period, _status, _tempobj
 * and a busy indicator raised and lowered in pairs around service calls.
 */
namespace EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Payroll
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Framework.Resource.PopupModelRefactoring;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Model;
    using EvraTo.DataServices.Shared;
    using EvraTo.DataServices.Shared.Contracts.Reporting;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
    using EvraTo.Contracts.Custom.GrossPayroll;
    using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.GrossPayroll.ViewModel.Start;
    using EvraTo.Framework.GrossPayroll.ViewModel.Data;
    using EvraTo.Framework.Common.Module;
    using EvraTo.Framework.Common.Model.GrossPayroll;
    using Spire.Xls;
    using System.IO;
    using EvraTo.Framework.GrossPayroll.Cyvofen.ViewModel.Data;

    /// <summary>
    /// This is a Custom class for rendering View as PayrollItemView_NS.XAML
    /// </summary>
#pragma warning disable SA1649 // File name must match first type name
    public partial class PayrollItemViewModel_NS : DetailViewModel<ClientSetUpResponseViewModel>
#pragma warning restore SA1649 // File name must match first type name
    {
        #region public methods

        /// <summary>
        /// Returns true only for the four statuses listed below (provisionally processed, close
        /// processed, close initialized, adjustments processed); any other PayrollStatus value
        /// falls to the default and yields false.
        /// </summary>
        private static bool CheckCrewStatusForAddAdjustment(PayrollStatus crewStatus)
        {
            bool result = false;
            switch (crewStatus)
            {
                case PayrollStatus.ProvisionallyProcessed:
                case PayrollStatus.CloseProcessed:
                case PayrollStatus.CloseInitialized:
                case PayrollStatus.AdjustmentsProcessed:
                    result = true;
                    break;
                default:
                    result = false;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Adds an adjustment for the selected crew
        /// </summary>
        private void AddCrewAdjustment()
        {
            // All six entries are added before the guard below, so PayId can be stored as null
            // when no pay period is selected; the dialog itself opens only when the guard passes.
            Dictionary<string, object> navigationParameters = new Dictionary<string, object>();
            navigationParameters.Add("ClientId", _clientId);
            navigationParameters.Add("PayId", _payPeriodListSelectedItem?.PayId);
            navigationParameters.Add("Status", _status);
            navigationParameters.Add("Currency", VesselCurrency);
            navigationParameters.Add("IsCrewOffsigner", false);
            navigationParameters.Add("IsForDirectEmployment", true);
            // The dialog needs a selected crew row that passes
            // EarningDeductionListSelectedItemExcludeCheck and a selected pay period; if either
            // fails, the dictionary is dropped and nothing is shown.
            if (EarningDeductionListSelectedItemExcludeCheck() && _payPeriodListSelectedItem != null)
            {
                CrewTransactionContracViewModel crewSummary = GetEarningDeductionListSelectedItem();
                // The dialog receives a new view model built around the selected row's Entity in
                // this navigation context, carrying this screen's HasCrewListAccess, rather than
                // the row object itself.
                navigationParameters.Add("CrewDetail", new CrewTransactionContracViewModel(crewSummary.Entity, this.NavigationContext) { HasCrewListAccess = this.HasCrewListAccess });


                this.VMService.ModuleNavigationService.GrossPayroll.AddCrewAdjustmentDialog_MV(this.NavigationContext, navigationParameters);
            }
        }


        /// <summary>
        /// Approve crew transactions
        /// </summary>
        private async void ApproveTransaction()
        {
            // Nothing happens when the earning and deduction list is null or empty, so approval
            // needs at least one listed row.
            if (EarningDeductionList != null && EarningDeductionList.Any())
            {
                // A null result means no pay period with a pay id is selected or the lookup failed
                // and was already reported, so approval stops; an empty list means no invalid
                // contracts and lets it continue.
                var invalidCrewContracts = await GetInvalidCrewContractDetails();
                if (invalidCrewContracts == null)
                    return;
                // The service error collection is fetched before the decision below so it can be
                // handed to the dialog; the decision itself reads the ServiceValidationCount
                // property, not this collection.
                var invalidCrewServices = await GetServiceValidationErrors();
                // Any one of three signals routes to the invalid-contract dialog instead of
                // processing directly: at least one invalid contract, a visible overdue count, or
                // a positive ServiceValidationCount. For example, zero invalid contracts, no
                // overdue count and ServiceValidationCount 2 still opens the dialog.
                if ((invalidCrewContracts != null && invalidCrewContracts.Any()) || this.IsOverDueCountVisible || ServiceValidationCount > 0)
                {
                    // The dialog receives the period's dates, status text, short code and colour,
                    // the single pay id, both counts and both error sets, so it can present the
                    // period and its problems together.
                    var navigationParameter = new InvalidContractsNavParameter();
                    navigationParameter.InvalidCrewContracts = invalidCrewContracts;
                    navigationParameter.IsCalledForOffsigner = false;
                    navigationParameter.ClientName = ClientName;
                    navigationParameter.PayrollPeriodStartDate = _payPeriodListSelectedItem.PayPeriodStartDate;
                    navigationParameter.PayrollPeriodEndDate = _payPeriodListSelectedItem.PayPeriodEndDate;
                    navigationParameter.PayIds = new List<string>() { _payPeriodListSelectedItem.PayId };
                    navigationParameter.PayrollStatusDescription = _payPeriodListSelectedItem.StatusDescription;
                    navigationParameter.PayrollStatusShortCode = _payPeriodListSelectedItem.StatusShortCode;
                    navigationParameter.PayrollStatusColorCode = _payPeriodListSelectedItem.StatusColour;
                    // Overdue tab visibility comes from _isOverdueContractRestricted, separately
                    // from IsOverDueCountVisible used in the condition above.
                    navigationParameter.IsOverdueTabVisible = this._isOverdueContractRestricted;
                    navigationParameter.OverDueContractCount = OverDueContractCount;
                    navigationParameter.ServiceValidationCount = ServiceValidationCount;
                    navigationParameter.InvalidCrewServices = invalidCrewServices;
                    navigationParameter.IsForDirectEmployment = true;
                    // function of below parameter, checks for non-approved crew and processes payroll. If a crew is non-approved, then it opens a popup. Otherwise calls the multiprocesspayroll function (that processes the payroll and populates list)
                    navigationParameter.ProcessPayroll = CheckForNonApprovedCrewAndProcess;
                    // On this branch nothing is processed here; the dialog can continue through
                    // ProcessPayroll, which points at CheckForNonApprovedCrewAndProcess.
                    this.VMService.ModuleNavigationService.GrossPayroll.NavigateToInvalidCrewContractDailog(this.NavigationContext, navigationParameter);
                }
                else
                {
                    // With no problems found, payroll is processed at once for the one selected
                    // pay id, through the same non-approved crew check the dialog would use.
                    if (_payPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(_payPeriodListSelectedItem.PayId))
                    {
                        var request = new PayrollProcessRequest_MV();
                        request.PayperiodList = new List<string>() { _payPeriodListSelectedItem.PayId };
                        await this.CheckForNonApprovedCrewAndProcess(request);
                    }
                }
            }
        }


        /// <summary>
        /// This method gets the invalid crew contract details
        /// </summary>
        /// <returns> list of invalid crew contracts</returns>
        private async Task<List<InvalidCrewContractResponse>> GetInvalidCrewContractDetails()
        {
            // Stays null when no pay period with a pay id is selected, or when the call throws;
            // approve and rerun then stop. An empty answer is returned as an empty list.
            List<InvalidCrewContractResponse> invalidCrewContracts = null;
            // Without a selected pay period that has a non-blank pay id, no call is made and null
            // is returned.
            if (_payPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(_payPeriodListSelectedItem.PayId))
            {
                // The busy indicator is raised just before the call and lowered in finally, so it
                // is cleared whether the call succeeds, throws or is cancelled.
                this.AddIsBusy();
                try
                {
                    // The request holds one CrewContractParameter carrying only the selected pay
                    // id, and uses the current cancellation token.
                    invalidCrewContracts = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetInvalidCrewContractDetails_MV(
                        new List<CrewContractParameter>() { new CrewContractParameter() { PayIds = new List<string>() { _payPeriodListSelectedItem.PayId } } }, GetCurrentCancellationToken()) ?? new List<InvalidCrewContractResponse>();
                }
                catch (Exception ex)
                {
                    // Every exception, cancellation included, is shown as an alert with its
                    // message, and invalidCrewContracts stays null.
                    this.VMService.DialogService.Alert(string.Format("An error occurred {0}", ex.Message));
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }

            return invalidCrewContracts;
        }

        /// <summary>
        /// Builds a service validation error collection for the selected pay period, optionally
        /// narrowed to one crew and to close-time checks, and loads it before returning. The
        /// collection is always created and refreshed; with no pay period that has a pay id, its
        /// ValidationRequest is left unset when RefreshAsync runs.
        /// </summary>
        private async Task<ServiceValidationErrorCollectionViewModel> GetServiceValidationErrors(string crewId = null, bool isForClose = false)
        {
            var invalidCrewServices = new ServiceValidationErrorCollectionViewModel(this.NavigationContext);
            if (_payPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(_payPeriodListSelectedItem.PayId))
            {
                // The close path passes isForClose true with a null crewId, so that request covers
                // every crew of the period under close-time rules.
                invalidCrewServices.ValidationRequest = new ServiceValidationRequest
                {
                    PayId = _payPeriodListSelectedItem.PayId,
                    CrewId = crewId,
                    IsForClosePayroll = isForClose,
                };
            }

            // The caller gets the collection only after RefreshAsync has completed.
            await invalidCrewServices.RefreshAsync();

            return invalidCrewServices;
        }


        /// <summary>
        /// Adds to adjustment to all crew in queue.
        /// </summary>
        private void AddBulkAdjustment()
        {
            // Both _tempobj and _payPeriodListSelectedItem are dereferenced directly here, so both
            // must be set before this method is called.
            Dictionary<string, object> navigationParameters = new Dictionary<string, object>()
            {
            {"VesselId", _tempobj.VesselIdentifier },
            {"ClientId", _clientId },
            {"PayId", _payPeriodListSelectedItem.PayId },
            { "PayRollPeriodStartDate",_payPeriodListSelectedItem.PayPeriodStartDate},
            {"PayRollPeriodEndDate", _payPeriodListSelectedItem.PayPeriodEndDate },
             {"Status", _status },
              {"Currency", VesselCurrency },
             { "HasCrewListAccess", HasCrewListAccess},
             { "IsFromPermanentPayroll", true}
            };
            // The bulk dialog gets the vessel, client, pay period and its dates, status, currency
            // and crew list access; IsFromPermanentPayroll is always set to true.
            this.VMService.ModuleNavigationService.GrossPayroll.BulkAdjustmentNavigateDialog_MV(this.NavigationContext, navigationParameters);
        }



        /// <summary>
        /// Check if rerun to be shown
        ///     - a pay period with a pay id is selected
        ///     - Rerun gets enabled if status is 'Provisionally Processing Errors' or 'Provisionally Processed'
        /// </summary>
        /// <returns>bool value</returns>
        private bool CanReRun()
        {
            // Both parts must hold; for example a selected period with a pay id and status
            // ProvisionallyProcessed passes, while the same period with status CloseProcessed, or
            // no selection at all, fails.
            return (_payPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(_payPeriodListSelectedItem.PayId)
                && (this._status == PayrollStatus.ProvisionalProcessingErrors || this._status == PayrollStatus.ProvisionallyProcessed));
        }


        /// <summary>
        /// Re-runs the payroll after checking for invalid crew contracts and services
        /// </summary>
        private async void ReRun()
        {
            // Rerun uses the same gate as approval but does not first check the earning and
            // deduction list; a null contract result stops it in the same way.
            var invalidCrewContracts = await GetInvalidCrewContractDetails();
            if (invalidCrewContracts == null)
                return;
            var invalidCrewServices = await GetServiceValidationErrors();
            // Getting past the null check means a pay period with a non-blank pay id was selected
            // when the contract check ran, which the else branch relies on when it reads PayId
            // directly.
            if ((invalidCrewContracts != null && invalidCrewContracts.Any()) || this.IsOverDueCountVisible || ServiceValidationCount > 0)
            {
                var navigationParameter = new InvalidContractsNavParameter();
                navigationParameter.InvalidCrewContracts = invalidCrewContracts;
                navigationParameter.IsCalledForOffsigner = false;
                navigationParameter.ClientName = ClientName;
                navigationParameter.PayrollPeriodStartDate = _payPeriodListSelectedItem.PayPeriodStartDate;
                navigationParameter.PayrollPeriodEndDate = _payPeriodListSelectedItem.PayPeriodEndDate;
                navigationParameter.PayIds = new List<string>() { _payPeriodListSelectedItem.PayId };
                navigationParameter.PayrollStatusDescription = _payPeriodListSelectedItem.StatusDescription;
                navigationParameter.PayrollStatusShortCode = _payPeriodListSelectedItem.StatusShortCode;
                navigationParameter.PayrollStatusColorCode = _payPeriodListSelectedItem.StatusColour;
                navigationParameter.IsOverdueTabVisible = this._isOverdueContractRestricted;
                navigationParameter.OverDueContractCount = OverDueContractCount;
                navigationParameter.ServiceValidationCount = ServiceValidationCount;
                navigationParameter.InvalidCrewServices = invalidCrewServices;
                navigationParameter.IsForDirectEmployment = true;
                // The only parameter that differs from approval is IsSyncDisabled, set to true for
                // a rerun.
                navigationParameter.IsSyncDisabled = true;
                // function of below parameter, checks for non-approved crew and processes payroll. If a crew is non-approved, then it opens a popup. Otherwise calls the multiprocesspayroll function (that processes the payroll and populates list)
                navigationParameter.ProcessPayroll = CheckForNonApprovedCrewAndProcess;
                this.VMService.ModuleNavigationService.GrossPayroll.NavigateToInvalidCrewContractDailog(this.NavigationContext, navigationParameter);
            }
            else
            {
                // The request lists just the selected pay id, the same shape approval builds.
                var request = new PayrollProcessRequest_MV() { PayperiodList = new List<string>() { _payPeriodListSelectedItem.PayId } };
                await this.CheckForNonApprovedCrewAndProcess(request);
            }
        }


        /// <summary>
        /// Check if close period to be shown
        ///     - Close Period gets enabled if Pyaroll status is 'Provisionally Processed' (stage-I)
        /// </summary>
        /// <returns>bool value</returns>
        private bool CanCloseCurrentPeriod()
        {
            // Only the status is checked here; the pay period selection is checked later, inside
            // ClosePayroll.
            return (this._status == PayrollStatus.ProvisionallyProcessed);
        }


        /// <summary>
        /// Check if closing the payroll period
        /// </summary>
        private async void CloseCurrentPeriod()
        {
            // When CanNavigateToSyncMismatchCrew reports missing crew, the user is first asked
            // whether to sync them, and the rest of this branch runs from that dialog's Closed
            // callback.
            if (CanNavigateToSyncMismatchCrew())
            {
                var missingdialogParameters = new DialogParameters
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "There are few crew missing in this payroll.\nDo you want to sync them? ",
                    Closed = async (response) =>
                    {
                        // Yes leaves the close flow and opens the sync screen; no close is
                        // attempted on that answer.
                        if (response.HasValue && response.Value)
                        {
                            this.NavigateToSyncMismatchCrew();
                        }
                        else
                        {
                            // Any other answer, including a dialog closed with no value, continues
                            // into the close validation count, the same check used when no crew is
                            // missing.
                            var closePayrollValidationCount = await GetServiceValidationCountForClose(this.GetCurrentCancellationToken());
                            // On this branch a count of zero closes the payroll directly, without
                            // the separate confirmation that the branch with no missing crew
                            // shows.
                            if (closePayrollValidationCount > 0)
                            {
                                var invalidCrewServices = await GetServiceValidationErrors(null, true);

                                // The dialog opens only when ServiceValidationCount is positive;
                                // the count from GetServiceValidationCountForClose only decided
                                // that these errors are loaded.
                                if (ServiceValidationCount > 0)
                                {
                                    // call close window and send the details
                                    var navigationParameter = new InvalidContractsNavParameter();
                                    // No contract list is passed on close; IsServiceTabSelected
                                    // opens the dialog on its service tab, and IsSyncDisabled and
                                    // IsForClosePayroll are both true for this path.
                                    navigationParameter.InvalidCrewContracts = null;
                                    navigationParameter.IsCalledForOffsigner = false;
                                    navigationParameter.ClientName = ClientName;
                                    navigationParameter.IsServiceTabSelected = true;
                                    navigationParameter.OverDueContractCount = OverDueContractCount;
                                    navigationParameter.PayrollPeriodStartDate = _payPeriodListSelectedItem.PayPeriodStartDate;
                                    navigationParameter.PayrollPeriodEndDate = _payPeriodListSelectedItem.PayPeriodEndDate;
                                    navigationParameter.PayIds = new List<string>() { _payPeriodListSelectedItem.PayId };
                                    navigationParameter.PayrollStatusDescription = _payPeriodListSelectedItem.StatusDescription;
                                    navigationParameter.PayrollStatusShortCode = _payPeriodListSelectedItem.StatusShortCode;
                                    navigationParameter.PayrollStatusColorCode = _payPeriodListSelectedItem.StatusColour;
                                    navigationParameter.IsOverdueTabVisible = this._isOverdueContractRestricted;
                                    navigationParameter.ServiceValidationCount = ServiceValidationCount;
                                    navigationParameter.InvalidCrewServices = invalidCrewServices;
                                    navigationParameter.IsForDirectEmployment = true;
                                    navigationParameter.IsSyncDisabled = true;
                                    navigationParameter.IsForClosePayroll = true;

                                    // function of below parameter, checks for non-approved crew and processes payroll. If a crew is non-approved, then it opens a popup. Otherwise calls the multiprocesspayroll function (that processes the payroll and populates list)
                                    navigationParameter.ProcessPayroll = CheckForNonApprovedCrewAndProcess;

                                    this.VMService.ModuleNavigationService.GrossPayroll.NavigateToInvalidCrewContractDailog(this.NavigationContext, navigationParameter);
                                }
                            }
                            else
                            {
                                await this.ClosePayroll();
                            }
                        }
                    },
                };
                // From here the close flow on this branch continues only inside Closed, once the
                // user answers.
                this.VMService.DialogService.Confirm(missingdialogParameters);
            }
            else
            {
                // With no missing crew, the close validation count picks the route: positive leads
                // to loading close-time errors, zero to a confirmation before closing.
                var closePayrollValidationCount = await GetServiceValidationCountForClose(this.GetCurrentCancellationToken());
                if (closePayrollValidationCount > 0)
                {
                    var invalidCrewServices = await GetServiceValidationErrors(null, true);

                    // When the service count was positive but ServiceValidationCount is zero after
                    // loading, the payroll is closed without the confirmation shown further below.
                    if (ServiceValidationCount > 0)
                    {
                        // call close window and send the details
                        var navigationParameter = new InvalidContractsNavParameter();
                        navigationParameter.InvalidCrewContracts = null;
                        navigationParameter.IsCalledForOffsigner = false;
                        navigationParameter.ClientName = ClientName;
                        navigationParameter.IsServiceTabSelected = true;
                        navigationParameter.OverDueContractCount = OverDueContractCount;
                        navigationParameter.PayrollPeriodStartDate = _payPeriodListSelectedItem.PayPeriodStartDate;
                        navigationParameter.PayrollPeriodEndDate = _payPeriodListSelectedItem.PayPeriodEndDate;
                        navigationParameter.PayIds = new List<string>() { _payPeriodListSelectedItem.PayId };
                        navigationParameter.PayrollStatusDescription = _payPeriodListSelectedItem.StatusDescription;
                        navigationParameter.PayrollStatusShortCode = _payPeriodListSelectedItem.StatusShortCode;
                        navigationParameter.PayrollStatusColorCode = _payPeriodListSelectedItem.StatusColour;
                        navigationParameter.IsOverdueTabVisible = this._isOverdueContractRestricted;
                        navigationParameter.ServiceValidationCount = ServiceValidationCount;
                        navigationParameter.InvalidCrewServices = invalidCrewServices;
                        navigationParameter.IsForDirectEmployment = true;
                        navigationParameter.IsSyncDisabled = true;
                        navigationParameter.IsForClosePayroll = true;

                        // function of below parameter, checks for non-approved crew and processes payroll. If a crew is non-approved, then it opens a popup. Otherwise calls the multiprocesspayroll function (that processes the payroll and populates list)
                        navigationParameter.ProcessPayroll = CheckForNonApprovedCrewAndProcess;

                        this.VMService.ModuleNavigationService.GrossPayroll.NavigateToInvalidCrewContractDailog(this.NavigationContext, navigationParameter);
                    }
                    else
                    {
                        await this.ClosePayroll();
                    }
                }
                else
                {
                    // Only this route asks for confirmation before closing; any answer other than
                    // Yes leaves the period open.
                    var dialogParameters = new DialogParameters
                    {
                        OkButtonContent = "Yes",
                        CancelButtonContent = "No",
                        Content = "Are you sure you want to close the payroll period?",
                        Closed = async (response) =>
                        {
                            if (response.HasValue && response.Value)
                            {
                                await this.ClosePayroll();
                            }
                        },
                    };
                    this.VMService.DialogService.Confirm(dialogParameters);
                }
            }
        }

        /// <summary>
        /// Asks the service how many crew have close-time validation errors for the selected pay
        /// period, returning 0 when the selection, _tempobj or its VesselDetails is missing, or
        /// when the call is cancelled.
        /// </summary>
        private async Task<int> GetServiceValidationCountForClose(CancellationToken token)
        {
            if (_payPeriodListSelectedItem != null && _tempobj != null && _tempobj.VesselDetails != null)
            {
                ServiceValidationCountResponse result = null;
                this.AddIsBusy();
                try
                {
                    // Only the pay id and IsForClosePayroll are sent, with no crew id, so the
                    // count covers the whole period.
                    result = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetServiceValidationErrorCount(
                        new ServiceValidationRequest
                        {
                            PayId = _payPeriodListSelectedItem.PayId,
                            IsForClosePayroll = true,
                        }, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Only cancellation is caught above; any other exception leaves this method
                    // after finally has lowered the busy indicator.
                    this.RemoveIsBusy();
                }

                // A null response, such as after cancellation, counts as zero, so the caller
                // treats it as having no close validation errors.
                return result != null ? result.CrewValidationCount : 0;
            }

            return 0;
        }

        /// <summary>
        /// This method closes the curent PayPeriod
        /// </summary>
        /// <returns> no returned value</returns>
        private async Task ClosePayroll()
        {
            // Nothing happens unless a pay period with a non-blank pay id is selected.
            if (_payPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(_payPeriodListSelectedItem.PayId))
            {
                // UAT:4536 cancel the previously running token
                this.ReleaseCurrentCancelationToken();

                // get cancellation token
                CancellationToken token = this.CreateCurrentCancelationToken();

                // UAT:4514 Busy indicator getting closed before the payroll item changes as we are using await
                this.AddIsBusy();

                // check previous pay period
                List<string> payIds = new List<string>() { _payPeriodListSelectedItem.PayId };

                // Stays null if the check is cancelled, and a null result takes the else branch
                // below, so the close request is then sent.
                List<PreviousPayPeriodResponse> previousPayperiod = null;
                try
                {
                    previousPayperiod = await this.VMService.DataService.GrossPayrollServiceCoreAPI.CheckPreviousPayPeriodClosed(payIds, this.GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    // no action
                }
                finally
                {
                    // The busy indicator is lowered here and raised again before the close call,
                    // so it is off while the alerts below are shown.
                    this.RemoveIsBusy();
                }

                // A non-empty result lists earlier periods that are still open; one error alert is
                // shown for each of them and no close request is sent.
                if (previousPayperiod != null && previousPayperiod.Any())
                {
                    foreach (var payPeriod in previousPayperiod)
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Cannot close pay period {0} as previous pay period is not closed.", payPeriod.PayName));
                    }
                }
                else
                {
                    // Cleared before the request so a cancelled call leaves null rather than an
                    // earlier response, which the checks below report as failure.
                    _closePayrollResponse = null;

                    // close the payroll
                    List<PayrollPeriodRequest> closeRequest = new List<PayrollPeriodRequest>()
                    {
                        new PayrollPeriodRequest
                        {
                            PayId = _payPeriodListSelectedItem.PayId
                        }
                    };

                    if (closeRequest != null && closeRequest.Any())
                    {
                        // get close response

                        // UAT:4514 Busy indicator getting closed before the payroll item changes as we are using await
                        this.AddIsBusy();

                        try
                        {
                            // The close uses the local token created at the start of this method,
                            // with false as its boolean argument.
                            this._closePayrollResponse = await this.VMService.DataService.GrossPayrollServiceCoreAPI.ClosePayrollPeriodsBatch_MV(
                                closeRequest,
                                false,
                                token);
                        }
                        catch (OperationCanceledException)
                        {
                            // no action
                        }
                        finally
                        {
                            this.RemoveIsBusy();
                        }

                        // Only the first response entry is read: a non-blank LongDescription is
                        // shown as an error, a blank one means the request was accepted. For
                        // example, a single entry with an empty LongDescription yields the success
                        // message.
                        if (this._closePayrollResponse != null && this._closePayrollResponse.Any())
                        {
                            if (!string.IsNullOrWhiteSpace(this._closePayrollResponse.FirstOrDefault().LongDescription))
                            {
                                this.VMService.DialogService.AlertOnUI(MessageType.Error, this._closePayrollResponse.FirstOrDefault().LongDescription);
                            }
                            else
                            {
                                this.VMService.DialogService.AlertOnUI(MessageType.Information, "Payroll close process request initialized successfully.");
                            }
                        }
                        else
                        {
                            // A null or empty response, including one left null by cancellation,
                            // is reported as a failed initialization.
                            this.VMService.DialogService.AlertOnUI(MessageType.Error, "Payroll close process request initialization failed.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// View payroll employee summary
        /// </summary>
        private void ViewCrewSummary()
        {
            // The multi-service summary is chosen when the selected row's CrewId appears in more
            // than one row of the list; a crew listed twice gives a count of 2 and takes this
            // branch, while a crew listed once falls to the single summary below.
            if (_payPeriodListSelectedItem != null && EarningDeductionList != null && GetEarningDeductionListSelectedItem() != null && EarningDeductionList.Count(x => x.CrewId == EarningDeductionList.SelectedItem.CrewId) > 1)
            {
                var crewDetail = GetEarningDeductionListSelectedItem();
                // This variant sends no vessel name and no start or end dates, which the single
                // summary below includes.
                Dictionary<string, object> navigationParameters = new Dictionary<string, object>()
                {
                {"PayRollPeriodDate",_payPeriodListSelectedItem.Entity },
                {"CrewDetail", new PayrollCrewSummaryResponse
                {
                    CrewId = crewDetail.CrewId,
                    VesselId = crewDetail.VesselId,
                    RankDescription = crewDetail.RankDescription,
                    DepartmentShortCode = crewDetail.DepartmentShortCode,
                    DepartmentName = crewDetail.DepartmentName,
                    FirstName = crewDetail.CrewFirstName,
                    LastName = crewDetail.CrewLastName,
                    MiddleName = crewDetail.CrewMiddleName,
                    SetId = crewDetail.SetId,
                    PpcId = crewDetail.PPCId,
                    IsLeaver = crewDetail.IsLeaver,
                    PaymentStatusId = crewDetail.CrewStatus,
                    CrewPCN = crewDetail.CrewPCN,
                    FDS = crewDetail.FDS,
                    LDS = crewDetail.LDS,
                    PPHId = crewDetail.PPHId,
                    ContractId = crewDetail.ContractId
                }
                },
                {"ClientDetail",_tempobj.Entity},
                {"IsDirectEmploymentClient",true}
            };
                this.VMService.ModuleNavigationService.GrossPayroll.NavigateMultiServiceCrewSummaryView_MV(navigationParameters);
            }
            else if (_payPeriodListSelectedItem != null && _tempobj != null && EarningDeductionList != null && GetEarningDeductionListSelectedItem() != null)
            {
                // This branch also requires _tempobj, whose Entity is passed as ClientDetail.
                var crewDetail = GetEarningDeductionListSelectedItem();
                // IsDirectlyEmployedRecord is true exactly when the row's SetId is blank, so a row
                // carrying a set id is sent as not directly employed.
                Dictionary<string, object> navigationParameters = new Dictionary<string, object>()
                {
                {"PayRollPeriodDate",_payPeriodListSelectedItem.Entity },
                {"CrewDetail", new PayrollCrewSummaryResponse
                {
                    CrewId = crewDetail.CrewId,
                    VesselId = crewDetail.VesselId,
                    VesselName = crewDetail.VesselName,
                    RankDescription = crewDetail.RankDescription,
                    DepartmentShortCode = crewDetail.DepartmentShortCode,
                    DepartmentName = crewDetail.DepartmentName,
                    FirstName = crewDetail.CrewFirstName,
                    LastName = crewDetail.CrewLastName,
                    MiddleName = crewDetail.CrewMiddleName,
                    SetId = crewDetail.SetId,
                    PpcId = crewDetail.PPCId,
                    IsLeaver = crewDetail.IsLeaver,
                    PaymentStatusId = crewDetail.CrewStatus,
                    CrewPCN = crewDetail.CrewPCN,
                    FDS = crewDetail.FDS,
                    LDS = crewDetail.LDS,
                    PPHId = crewDetail.PPHId,
                    ContractId = crewDetail.ContractId,
                    StartDate = crewDetail.StartDate,
                    EndDate = crewDetail.EndDate
                }
                },
                {"ClientDetail",_tempobj.Entity},
                {"IsCrewOffsigner",false},
                { "IsDirectlyEmployedRecord", string.IsNullOrWhiteSpace(crewDetail.SetId)},
                {"IsDirectEmploymentClient",true}
            };
                this.VMService.ModuleNavigationService.GrossPayroll.NavigateCrewSummaryView_MV(navigationParameters);
            }
        }

        /// <summary>
        /// To check if crew is selected in payroll list {CrewSummar/ Add Adj / Approve transaction}
        /// </summary>
        /// <returns>bool value</returns>
        private bool CanViewCrewSummary()
        {
            // Requires a selected crew and a list that is not in summary mode; while ShowSummary
            // is true the crew summary stays unavailable.
            return this.CheckCrewSelected() && this.EarningDeductionList != null && !this.EarningDeductionList.ShowSummary;
        }

        /// <summary>
        /// Import data to Spire Excel
        /// </summary>
        public Workbook ImportExcelFile(out string errorsInImport, bool isImportBulkAdjustmentFile = false)
        {
            // The workbook is created first and disposed and set to null on every failure path, so
            // the caller gets either a loaded workbook or null.
            Workbook workbook = new Workbook();
            errorsInImport = null;
            try
            {
                // Import Excel
                string ofd = ValidateOpenFileDialog(isImportBulkAdjustmentFile);
                // ValidateOpenFileDialog returns a path, an error message or null, and they are
                // told apart here only by File.Exists: an existing file is loaded, anything else
                // becomes the error text. For example, a cancelled dialog returns null, leaving
                // both errorsInImport and the workbook null.
                if (!string.IsNullOrWhiteSpace(ofd) && File.Exists(ofd))
                {
                    workbook.LoadFromFile(ofd);
                }
                else
                {
                    errorsInImport = ofd;
                    if (workbook != null)
                    {
                        workbook.Dispose();
                        workbook = null;
                    }
                }
            }
            catch (IOException io)
            {
                // Each catch block disposes the workbook and returns the exception message through
                // errorsInImport; IO and null reference exceptions are handled the same way as any
                // other.
                if (workbook != null)
                {
                    workbook.Dispose();
                    workbook = null;
                }

                errorsInImport = io.Message;
            }
            catch (NullReferenceException nullEx)
            {
                if (workbook != null)
                {
                    workbook.Dispose();
                    workbook = null;
                }

                errorsInImport = nullEx.Message;
            }
            catch (Exception ex)
            {
                if (workbook != null)
                {
                    workbook.Dispose();
                    workbook = null;
                }

                errorsInImport = ex.Message;
            }

            return workbook;
        }

        /// <summary>
        /// Opens the browse file.
        /// </summary>
        /// <returns>string</returns>
        public string ValidateOpenFileDialog(bool isImportBulkAdjustmentFile = false)
        {
            // Shows the file dialog and returns the chosen path if it passes the size, name length
            // and existence rules, the message of the first rule it fails, or null when nothing
            // was chosen.
            string fileName = null;
            // The callback stores the first chosen file into fileName, which is read as soon as
            // OpenFileDialog returns.
            this.VMService.DialogService.OpenFileDialog(new EvraTo.Framework.Common.Model.FileDialogParameters(true)
            {
                Title = "Select Excel file to upload",
            }, (isValid, result) =>
            {
                // Only a valid result with at least one file name sets fileName; otherwise it
                // stays null and is treated as nothing chosen.
                if (isValid == true && result.FileNames != null && result.FileNames.Any())
                {
                    fileName = result.FileNames.FirstOrDefault();
                }
            });
            if (fileName != null)
            {
                // FileInfo.Length throws FileNotFoundException, an IOException, if the file is
                // gone; ImportExcelFile catches it and returns its message.
                long fileSize = new FileInfo(fileName).Length;

                // The size limit is 10240 * 1024 = 10,485,760 bytes; a file of exactly that size
                // passes and one byte more is rejected.
                if (fileSize > 10240 * 1024)
                {
                    return "Maximum excel size allowed is 50 KB";
                }
                else if (fileSize == 0)
                {
                    return "Excel file size has to be greater than zero byte";
                }
                else if (Path.GetFileName(fileName).Length > (isImportBulkAdjustmentFile ? 50 : 30))
                {
                    // Reached when the file name, counted with its extension but without the
                    // folder, is longer than 50 characters for a bulk adjustment import or 30
                    // otherwise; for example "payroll_adjustments_period.xlsx" has 31 characters
                    // and passes only as a bulk import.
                    return "Maximum excel file name length (with file extension) allowed is 30";
                }
                else if (!File.Exists(fileName))
                {
                    // Reached when the file no longer exists at this point, after the size and
                    // name checks passed.
                    return "Invalid file selected";
                }
            }
            else
            {
                // When no file was chosen, one busy indicator is lowered here and null is
                // returned.
                this.RemoveIsBusy();
            }

            return fileName;
        }

        private void NavigateCrewExcludeInclude()
        {
            // Nothing opens unless both the client object and a pay period are selected.
            if (_tempobj != null && _payPeriodListSelectedItem != null)
            {
                // Under the Status key this dialog gets the client's IsActive value, whereas the
                // adjustment dialogs pass the payroll status _status under the same key.
                Dictionary<string, object> navigationParameters = new Dictionary<string, object>()
                {
                    {"ClientId", _tempobj.ClientIdentifier },
                    { "PayRollPeriodStartDate",_payPeriodListSelectedItem.PayPeriodStartDate},
                    {"PayRollPeriodEndDate", _payPeriodListSelectedItem.PayPeriodEndDate },
                    {"Status", _tempobj.IsActive },
                    {"PayId", _payPeriodListSelectedItem.PayId },
                    { "HasCrewListAccess", HasCrewListAccess},
                    {"IsForDirectEmployment", true }
                };
                this.VMService.ModuleNavigationService.GrossPayroll.NavigateCrewExcludeIncludeNavigationView_MV(this.NavigationContext, navigationParameters);
            }
        }

        #endregion
    }
}

/*
 * Handles the payroll period actions of the payroll detail view model: downloading payslip
 * documents, closing and unlocking the selected pay period, opening the crew summary, starting
 * payslip generation and importing payroll files. Closing runs from user confirmations in
 * CloseCurrentPeriod to a previous-period check in ClosePayroll, and only then hands over to
 * GetCrewSummaryDetail. Payslip generation does not call the service directly:
 * GeneratePaySlipByPayId passes a callback to the preview dialog, and that callback later reaches
 * CreatePayslip, which reports the outcome per stage. The methods share the busy indicator through
 * paired AddIsBusy/RemoveIsBusy calls, the current cancellation token, and the fields _filePaths,
 * _payslipResultResponse, _closePayrollResponse, CloseRequest and _tempobj.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.DataServices.ShipSure.DAL.TypedViewClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.Helper;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll;
using CommonServiceLocator;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public partial class PayrollItemViewModel : DetailViewModel<ClientSetUpResponseViewModel>
    {
        #region Commands

        /// <summary>       
        /// Method to get the GetPayslip
        /// </summary>
        private async Task GetPayslip(PayrollCrewSummaryResponseViewModel crew)
        {
            // A crew entity can carry several payslip ETT ids. Blank ones are skipped, and the
            // rest are downloaded one after another, each awaited before the next starts.
            foreach (string ettId in crew.Entity.APSPayslipEttId)
            {
                if(!string.IsNullOrWhiteSpace(ettId))
                    await DownloadAPSDocument(ettId,crew.CrewId);
            }
        }

        /// <summary>
        /// Downloads one document through the document service with a queue request that hides the
        /// download on the UI, then records the returned local path against the crew id. A service
        /// exception is shown as an alert and leaves path empty, so nothing is recorded for that
        /// document.
        /// </summary>
        private async Task DownloadAPSDocument(string eTTId, string crewId)
        {
            var path = string.Empty;
            // Every payslip download here pairs the given ETT id with the same fixed ETX id
            // literal.
            var request = new DownloadDocumentRequest()
            {
                EttId = eTTId,
                EtxId = "GLAS00000127"
            };

            // Takes the existing current token instead of creating one, so cancelling the current
            // operation also applies to this download.
            var cancelToken = GetCurrentCancellationToken();

            // _filePaths is created on first use and then grows across calls. A crew id can appear
            // several times, once for each document downloaded for that crew.
            if (_filePaths == null)
            {
                _filePaths = new List<Lookup>();
            }

            // The busy indicator is released in finally, so it is cleared even when the download
            // throws.
            AddIsBusy();
            try
            {
                path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(request, new CustomQueueRequest() { HideDownloadedDocumentOnUI = true }, cancelToken);
            }
            catch (Exception ex)
            {
                VMService.DialogService.Alert(string.Format("An error occurred opening the file", ex.Message));
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only a non-blank path is recorded. The existence check runs after the entry is
            // added, so a path whose file is missing stays in _filePaths while the user sees the
            // error.
            if (!string.IsNullOrWhiteSpace(path))
            {
                _filePaths.Add(new Lookup { Identifier = crewId, Description = path });

                if (!System.IO.File.Exists(path))
                {
                    //Cannot View Document -File Does Not Exist
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot View Document - File Does Not Exist");
                }
            }
        }

        private bool CanCloseCurrentPeriod()
        {
            // Closing is offered only while the period status is SubmittedToAccountant.
            return _status == PayrollStatus.SubmittedToAccountant;
        }

        /// <summary>
        /// Method to close the current payroll period
        /// </summary>
        private async void CloseCurrentPeriod()
        {
            // Traced outcomes: if crew are missing and the user chooses to sync, it navigates away
            // and nothing else is asked or closed. If the user declines the sync, canClosePayroll
            // becomes true and the generic question is skipped. If no crew are missing, the user
            // gets either the pending-onboard question or the generic question.
            bool canClosePayroll = false;
            bool isSyncCrew = false;
            if (this.CanNavigateToSyncMismatchCrew())
            {
                isSyncCrew = await NavigationHelper.GetConfirmationFromUserAsync("There are few crew missing in this payroll.\nDo you want to sync them? ");
                if (isSyncCrew)
                {
                    //Navigate to sync crew
                    NavigateToSyncMismatchCrew();
                }
                else
                {
                    canClosePayroll = true;
                }
            }

            // The pending-onboard warning takes precedence over the generic question. Its answer
            // overwrites a true set by declining the sync, so the user can still back out at this
            // point.
            if (!isSyncCrew && IncludeExcludeCrewSummary != null && IncludeExcludeCrewSummary.PendingOnboardSyncCount > 0)
            {
                canClosePayroll = await NavigationHelper.GetConfirmationFromUserAsync("There are pending onboard transactions to be imported into payroll. Do you still want to close the payroll period?");
            }
            else if (!isSyncCrew && !canClosePayroll)
            {
                //Are you sure you want to close the payroll period?
                canClosePayroll = await NavigationHelper.GetConfirmationFromUserAsync("Are you sure you want to close the payroll period?");
            }

            // ClosePayroll runs only after a positive answer or a declined sync; the sync route
            // never reaches it.
            if (canClosePayroll)
            {
                await ClosePayroll();
            }
        }

        private async Task ClosePayroll()
        {
            // Nothing happens without a selected period that has a non-blank PayId.
            if (PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId))
            {
                // Releases the previous token and creates a fresh one before the check, so work
                // tied to the old token is cancelled first.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                AddIsBusy();
                List<string> payIds = new List<string>() { PayPeriodListSelectedItem.PayId };

                List<PreviousPayPeriodResponse> previousPayperiod = null;
                try
                {
                    // On cancellation the method returns and nothing is closed.
                    previousPayperiod = await VMService.DataService.GrossPayrollServiceCoreAPI.CheckPreviousPayPeriodClosed(payIds, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    // Returning inside try still runs the finally block, so the busy indicator is
                    // cleared on cancellation too.
                    return;
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A non-empty result lists earlier periods that are still open, and each one gets
                // its own error alert. A null or empty result lets the close proceed.
                if (previousPayperiod != null && previousPayperiod.Any())
                {
                    foreach (var payPeriod in previousPayperiod)
                    {
                        //Cannot close pay period {0} as previous pay period is not closed.
                        VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Cannot close pay period {0} as previous pay period is not closed.", payPeriod.PayName));
                    }
                }
                else
                {
                    // Clears the previous close response before a new close request is built and
                    // sent on.
                    _closePayrollResponse = null;

                    // Requires _tempobj to be set, because its AccountingCompanyId supplies the
                    // company for the close request.
                    CloseRequest = new List<PayrollPeriodRequest>() { new PayrollPeriodRequest { PayId = PayPeriodListSelectedItem.PayId, CoyId = _tempobj.AccountingCompanyId } };

                    await GetCrewSummaryDetail(CloseRequest);
                }
            }
        }

        private async void UnlockCurrentPeriod()
        {
            // Sends the selected pay id to the unlock service. Returned rows with ErrorType 1 are
            // reported as failures, and a null or empty result is reported as success. The list is
            // then refreshed.
            if (PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId))
            {
                // A new token replaces the current one, so an earlier operation on the old token
                // is cancelled before the unlock call.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                List<UnlockPayPeriodsProjectionRow> unlockedPayroll = null;

                var requestedPayIds = new List<Lookup>()
                {
                    new Lookup()
                    {
                        Identifier = PayPeriodListSelectedItem.PayId
                    }
                };

                if (requestedPayIds != null && requestedPayIds.Any())
                {
                    AddIsBusy();
                    try
                    {
                        unlockedPayroll = await VMService.DataService.GrossPayrollServiceCoreAPI.UnlockPayrollPeriods(requestedPayIds, token);
                    }
                    catch (OperationCanceledException)
                    { }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // Rows with no error or another error type produce no message. If no row has
                    // ErrorType 1, a non-empty result shows no alert at all.
                    if (unlockedPayroll != null && unlockedPayroll.Any())
                    {
                        // Both the failure and success messages name the client from _tempobj, so
                        // no message is shown when it is null.
                        if (_tempobj != null)
                        {
                            unlockedPayroll.ForEach((payroll) =>
                            {
                                if (payroll.ErrorType.HasValue && payroll.ErrorType.Value == 1)
                                {
                                    VMService.DialogService.AlertOnUI(MessageType.Error, String.Format("Pay period '{0}' unlocking failed for client '{1}' as '{2}'.", PayPeriodListSelectedItem.PayName, _tempobj.ClientName, "Portage not submitted"));
                                }
                            });
                        }
                    }
                    else if (_tempobj != null)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, String.Format("Pay period '{0}' unlocked for client '{1}' successfully.", PayPeriodListSelectedItem.PayName, _tempobj.ClientName));
                    }
                    // Refreshes the data after the unlock call whatever its outcome.
                    SearchData();
                }
            }
        }

        /// <summary>
        /// Method to navigate to crew summary
        /// </summary>
        private void ViewCrewSummary()
        {
            // With the crew-on-board view visible, the selected crew grid entity is passed as it
            // is. Otherwise the earning/deduction row is used. In both cases the view receives the
            // same four keys, and IsCrewOffsigner is always false.
            if (this.PayPeriodListSelectedItem != null && this._tempobj != null && this.IsCrewOnBoardDetailsViewVisible && this.CrewViewModel != null && this.CrewViewModel is CrewOnBoardDetailsViewModel && this.CrewViewModel.GetCrewGridListSelectedItem() != null)
            {

                Dictionary<string, object> navigationDetail = new Dictionary<string, object>();

                navigationDetail.Add("PayRollPeriodDate", this.PayPeriodListSelectedItem.Entity);
                navigationDetail.Add("CrewDetail", this.CrewViewModel.GetCrewGridListSelectedItem().Entity);
                navigationDetail.Add("ClientDetail", this._tempobj.Entity);
                navigationDetail.Add("IsCrewOffsigner", false);

                VMService.ModuleNavigationService.GrossPayroll.NavigateCrewSummaryView(navigationDetail);
            }
            else if (this.PayPeriodListSelectedItem != null && this._tempobj != null && !this.IsCrewOnBoardDetailsViewVisible && this.EarningDeductionList != null && this.GetEarningDeductionListSelectedItem() != null)
            {
                Dictionary<string, object> navigationDetail = new Dictionary<string, object>();
                var crewSummary = this.GetEarningDeductionListSelectedItem();

                // Copies the earning/deduction row into the crew summary shape the view expects;
                // for example, CrewStatus goes into PaymentStatusId and PPCId into PpcId.
                var crew = new PayrollCrewSummaryResponse()
                {
                    CrewId = crewSummary.CrewId,
                    RankDescription = crewSummary.RankDescription,
                    DepartmentShortCode = crewSummary.DepartmentShortCode,
                    DepartmentName = crewSummary.DepartmentName,
                    FirstName = crewSummary.CrewFirstName,
                    LastName = crewSummary.CrewLastName,
                    MiddleName = crewSummary.CrewMiddleName,
                    SetId = crewSummary.SetId,
                    PpcId = crewSummary.PPCId,
                    IsLeaver = crewSummary.IsLeaver,
                    PaymentStatusId = crewSummary.CrewStatus,
                    CrewPCN = crewSummary.CrewPCN,
                    IsExtraCrew = crewSummary.IsExtraCrew
                };

                navigationDetail.Add("PayRollPeriodDate", this.PayPeriodListSelectedItem.Entity);
                navigationDetail.Add("CrewDetail", crew);
                navigationDetail.Add("ClientDetail", this._tempobj.Entity);
                navigationDetail.Add("IsCrewOffsigner", false);

                VMService.ModuleNavigationService.GrossPayroll.NavigateCrewSummaryView(navigationDetail);
            }
        }

        private bool CanViewCrewSummary()
        {
            // The command is enabled only when CheckCrewSelected reports a crew selection.
            return CheckCrewSelected();
        }
        #endregion

        #region Helper Methods
        private void GeneratePreviewPayslip()
        {
            // A preview uses the same dialog path as regeneration, with the GeneratePayslipPreview
            // stage.
            GeneratePaySlipByPayId(PayslipGenerationStage.GeneratePayslipPreview);
        }

        private void GeneratePaySlipByPayId(PayslipGenerationStage payslipAction)
        {
            // Assumes a selected pay period. The request covers that whole period unless the
            // crew-regeneration stage narrows it.
            var payrollRequest = new PayrollPeriodRequest
            {
                PayId = PayPeriodListSelectedItem.PayId
            };
            bool IsForOffsigners = false;
            Action generatePayslip = null;

            // Picks the callback the dialog will invoke later. The download stages match no case,
            // so they leave generatePayslip null and IsForOffsigners false.
            switch (payslipAction)
            {
                case PayslipGenerationStage.GeneratePayslipPreview:
                    generatePayslip = GeneratePayslip;
                    break;
                case PayslipGenerationStage.RegeneratePayrollPeriodPayslip:
                    generatePayslip = RegeneratePayPeriodPayslip;
                    break;
                case PayslipGenerationStage.RegenerateCrewPayslip:
                    generatePayslip = RegenerateCrewPayslip;
                    // Narrows the request to the PPC id of the selected crew grid row, so it needs
                    // a row selected in CrewViewModel.
                    payrollRequest.PPC_IdList = new List<string>() { CrewViewModel.GetCrewGridListSelectedItem().PpcId };
                    IsForOffsigners = true;
                    break;
            }

            // The navigation parameter takes a list, so the single request is wrapped in a
            // one-item list.
            List<PayrollPeriodRequest> PayrollPeriodRequest = new List<PayrollPeriodRequest>();
            PayrollPeriodRequest.Add(payrollRequest);
            // VesselName is null when _tempobj or its Entity is missing, and
            // FetchAdditionalDetails is always off here.
            GeneratePayslipPreviewNavigationParameter param = new GeneratePayslipPreviewNavigationParameter()
            {
                FetchAdditionalDetails = false,
                IsForOffsigners = IsForOffsigners,
                VesselName = this._tempobj != null && this._tempobj.Entity != null ? this._tempobj.Entity.VesselName : null,
                PayPeriodListSelectedItem = this.PayPeriodListSelectedItem,
                GeneratePayslip = generatePayslip,
                PayslipGenerationFlag = payslipAction,
                PayrollPeriodRequest = PayrollPeriodRequest
            };

            VMService.ModuleNavigationService.GrossPayroll.NavigateToGeneratePayslipPreviewDialog(NavigationContext, param);
        }

        /// <summary>
        /// Method to create the payslip
        /// </summary>
        private async void GeneratePayslip()
        {
            // A null ppcId leaves CrewDetails null, so generation covers the whole selected period
            // rather than one crew member.
            await CreatePayslip(PayPeriodListSelectedItem.PayId, null, PayslipGenerationStage.GeneratePayslipPreview);
        }

        /// <summary>
        /// Builds a single payslip request, where a blank ppcId means no crew filter, and stores
        /// the service result in _payslipResultResponse. A non-empty result shows the stage's
        /// success message; otherwise the stage's failure message is shown.
        /// </summary>
        private async Task CreatePayslip(string payId, string ppcId, PayslipGenerationStage payslipGenerationFlag)
        {
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            var request = new List<PayrollPayslipRequest>()
            {
                new PayrollPayslipRequest()
                    {
                    PayId = payId,
                    CrewDetails = !string.IsNullOrWhiteSpace(ppcId) ? new List<Lookup>{ new Lookup(){ Identifier=ppcId } } : null,
                    PayslipGenerationFlag = payslipGenerationFlag
                    }
            };
            var payIds = new List<string>() { payId };

            AddIsBusy();
            try
            {
                // A cancellation is swallowed here, so the code carries on to the success or
                // failure message afterwards.
                _payslipResultResponse = await VMService.DataService.GrossPayrollServiceCoreAPI.GeneratePaySlip(request, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // Any non-empty response counts as success, whatever its contents.
            if (_payslipResultResponse != null && _payslipResultResponse.Any())
            {
                GeneratePayslipSuccessfullMessage(payslipGenerationFlag);
            }
            else
            {
                GeneratePayslipFailureMessage(payslipGenerationFlag);
            }
        }

        private void GeneratePayslipSuccessfullMessage(PayslipGenerationStage payslipGenerationFlag)
        {
            // Both regeneration stages share one message and both download stages share another.
            // Any stage not listed shows nothing.
            switch (payslipGenerationFlag)
            {
                case PayslipGenerationStage.GeneratePayslipPreview:
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Payslip generation started.");
                    break;

                case PayslipGenerationStage.RegeneratePayrollPeriodPayslip:
                case PayslipGenerationStage.RegenerateCrewPayslip:
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Payslip regeneration started.");
                    break;

                case PayslipGenerationStage.DownloadPayrollPeriodPayslip:
                case PayslipGenerationStage.DownloadCrewPayslip:
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Payslip will get downloaded soon.");
                    break;
            }
        }

        private void GeneratePayslipFailureMessage(PayslipGenerationStage payslipGenerationFlag)
        {
            // Uses the same stage grouping as the success messages, so each success text has a
            // matching failure text.
            switch (payslipGenerationFlag)
            {
                case PayslipGenerationStage.GeneratePayslipPreview:
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Initiation of payslip generation process failed.");
                    break;

                case PayslipGenerationStage.RegeneratePayrollPeriodPayslip:
                case PayslipGenerationStage.RegenerateCrewPayslip:
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Initiation of payslip regeneration process failed.");
                    break;

                case PayslipGenerationStage.DownloadPayrollPeriodPayslip:
                case PayslipGenerationStage.DownloadCrewPayslip:
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Initiation of payslip download process failed.");
                    break;
            }
        }
        #endregion

        #region Import Methods

        /// <summary>
        /// Method that return if the command can execute
        /// </summary>
        /// <returns></returns>
        private bool CanImport()
        {
            // Import is allowed only when the tracker list is loaded and no entry is Complete with
            // a PalIdStatus other than the key of PayrollStatus.Open. For example, a Complete
            // entry whose status equals the Open key does not block the import, but a Complete
            // entry with any other status does.
            return PayrollProcessTrackerList != null && !PayrollProcessTrackerList.Any(x => x.TrackerStatus == Data.Enumerations.CustomTrackerStatus.Complete
            && x.PalIdStatus != EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.GrossPayroll.PayrollStatus.Open));
        }

        private async void Import()
        {
            ImportPayrollTemplate importFile = new ImportPayrollTemplate();
            // Nothing happens without a selected pay period.
            if (PayPeriodListSelectedItem != null)
            {
                // When the initial rollover is already recorded as imported, the server check and
                // confirmation are skipped and the import starts directly.
                if (!this._isInitialRolloverAlreadyImported)
                {
                    AddIsBusy();
                    var token = GetCurrentCancellationToken();
                    try
                    {
                        // Asks the service whether the initial balances file for this period has
                        // not yet been submitted. A true result leads to the confirmation dialog.
                        bool initialFileNotImported = await VMService.DataService.GrossPayrollServiceCoreAPI.CheckInitialBalancesNotSubmittedByMaster(PayPeriodListSelectedItem.PayId, token);

                        if (initialFileNotImported)
                        {
                            // The user's answer is handled in the Closed callback. Yes sets
                            // MarkInitialBalancesImported on the template before importing, and No
                            // or a dismissed dialog leaves the import unstarted.
                            DialogParameters dialogParameters = new DialogParameters()
                            {
                                OkButtonContent = "Yes",
                                CancelButtonContent = "No",
                                Content = "The initial balances excel yet not uploaded for the current period. Are you sure there is no initial balances to import against action 'Initial Balance File Import'?",
                                Closed = async response =>
                                {
                                    if (response.HasValue && response.Value)
                                    {
                                        importFile.MarkInitialBalancesImported = true;
                                        var result = ImportAsync(importFile);
                                    }
                                    else
                                    {
                                        RemoveIsBusy();
                                        return;
                                    }
                                }
                            };
                            VMService.DialogService.Confirm(dialogParameters);
                        }
                        else
                        {
                            // Without a missing initial-balances file, the import starts with the
                            // template unchanged.
                            var result = ImportAsync(importFile);
                        }

                    }
                    catch (OperationCanceledException)
                    { }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
                else
                {
                    var result = ImportAsync(importFile);
                }
            }
        }

        private void ImportOffsigners()
        {
            // Importing offsigners sets only IsOffSigner. It skips both the selected-period check
            // and the initial-balance check that Import performs.
            ImportPayrollTemplate importFile = new ImportPayrollTemplate();
            importFile.IsOffSigner = true;

            var result = ImportAsync(importFile);
        }
        #endregion
    }
}

/*
 * Adds the command handlers that act on the offsigner crew rows selected in OffsignerCrewList:
 * generating payslips, downloading them one by one or as a zip, unlocking or closing the pay
 * period, and sending allotments for validation. Most handlers read the selection and build
 * requests keyed by PayId and PeriodTransactionHeaderId. Each service call runs between AddIsBusy
 * and RemoveIsBusy with a cancellation token, and a cancelled call is swallowed. The outcome is
 * shown through AlertOnUI or passed on by navigation. Fields such as _payslipResultResponse,
 * CloseRequest, _payIds and _invalidAllotmentDetails carry results between these steps.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using System;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.ShipSure.DAL.TypedViewClasses;
using EvraTo.Framework.Common.Model.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public partial class CrewDetailsOffsignersDetailViewModel : BaseNavigationViewModel
    {
        #region CreatePayslip

        /// <summary>
        /// Builds one request per distinct PayId among the selected rows, carrying that PayId's
        /// period transaction header ids and the manual generation flag. For example, selections
        /// (P1,H1), (P1,H2) and (P2,H3) give two requests: P1 with H1 and H2, and P2 with H3. An
        /// empty selection builds no requests, so no call or alert happens.
        /// </summary>
        private async void CreatePayslip()
        {
            var request = new List<PayrollPayslipRequest>();
            var payslipRequestGroupByPayId = OffsignerCrewList.SelectedItems.GroupBy(x => x.PayId);
            if (payslipRequestGroupByPayId != null && payslipRequestGroupByPayId.Any())
            {
                foreach (var payslipRequest in payslipRequestGroupByPayId)
                {
                    request.Add(new PayrollPayslipRequest
                    {
                        PayId = payslipRequest.Key,
                        CrewDetails = OffsignerCrewList.SelectedItems.Where(x => x.PayId == payslipRequest.Key).Select(y => new Lookup { Identifier = y.PeriodTransactionHeaderId }).ToList(),
                        PayslipGenerationFlag = PayslipGenerationStage.ManualGeneration
                    });
                }
            }

            if (request.Any())
            {
                base.ReleaseCurrentCancelationToken();
                var token = base.GetCurrentCancellationToken();

                AddIsBusy();
                try
                {
                    // A cancelled call is swallowed and leaves _payslipResultResponse holding
                    // whatever it held before, and that value then picks the message below.
                    _payslipResultResponse = await VMService.DataService.GrossPayrollServiceCoreAPI.GeneratePaySlip(request, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    base.RemoveIsBusy();
                }

                // Only a non-empty response counts as success, so a null or empty list, including
                // after a cancellation with no earlier result, is reported as failure.
                if (_payslipResultResponse != null && _payslipResultResponse.Any())
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Info, "Payslip generation started.");
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, "Payslip generation failed.");
                }
            }
        }

        #endregion

        #region ViewPayslip

        /// <summary>
        /// True when the list has rows and at least one is selected; the count comes from
        /// SelectedItemCount rather than from enumerating SelectedItems.
        /// </summary>
        private bool CanDownloadForMultipleCrew()
        {
            return OffsignerCrewList != null && OffsignerCrewList.Any() && OffsignerCrewList.SelectedItems != null && OffsignerCrewList.SelectedItemCount >= 1;
        }

        private void ViewPaySlip()
        {
        }
        #endregion

        #region Payslip Download Individual

        /// <summary>
        /// Starts one download per selected row without awaiting any of them, and all of them share
        /// the single token created here. isMultipleFiles tells each download whether more than one
        /// file is being fetched: one selected row gives false, three give true. An empty selection
        /// on a non-empty list does nothing and shows no alert.
        /// </summary>
        private void DownloadPayslipsIndividual()
        {
            if (OffsignerCrewList != null && OffsignerCrewList.Any() && OffsignerCrewList.SelectedItems != null)
            {
                base.ReleaseCurrentCancelationToken();
                var cancelToken = base.CreateCurrentCancelationToken();

                var isMultipleFiles = OffsignerCrewList.SelectedItems.Any() && OffsignerCrewList.SelectedItems.Count() > 1;

                OffsignerCrewList.SelectedItems.ToList().ForEach(x =>
                {
                    if (!string.IsNullOrEmpty(x.CrewEttId))
                    {
                        // The returned task is discarded, so the next row's download starts at
                        // once and this method never sees how each download ends.
                        _ = DownloadPayslipForPeirod(x.CrewEttId, isMultipleFiles, cancelToken);
                    }
                    else
                    {
                        // A row without a CrewEttId raises a warning, but the return leaves only
                        // this row's lambda, so the remaining rows are still processed.
                        this.VMService.DialogService.AlertOnUI(MessageType.Warning, "File not found.");
                        return;
                    }
                });
            }
            else
            {
                // Reached when the list is null, has no rows, or has a null selection.
                this.VMService.DialogService.AlertOnUI(MessageType.Warning, "File not found.");
                return;
            }
        }
        #endregion

        #region Payslip Download Zip

        /// <summary>
        /// Uses the same rule as CanDownloadForMultipleCrew: at least one row is selected in a
        /// non-empty list.
        /// </summary>
        private bool CanDownloadPayslipsInZip()
        {
            return OffsignerCrewList != null && OffsignerCrewList.Any() && OffsignerCrewList.SelectedItems != null && OffsignerCrewList.SelectedItemCount >= 1;
        }

        private async void DownloadPayslipsInZip()
        {
            if (OffsignerCrewList != null && OffsignerCrewList.Any() && OffsignerCrewList.SelectedItems != null)
            {
                // Every selected row's CrewEttId goes into one request, blank ids included, unlike
                // the individual download, which skips them.
                var payEttIds = OffsignerCrewList.SelectedItems.Select(deduction => deduction.CrewEttId).ToList();

                string responseId = null;
                this.ReleaseCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    responseId = await VMService.DataService.GrossPayrollServiceCoreAPI.DownloadMultiplePayslipsInZip(payEttIds, this.CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    base.RemoveIsBusy();
                }

                // A non-blank response id is read as the zip being queued; null or blank,
                // including after a cancellation, gives the error text.
                if (!string.IsNullOrWhiteSpace(responseId))
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Info, "Payslip(s) will get downloaded as zip soon.");
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Info, "An error occurred while downloading the payslip(s).");
                }
            }
        }
        #endregion

        #region UnlockCurrentPeriod
        /// <summary>
        /// Each selected row becomes a Lookup whose Identifier is the PayId and whose Description
        /// is the PeriodTransactionHeaderId, and all of them are sent in one unlock call.
        /// </summary>
        private async void UnlockCurrentPeriod()
        {
            if (OffsignerCrewList != null && OffsignerCrewList.SelectedItems != null && OffsignerCrewList.SelectedItems.Any())
            {
                base.ReleaseCurrentCancelationToken();
                var token = base.CreateCurrentCancelationToken();
                List<UnlockPayPeriodsProjectionRow> unlockedPayroll = null; ;
                var requestedOffsigners = new List<Lookup>();
                var crewLst = OffsignerCrewList.SelectedItems.ToList();
                crewLst.ForEach(Offsigner =>
                {
                    var crewData = new Lookup { Identifier = Offsigner.PayId,Description=Offsigner.PeriodTransactionHeaderId };
                    requestedOffsigners.Add(crewData);
                });
                if (requestedOffsigners != null && requestedOffsigners.Any())
                {
                    AddIsBusy();
                    try
                    {
                        unlockedPayroll = await VMService.DataService.GrossPayrollServiceCoreAPI.UnlockPayrollPeriods(requestedOffsigners, token);
                    }
                    catch (OperationCanceledException)
                    { }
                    finally
                    {
                        base.RemoveIsBusy();
                    }
                    // If any returned row carries an error message, one alert shows the message of
                    // the first returned row and no per-row alerts follow. After a cancellation
                    // unlockedPayroll stays null, so neither branch alerts.
                    if (unlockedPayroll != null && unlockedPayroll.Any(item => !string.IsNullOrWhiteSpace(item.ErrorMessage)))
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Error, $"Unlocking failed due to '{unlockedPayroll.FirstOrDefault().ErrorMessage}'.");
                    }
                    else if (unlockedPayroll != null)
                    {
                        OffsignerCrewList.SelectedItems.ToList().ForEach(offsigner =>
                        {
                            UnlockPayPeriodsProjectionRow data = null;
                            if (unlockedPayroll != null && unlockedPayroll.Any())
                            {
                                // A result is matched to a row by comparing PpcId with the row's
                                // PeriodTransactionHeaderId. A row with no match gets the success
                                // message.
                                data = unlockedPayroll.Where(item => item.PpcId == offsigner.PeriodTransactionHeaderId).FirstOrDefault();
                            }
                            // SignOffNotComplete is reported as portage not submitted; any other
                            // error type, or no error type at all, is reported as unlocked. Every
                            // alert shows the same _startDate to _endDate range.
                            if (data?.ErrorType is not null && data.ErrorType == (int)UnlockPayRollValidationErrorType.SignOffNotComplete)
                            {
                                this.VMService.DialogService.AlertOnUI(MessageType.Error, $"Pay period '{_startDate.Value.ToShortDateString() + " to " + _endDate.Value.ToShortDateString()}' unlocking failed for crew '{offsigner.CrewSurname + "," + offsigner.CrewForeName}' as '{"Portage not submitted"}'.");
                            }
                            else
                            {
                                this.VMService.DialogService.AlertOnUI(MessageType.Info, $"Pay period '{_startDate.Value.ToShortDateString() + " to " + _endDate.Value.ToShortDateString()}' unlocked for crew '{offsigner.CrewSurname + "," + offsigner.CrewForeName}' successfully.");
                            }

                        });
                    }
                    // Runs whatever the outcome, including after a cancellation, and reloads with
                    // the stored _inputParameters.
                    Refresh(_inputParameters);
                }

            }
        }
        #endregion

        #region CloseCurrentPayPeriod
        /// <summary>
        /// ClosePayroll runs only when the dialog closes with true; No or a null result leaves
        /// everything unchanged.
        /// </summary>
        private void CloseCurrentPayPeriod()
        {
            var popUpParameters = new DialogParameters()
            {
                OkButtonContent = "Yes",
                CancelButtonContent = "No",
                Content = "Are you sure you want to close the payroll period(s)?",
                Closed = async (response) =>
                {
                    if (response == true)
                    {
                        await ClosePayroll();
                    }
                }
            };
            this.VMService.DialogService.Confirm(popUpParameters);
        }

        /// <summary>
        /// Replaces CloseRequest on every call with one PayrollPeriodRequest per distinct PayId,
        /// each listing that PayId's header ids. For example, (P1,H1), (P1,H2) and (P2,H3) give P1
        /// with H1 and H2, and P2 with H3. GetCrewSummaryDetail is called even with no selection
        /// and then receives an empty list.
        /// </summary>
        private async Task ClosePayroll()
        {
            CloseRequest = new List<PayrollPeriodRequest>();
            if (OffsignerCrewList != null && OffsignerCrewList.SelectedItems != null && OffsignerCrewList.SelectedItems.Any())
            {
                var groupByPayIdList = OffsignerCrewList.SelectedItems.GroupBy(x => x.PayId);

                foreach (var request in groupByPayIdList)
                {
                    CloseRequest.Add(new PayrollPeriodRequest
                    {
                        PayId = request.Key,
                        PPC_IdList = OffsignerCrewList.SelectedItems.Where(x => x.PayId == request.Key).Select(y => y.PeriodTransactionHeaderId).ToList()
                    });
                }
            }
            await GetCrewSummaryDetail(CloseRequest);
        }
        #endregion

        #region SendAllotmentsForValidation
        /// <summary>
        /// Unlike the other handlers, this takes the current token without first releasing the
        /// earlier one, and it fetches the token again for the call itself.
        /// </summary>
        private async void SendAllotments()
        {
            var allotmentDetails = new List<AllotmentValidationResponse>();
            _payIds = new List<string>();
            // Three rows with PayIds P1, P1 and P2 send P1 and P2 once Distinct runs below.
            // FetchClientDetails is set only when there is at least one PayId.
            OffsignerCrewList.SelectedItems.ToList().ForEach(item => _payIds.Add(item.PayId));
            AddIsBusy();
            var token = this.GetCurrentCancellationToken();
            try
            {
                if (_invalidAllotmentDetails != null && _invalidAllotmentDetails.Any())
                {
                    // Clearing the field first keeps results from an earlier run from carrying
                    // over when this run ends in export without reassigning it.
                    _invalidAllotmentDetails.Clear();
                }

                var request = new ExportCrewAllotmentRequest();
                if (_payIds != null && _payIds.Any())
                {
                    _payIds = _payIds.Distinct().ToList();
                    request.PayIds = _payIds;
                    request.FetchClientDetails = true;
                }
                allotmentDetails = await this.VMService.DataService.GrossPayrollServiceCoreAPI.GetExportAllotmentValidationErrors(request, this.GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                // A cancellation leaves after the finally block clears the busy state, so there is
                // no navigation and no export.
                return;
            }
            finally
            {
                base.RemoveIsBusy();
            }
            if (allotmentDetails != null && allotmentDetails.Any(item => item.ValidationErrors != null && item.ValidationErrors.Any()))
            {
                // _invalidAllotmentDetails keeps only responses with at least one error that is
                // not a warning, while the validation view gets every response with any errors,
                // warnings included. A run with only warnings therefore still navigates, but
                // leaves _invalidAllotmentDetails empty.
                _invalidAllotmentDetails = allotmentDetails.Where(item => item.ValidationErrors != null && item.ValidationErrors.Any() && item.ValidationErrors.Any(x => !x.IsWarning)).ToList();
                var inputParameter = new Dictionary<string, object>
                {
                    { "IsCalledFromTracker", false },
                    {"PayRollPeriodStartDate",StartDate },
                    {"PayRollPeriodEndDate",EndDate },
                    {"InvalidAllotmentDetails",allotmentDetails.Where(item => item.ValidationErrors != null && item.ValidationErrors.Any()).ToList() },
                };
                this.VMService.ModuleNavigationService.GrossPayroll.NavigateExportAllotmentsValidations(NavigationContext, inputParameter);
            }
            else
            {
                // Export starts directly only when no response has any validation error or
                // warning.
                await ExportAllotmentIntialisation();
            }
        }

        private async void SendValidAllotments(string allotmentToken)
        {
            // Export starts only when the token equals "SendAllotmentToken"; any other value, null
            // included, is ignored.
            if (allotmentToken == "SendAllotmentToken")
            {
                await ExportAllotmentIntialisation();
            }
        }

        #endregion
    }
}

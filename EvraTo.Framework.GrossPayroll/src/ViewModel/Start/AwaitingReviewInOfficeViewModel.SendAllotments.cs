/*
 * Sends allotment files and payroll excel files for the vessel rows selected in
 * EarningDeductionList, and refreshes that list when queued server jobs report completion.
 * SendAllotments warns about vessels with AllotmentFileOption 0, whose allotments travel in the
 * transaction file, and then hands the rest to SendAllotmentBatch. That step stores the chosen pay
 * ids in _payIds and asks the service for validation errors. It then either opens a validation
 * screen or goes straight to ExportAllotmentIntialisation. The export step reads the _payIds and
 * _invalidAllotmentDetails left by SendAllotmentBatch, so that method must have run first,
 * including when SendValidAllotments starts the export.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System.Diagnostics;
using System.Windows.Controls;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using System.Linq;
using EvraTo.Framework.Common.Resources;
using EvraTo.Framework.Common.Model;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    #region Public Class - AwaitingReviewInOfficeViewModel
    public partial class AwaitingReviewInOfficeViewModel : BaseNavigationViewModel
    {
        #region Private Methods

        /// <summary>
        /// Method to Send Allotments for the selected Vessels.
        /// </summary>
        private async void SendAllotments()
        {
            // Nothing happens when the list is null or empty or when no row is selected.
            if (EarningDeductionList != null && EarningDeductionList.Any() && EarningDeductionList.SelectedItems != null && EarningDeductionList.SelectedItems.Any())
            {
                string commaSeperatedVesselNames = string.Empty;

                #region Show message when Option Fixed allotment option file is selected

                // Gathers the names of fixed-option (0) vessels for the dialog text; for example,
                // vessels A and B give "A,\nB".
                foreach (var vessel in EarningDeductionList.SelectedItems.Where(x => x.AllotmentFileOption == 0).Select(x => x))
                {
                    var vesselName = vessel.VesselName;
                    // The first name goes in without a separator; each later name is prefixed by a
                    // comma and a newline.
                    commaSeperatedVesselNames += string.IsNullOrWhiteSpace(commaSeperatedVesselNames) ? vesselName : ",\n" + vesselName;
                }

                DialogParameters dialogParameters = null;

                // When every selected vessel is option 0 there is nothing else to send, so the
                // dialog only informs and its Closed handler does nothing. When only some are
                // option 0, the Proceed dialog sends the batch for the others.
                if (EarningDeductionList.SelectedItems.All(x => x.AllotmentFileOption == 0) && !string.IsNullOrWhiteSpace(commaSeperatedVesselNames))
                    dialogParameters = new DialogParameters
                    {
                        OkButtonContent = "Ok",
                        CancelButtonContent = "Cancel",
                        Content = $"The allotment details for the following vessels are included in the transaction file. Please send the transaction file to master to get the fixed and extra allotment information.\n\n{commaSeperatedVesselNames}",
                        Closed = new Action<bool?>((result) =>
                        {
                        })
                    };

                else if (EarningDeductionList.SelectedItems.Any(x => x.AllotmentFileOption == 0) && !string.IsNullOrWhiteSpace(commaSeperatedVesselNames))
                    dialogParameters = new DialogParameters
                    {
                        OkButtonContent = "Proceed",
                        CancelButtonContent = "Cancel",
                        Content = $"The allotment details for the following vessels are included in the transaction file. Please send the transaction file to master to get the fixed and extra allotment information.\n\n{commaSeperatedVesselNames}" +
                                  "\n\nPlease click the 'Proceed' button to send the allotment file for the other selected vessels",
                        Closed = new Action<bool?>(async (result) =>
                        {
                            // A dismissed dialog (null) or Cancel (false) sends nothing.
                            if (result != null && result.Value)
                                await SendAllotmentBatch();
                        })
                    };
                #endregion

                // With no option-0 vessel selected, no dialog is built and the batch goes out at
                // once.
                if (dialogParameters != null)
                    VMService.DialogService.Confirm(dialogParameters);
                else
                    await SendAllotmentBatch();
            }
        }

        /// <summary>
        /// Method to Send Allotments for the selected Vessels.
        /// </summary>
        private async Task SendAllotmentBatch()
        {
            List<AllotmentValidationResponse> allotmentDetails = new List<AllotmentValidationResponse>();
            // Reset on every batch; ExportAllotmentIntialisation later builds its requests from
            // this field, so its contents outlive this call.
            _payIds = new List<string>();

            // Only rows with option 1 or no option are exported; option 0 and any other value are
            // left out.
            EarningDeductionList.SelectedItems.Where(x => x.AllotmentFileOption == 1 || x.AllotmentFileOption == null).ToList().ForEach(item => _payIds.Add(item.PayId));

            AddIsBusy();

            var token = GetCurrentCancellationToken();
            try
            {

                #region Api to Get Allotment Validation Errors based on Pay Ids

                // Drops exclusions from an earlier run so they cannot leak into this export.
                if (_invalidAllotmentDetails != null && _invalidAllotmentDetails.Any())
                {
                    _invalidAllotmentDetails.Clear();
                }

                ExportCrewAllotmentRequest request = new ExportCrewAllotmentRequest();
                // With no pay ids, the request is sent with PayIds and FetchClientDetails left at
                // their defaults.
                if (_payIds != null && _payIds.Any())
                {
                    // Duplicates are removed, and the field is updated too, so the export step
                    // also sees distinct ids.
                    _payIds = _payIds.Distinct().ToList();
                    request.PayIds = _payIds;
                    request.FetchClientDetails = true;
                }

                allotmentDetails = await VMService.DataService.GrossPayrollServiceCoreAPI.GetExportAllotmentValidationErrors(request,
                    GetCurrentCancellationToken());
                #endregion

            }
            catch (System.OperationCanceledException)
            {
                // On cancellation neither navigation nor export happens; the finally block still
                // clears the busy state.
                return;
            }
            finally { RemoveIsBusy(); }

            // Any validation error, even a warning-only one, routes to the validation screen; only
            // a fully clean result exports directly.
            if (allotmentDetails != null && allotmentDetails.Any(item => item.ValidationErrors != null && item.ValidationErrors.Any()))
            {
                // Only responses with at least one non-warning error are kept as exclusions for
                // the export. A response whose errors are all warnings is shown on the screen but
                // still exported in full.
                _invalidAllotmentDetails = allotmentDetails.Where(item => item.ValidationErrors != null && item.ValidationErrors.Any() && item.ValidationErrors.Any(x => !x.IsWarning)).ToList();
                // The validation screen gets every response with errors, warnings included, plus
                // the payroll period.
                Dictionary<string, object> inputParameter = new Dictionary<string, object>()
                {
                    { "IsCalledFromTracker", false},
                    { "PayRollPeriodStartDate",StartDate},
                    { "PayRollPeriodEndDate", EndDate },
                    { "InvalidAllotmentDetails", allotmentDetails.Where(item => item.ValidationErrors != null && item.ValidationErrors.Any()).ToList()},
                };
                // No export runs on this path; in this file SendValidAllotments is the other route
                // into ExportAllotmentIntialisation.
                VMService.ModuleNavigationService.GrossPayroll.NavigateExportAllotmentsValidations(NavigationContext, inputParameter);
            }
            else
                await ExportAllotmentIntialisation();
        }

        private async void SendValidAllotments(string allotmentToken)
        {
            // Any other token string is ignored.
            if (allotmentToken == "SendAllotmentToken")
            {
                await ExportAllotmentIntialisation();
            }
        }

        private async Task ExportAllotmentIntialisation()
        {
            // The busy state is added before the requests are built and removed in the finally
            // block after the service call.
            AddIsBusy();
            List<AllotmentRequest> allotmentRequests = new List<AllotmentRequest>();

            var token = GetCurrentCancellationToken();

            // One request per stored pay id; an empty _payIds sends an empty list.
            foreach (var payId in _payIds)
            {
                AllotmentRequest allotmentRequest = new AllotmentRequest();
                allotmentRequest.PayId = payId;
                // Allotment ids are attached only when validation entries for this pay id carry a
                // non-blank CAL_Id; repeats are removed.
                if (_invalidAllotmentDetails != null && _invalidAllotmentDetails.Any(x => string.Equals(x.PayId, payId) && !string.IsNullOrWhiteSpace(x.CAL_Id)))
                {
                    allotmentRequest.InvalidAllotmentIds = _invalidAllotmentDetails
                        .Where(x => string.Equals(x.PayId, payId) && !string.IsNullOrWhiteSpace(x.CAL_Id))
                        .Select(x => x.CAL_Id).Distinct().ToList();
                }
                // Payment card ids are collected the same way, from non-blank CPC_ID values for
                // this pay id.
                if (_invalidAllotmentDetails != null && _invalidAllotmentDetails.Any(x => string.Equals(x.PayId, payId) && !string.IsNullOrWhiteSpace(x.CPC_ID)))
                {
                    allotmentRequest.InvalidPaymentCardIds = _invalidAllotmentDetails
                        .Where(x => string.Equals(x.PayId, payId) && !string.IsNullOrWhiteSpace(x.CPC_ID))
                        .Select(x => x.CPC_ID).Distinct().ToList();
                }
                allotmentRequests.Add(allotmentRequest);
            }

            try
            {
                // Cancellation is swallowed, so control still reaches the message below.
                _allotmentsSendResponse = await VMService.DataService.GrossPayrollServiceCoreAPI.GeneratePayrollAllotmentsExcelBatch(allotmentRequests, token);
            }
            catch (System.OperationCanceledException)
            { }
            finally { RemoveIsBusy(); }
            // A null response is reported as a warning; any non-null response counts as success.
            if (_allotmentsSendResponse != null)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "Allotment excel sending process request initialized successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, "Allotment excel sending process request initialized failed.");
            }
        }

        private void SendFileToMaster()
        {
            // The task is kept in a local and never awaited, so this method returns at once and
            // the task's exceptions are not observed here.
            var task = GeneratePayrollExcelAndSendToMaster();

        }

        private bool CanSendFileToMaster()
        {
            // Enabled only when at least one row is selected and none has IsVesselOnboard true; a
            // null flag counts as false.
            return EarningDeductionList != null && EarningDeductionList.SelectedItemCount > 0 && EarningDeductionList.SelectedItems != null && !EarningDeductionList.SelectedItems.Any(x => x.IsVesselOnboard.GetValueOrDefault());
        }

        private async Task GeneratePayrollExcelAndSendToMaster()
        {
            // One export entry per distinct pay id among the selected rows.
            PayrollExcelRequest payrollExcelRequest = new PayrollExcelRequest
            {
                TRExcelExportList = EarningDeductionList.SelectedItems.Select(i => i.PayId).Distinct().Select(id => new TRExcelExportRequest
                {
                    PayId = id
                }).ToList()
            };
            AddIsBusy();
            var token = GetCurrentCancellationToken();

            // Cleared first, so a cancelled or failed call leaves it null and shows the warning.
            // Otherwise the completion handler could match a stale id from an earlier export.
            this._exportRequestId = null;
            try
            {
                this._exportRequestId = await VMService.DataService.GrossPayrollServiceCoreAPI.GeneratePayrollExcelTemplateBatch(payrollExcelRequest, token);
            }
            catch (OperationCanceledException)
            { }
            finally { RemoveIsBusy(); }

            // A null or blank id is treated as failure.
            if (!string.IsNullOrWhiteSpace(this._exportRequestId))
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "Payroll excel sending process request initialized successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, "Payroll excel sending process request initialization failed.");
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Matches the ResponseId of each successful queue response against ids stored by the
        /// different operations, and refreshes the list on a match. The checks are independent, so
        /// one response that matches several ids triggers several refreshes.
        /// </summary>
        private void RefreshAfterQueuingProcessCompleted(object sender, CustomQueueResponse response)
        {
            if (response != null && string.Equals(response.ResponseId, this._exportRequestId) && response.IsSuccess)
            {
                EarningDeductionList?.Refresh();
            }
            // Payroll process requests are matched by their Description rather than by an id
            // field.
            if (response != null && _payrollProcessRequestIds != null && _payrollProcessRequestIds.Any(x => x.Description == response.ResponseId) && response.IsSuccess)
            {
                EarningDeductionList?.Refresh();
            }

            #region Import Completed Response handle
            // After an allotment import, any excluded-crew message is shown once and then cleared,
            // so the plain import check below does not show it again.
            if (response != null && string.Equals(response.ResponseId, _importAllotmentRequestId) && response.IsSuccess && EarningDeductionList != null)
            {
                if (!string.IsNullOrWhiteSpace(_excludedCrewForImportMessage))
                {
                    this.VMService.DialogService.Alert(_excludedCrewForImportMessage);
                }
                _excludedCrewForImportMessage = null;
                EarningDeductionList?.Refresh();
            }

            // For portage responses, a returned file path is opened through the shell with
            // Process.Start before the refresh.
            if (response != null && _portageSendResponse != null && _portageSendResponse.Any(x => x.Description == response.ResponseId) && response.IsSuccess && EarningDeductionList != null)
            {
                if (!string.IsNullOrWhiteSpace(response.FilePath))
                {
                    Process.Start(response.FilePath);
                }
                EarningDeductionList?.Refresh();
            }

            if (response != null && _closePayrollResponse != null && _closePayrollResponse.Any(x => x.Description == response.ResponseId) && response.IsSuccess && EarningDeductionList != null)
            {
                EarningDeductionList?.Refresh();
            }

            // A plain import completion follows the same message-then-clear steps as the allotment
            // import above.
            if (response != null && string.Equals(response.ResponseId, _importRequestId) && response.IsSuccess && EarningDeductionList != null)
            {
                if (!string.IsNullOrWhiteSpace(_excludedCrewForImportMessage))
                {
                    this.VMService.DialogService.Alert(_excludedCrewForImportMessage);
                }
                _excludedCrewForImportMessage = null;
                EarningDeductionList?.Refresh();
            }

            // Payslip request ids are plain strings compared directly with ResponseId; a returned
            // file is opened as for portage.
            if (response != null && _payslipResultResponse != null && response.IsSuccess && _payslipResultResponse.Any(x => string.Equals(x, response.ResponseId)))
            {
                if (!string.IsNullOrWhiteSpace(response.FilePath))
                {
                    Process.Start(response.FilePath);
                }
                EarningDeductionList.Refresh();
            }
            #endregion
        }

        private void ReRunPayroll()
        {
            if (CanMultipleVesselSelection())
            {
                // Only rows whose CrwInvalidContractCount is exactly 0 are rerun; rows with a null
                // count are skipped.
                var payIds = EarningDeductionList.SelectedItems.Where(x => x.CrwInvalidContractCount != null && x.CrwInvalidContractCount.Value == 0).Select(y => y.PayId).Distinct().ToList();
                // The rerun task is not awaited, so this method returns before the processing
                // finishes.
                var task = PayrollProcessAsync(payIds);
            }
        }

        private void CreteMemo()
        {
        }
        #endregion
    }
    #endregion
}

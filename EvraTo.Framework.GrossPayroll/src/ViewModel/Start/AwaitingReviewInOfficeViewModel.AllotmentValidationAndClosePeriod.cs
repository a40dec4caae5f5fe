/*
 * Drives the import of a crew allotment file and the closing and unlocking of payroll periods for
 * this view model. An import either clears remembered duplicates or first removes them from the
 * pending request, and in both cases the request is then sent for server-side validation. Entries
 * that fail validation are removed from the request and the user is sent to a validation screen. A
 * clean result goes straight to the batch import, which ImportValidAllotments can also start
 * later. The _importAllotmentFile and _duplicateAllotmentDetails fields carry state between these
 * steps, and close and unlock act on the pay ids selected in EarningDeductionList.
 */
using System;
using System.Collections.Generic;
using CommonServiceLocator;
using System.IO;
using System.Data;
using System.Threading.Tasks;
using System.Windows;
using Spire.Xls;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using System.Linq;
using System.ComponentModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.Common.Command;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.ShipSure.DAL.TypedViewClasses;
namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public partial class AwaitingReviewInOfficeViewModel : BaseNavigationViewModel
    {
        /// <summary>
        ///  Called when USER click Remove Duplicate button.
        /// </summary>
        private async void RemoveDuplicateAllotmentsAndPaymentCards()
        {
            // Nothing happens unless a pending import request and at least one remembered
            // duplicate exist; otherwise validation is not run again either.
            if (_importAllotmentFile != null && _duplicateAllotmentDetails != null && _duplicateAllotmentDetails.Any())
            {
                if (_importAllotmentFile.CrewAllotmentDetailList != null && _importAllotmentFile.CrewAllotmentDetailList.Any())
                {
                    // For each duplicate, at most one entry is removed: the first in list order
                    // that either shares PPC_Id and CAL_Id with it, or shares PPC_Id, pay centre,
                    // adjustment type, beneficiary account number, name, bank and amount. With two
                    // identical rows and one duplicate record, one row remains.
                    _duplicateAllotmentDetails.ForEach(invalidAllotment => _importAllotmentFile.CrewAllotmentDetailList.Remove(_importAllotmentFile.CrewAllotmentDetailList.Where(input =>
                    (input.PPC_Id == invalidAllotment.PPC_Id && input.CAL_Id == invalidAllotment.CAL_Id)
                    || (string.Equals(input.PPC_Id, invalidAllotment.PPC_Id)
                     && string.Equals(input.PayCenterId, invalidAllotment.Cen_Id)
                     && string.Equals(input.AdjustmentTypeName, invalidAllotment.AdjustmentTypeName)
                     && string.Equals(input.BeneficiaryAccountNumber, invalidAllotment.BeneficiaryAccountNumber)
                     && string.Equals(input.BeneficiaryAccountName, invalidAllotment.BeneficiaryName)
                     && string.Equals(input.BeneficiaryBank, invalidAllotment.BeneficiaryBankName)
                     && input.AllotmentAmount == invalidAllotment.AllotmentAmount)).FirstOrDefault()));
                }

                if (_importAllotmentFile.CrewAllotmentPaymentCardDetailsList != null && _importAllotmentFile.CrewAllotmentPaymentCardDetailsList.Any())
                {
                    // Payment cards use a shorter rule: same PpcId and CpcId, or same PpcId with
                    // Identifier equal to the beneficiary account number and the same amount.
                    // Again, at most one entry is removed per duplicate.
                    _duplicateAllotmentDetails.ForEach(invalidAllotment => _importAllotmentFile.CrewAllotmentPaymentCardDetailsList.Remove(_importAllotmentFile.CrewAllotmentPaymentCardDetailsList.Where(input =>
                    (input.PpcId == invalidAllotment.PPC_Id && input.CpcId == invalidAllotment.CPC_ID)
                    || (input.PpcId == invalidAllotment.PPC_Id
                    && input.Identifier == invalidAllotment.BeneficiaryAccountNumber
                    && input.AllotmentAmount == invalidAllotment.AllotmentAmount)).FirstOrDefault()));
                }
                // The trimmed request is validated again, and _duplicateAllotmentDetails is kept
                // so ImportAllotmentInitialisation can tell whether every imported row was a
                // duplicate.
                await ImportAllotmentsAfterValidation();
            }
        }

        /// <summary>
        /// Called when user click Import button.
        /// </summary>
        private async void CheckImportValidations()
        {
            // Forgetting earlier duplicates means the all-duplicates warning in
            // ImportAllotmentInitialisation cannot fire for a plain import.
            if (_duplicateAllotmentDetails != null)
            {
                // Clear empties the list object itself, so any other holder of the same list
                // reference also sees it empty.
                _duplicateAllotmentDetails.Clear();
                _duplicateAllotmentDetails = null;
            }

            await ImportAllotmentsAfterValidation();
        }

        /// <summary>
        /// Validates the pending request on the server, then either hands the invalid entries to
        /// the validation screen or imports straight away; with no pending request it does nothing.
        /// </summary>
        private async Task ImportAllotmentsAfterValidation()
        {
            if (_importAllotmentFile != null)
            {
                List<AllotmentValidationResponse> allotmentDetails = new List<AllotmentValidationResponse>();
                try
                {
                    // A cancelled validation returns here, so nothing is imported unvalidated.
                    allotmentDetails = await VMService.DataService.GrossPayrollServiceCoreAPI.GetImportAllotmentValidationErrors(_importAllotmentFile, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    return;
                }
                // Only responses with a non-empty ValidationErrors list count as invalid; a null
                // result, or error lists that are all empty or null, lead to the import branch.
                if (allotmentDetails != null && allotmentDetails.Any(item => item.ValidationErrors != null && item.ValidationErrors.Any()))
                {
                    List<AllotmentValidationResponse> invalidAllotmentDetails = allotmentDetails.Where(item => item.ValidationErrors != null && item.ValidationErrors.Any()).ToList();
                    // Without a selected client and both period dates, invalid entries are neither
                    // removed nor shown, and no import takes place.
                    if (_selectedClient != null && _startDate.HasValue && _endDate.HasValue)
                    {
                        // The invalid entries are removed from _importAllotmentFile before
                        // navigating, so a later import through ImportValidAllotments sends only
                        // the remaining rows.
                        RemoveInvalidAllotment(invalidAllotmentDetails);
                        Dictionary<string, object> inputParameter = new Dictionary<string, object> {
                            { "ClientId", _selectedClient.ClientId},
                            { "PayRollPeriodStartDate", _startDate.Value},
                            { "PayRollPeriodEndDate", _endDate.Value},
                            { "PayId", _selectedClient.PayId },
                            { "InvalidAllotmentDetails", invalidAllotmentDetails }
                        };
                        // The client, period and pay id are passed to the validation screen along
                        // with the invalid entries.
                        VMService.ModuleNavigationService.GrossPayroll.NavigateImportAllotmentsValidation(NavigationContext, inputParameter);
                    }
                }
                else
                {
                    await ImportAllotmentInitialisation(_importAllotmentFile);
                }
            }
        }

        /// <summary>
        /// Sends the request for batch import and reports the outcome; a non-empty request id
        /// returned by the service is treated as success.
        /// </summary>
        private async Task ImportAllotmentInitialisation(ImportCrewAllotmentRequest importFile)
        {
            if (importFile != null)
            {
                // Example: 3 allotment rows and 2 payment card rows give 5. If 5 duplicates were
                // recorded, every row was a duplicate and no import request is sent.
                int crewallotmentcount = _crewAllotmentDetailListCount + _crewAllotmentPaymentCardDetailsListCount;
                if (_duplicateAllotmentDetails != null && _duplicateAllotmentDetails.Any() && crewallotmentcount == _duplicateAllotmentDetails.Count)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "All the imported payment details are excluded due to duplication, therefore there are no transactions to import.");
                }
                else
                {
                    // At least one of the two lists must still hold entries after duplicate and
                    // invalid rows were removed.
                    if ((importFile.CrewAllotmentDetailList != null && importFile.CrewAllotmentDetailList.Any()) || (importFile.CrewAllotmentPaymentCardDetailsList != null && importFile.CrewAllotmentPaymentCardDetailsList.Any()))
                    {
                        // AddIsBusy and RemoveIsBusy are paired through finally, so the busy state
                        // is released even when the call throws.
                        AddIsBusy();
                        try
                        {
                            // On cancellation the field is cleared, so the message below reports
                            // the import as failed.
                            _importAllotmentRequestId = await VMService.DataService.GrossPayrollServiceCoreAPI.ImportCrewAllotmentDetailsBatch(importFile, GetCurrentCancellationToken());
                        }
                        catch (OperationCanceledException)
                        {
                            _importAllotmentRequestId = null;
                        }
                        finally
                        {
                            RemoveIsBusy();
                        }
                        // A null, empty or whitespace id, including one cleared by cancellation,
                        // shows the failure alert.
                        if (!string.IsNullOrWhiteSpace(_importAllotmentRequestId))
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Success, "The imported allotment file will be saved shortly. You will get a system notification once it is saved.");
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Import failed.");
                        }
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Import crew allotment details failed as allotment and payment card details are missing.");
                    }
                }
            }
        }

        /// <summary>
        /// Resumes the import of the already trimmed request; any token other than the exact string
        /// ImportAllotmentToken is ignored.
        /// </summary>
        private async void ImportValidAllotments(string allotmentToken)
        {
            if (allotmentToken == "ImportAllotmentToken" && _importAllotmentFile != null)
            {
                await ImportAllotmentInitialisation(_importAllotmentFile);
            }
        }

        /// <summary>
        /// Removes entries reported invalid by validation from the pending request, at most one
        /// entry per invalid response in each list.
        /// </summary>
        private void RemoveInvalidAllotment(List<AllotmentValidationResponse> invalidAllotmentDetails)
        {
            // Allotments and payment cards are each trimmed when their own list is present.
            if (_importAllotmentFile != null
                    && invalidAllotmentDetails != null && invalidAllotmentDetails.Any())
            {
                if (_importAllotmentFile.CrewAllotmentDetailList != null)
                {
                // Matching uses PPC_Id with CAL_Id, or PPC_Id plus pay centre name, adjustment
                // type, beneficiary details and currency. Unlike the duplicate rule, it compares
                // currency rather than amount and pay centre name rather than id.
                invalidAllotmentDetails.ForEach(invalidAllotment => _importAllotmentFile.CrewAllotmentDetailList.Remove(_importAllotmentFile.CrewAllotmentDetailList.Where(input =>
                         (input.PPC_Id == invalidAllotment.PPC_Id && input.CAL_Id == invalidAllotment.CAL_Id)
                         || (input.PPC_Id == invalidAllotment.PPC_Id
                        && input.PayCenterName == invalidAllotment.PayCenterName
                        && input.AdjustmentTypeName == invalidAllotment.AdjustmentTypeName
                        && input.BeneficiaryAccountNumber == invalidAllotment.BeneficiaryAccountNumber
                        && input.BeneficiaryAccountName == invalidAllotment.BeneficiaryName
                        && input.BeneficiaryBank == invalidAllotment.BeneficiaryBankName
                        && input.BeneficiaryAccountCurrency == invalidAllotment.BeneficiaryAccountCurrency)).FirstOrDefault()));
                }
                if (_importAllotmentFile.CrewAllotmentPaymentCardDetailsList != null)
                {
                    // Payment cards are matched only when both CpcId and PpcId agree.
                    invalidAllotmentDetails.ForEach(invalidPaymentCards => _importAllotmentFile.CrewAllotmentPaymentCardDetailsList.Remove(_importAllotmentFile.CrewAllotmentPaymentCardDetailsList.Where(input =>
                        (input.CpcId == invalidPaymentCards.CPC_ID && input.PpcId == invalidPaymentCards.PPC_Id)).FirstOrDefault()));
                }
            }
        }

        /// <summary>
        /// Returns a loaded workbook, or null with the reason in errorsInImport; when the user
        /// picks no file, both the result and errorsInImport are null.
        /// </summary>
        public Workbook ImportExcelFile(out string errorsInImport)
        {
            Workbook workbook = new Workbook();
            errorsInImport = null;
            try
            {
                // The returned string is either a selected path or an error message, and
                // File.Exists tells them apart; File.Exists(null) is false, so a cancelled dialog
                // also takes the else branch.
                string errorInFile = ValidateOpenFileDialog();
                if (File.Exists(errorInFile))
                {
                    workbook.LoadFromFile(errorInFile);
                }
                else
                {
                    // errorInFile holds the rejection message here, or null when no file was
                    // chosen.
                    errorsInImport = errorInFile;
                    if (workbook != null)
                    {
                        workbook.Dispose();
                        workbook = null;
                    }
                }
            }
            catch (IOException ie)
            {
                // Each catch releases the workbook and returns the exception message, so callers
                // see failures only through errorsInImport and never receive a partly loaded
                // workbook.
                if (workbook != null)
                {
                    workbook.Dispose();
                    workbook = null;
                }
                errorsInImport = ie.Message;
            }
            catch (NullReferenceException ne)
            {
                if (workbook != null)
                {
                    workbook.Dispose();
                    workbook = null;
                }
                errorsInImport = ne.Message;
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
        /// Shows an open-file dialog and returns the chosen path, a message saying why it was
        /// rejected, or null when nothing was chosen.
        /// </summary>
        public string ValidateOpenFileDialog()
        {
            string fileName = null;
            // fileName is read right after this call, so it is only set if the dialog service runs
            // the callback before returning.
            VMService.DialogService.OpenFileDialog(new FileDialogParameters(true) { Title = "Select Excel file to upload" }, (isValid, result) =>
            {
                if (isValid == true && result.FileNames != null && result.FileNames.Any())
                {
                    // Only the first selected file is used.
                    fileName = result.FileNames.FirstOrDefault();
                }
            });
            if (fileName != null)
            {
                long fileSizeInBytes = new FileInfo(fileName).Length;
                // Checks run in order and the first failing one decides the message: over 10485760
                // bytes, zero bytes, then a file name longer than 50 characters including the
                // extension (payroll.xlsx, for example, has 12).
                if (fileSizeInBytes > 10485760)
                {
                    return "Maximum excel size allowed is 50 KB";
                }
                else if (fileSizeInBytes == 0)
                {
                    return "Excel file size has to be greater than zero byte";
                }
                else if ((Path.GetFileName(fileName)).Length > 50)
                {
                    return "Maximum excel file name length (with file extension) allowed is 30";
                }
                else if (!File.Exists(fileName))
                {
                    return "Invalid file selected";
                }
            }
            else
            {
                // No file was chosen, so a busy marker is released here and null is returned.
                RemoveIsBusy();
            }
            return fileName;
        }

        /// <summary>
        /// Called when user click on the selection for pay roll in Earning and Deduction section.
        /// It will redirect user to Transaction summary with selected pay id.
        /// </summary>
        private void EarnDeductSummary()
        {
            // Navigation needs both period dates and a selected row; otherwise the click does
            // nothing.
            if (StartDate.HasValue && EndDate.HasValue && EarningDeductionList.SelectedItem != null)
            {
                // The period is passed as one text in the form dd MMM yyyy - dd MMM yyyy, together
                // with the row's pay id, vessel id and currency.
                VMService.ModuleNavigationService.GrossPayroll.NavigateVesselTransactionSummary(NavigationContext, EarningDeductionList.SelectedItem.PayId,
                     StartDate.Value.ToString("dd MMM yyyy") + " - " + EndDate.Value.ToString("dd MMM yyyy"), EarningDeductionList.SelectedItem.VesId, EarningDeductionList.SelectedItem.Currency);
            }
        }

        /// <summary>
        /// Called when user click Close Payroll button.
        /// It asks for confirmation and then calls ClosePayroll method.
        /// </summary>
        private void CloseCurrentPayPeriod()
        {
            DialogParameters dialogParameters = new DialogParameters
            {
                OkButtonContent = "Yes",
                CancelButtonContent = "No",
                Content = "Are you sure you want to close the payroll period(s)?",
                Closed = async (response) =>
                {
                    // Only an explicit Yes closes the payroll; No, or a dismissed dialog with a
                    // null response, does nothing.
                    if (response.HasValue && response.Value)
                    {
                        await ClosePayroll();
                    }
                }
            };
            VMService.DialogService.Confirm(dialogParameters);
        }

        /// <summary>
        /// Called when user confirm to close pay ids.
        /// It builds the close request from the selected pay ids and loads the crew summary detail.
        /// </summary>
        private async Task ClosePayroll()
        {
            if (EarningDeductionList != null && EarningDeductionList.SelectedItems != null && EarningDeductionList.SelectedItems.Any())
            {
                // The earlier token is released before a new one is created for this request.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // The previous close response is cleared before the new close request is built.
                _closePayrollResponse = null;
                CloseRequest = new List<PayrollPeriodRequest>();
                // One PayrollPeriodRequest is created per selected row and carries only its PayId;
                // repeated pay ids are not merged.
                EarningDeductionList.SelectedItems.ToList().ForEach(item =>
                {
                    CloseRequest.Add(new PayrollPeriodRequest()
                    {
                        PayId = item.PayId
                    });
                });

                // GetCrewSummaryDetail receives the same list that is stored in CloseRequest.
                await GetCrewSummaryDetail(CloseRequest);
            }
        }

        /// <summary>
        /// Called when user click Unlock Payroll button.
        /// It unlocks the pay periods of the selected pay ids.
        /// </summary>
        private async void UnlockCurrentPeriod()
        {
            // Works only on the rows selected in EarningDeductionList; with none selected, nothing
            // is sent.
            if (EarningDeductionList != null && EarningDeductionList.SelectedItems != null && EarningDeductionList.SelectedItems.Any())
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                List<UnlockPayPeriodsProjectionRow> unlockedPayroll = null;
                List<Lookup> requestedPayIds = new List<Lookup>();
                EarningDeductionList.SelectedItems.ToList().ForEach(payroll =>
                {
                    Lookup lookup = new Lookup()
                    {
                        Identifier = payroll.PayId
                    };

                    requestedPayIds.Add(lookup);
                });
                // Pay id and client name pairs are captured here so each result alert can name its
                // client.
                List<Lookup> payIdClientName = EarningDeductionList.SelectedItems.Select(item => new Lookup()
                {
                    Identifier = item.PayId,
                    Description = item.ClientName
                }).ToList();
                if (requestedPayIds != null && requestedPayIds.Any())
                {
                    AddIsBusy();
                    try
                    {
                        // On cancellation unlockedPayroll stays null, so no alert is shown, but
                        // the list is still refreshed.
                        unlockedPayroll = await VMService.DataService.GrossPayrollServiceCoreAPI.UnlockPayrollPeriods(requestedPayIds, token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // If any returned row carries an error message, a single error alert built
                    // from the first row's message is shown and no per-client alerts follow.
                    if (unlockedPayroll != null && unlockedPayroll.Any(item => !string.IsNullOrWhiteSpace(item.ErrorMessage)))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, $"Unlocking failed due to '{unlockedPayroll.FirstOrDefault().ErrorMessage}'.");
                    }
                    else if (unlockedPayroll != null)
                    {
                        EarningDeductionList.SelectedItems.ToList().ForEach(payroll =>
                        {
                            Lookup lookup = payIdClientName.Where(cl => cl.Identifier == payroll.PayId).FirstOrDefault();
                            UnlockPayPeriodsProjectionRow unlockPayPeriodsProjectionRow = null;
                            if (unlockedPayroll != null && unlockedPayroll.Any())
                            {
                                unlockPayPeriodsProjectionRow = unlockedPayroll.Where(item => item.Payid == payroll.PayId).FirstOrDefault();
                            }
                            // A returned row with ErrorType 1 is reported as failed with the
                            // Portage not submitted reason; every other selected row, including
                            // one with no matching returned row, is reported as unlocked.
                            if (unlockPayPeriodsProjectionRow != null && unlockPayPeriodsProjectionRow.ErrorType.HasValue && unlockPayPeriodsProjectionRow.ErrorType.Value == 1)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Error, $"Pay period '{_startDate.Value.ToShortDateString() + " to " + _endDate.Value.ToShortDateString()}' unlocking failed for client '{lookup.Description}' as '{"Portage not submitted"}'.");
                            }
                            else
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Success, $"Pay period '{_startDate.Value.ToShortDateString() + " to " + _endDate.Value.ToShortDateString()}' unlocked for client '{lookup.Description}' successfully.");
                            }
                        });
                    }

                    // The list is refreshed whether the unlock succeeded, failed or was cancelled.
                    EarningDeductionList.Refresh();
                }
            }
        }
    }
}

/*
 * Runs the Excel import and allotment-sending workflows for the selected pay period. The import
 * path goes from ImportAllotments through ImportExcelFile and ValidateOpenFileDialog, which pick
 * and check a file. It then reads an allotment template workbook sheet by sheet into
 * _importAllotmentFile and compares its crew with the pay period's include/exclude list. Sending
 * asks the payroll service for validation results, then either opens the validation page or starts
 * the export batch. SendValidAllotments can re-enter the export later, and it reuses the CAL_Ids
 * left in _invalidAllotmentDetails. Each operation raises the busy count at its start and lowers
 * it on its exit paths, in one case inside ValidateOpenFileDialog and in another inside a
 * confirm-dialog callback.
 */
using Spire.Xls;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public partial class PayrollItemViewModel_MV : DetailViewModel<ClientSetUpResponseViewModel>
    {
        private async Task ImportSave(ImportPayrollTemplate importFile)
        {
            AddIsBusy();
            // Reset first so that an id left over from an earlier import cannot make this call
            // look successful.
            _importRequestId = null;
            try
            {
                // A cancelled request is swallowed here, so _importRequestId stays null and the
                // failure message is shown.
                _importRequestId = await VMService.DataService.GrossPayrollServiceCoreAPI.ImportCrewPayrollDetailsBatch(importFile, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }

            // A non-null request id is the only sign of success here; the actual save is reported
            // later through a system notification.
            if(_importRequestId != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "The import excel file will be saved shortly. You will get a system notification once it is saved.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Import failed.");
            }
            
            // Runs on both outcomes, balancing the AddIsBusy at the top of the method.
            RemoveIsBusy();
        }

        public Workbook ImportExcelFile(out string errorsInImport, bool isImportBulkAdjustmentFile = false)
        {
            // The workbook is created up front, so each failure branch below must dispose it
            // before returning null. On success the caller owns the loaded workbook.
            Workbook workbookToBeImported = new Workbook();
            errorsInImport = null;

            try
            {
                // The returned string is either a usable path, an error message from validation,
                // or null when the dialog was cancelled.
                string fileName = ValidateOpenFileDialog(isImportBulkAdjustmentFile);

                // A validation message is not an existing file, so it fails the File.Exists test
                // and falls into the else branch.
                if (!string.IsNullOrWhiteSpace(fileName) && File.Exists(fileName))
                {
                    workbookToBeImported.LoadFromFile(fileName);
                }
                else
                {
                    // The validation text is passed straight back as the error. For a cancelled
                    // dialog this is null, so the caller sees no error and also gets a null
                    // workbook.
                    errorsInImport = fileName;

                    if (workbookToBeImported != null)
                    {
                        workbookToBeImported.Dispose();
                        workbookToBeImported = null;
                    }
                }
            }
            catch (IOException ex)
            {
                // Each catch releases the partly created workbook and passes the exception text
                // back through errorsInImport instead of rethrowing.
                if (workbookToBeImported != null)
                {
                    workbookToBeImported.Dispose();
                    workbookToBeImported = null;
                }

                errorsInImport = ex.Message;
            }
            catch (NullReferenceException ex)
            {
                if (workbookToBeImported != null)
                {
                    workbookToBeImported.Dispose();
                    workbookToBeImported = null;
                }

                errorsInImport = ex.Message;
            }
            catch (Exception ex)
            {
                if (workbookToBeImported != null)
                {
                    workbookToBeImported.Dispose();
                    workbookToBeImported = null;
                }

                errorsInImport = ex.Message;
            }

            // Non-null only when the file was found and loaded; otherwise errorsInImport explains
            // why, or is null if the user cancelled.
            return workbookToBeImported;
        }

        public string ValidateOpenFileDialog(bool isImportBulkAdjustmentFile = false)
        {
            string fileName = null;
            // The file path is captured by the callback. The checks below depend on that callback
            // having run by the time OpenFileDialog returns.
            VMService.DialogService.OpenFileDialog(new FileDialogParameters(true)
            {
                Title = "Select Excel file to upload"
            }, (isValid, result) =>
            {
                // Only the first selected file is used; a rejected dialog or an empty selection
                // leaves fileName null.
                if (isValid == true && result.FileNames != null && result.FileNames.Any())
                {
                    fileName = result.FileNames.FirstOrDefault();
                }
            });

            if (fileName != null)
            {
                var fileSize = new FileInfo(fileName).Length;

                // The byte limit is 10 × 1024 × 1024. A zero-length file is rejected separately
                // below.
                if (fileSize > 10485760)
                {
                    return "Maximum excel size allowed is 50 KB";
                }
                else if (fileSize == 0)
                {
                    return "Excel file size has to be greater than zero byte";
                }

                // The length limit is for the bare file name, extension included. For example,
                // "allotments_march.xlsx" has 21 characters and passes the default limit of 30.
                int maxFileNameLength = 30; // Other import excel files
                if (isImportBulkAdjustmentFile)
                {
                    maxFileNameLength = 50; // Bulk Adjustment import excel files
                }

                if (Path.GetFileName(fileName).Length > maxFileNameLength)
                {
                    return string.Format("Maximum excel file name length (with file extension) allowed is {0}", maxFileNameLength);
                }
                else if (!File.Exists(fileName))
                {
                    return "Invalid file selected";
                }
            }
            else
            {
                // With no file chosen, the busy count raised by the caller is released here.
                // Callers therefore must not release it again on that path.
                RemoveIsBusy();
            }

            // Returns the full path on success. Callers tell it apart from error text only by
            // checking that the file exists.
            return fileName;
        }

        private bool CanPerformAllotmentActions()
        {
            // Returns false when the tracker list is null. Otherwise it returns true unless some
            // tracker is Complete while its PalIdStatus is neither allotments sent nor excel
            // sending failed. An empty list therefore returns true.
            return PayrollProcessTrackerList != null && !PayrollProcessTrackerList.Any(x => x.TrackerStatus == Framework.GrossPayroll.ViewModel.Data.Enumerations.CustomTrackerStatus.Complete && (x.PalIdStatus != EnumsHelper.GetKeyValue(PayrollStatus.ALLOTMENTS_SENT) && x.PalIdStatus != EnumsHelper.GetKeyValue(PayrollStatus.ALLOTMENTS_EXCEL_SENDING_FAILED)));
        }

        private async void SendAllotments()
        {
            AddIsBusy();
            List<AllotmentValidationResponse> allotmentDetails = new List<AllotmentValidationResponse>();

            // Clears results from a previous run so that an export started without new validation
            // errors excludes nothing.
            if (_invalidAllotmentDetails != null && _invalidAllotmentDetails.Any())
            {
                _invalidAllotmentDetails.Clear();
            }

            try
            {
                // Without a selected PayId no request is made, and the empty list falls through to
                // the export below.
                if (!string.IsNullOrWhiteSpace(PayPeriodListSelectedItem?.PayId))
                {
                    ExportCrewAllotmentRequest request = new ExportCrewAllotmentRequest
                    {
                        PayIds = new List<string> { PayPeriodListSelectedItem.PayId },
                        FetchClientDetails = false
                    };

                    allotmentDetails = await VMService.DataService.GrossPayrollServiceCoreAPI.GetExportAllotmentValidationErrors(request, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Warnings alone are enough to open the validation page. Only non-warning errors are
            // remembered for exclusion.
            if (allotmentDetails != null && allotmentDetails.Any(item => item.ValidationErrors != null && item.ValidationErrors.Any()))
            {
                // Suppose A has only a warning and B has a blocking error. Then
                // _invalidAllotmentDetails holds just B, while the page is handed both A and B. A
                // later export then leaves out only B's CAL_Id.
                _invalidAllotmentDetails = allotmentDetails.Where(item => item.ValidationErrors != null && item.ValidationErrors.Any() && item.ValidationErrors.Any(x => x.IsWarning == false)).ToList();

                if (_tempobj != null && PayPeriodListSelectedItem != null)
                {
                    Dictionary<string, object> inputParameter = new Dictionary<string, object>();

                    // Page Process Information
                    inputParameter.Add("IsCalledFromTracker", true);
                    // The keys are read by the validation page, so renaming any key breaks that
                    // page's setup.
                    inputParameter.Add("ClientId", _tempobj.ClientIdentifier);
                    inputParameter.Add("PayRollPeriodStartDate", PayPeriodListSelectedItem.PayPeriodStartDate);
                    inputParameter.Add("PayRollPeriodEndDate", PayPeriodListSelectedItem.PayPeriodEndDate);
                    inputParameter.Add("PayId", PayPeriodListSelectedItem.PayId);
                    inputParameter.Add("InvalidAllotmentDetails", allotmentDetails.Where(item => item.ValidationErrors != null && item.ValidationErrors.Any()).ToList());

                    // Navigation does not export anything. The export runs later through
                    // SendValidAllotments, which reads the stored _invalidAllotmentDetails.
                    VMService.ModuleNavigationService.GrossPayroll.NavigateExportAllotmentsValidations_MV(NavigationContext, inputParameter);
                }
            }
            else
            {
                // A null result, or one with no validation errors at all, goes straight to the
                // export with nothing excluded.
                await ExportAllotmentIntialisation();
            }
        }

        private async Task ExportAllotmentIntialisation()
        {
            // Allotments that failed validation in SendAllotments are passed by CAL_Id, so the
            // batch can leave them out.
            List<string> invalidAllotmentIds = new List<string>();
            if (_invalidAllotmentDetails != null && _invalidAllotmentDetails.Any())
            {
                invalidAllotmentIds.AddRange(_invalidAllotmentDetails.Select(item => item.CAL_Id).ToList());
            }

            AddIsBusy();
            // Reset so that a cancelled or failed request reports failure instead of reusing an
            // earlier response.
            _allotmentsSendResponse = null;
            var token = GetCurrentCancellationToken();

            try
            {
                // A single request covers the whole selected pay period. A null selection sends a
                // null PayId.
                _allotmentsSendResponse = await VMService.DataService.GrossPayrollServiceCoreAPI.GeneratePayrollAllotmentsExcelBatch(new List<AllotmentRequest>()
                        {
                            new AllotmentRequest { PayId = PayPeriodListSelectedItem?.PayId,
                                InvalidAllotmentIds = invalidAllotmentIds
                            }
                        }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only the creation of the batch request is reported here, not the outcome of sending.
            if (_allotmentsSendResponse != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Allotment excel sending process request initialized successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Allotment excel sending process request initialized failed.");
            }
        }

        private async void SendValidAllotments(string allotmentToken)
        {
            // Reacts only to this exact token value; any other token is ignored.
            if (allotmentToken == "SendAllotmentToken")
            {
                await ExportAllotmentIntialisation();
            }
        }

        private async void ImportAllotments()
        {
            AddIsBusy();
            Workbook importedWorkbook = new Workbook();
            // A fresh request object is built on every import, so nothing from a previous workbook
            // carries over.
            _importAllotmentFile = new ImportCrewAllotmentRequest();

            string importErrors;
            importedWorkbook = ImportExcelFile(out importErrors);

            //Set error message
            if (!string.IsNullOrEmpty(importErrors))
            {
                // A validation or load error is shown and the import stops, releasing the busy
                // count taken above.
                VMService.DialogService.Alert(importErrors);
                RemoveIsBusy();
                return;
            }

            if (importedWorkbook == null)
            {
                // A cancelled dialog has already released the busy count.
                return;
            }

            if (importedWorkbook != null && importedWorkbook.Worksheets.Any())
            {
                // Spire.Xls cells are indexed [row, column] from 1, so this reads A4 of the first
                // sheet. A workbook whose A4 does not match the allotment export template id is
                // rejected as an invalid template.
                string templateId = importedWorkbook.Worksheets[0][4, 1].Value;
                if (!string.IsNullOrWhiteSpace(templateId) && templateId == EnumsHelper.GetKeyValue(ExportTemplateTypes.PayrollCrewAllotmentExportTemplate))
                {
                    // The pay period id in A2 must equal the selected PayId. This stops a file
                    // exported for a different period from being imported here.
                    _importAllotmentFile.PayrollPeriodId = importedWorkbook.Worksheets[0][2, 1].Value;

                    if (PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(_importAllotmentFile.PayrollPeriodId) && _importAllotmentFile.PayrollPeriodId == PayPeriodListSelectedItem.PayId)
                    {
                        List<PayrollCrewIncludeExcludeDetail> includeExcludePayroll = null;
                        try
                        {
                            // Excluded and included crew for the period are used for both crew
                            // checks below. A cancelled call leaves the list null, and both checks
                            // are then skipped.
                            includeExcludePayroll = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPRIncludeExcludePpcIdList(
                                    PayPeriodListSelectedItem.PayId,
                                    null,
                                    GetCurrentCancellationToken());
                        }
                        catch (OperationCanceledException)
                        {
                        }

                        _importPayPeriodId = PayPeriodListSelectedItem.PayId;
                        _importAllotmentFile.ClientId = importedWorkbook.Worksheets[0][3, 1].Value;
                        _importAllotmentFile.VesselId = importedWorkbook.Worksheets[0][4, 1].Value;
                        // The currency is read from I4 (row 4, column 9).
                        _importAllotmentFile.Currency = importedWorkbook.Worksheets[0][4, 9].Value;

                        // Only visible sheets are read, and the sheets are addressed by position 0
                        // to 3. The template must keep fixed, percentage, non-seafarer and
                        // all-crew sheets in that order.
                        _importAllotmentFile.CrewAllotmentDetailList = new List<PayrollCrewAllotmentDetails>();

                        // Fixed Allotment
                        if (importedWorkbook.Worksheets[0].Visibility == WorksheetVisibility.Visible)
                        {
                            // Data rows start at row 7. Reading stops at the first row whose
                            // column A, the PPC id, is blank, so rows after a gap are ignored.
                            for (int i = 7; i <= importedWorkbook.Worksheets[0].Rows.Count(); i++)
                            {                                
                                PayrollCrewAllotmentDetails crewDetail = new PayrollCrewAllotmentDetails();
                                crewDetail.PPC_Id = importedWorkbook.Worksheets[0][i, 1].Value;

                                if (string.IsNullOrWhiteSpace(crewDetail.PPC_Id))
                                {
                                    break;
                                }
                                // An amount in column O that does not parse becomes 0. CheckAmount
                                // then drops the row without ending the loop.
                                decimal.TryParse(importedWorkbook.Worksheets[0][i, 15].Value, out decimal amount);
                                crewDetail.AllotmentAmount = amount;

                                if (CheckAmount(crewDetail.AllotmentAmount))
                                {
                                    crewDetail.CAL_Id = importedWorkbook.Worksheets[0][i, 2].Value;
                                    crewDetail.IsFixedAllotment = true;
                                    _importAllotmentFile.CrewAllotmentDetailList.Add(crewDetail);
                                }
                            }
                        }

                        // Percentage Allotment
                        if (importedWorkbook.Worksheets[1].Visibility == WorksheetVisibility.Visible)
                        {
                            for (int i = 7; i <= importedWorkbook.Worksheets[1].Rows.Count(); i++)
                            {
                                PayrollCrewAllotmentDetails crewDetail = new PayrollCrewAllotmentDetails();
                                crewDetail.PPC_Id = importedWorkbook.Worksheets[1][i, 1].Value;

                                if (string.IsNullOrWhiteSpace(crewDetail.PPC_Id))
                                {
                                    break;
                                }
                                // Percentage rows take the amount from column N instead of column
                                // O, and they are flagged as not fixed.
                                decimal.TryParse(importedWorkbook.Worksheets[1][i, 14].Value, out decimal amount);
                                crewDetail.AllotmentAmount = amount;

                                if (CheckAmount(crewDetail.AllotmentAmount))
                                {
                                    crewDetail.CAL_Id = importedWorkbook.Worksheets[1][i, 2].Value;
                                    crewDetail.IsFixedAllotment = false;
                                    _importAllotmentFile.CrewAllotmentDetailList.Add(crewDetail);
                                }
                            }
                        }

                        // Non Seafarer Allotment
                        if (importedWorkbook.Worksheets[2].Visibility == WorksheetVisibility.Visible)
                        {
                            for (int i = 7; i <= importedWorkbook.Worksheets[2].Rows.Count(); i++)
                            {
                                PayrollCrewAllotmentDetails crewDetail = new PayrollCrewAllotmentDetails();
                                crewDetail.PPC_Id = importedWorkbook.Worksheets[2][i, 1].Value;

                                if (string.IsNullOrWhiteSpace(crewDetail.PPC_Id))
                                {
                                    break;
                                }

                                // Non-seafarer rows carry their beneficiary bank details in
                                // columns O to T. The country in column V is read as its displayed
                                // text, not as its raw value.
                                crewDetail.Crew_Id = importedWorkbook.Worksheets[2][i, 2].Value;
                                decimal.TryParse(importedWorkbook.Worksheets[2][i, 14].Value, out decimal amount);
                                crewDetail.AllotmentAmount = amount;
                                crewDetail.BeneficiaryAccountName = importedWorkbook.Worksheets[2][i, 15].Value;
                                crewDetail.BeneficiaryAccountNumber = importedWorkbook.Worksheets[2][i, 16].Value;
                                crewDetail.BeneficiaryBank = importedWorkbook.Worksheets[2][i, 17].Value;
                                crewDetail.BeneficiaryAccountCurrency = importedWorkbook.Worksheets[2][i, 18].Value;
                                crewDetail.BeneficiaryBankBranch = importedWorkbook.Worksheets[2][i, 19].Value;
                                crewDetail.BeneficiaryBankSwiftCode = importedWorkbook.Worksheets[2][i, 20].Value;
                                crewDetail.BeneficiaryCountryId = importedWorkbook.Worksheets[2][i, 22].DisplayedText;
                                crewDetail.IsFixedAllotment = false;

                                // The amount is checked after all fields are read, so a zero row
                                // is simply not added.
                                if (CheckAmount(crewDetail.AllotmentAmount))
                                {
                                    _importAllotmentFile.CrewAllotmentDetailList.Add(crewDetail);
                                }
                            }
                        }

                        List<string> crewsInExcel = new List<string>();

                        // All Crews
                        if (importedWorkbook.Worksheets[3].Visibility == WorksheetVisibility.Visible)
                        {
                            // The all-crew sheet starts at row 2 and yields each distinct PPC id
                            // once. It is used only for the missing-crew check.
                            for (int i = 2; i <= importedWorkbook.Worksheets[3].Rows.Count(); i++)
                            {
                                string ppc_Id = importedWorkbook.Worksheets[3][i, 1].Value;

                                if (string.IsNullOrWhiteSpace(ppc_Id))
                                {
                                    break;
                                }

                                if (!crewsInExcel.Any(crew => crew.Equals(ppc_Id)))
                                {
                                    crewsInExcel.Add(ppc_Id);
                                }
                            }
                        }

                        // These are the PPC ids that actually have a non-zero allotment row in the
                        // import.
                        List<string> crewsAvailableForImport = _importAllotmentFile.CrewAllotmentDetailList.Select(x => x.PPC_Id).Distinct().ToList();
                        int numberOfCrew = 1;

                        string crewNotInExcel = null;
                        _excludedCrewForImportMessage = null;

                        // Builds a message for crew who have import rows but are excluded for this
                        // pay period. The message is only stored here and not shown.
                        if (_importAllotmentFile.CrewAllotmentDetailList != null && includeExcludePayroll != null
                            && crewsAvailableForImport != null && crewsAvailableForImport.Any()
                            && includeExcludePayroll.Any(x => x.IsExcluded && crewsAvailableForImport.Contains(x.PpcId)))
                        {
                            string excludedCrewList = null;
                            foreach (var item in includeExcludePayroll.Where(x => x.IsExcluded && crewsAvailableForImport.Contains(x.PpcId)))
                            {
                                // Names are formatted as "Last, First Middle". For example, last
                                // L, first F and middle M give "1. L, F M"; with no first name the
                                // result is "1. L, M".
                                excludedCrewList += numberOfCrew++ + ". " + Convert.ToString((!string.IsNullOrWhiteSpace(item.CrewLastName) ? item.CrewLastName + ", " : "") + (!string.IsNullOrWhiteSpace(item.CrewFirstName) ? item.CrewFirstName + " " + item.CrewMiddleName : item.CrewMiddleName)) + "\n";
                            }

                            _excludedCrewForImportMessage = string.Format("Operation has not been performed for the following crew(s) as they have been excluded for the current pay period: \n\n{0}", excludedCrewList);
                        }

                        // Lists crew who are active in the payroll but absent from the all-crew
                        // sheet. If that sheet is hidden or empty, the check is skipped.
                        if (_importAllotmentFile.CrewAllotmentDetailList != null && includeExcludePayroll != null
                            && crewsInExcel != null && crewsInExcel.Any()
                            && includeExcludePayroll.Any(x => !x.IsExcluded && !crewsInExcel.Contains(x.PpcId)))
                        {
                            numberOfCrew = 1;
                            foreach (var item in includeExcludePayroll.Where(x => !x.IsExcluded && !crewsInExcel.Contains(x.PpcId)))
                            {
                                crewNotInExcel += "\n" + numberOfCrew++ + ". " + Convert.ToString((!string.IsNullOrWhiteSpace(item.CrewLastName) ? item.CrewLastName + ", " : "") + (!string.IsNullOrWhiteSpace(item.CrewFirstName) ? item.CrewFirstName + " " + item.CrewMiddleName : item.CrewMiddleName));
                            }
                        }

                        // Missing crew need the user's confirmation before the import continues;
                        // otherwise it proceeds directly.
                        if (!string.IsNullOrWhiteSpace(crewNotInExcel))
                        {
                            DialogParameters dialogParameters = new DialogParameters()
                            {
                                OkButtonContent = "Yes",
                                CancelButtonContent = "No",
                                Content = string.Format("Below listed crew(s) are active in payroll but not in excel:\n{0}", crewNotInExcel + "\n\nAre you sure you want to continue?"),
                                Closed = async (response) =>
                                {
                                    if (response == true)
                                    {
                                        // The busy count stays raised while the dialog is open and
                                        // is released here after the import, or in the No branch.
                                        await ImportAllotmentsAfterDuplicateCheck();
                                        RemoveIsBusy();
                                    }
                                    else
                                    {
                                        RemoveIsBusy();
                                        return;
                                    }
                                }
                            };

                            VMService.DialogService.Confirm(dialogParameters);
                            // Returning here skips the final RemoveIsBusy, because the dialog
                            // callback releases the count itself.
                            return;
                        }
                        else
                        {
                            await ImportAllotmentsAfterDuplicateCheck();
                        }
                    }
                    else
                    {
                        // Reached when no pay period is selected or the file's pay period id does
                        // not match the selected one.
                        VMService.DialogService.AlertOnUI(MessageType.Warning, $"Invalid file format for pay period '{PayPeriodListSelectedItem?.PayName}' of vessel '{_tempobj.VesselName}'.");
                    }                    
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Invalid template file.");
                }
            }
            // Common exit for the mismatch, invalid-template, empty-workbook and no-confirmation
            // paths.
            RemoveIsBusy();
        }

        private static bool CheckAmount(decimal? amount)
        {
            // Null and zero amounts fail the check, while negative amounts pass it.
            return amount.HasValue && amount.Value != decimal.Zero;
        }
    }
}

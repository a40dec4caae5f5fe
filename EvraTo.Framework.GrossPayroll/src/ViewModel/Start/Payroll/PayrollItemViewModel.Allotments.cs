/*
 * Runs the payroll screen's allotment and Excel import actions. It fetches export and
 * bulk-adjustment configuration, lets the user pick and size-check an Excel file, loads it into a
 * Spire.XLS workbook, and validates allotments before sending them. Each service call is wrapped
 * in AddIsBusy/RemoveIsBusy and catches OperationCanceledException, so a cancelled request yields
 * null or false rather than an exception. Sending allotments first asks the service for validation
 * errors. Entries with blocking errors are kept in _invalidAllotmentDetails, and
 * ExportAllotmentIntialisation later excludes their ids from the generated batch. Importing reads
 * template markers from the first visible worksheet and asks before re-importing a file already
 * recorded for the selected pay period.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using static EvraTo.Framework.GrossPayroll.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;
using Spire.Xls;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    /// <summary>
    /// Encapsulates the implementation detail views (for both Add & Edit).
    /// </summary>
    public partial class PayrollItemViewModel : DetailViewModel<ClientSetUpResponseViewModel>
    {
        #region Public Methods

        /// <summary>
        /// Fetches the Payroll Export Template Details
        /// </summary>
        /// <param name="exportTemplateType">Type of the export template.</param>
        /// <param name="token">Cancellation token</param>
        /// <param name="onCompleted">Callback to assign the first PayrollExportTemplateDetail</param>
        /// <returns></returns>
        private async Task FetchPayrollExportTemplateDetailsAsync(ExportTemplateTypes exportTemplateType, CancellationToken token, Action<PayrollExportTemplateDetail> onCompleted)
        {
            // Stays null when the call is cancelled, so the callback then receives null instead of
            // a detail.
            List<PayrollExportTemplateDetail> templateDetails = null;

            // Paired with RemoveIsBusy in the finally block, so the busy indicator is released
            // even when the service call throws.
            AddIsBusy();
            try
            {
                templateDetails = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollExportTemplateDetails(exportTemplateType, token);
            }
            catch (OperationCanceledException)
            {
                //  Template details Could not be fetched
            }
            finally
            {
                RemoveIsBusy();
            }

            // Only the first returned detail is passed on. For example, a list of three details
            // yields the first one, while a null or empty list yields null. The callback runs
            // after busy has been cleared.
            onCompleted?.Invoke(templateDetails != null && templateDetails.Any() ? templateDetails.First() : null);
        }

        /// <summary>
        /// Fetches the Payroll Bulk Adjustment multi type Excel Configuration
        /// </summary>
        /// <param name="clientId">ClientId of the current Client</param>
        /// <param name="token">Cancellation token</param>
        /// <param name="onCompleted">Callback to assign the BulkAdjustmentTemplateMultiType</param>
        /// <returns></returns>
        private async Task FetchPayrollBulkAdjustmentMultitTypeExcelConfigurationAsync(string clientId, CancellationToken token, Action<BulkAdjustmentTemplateMultiType> onCompleted)
        {
            BulkAdjustmentTemplateMultiType templateConfig = null;

            // A null, empty or whitespace client id skips the service call entirely, and the
            // callback receives null.
            if (!String.IsNullOrWhiteSpace(clientId))
            {
                AddIsBusy();
                try
                {
                    templateConfig = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollBulkAdjustmentMultiTypeExcelConfiguration(clientId, token);
                }
                catch (OperationCanceledException)
                {
                    //  Configuration Could not be fetched
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            // Invoked on every path that does not throw, including a blank id and cancellation, so
            // the caller's assignment also runs when the result is null.
            onCompleted?.Invoke(templateConfig);
        }

        /// <summary>
        /// Fetches the Payroll CALNEVIO Seniority Rate Excel Configuration
        /// </summary>
        /// <param name="clientId">ClientId of the current Client</param>
        /// <param name="token">Cancellation token</param>
        /// <param name="onCompleted">Callback to assign the SeniorityRateFile</param>
        /// <returns></returns>
        private async Task FetchPayrollCALNEVIOSeniorityRateExcelConfigurationAsync(string clientId, CancellationToken token, Action<SeniorityRateFile> onCompleted)
        {
            SeniorityRateFile templateConfig = null;

            // Same guard as the bulk adjustment fetch: without a client id no request is made and
            // null is passed on.
            if (!String.IsNullOrWhiteSpace(clientId))
            {
                AddIsBusy();
                try
                {
                    templateConfig = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollCALNEVIOSeniorityRateExcelConfiguration(clientId, token);
                }
                catch (OperationCanceledException)
                {
                    //  File Could not be fetched
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            onCompleted?.Invoke(templateConfig);
        }

        /// <summary>
        /// Saves the import to database
        /// </summary>
        /// <param name="importFile">ImportPayrollTemplate reference</param>
        /// <returns></returns>
        private async Task ImportSave(ImportPayrollTemplate importFile)
        {
            AddIsBusy();
            _importRequestId = null;

            try
            {
                // The id is cleared before the call, so a cancelled call leaves it null and the
                // failure message is shown.
                _importRequestId = await VMService.DataService.GrossPayrollServiceCoreAPI.ImportCrewPayrollDetailsBatch(importFile, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }

            // A non-null id only means the batch request was accepted; the success text tells the
            // user that saving completes later.
            if(_importRequestId != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "The import excel file will be saved shortly. You will get a system notification once it is saved.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Import failed.");
            }
            // Not in a finally block, so busy is released only after the outcome alert has been
            // raised.
            RemoveIsBusy();
        }

        /// <summary>
        /// Import Payroll excel to database
        /// </summary>
        /// <param name="errorsInImport">Validation messages</param>
        public Workbook ImportExcelFile(out string errorsInImport, bool isImportCALNEVIOSeniprity= false)
        {
            // Created up front so every failure path can dispose it; the method returns either a
            // loaded workbook or null.
            Workbook importedWorkbook = new Workbook();
            errorsInImport = null;

            try
            {
                // Returns a file path, a validation message, or null when no file was chosen; any
                // non-blank result is handed to LoadFromFile.
                var importFile = ValidateOpenFileDialog(isImportCALNEVIOSeniprity);
                if (!String.IsNullOrWhiteSpace(importFile))
                {
                    importedWorkbook.LoadFromFile(importFile);
                }
                else
                {
                    // Only reached with a null or whitespace result, so errorsInImport stays
                    // blank. The caller then sees a null workbook with no error, which is how a
                    // cancelled dialog is reported.
                    errorsInImport = importFile;

                    if (importedWorkbook != null)
                    {
                        importedWorkbook.Dispose();
                        importedWorkbook = null;
                    }
                }
            }
            catch (IOException io)
            {
                // Each handler disposes the workbook and returns null, using the exception's
                // message as the error text; the three catch branches behave the same way.
                if (importedWorkbook != null)
                {
                    importedWorkbook.Dispose();
                    importedWorkbook = null;
                }

                errorsInImport = io.Message;
            }
            catch (NullReferenceException e)
            {
                if (importedWorkbook != null)
                {
                    importedWorkbook.Dispose();
                    importedWorkbook = null;
                }

                errorsInImport = e.Message;
            }
            catch (Exception e)
            {
                if (importedWorkbook != null)
                {
                    importedWorkbook.Dispose();
                    importedWorkbook = null;
                }

                errorsInImport = e.Message;
            }

            return importedWorkbook;
        }

        /// <summary>
        /// Validates the open file dialog location
        /// </summary>
        public string ValidateOpenFileDialog(bool isImportCALNEVIOSeniprity = false)
        {
            string file_name = null;

            // The file name is captured by the callback and read right after OpenFileDialog
            // returns, so only a selection delivered by then is seen here.
            VMService.DialogService.OpenFileDialog(new FileDialogParameters(true) { Title = "Select Excel file to upload" },
            (isValid, result) =>
            {
                // Only a confirmed dialog with at least one file counts; when several files are
                // chosen, the first is taken.
                if (isValid == true && result.FileNames != null && result.FileNames.Any())
                {
                    file_name = result.FileNames.FirstOrDefault();
                }
            });

            if (file_name != null)
            {
                FileInfo thisfile = new FileInfo(file_name);
                long fileSize = thisfile.Length;
                // 10485760 bytes is 10 × 1024 × 1024. A file of 10485761 bytes is rejected, while
                // one of exactly 10485760 bytes passes; an empty file is rejected next.
                long maxFileSize = 10485760;
                if (fileSize > maxFileSize)
                    return "Maximum excel size allowed is 50 KB";
                if (fileSize == 0)
                    return "Excel file size has to be greater than zero byte";
                // The name limit counts the extension. With the default 30, a 25-character base
                // plus ".xlsx" (30 characters) passes and 31 characters is rejected; the seniority
                // rate import allows 50.
                int nameFileRestriction = isImportCALNEVIOSeniprity ? 50 : 30;
                if (Path.GetFileName(file_name).Length > nameFileRestriction)
                    return "Maximum excel file name length (with file extension) allowed is "+ nameFileRestriction;
                if (!File.Exists(file_name))
                    return "Invalid file selected";
            }
            else
            {
                // No file was chosen: the busy indicator is released here and null is returned.
                RemoveIsBusy();
            }
            return file_name;
        }

        /// <summary>
        /// Checks if Import Allotment file can be performed
        /// </summary>
        /// <returns></returns>
        private bool CanPerformAllotmentActions()
        {
            // True only when the tracker list is loaded and no entry is Complete with a
            // PalIdStatus other than Pending or Processing. For example, a Complete entry whose
            // PalIdStatus is Pending still allows the actions, while a Complete entry with any
            // other status blocks them. A null list returns false.
            return PayrollProcessTrackerList != null && !PayrollProcessTrackerList.Any(x => x.TrackerStatus == CustomTrackerStatus.Complete
                                                                                                                    && (x.PalIdStatus != PayrollStatus.Pending.GetKeyValue() && x.PalIdStatus != PayrollStatus.Processing.GetKeyValue()));
        }

        /// <summary>
        /// Sends the allotments
        /// </summary>
        private async void SendAllotments()
        {
            AddIsBusy();

            // Starts empty, so a blank PayId or a cancelled request falls through to the export
            // branch below.
            List<AllotmentValidationResponse> allotmentDetails = new List<AllotmentValidationResponse>();

            // Results from a previous run are cleared, so ExportAllotmentIntialisation does not
            // exclude ids from an earlier validation.
            if (_invalidAllotmentDetails != null && _invalidAllotmentDetails.Any())
                _invalidAllotmentDetails.Clear();

            try
            {
                if (!string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId))
                {
                    // Only the selected pay period's id is sent, with FetchClientDetails turned
                    // off.
                    ExportCrewAllotmentRequest request = new Common.Model.GrossPayroll.ExportCrewAllotmentRequest { PayIds = new List<string> { PayPeriodListSelectedItem.PayId }, FetchClientDetails = false };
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

            //Export all allotments if there is no validation errors otherwise Show allotment export validation landing page
            if (allotmentDetails != null && allotmentDetails.Any(item => item.ValidationErrors != null && item.ValidationErrors.Any()))
            {
                // Only entries with at least one non-warning error are kept for exclusion, so
                // entries whose errors are all warnings are still exported. For example, an entry
                // with one warning and one error is kept, while one with two warnings is not.
                _invalidAllotmentDetails = allotmentDetails
                                            .Where(item => item.ValidationErrors != null && item.ValidationErrors.Any()
                                                            && item.ValidationErrors.Any(x => !x.IsWarning))
                                            .ToList();

                // Navigation needs both _tempobj and a selected pay period; without them nothing
                // further happens and no export starts.
                if (_tempobj != null && PayPeriodListSelectedItem!=null)
                {
                    // The validation page receives every entry with any error, warnings included,
                    // which is a wider set than _invalidAllotmentDetails.
                    var inputParameter = new Dictionary<string, object> {
                                                                    {
                                                                        "IsCalledFromTracker", true
                                                                    },
                                                                    {
                                                                        "ClientId", _tempobj.ClientIdentifier
                                                                    },
                                                                    {
                                                                        "PayRollPeriodStartDate", PayPeriodListSelectedItem.PayPeriodStartDate
                                                                    },
                                                                    {
                                                                        "PayRollPeriodEndDate", PayPeriodListSelectedItem.PayPeriodEndDate
                                                                    },
                                                                    { 
                                                                        "PayId",  PayPeriodListSelectedItem.PayId
                                                                    },
                                                                    {
                                                                         "InvalidAllotmentDetails", allotmentDetails.Where(item => item.ValidationErrors != null && item.ValidationErrors.Any()).ToList()
                                                                    }};

                    VMService.ModuleNavigationService.GrossPayroll.NavigateExportAllotmentsValidations(NavigationContext, inputParameter);
                }
            }
            else
            {
                // No entry has any validation error, so the export runs at once with
                // _invalidAllotmentDetails left empty.
                await ExportAllotmentIntialisation();
            }
        }

        private async Task ExportAllotmentIntialisation()
        {
            // Invalid Crew Memeber or Invalid Payment Card Provider

            List<string> invalidAllotmentIds = new List<string>();
            List<string> invalidPaymentCardIds = new List<string>();

            if (_invalidAllotmentDetails != null && _invalidAllotmentDetails.Any())
            {
                // CAL_Id and CPC_ID are collected separately and blank ids are skipped, so one
                // entry can contribute to one list, both lists, or neither.
                invalidAllotmentIds.AddRange(_invalidAllotmentDetails.Where(x => !string.IsNullOrWhiteSpace(x.CAL_Id)).Select(item => item.CAL_Id).ToList());
                invalidPaymentCardIds.AddRange(_invalidAllotmentDetails.Where(x=> !string.IsNullOrWhiteSpace(x.CPC_ID)).Select(item => item.CPC_ID).ToList());
            }

            AddIsBusy();

            var token = GetCurrentCancellationToken();

            try
            {
                // A single request is sent for the selected pay period, carrying both exclusion
                // lists; with no invalid entries both lists are empty.
                _allotmentsSendResponse = await VMService.DataService.GrossPayrollServiceCoreAPI.GeneratePayrollAllotmentsExcelBatch(new List<AllotmentRequest>
                {
                    new AllotmentRequest
                    {
                        PayId = PayPeriodListSelectedItem.PayId,
                        InvalidAllotmentIds = invalidAllotmentIds,
                        InvalidPaymentCardIds = invalidPaymentCardIds
                    }
                }, token);
            }
            catch (OperationCanceledException)
            {
                //  Allotment could not be generated
            }
            finally
            {
                RemoveIsBusy();
            }

            // The outcome is judged only by whether _allotmentsSendResponse is non-null after the
            // call.
            if (_allotmentsSendResponse != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Allotment excel sending process request initialized successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Allotment excel sending process request initialized failed.");
            }
        }

        /// <summary>
        /// Sends the valid allotments
        /// </summary>
        /// <param name="allotmentToken"></param>
        private async void SendValidAllotments(string allotmentToken)
        {
            // Any other token value is ignored. The export uses whatever SendAllotments stored in
            // _invalidAllotmentDetails, so entries with blocking errors are left out of the batch.
            if (allotmentToken == "SendAllotmentToken")
            {
                await ExportAllotmentIntialisation();
            }
        }


        /// <summary>
        /// Import Allotment and load the file into a List.
        /// </summary>
        private async void ImportAllotments()
        {
            AddIsBusy();
            // Replaced by the workbook ImportExcelFile returns, which is null after any failure or
            // cancelled dialog.
            Workbook importedWorkbook = new Workbook();
            // A fresh request object is created on each run, so markers from an earlier import do
            // not carry over.
            _importAllotmentFile = new ImportCrewAllotmentRequest();
            string importErrors = null;

            importedWorkbook = ImportExcelFile(out importErrors, false);
            // A non-blank message means validation or loading failed. A blank one together with a
            // null workbook means the dialog was cancelled, and nothing is shown.
            if (!string.IsNullOrWhiteSpace(importErrors))
            {
                VMService.DialogService.Alert(importErrors);
            }
            else
            {
                // Worksheets that are not Visible are ignored; the first visible sheet carries the
                // template markers.
                if (importedWorkbook != null && importedWorkbook.Worksheets.Any(x => x.Visibility == WorksheetVisibility.Visible))
                {
                    var visibleWorkBooks = importedWorkbook.Worksheets.Where(x => x.Visibility == WorksheetVisibility.Visible).ToList();

                    // Spire.XLS indexers are [row, column] starting at 1, so this reads cell A1,
                    // which must hold the Allotment template key.
                    string templateId = visibleWorkBooks[0 /*First Worksheet in workbook*/][1 /*Cell address starting from 1*/, 1 /*Cell address starting from 1*/].Value;

                    bool isFileExists = false;

                    if (!string.IsNullOrWhiteSpace(templateId) && templateId == ExportTemplateTypes.Allotment.GetKeyValue())
                    {
                        // [2, 1] is cell A2, holding the payroll period id, and [1, 2] is cell B1,
                        // holding the file identifier.
                        _importAllotmentFile.PayrollPeriodId = visibleWorkBooks[0 /*First Worksheet in workbook*/]?[2, 1 /*Cell address starting from 1*/].Value;
                        _importAllotmentFile.FileIdentifier = visibleWorkBooks[0 /*First Worksheet in workbook*/]?[1, 2 /*Cell address starting from 1*/].Value;

                        // The duplicate check runs only when both markers are present and A2
                        // matches the selected pay period's PayId. Otherwise isFileExists stays
                        // false and the file goes straight to ImportAllotmentFile.
                        if (PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(_importAllotmentFile.FileIdentifier) && !string.IsNullOrWhiteSpace(_importAllotmentFile.PayrollPeriodId) 
                            && _importAllotmentFile.PayrollPeriodId == PayPeriodListSelectedItem.PayId)
                        {
                            isFileExists = await CheckIfFileExists(_importAllotmentFile.PayrollPeriodId, _importAllotmentFile.FileIdentifier);
                        }

                        if (isFileExists)
                        {
                            var dialogParameters = new DialogParameters
                            {
                                OkButtonContent = "Yes",
                                CancelButtonContent = "No",
                                Content = "This Allotment file has already been imported for the payroll. Do you want to import again?",
                                Closed = async response =>
                                {
                                    // Only an explicit Yes (a true value) re-imports; No or a null
                                    // response leaves the file unimported.
                                    if (response != null && response.HasValue && response.Value)
                                    {
                                        ImportAllotmentFile(visibleWorkBooks, importedWorkbook);
                                    }
                                    else return;
                                }
                            };

                            // The repeated import continues only from the Closed callback above.
                            VMService.DialogService.Confirm(dialogParameters);
                        }
                        else
                        {
                            ImportAllotmentFile(visibleWorkBooks, importedWorkbook);
                        }
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Invalid template file.");
                    }
                }
            }

            // Reached on every path, including errors, an invalid template and the confirmation
            // branch.
            RemoveIsBusy();
        }

        /// <summary>
        /// Checks if Import Allotment file already imported
        /// </summary>
        /// <returns></returns>
        private async Task<bool> CheckIfFileExists(string payrollPeriodId, string fileIdentifier)
        {
            bool isFileExists = false;
            AddIsBusy();

            try
            {
                // The service takes the file identifier first and the period id second, the
                // reverse of this method's parameter order.
                isFileExists = await VMService.DataService.GrossPayrollServiceCoreAPI.CheckIfAllotmentFileImported(fileIdentifier, payrollPeriodId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                //  File check could not be completed
            }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled check returns false, which the caller treats as a file that has not been
            // imported before.
            return isFileExists;
        }


        #endregion

    }

}

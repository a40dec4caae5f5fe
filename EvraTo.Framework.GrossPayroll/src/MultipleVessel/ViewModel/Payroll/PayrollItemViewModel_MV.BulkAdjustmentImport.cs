/*
 * Reads a bulk adjustment Excel workbook for the selected pay period, checks it against a
 * client-specific cell layout, and submits the rows with positive amounts as one batch.
 * ImportBulkAdjustmentSingleTypeFile parses the first sheet into the shared _importFile request
 * and warns about excluded crew and about active crew absent from the sheet. It then hands over to
 * ImportBulkAdjustmentsAfterValidation, which has the server validate the rows. On errors, invalid
 * rows are dropped and a validation screen is opened; otherwise ShowImportedTotalAndImport shows a
 * count and total and, on confirmation, ImportBulkAdjustments sends the batch.
 * ImportValidAdjustments re-enters the summary step with the same _importFile, so that field must
 * survive between these steps.
 */
using System;
using System.Threading;
using System.Windows;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System.Collections.Generic;
using Spire.Xls;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    #region Import
    
    public partial class PayrollItemViewModel_MV : DetailViewModel<ClientSetUpResponseViewModel>
    {
        /// <summary>
        /// Entry point of the import; being async void, its caller cannot await it, and any
        /// exception other than a cancellation inside the awaited fetches propagates out of it
        /// rather than being reported.
        /// </summary>
        private async void ImportBulkAdjustmentSingleTypeFile()
        {
            // A fresh request replaces any earlier one, so rows from a previous import never leak
            // into this one; the later steps and ImportValidAdjustments all read this field.
            _importFile = new ImportBulkAdjustmentRequest();

            ReleaseCurrentCancelationToken();
            // This token is passed to both configuration fetches below; the later server calls use
            // GetCurrentCancellationToken instead.
            var token = CreateCurrentCancelationToken();

            // Paired with the RemoveIsBusy at the end of the method, which runs on every path
            // through it, including the alerts.
            AddIsBusy();

            BulkAdjustmentTemplateMV templateConfig = null;
            PayrollExportTemplateDetail payrollExportTemplateDetail = null;

            Spire.Xls.Workbook importedWorkbook = new Spire.Xls.Workbook();
            importedWorkbook = ImportExcelFile(out string importErrors, true);

            if (!String.IsNullOrEmpty(importErrors))
                VMService.DialogService.Alert(importErrors);

            else
            {
                if (importedWorkbook != null && importedWorkbook.Worksheets.Any())
                {
                    // Both lookups run in parallel and report through callbacks; either one yields
                    // null on cancellation, and the configuration is also null when the client has
                    // no identifier.
                    await Task.WhenAll(
                            FetchPayrollBulkAdjustmentExcelConfigurationAsync(_tempobj?.ClientIdentifier, token, result => { templateConfig = result; }),
                            FetchPayrollExportTemplateDetailsAsync(ExportTemplateTypes.BULK_ADJUSTMENT_DETAILS_MV, token, result => { payrollExportTemplateDetail = result; })
                        );

                    if (templateConfig != null)
                    {
                        // The template key and the value stored as PayItemId sit at cells named by
                        // the configuration's row/column pairs, so the layout can differ per
                        // client.
                        var templateId = importedWorkbook.Worksheets[0][templateConfig.TemplateId.row, templateConfig.TemplateId.column].Value;
                        _importFile.PayItemId = importedWorkbook.Worksheets[0][templateConfig.ClientId.row, templateConfig.ClientId.column].Value;
                        // The currency label is read from a fixed cell (row 3, column 4) rather
                        // than from the configuration; it is only used in the summary text.
                        _bulkAdjustmentExcelclientCurrency = importedWorkbook.Worksheets[0][3, 4].Value;

                        // The sheet must carry the key of the multiple-vessel bulk adjustment
                        // template; any other or blank key gives the invalid-format alert.
                        if (!String.IsNullOrWhiteSpace(templateId) && templateId == ExportTemplateTypes.BULK_ADJUSTMENT_DETAILS_MV.GetKeyValue())
                        {
                            _importFile.PayrollPeriodId = importedWorkbook.Worksheets[0][templateConfig.PeriodId.row, templateConfig.PeriodId.column].Value;

                            // The period cell must equal the selected pay period's id exactly, so
                            // a sheet exported for another period is rejected with the same alert.
                            if (PayPeriodListSelectedItem != null && !String.IsNullOrWhiteSpace(_importFile.PayrollPeriodId) && _importFile.PayrollPeriodId == PayPeriodListSelectedItem.PayId)
                            {
                                List<PayrollCrewIncludeExcludeDetail> includeExcludePayroll = null;
                                try
                                {
                                    // A cancelled call leaves the list null, which silently skips
                                    // both the excluded-crew message and the missing-crew
                                    // confirmation below.
                                    includeExcludePayroll = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPRIncludeExcludePpcIdList(PayPeriodListSelectedItem.PayId, null, GetCurrentCancellationToken());
                                }
                                catch (OperationCanceledException)
                                { }

                                // Remembers which pay period this import was started for.
                                _importPayPeriodId = PayPeriodListSelectedItem.PayId;

                                _importFile.CrewAdjustmentDetailList = new List<BulkAdjustmentTransactionDetails>();
                                List<string> crewsInExcel = new List<string>();

                                // Data rows start just below the configured header row and run to
                                // the last used row, but reading stops at the first row whose
                                // column 2 (the crew id) is blank.
                                for (int count = 0, i = templateConfig.ColumnHeader.row + 1; i <= importedWorkbook.Worksheets[0].Rows.Count(); i++)
                                {
                                    var crewDetail = new BulkAdjustmentTransactionDetails();

                                    crewDetail.AdjustmentReason = importedWorkbook.Worksheets[0][i, 1].Value;
                                    crewDetail.PeriodTransactionHeaderId = importedWorkbook.Worksheets[0][i, 2].Value;

                                    if (string.IsNullOrWhiteSpace(crewDetail.PeriodTransactionHeaderId))
                                        break;

                                    // Every crew id seen on the sheet is recorded once, even when
                                    // its amount is zero or unparseable, so such crew still count
                                    // as present for the missing-crew check.
                                    if (!crewsInExcel.Any(crew => crew.Equals(crewDetail.PeriodTransactionHeaderId)))
                                        crewsInExcel.Add(crewDetail.PeriodTransactionHeaderId);

                                    // An unparseable or empty amount leaves the value at zero, and
                                    // only amounts above zero are kept: rows A=50, B=0, A=20 give
                                    // two list entries for A, while both A and B go into
                                    // crewsInExcel.
                                    decimal.TryParse(importedWorkbook.Worksheets[0][i, 11].Value, out decimal adjustmentValue);
                                    crewDetail.Value = adjustmentValue;

                                    count++;

                                    if (adjustmentValue > decimal.Zero)
                                        _importFile.CrewAdjustmentDetailList.Add(crewDetail);
                                }

                                if (_importFile.CrewAdjustmentDetailList != null && _importFile.CrewAdjustmentDetailList.Any())
                                {
                                    // Distinct crew ids among the kept rows; a crew with several
                                    // positive rows appears once.
                                    List<string> crewsAvailableForImport = _importFile.CrewAdjustmentDetailList.Select(x => x.PeriodTransactionHeaderId).Distinct().ToList();

                                    var numberOfCrew = 1;
                                    string crewNotInExcel = null;
                                    _excludedCrewForImportMessage = null;

                                    // Lists crew with kept rows who are marked excluded for the
                                    // period; names are shown as "Last, First Middle", or "Last,
                                    // Middle" when the first name is blank. The rows themselves
                                    // stay in the list here; only the message field is set.
                                    if (_importFile.CrewAdjustmentDetailList != null && includeExcludePayroll != null && crewsAvailableForImport != null && crewsAvailableForImport.Any() && includeExcludePayroll.Any(x => x.IsExcluded && crewsAvailableForImport.Contains(x.PpcId)))
                                    {
                                        var excludedCrewList = string.Empty;
                                        foreach (var item in includeExcludePayroll.Where(x => x.IsExcluded && crewsAvailableForImport.Contains(x.PpcId)))
                                            excludedCrewList += numberOfCrew++ + ". " + Convert.ToString((!string.IsNullOrWhiteSpace(item.CrewLastName) ? (item.CrewLastName) + ", " : "") + (!string.IsNullOrWhiteSpace(item.CrewFirstName) ? (item.CrewFirstName + " " + item.CrewMiddleName) : (item.CrewMiddleName))) + "\n";

                                        _excludedCrewForImportMessage = string.Format("Operation has not been performed for the following crew(s) as they have been excluded for the current pay period: \n\n{0}", excludedCrewList);
                                    }

                                    // Finds crew not excluded in payroll whose id never appears on
                                    // the sheet. The string starts null and each entry is prefixed
                                    // with a line break, so the first concatenation still yields
                                    // text.
                                    if (_importFile.CrewAdjustmentDetailList != null && includeExcludePayroll != null && crewsInExcel.Any() && includeExcludePayroll.Any(x => !x.IsExcluded && !crewsInExcel.Contains(x.PpcId)))
                                    {
                                        numberOfCrew = 1;
                                        foreach (var item in includeExcludePayroll.Where(x => !x.IsExcluded && !crewsInExcel.Contains(x.PpcId)))
                                            crewNotInExcel += "\n" + numberOfCrew++ + ". " + Convert.ToString((!string.IsNullOrWhiteSpace(item.CrewLastName) ? (item.CrewLastName) + ", " : "") + (!string.IsNullOrWhiteSpace(item.CrewFirstName) ? (item.CrewFirstName + " " + item.CrewMiddleName) : (item.CrewMiddleName)));
                                    }

                                    if (!string.IsNullOrWhiteSpace(crewNotInExcel))
                                    {
                                        // When such crew exist the user must confirm; the rest of
                                        // the import then continues from the dialog's Closed
                                        // callback, after this method has already returned.
                                        DialogParameters dialogParameters = new DialogParameters
                                        {
                                            OkButtonContent = "Yes",
                                            CancelButtonContent = "No",
                                            Content = string.Format("Below listed crew(s) are active in payroll but not in excel:\n{0}", crewNotInExcel + "\n\nAre you sure you want to continue?"),
                                            Closed = async response =>
                                            {
                                                // Dismissing the dialog or choosing No gives a null
                                                // or false result; the busy count taken at the start
                                                // is not released here, because this method's own
                                                // release at the end has already run.
                                                if (response.HasValue && response.Value)
                                                    await ImportBulkAdjustmentsAfterValidation();
                                                else
                                                {
                                                    return;
                                                }
                                            }
                                        };
                                        VMService.DialogService.Confirm(dialogParameters);
                                    }
                                    else
                                        await ImportBulkAdjustmentsAfterValidation();
                                }
                            }
                            else
                                VMService.DialogService.AlertOnUI(MessageType.Error, $"Invalid file format for pay period '{PayPeriodListSelectedItem?.PayName}' of client '{_tempobj?.ClientName}'.");
                        }
                        else
                            VMService.DialogService.AlertOnUI(MessageType.Error, $"Invalid file format for pay period '{PayPeriodListSelectedItem?.PayName}' of client '{_tempobj?.ClientName}'.");
                    }
                    else
                        VMService.DialogService.AlertOnUI(MessageType.Error, $"Configuration for excel not found.");

                    // The workbook is disposed only after every read of its cells is done; the
                    // remaining steps work from _importFile alone.
                    if (importedWorkbook != null)
                        importedWorkbook.Dispose();
                }
            }

            RemoveIsBusy();
        }

        /// <summary>
        /// Sends the crew ids of all kept rows, comma-joined and including repeats, to a validation
        /// view model; RefreshAsync fills it with one entry per problem found.
        /// </summary>
        private async Task ImportBulkAdjustmentsAfterValidation()
        {
            if (_importFile != null && _importFile.CrewAdjustmentDetailList != null && _importFile.CrewAdjustmentDetailList.Any())
            {
                var validationErrorCollectionViewModel = new ImportAdjustmentValidationErrorCollectionViewModel(NavigationContext)
                {
                    AdjustmentRequest = new ValidateCrewBulkAdjustmentRequest()
                    {
                        PayrollPeriodId = _importFile.PayrollPeriodId,
                        PayItemId = _importFile.PayItemId,
                        PpcIds = string.Join(",", _importFile.CrewAdjustmentDetailList.Select(c => c.PeriodTransactionHeaderId).ToList()),
                    }
                };

                await validationErrorCollectionViewModel.RefreshAsync();

                if (validationErrorCollectionViewModel != null && validationErrorCollectionViewModel.Any())
                {
                    // With errors and both the client and the pay period available, invalid rows
                    // are removed first, so the validation screen and any later summary both work
                    // on the filtered list.
                    if (_tempobj != null && PayPeriodListSelectedItem != null)
                    {
                        RemoveInvalidAdjustments(validationErrorCollectionViewModel);

                        var inputParameters = new Dictionary<string, object>();
                        inputParameters.Add("ClientId", _tempobj.ClientIdentifier);
                        inputParameters.Add("PayRollPeriodStartDate", PayPeriodListSelectedItem.PayPeriodStartDate);
                        inputParameters.Add("PayRollPeriodEndDate", PayPeriodListSelectedItem.PayPeriodEndDate);
                        inputParameters.Add("PayId", PayPeriodListSelectedItem.PayId);
                        inputParameters.Add("PsnId", _importFile.PayItemId);
                        inputParameters.Add("InvalidAdjustmentDetails", validationErrorCollectionViewModel);
                        // The error collection itself is passed along as
                        // "InvalidAdjustmentDetails" together with the period dates and ids.
                        VMService.ModuleNavigationService.GrossPayroll.NavigateImportBulkAdjustmentValidation_MV(NavigationContext, inputParameters);
                    }
                }
                else
                {
                    // No validation errors means the full list goes straight to the summary and
                    // confirmation step.
                    ShowImportedTotalAndImport();
                }
            }
        }

        /// <summary>
        /// For each error entry, removes the first row whose crew id matches the entry's PpcId; a
        /// crew with two rows and one error entry keeps its second row. When no row matches, Remove
        /// gets null and the list is left unchanged.
        /// </summary>
        private void RemoveInvalidAdjustments(ImportAdjustmentValidationErrorCollectionViewModel invalidAdjustmentDetails)
        {
            if (_importFile != null && _importFile.CrewAdjustmentDetailList != null && _importFile.CrewAdjustmentDetailList.Any() && invalidAdjustmentDetails != null && invalidAdjustmentDetails.Any())
                invalidAdjustmentDetails.ToList().ForEach(invalidAdjustment => _importFile.CrewAdjustmentDetailList.Remove(_importFile.CrewAdjustmentDetailList.Where(input => input.PeriodTransactionHeaderId == invalidAdjustment.PpcId).FirstOrDefault()));
        }

        /// <summary>
        /// Builds the summary from the current list: for example, rows of 50 and 20 in a currency
        /// read as USD show 2 transactions and 70 USD. The import runs only when the dialog returns
        /// true; any other result ends the flow with nothing sent.
        /// </summary>
        private void ShowImportedTotalAndImport()
        {
            if (_importFile.CrewAdjustmentDetailList.Any())
            {
                var dialogParameters = new DialogParameters
                {
                    Content = string.Format("Bulk adjustment import Summary:\n\nTotal No. of transaction(s) imported: {0}.\nTotal amount of adjustment(s) imported: {1} {2}.", _importFile.CrewAdjustmentDetailList.Count, _importFile.CrewAdjustmentDetailList.Sum(item => item.Value), _bulkAdjustmentExcelclientCurrency),
                    Closed = async response =>
                    {
                        if (response.HasValue && response.Value)
                            await ImportBulkAdjustments(_importFile);
                        else
                        {
                            return;
                        }
                    }
                };

                VMService.DialogService.Alert(dialogParameters);
            }
            else
                VMService.DialogService.AlertOnUI(MessageType.Error, "No records to import.");
        }

        /// <summary>
        /// Takes its own busy count, released in finally; only cancellation is swallowed, and the
        /// callback always runs, receiving null when the client id is blank or the call was
        /// cancelled.
        /// </summary>
        private async Task FetchPayrollBulkAdjustmentExcelConfigurationAsync(string clientId, CancellationToken token, Action<BulkAdjustmentTemplateMV> onCompleted)
        {
            BulkAdjustmentTemplateMV templateConfig = null;

            if (!String.IsNullOrWhiteSpace(clientId))
            {
                AddIsBusy();
                try
                {
                    templateConfig = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollBulkAdjustmentMVExcelConfiguration(clientId, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                { RemoveIsBusy(); }
            }

            onCompleted?.Invoke(templateConfig);
        }

        /// <summary>
        /// Reports the first template detail returned for the given type, or null when the list is
        /// empty, missing or the call was cancelled.
        /// </summary>
        private async Task FetchPayrollExportTemplateDetailsAsync(ExportTemplateTypes exportTemplateType, CancellationToken token, Action<PayrollExportTemplateDetail> onCompleted)
        {
            List<PayrollExportTemplateDetail> payrollExportTemplateDetail = null;

            AddIsBusy();
            try
            {
                payrollExportTemplateDetail = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollExportTemplateDetails(exportTemplateType, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            { RemoveIsBusy(); }

            onCompleted?.Invoke(payrollExportTemplateDetail != null && payrollExportTemplateDetail.Any() ? payrollExportTemplateDetail.First() : null);
        }

        /// <summary>
        /// Submits the whole request in one call; a non-null request id means the server accepted
        /// the batch and finishes it later, which the information message tells the user.
        /// </summary>
        private async Task ImportBulkAdjustments(ImportBulkAdjustmentRequest importFile)
        {
            AddIsBusy();
            _bulkAdjustmentImportRequestId = null;

            try
            {
                _bulkAdjustmentImportRequestId = await VMService.DataService.GrossPayrollServiceCoreAPI.ImportPayrollBulkAdjustmentBatch_MV(importFile, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            { }

            // The result field is reset before the call, so after a cancellation it is null.
            if (_bulkAdjustmentImportRequestId != null)
                VMService.DialogService.AlertOnUI(MessageType.Information, "The adjustment excel file will be saved shortly. You will get a system notification once it is saved.");
            else
                VMService.DialogService.AlertOnUI(MessageType.Error, "Import failed.");

            RemoveIsBusy();
        }

        /// <summary>
        /// Only the exact literal token with an existing request leads back to the summary, which
        /// then reuses the list already filtered by RemoveInvalidAdjustments.
        /// </summary>
        private void ImportValidAdjustments(string adjustmentToken)
        {
            if (adjustmentToken == "ImportAdjustmentToken" && _importFile != null)
                ShowImportedTotalAndImport();
        }
    }
    #endregion
}

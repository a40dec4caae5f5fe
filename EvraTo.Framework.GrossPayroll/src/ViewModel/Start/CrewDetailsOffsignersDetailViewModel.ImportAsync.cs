/*
 * Imports a payroll Excel workbook chosen by the user into the selected off-signer client's pay
 * period. ImportExcelFile asks ValidateOpenFileDialog for a path and loads the workbook.
 * ImportAsync then fetches the client's cell-position configuration and the standard template
 * version together. It checks the template id, version and pay period stamped on the first sheet,
 * and reads the payscale-to-column map from the second sheet. It builds one CrewPayrollDetail per
 * crew row, then either warns about excluded or under-served crew or passes the result to
 * ImportSave. The busy indicator is raised and lowered around the whole run and around each
 * service call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.CommandWpf;
using Spire.Xls;
using Spire.Xls.Core.Spreadsheet;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.Resource.Properties;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public partial class CrewDetailsOffsignersDetailViewModel : BaseNavigationViewModel
    {
        #region Commands      
        /// <summary>
        /// Any earlier import's token is released and a new one is created, so the two
        /// configuration fetches below run under this call's token only.
        /// </summary>
        private async Task ImportAsync(ImportPayrollTemplate importFile)
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            EarningDeductionTemplate templateConfig = null;
            PayrollExportTemplateDetail payrollExportTemplateDetail = null;
            Spire.Xls.Workbook importedWorkbook = new Spire.Xls.Workbook();
            OffSignerCrewDetailResponseViewModel selectedClient = OffsignerCrewList.SelectedItems.FirstOrDefault();
            string importErrors;
            // A null workbook with no error text means the dialog was closed without a choice;
            // neither branch below then does anything apart from clearing the busy flag.
            importedWorkbook = ImportExcelFile(out importErrors);
            if (!string.IsNullOrEmpty(importErrors))
            {
                VMService.DialogService.Alert(importErrors);
            }
            else
            {
                if (importedWorkbook != null && importedWorkbook.Worksheets.Any())
                {
                    // Both lookups run at the same time and hand their results back through
                    // callbacks into the locals above; either result stays null if its call is
                    // cancelled.
                    await Task.WhenAll(
                            FetchPayrollExcelConfigurationAsync(selectedClient?.ClientId, token, result =>
                            {
                                templateConfig = result;
                            }),
                            FetchPayrollExportTemplateDetailsAsync(token, result => { payrollExportTemplateDetail = result; })
                        );
                    // The configuration gives the (row, column) positions of the vessel id,
                    // version, period id, client id and header row on the first sheet, so nothing
                    // can be read without it.
                    if (templateConfig != null)
                    {
                        // The cell at the VesselId position is compared further down against the
                        // Standard export template key, so here it serves as the template
                        // identifier.
                        string templateId = importedWorkbook.Worksheets[0][templateConfig.VesselId.row, templateConfig.VesselId.column].Value;
                        decimal templateVersion = -1;
                        // A failed parse leaves templateVersion at 0 rather than -1, so an
                        // unreadable version cell only passes when the expected version is also 0.
                        decimal.TryParse(importedWorkbook.Worksheets[0][templateConfig.Version.row, templateConfig.Version.column].Value,
                         out templateVersion);
                        // Setting templateVersion to -1 after the mismatch warning stops the
                        // "Invalid template file" message below from appearing for the same file.
                        if (payrollExportTemplateDetail != null && payrollExportTemplateDetail.TemplateVersion != templateVersion)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "The file selected is not a valid one or not matching with the correct version. \n Please select the appropriate file");
                            templateVersion = -1;
                        }
                        // The file is processed only when it is a Standard template whose version
                        // was not rejected above.
                        if (!string.IsNullOrWhiteSpace(templateId) && templateId == EnumsHelper.GetKeyValue(ExportTemplateTypes.Standard) && templateVersion != -1)
                        {
                            importFile.PayrollPeriodId = importedWorkbook.Worksheets[0][templateConfig.PeriodId.row, templateConfig.PeriodId.column].Value;
                            // The period id in the sheet must equal the selected client's PayId. A
                            // workbook exported for a different period falls to the "Invalid file
                            // format" warning.
                            if (selectedClient != null && !string.IsNullOrWhiteSpace(importFile.PayrollPeriodId) && importFile.PayrollPeriodId == selectedClient.PayId)
                            {
                                List<PayrollCrewIncludeExcludeDetail> includeExcludePayroll = null;
                                try
                                {
                                    // A cancelled call leaves the list null, which turns off the
                                    // excluded-crew check further down.
                                    includeExcludePayroll = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPRIncludeExcludePpcIdList(selectedClient.PayId, null, GetCurrentCancellationToken());
                                }
                                catch (OperationCanceledException) { }
                                importFile.ClientId = importedWorkbook.Worksheets[0][templateConfig.ClientId.row, templateConfig.ClientId.column].Value;
                                importFile.VesselId = importedWorkbook.Worksheets[0][templateConfig.VesselId.row, templateConfig.VesselId.column].Value;
                                //sheet 2 to fetch list of payscales
                                Worksheet workSheetListOfPayScale = importedWorkbook.Worksheets[1];
                                List<CrewTransactionDetail> crewTransactionsDetail = new List<CrewTransactionDetail>();
                                DataTable data = new DataTable();

                                //Removal of blank rows
                                for (int currentRow = workSheetListOfPayScale.Rows.Count() - 1; currentRow >= 0; currentRow--)
                                {
                                    // Rows is walked from the end so that deleting a row does not
                                    // shift rows not yet visited. The collection is zero-based
                                    // while DeleteRow takes a one-based row number, hence the +1.
                                    if (workSheetListOfPayScale.Rows[currentRow].IsBlank)
                                        workSheetListOfPayScale.DeleteRow(currentRow + 1);
                                }

                                //Removal of blank columns
                                for (int columnCounttemplate = workSheetListOfPayScale.Columns.Count() - 1; columnCounttemplate >= 0; columnCounttemplate--)
                                {
                                    // Blank columns are removed the same way, backwards, with the
                                    // index shifted to one-based for DeleteColumn.
                                    if (workSheetListOfPayScale.Columns[columnCounttemplate].IsBlank)
                                        workSheetListOfPayScale.DeleteColumn(columnCounttemplate + 1);
                                }

                                // The lookups below expect the exported table to have columns
                                // named PSN_ID, PSN_Name and ColumnNumber. A missing ColumnNumber
                                // becomes position 0.
                                data = workSheetListOfPayScale.ExportDataTable();
                                crewTransactionsDetail = data.Rows.Cast<DataRow>()
                                                        .Select(dr => new CrewTransactionDetail
                                                        {
                                                            PayScaleId = dr["PSN_ID"].ToString(),
                                                            PayScaleName = dr["PSN_Name"].ToString(),
                                                            ColumnPosition = dr["ColumnNumber"] != DBNull.Value ? Convert.ToInt32(dr["ColumnNumber"]) : 0
                                                        }).ToList();
                                //Data import
                                importFile.CrewsDetail = new List<CrewPayrollDetail>();
                                int count = 0;
                                // Crew rows start just below the configured header row, and the
                                // cell indexer is one-based. Column 1 holds the crew id, column 2
                                // the service id and column 13 the leaver mark.
                                for (int currentRow = templateConfig.ColumnHeader.row + 1; currentRow <= importedWorkbook.Worksheets[0].Rows.Count(); currentRow++)
                                {
                                    CrewPayrollDetail crewDetail = new CrewPayrollDetail();
                                    crewDetail.PpcId = importedWorkbook.Worksheets[0][currentRow, 1].Value;
                                    // The first row with an empty crew id ends the import, so any
                                    // rows after a gap are ignored.
                                    if (string.IsNullOrWhiteSpace(crewDetail.PpcId)) break;

                                    crewDetail.ServiceId = importedWorkbook.Worksheets[0][currentRow, 2].Value;
                                    // Only "X" or "x" marks a leaver; any other text, or a blank
                                    // cell, leaves IsLeaver false.
                                    crewDetail.IsLeaver = Equals(importedWorkbook.Worksheets[0][currentRow, 13].Value, "X") || Equals(importedWorkbook.Worksheets[0][currentRow, 13].Value, "x");
                                    count++;
                                    //if payscaleId null then, this column would go to initial_bal* only. no transaction created out of it.
                                    crewDetail.CrewTransactionsDetail = new List<CrewTransactionDetail>();
                                    foreach (CrewTransactionDetail payScale in crewTransactionsDetail)
                                    {
                                        // Each payscale from the second sheet is routed in one of
                                        // three ways. The Empty initial-balance key fills
                                        // RollOverBalance. Summation-field ids are skipped. Every
                                        // other id becomes a transaction holding that crew's cell
                                        // value in the mapped column.
                                        if (payScale.PayScaleId != EnumsHelper.GetKeyValue(PayrollExcelInitialBalanceHeaders.Empty))
                                        {
                                            // A null lookup means the id is not a summation field,
                                            // so it is treated as a real payscale.
                                            if (EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollExcelSummationFields), payScale.PayScaleId) == null)
                                            {
                                                CrewTransactionDetail crewTransactionDetail = new CrewTransactionDetail();
                                                crewTransactionDetail.PayScaleId = payScale.PayScaleId;
                                                // A blank cell gives a null value. Non-numeric text
                                                // makes Convert.ToDecimal throw, and nothing in this
                                                // method catches that.
                                                crewTransactionDetail.PayScaleValue = string.IsNullOrWhiteSpace(importedWorkbook.Worksheets[0][currentRow, payScale.ColumnPosition].Value) ? null : Convert.ToDecimal(importedWorkbook.Worksheets[0][currentRow, payScale.ColumnPosition].Value);
                                                crewDetail.CrewTransactionsDetail.Add(crewTransactionDetail);
                                            }
                                        }
                                        else //roll_over_balance values
                                        {
                                            // If several columns map to the Empty key, the last
                                            // one read sets the roll-over balance.
                                            crewDetail.RollOverBalance = string.IsNullOrWhiteSpace(importedWorkbook.Worksheets[0][currentRow, payScale.ColumnPosition].Value) ? null : Convert.ToDecimal(importedWorkbook.Worksheets[0][currentRow, payScale.ColumnPosition].Value);
                                            crewDetail.IsRollOverBalance = true;
                                        }
                                    }
                                    importFile.CrewsDetail.Add(crewDetail);
                                }

                                // The exclusion check covers every imported crew, or only the
                                // leavers when importing off-signers.
                                List<string> listOfCrew = importFile.CrewsDetail.Select(x => x.PpcId).ToList();
                                int numberOfCrew = 1;
                                string excludedCrewList = null;
                                // The message field is cleared at the start of each import so that
                                // text from an earlier run does not remain.
                                _excludedCrewForImportMessage = null;
                                if (importFile.IsOffSigner)
                                {
                                    listOfCrew = importFile.CrewsDetail.Where(x => x.IsLeaver).Select(x => x.PpcId).ToList();
                                }
                                if (importFile.CrewsDetail != null && includeExcludePayroll != null && listOfCrew != null && listOfCrew.Any() &&
                                includeExcludePayroll.Any(x => x.IsExcluded == true && listOfCrew.Contains(x.PpcId)))
                                {
                                    foreach (PayrollCrewIncludeExcludeDetail includeExclude in includeExcludePayroll.Where(x => x.IsExcluded == true && listOfCrew.Contains(x.PpcId)))
                                    {
                                        // Each excluded crew becomes a numbered line, for example
                                        // "1. Last, First Middle". The last-name part is dropped
                                        // when it is blank, and only the middle name is used when
                                        // the first name is blank.
                                        excludedCrewList += (numberOfCrew++) + ". " + Convert.ToString((!string.IsNullOrWhiteSpace(includeExclude.CrewLastName) ? includeExclude.CrewLastName + ", " : "") + (!string.IsNullOrWhiteSpace(includeExclude.CrewFirstName) ? includeExclude.CrewFirstName + " " + includeExclude.CrewMiddleName : includeExclude.CrewMiddleName)) + "\n";
                                    }
                                    _excludedCrewForImportMessage = $"Operation has not been performed for the following crew(s) as they have been excluded for the current pay period: \n\n{excludedCrewList}";
                                }

                                // The OB days payscale id is looked up by the static payscale
                                // code. It is used to compare each crew's imported OB days against
                                // the pay days of the selected period.
                                var OBDaysPayscaleId = _staticPayScaleItem.FirstOrDefault(z => z.Code == EnumsHelper.GetKeyValue(StaticPayscale.OBDays)).PayScaleId;
                                bool isProperMarkLeaver = true;
                                // An off-signer import with no leaver marked at all stops here.
                                // The busy flag is cleared before the early return, because the
                                // final RemoveIsBusy is skipped.
                                if (importFile.IsOffSigner && importFile.CrewsDetail != null && !importFile.CrewsDetail.Any(x => x.IsLeaver))
                                {
                                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No crew is marked as leaver in excel sheet, cannot process for import transactions for offsigners.");
                                    RemoveIsBusy();
                                    return;
                                }
                                // For a normal import, the flagged crew are those who are not
                                // leavers and not extra crew, and whose OB days value is below the
                                // selected period's PayDays. A missing value counts as 0. For
                                // example, 12 OB days against 30 pay days flags the crew.
                                if (!importFile.IsOffSigner && importFile.CrewsDetail != null && importFile.CrewsDetail.Any(x => (x.CrewTransactionsDetail != null &&
                                x.CrewTransactionsDetail.Any(y => y.PayScaleId == OBDaysPayscaleId) &&
                                x.CrewTransactionsDetail.FirstOrDefault(z => z.PayScaleId == OBDaysPayscaleId).PayScaleValue.GetValueOrDefault() <
                                OffsignerCrewList.SelectedItem.PayDays) && x.IsLeaver == false && x.IsExtraCrew == false))
                                {
                                    isProperMarkLeaver = false;
                                    List<CrewPayrollDetail> crews = importFile.CrewsDetail.Where(x => (x.CrewTransactionsDetail != null &&
                                    x.CrewTransactionsDetail.Any(y => y.PayScaleId == OBDaysPayscaleId) &&
                                   x.CrewTransactionsDetail.FirstOrDefault(z => z.PayScaleId == OBDaysPayscaleId).PayScaleValue.GetValueOrDefault() <
                                   OffsignerCrewList.SelectedItem.PayDays) && x.IsLeaver == false && x.IsExtraCrew == false).ToList(); ;
                                    if (crews != null && crews.Any())
                                    {
                                        for (int i = 0; i < crews.Count; i++)
                                        {
                                            // Flagged crew are numbered from 1 in list order for
                                            // display in the dialog.
                                            crews[i].SerialNumber = i + 1;
                                        }
                                    }
                                    NavigateToInsufficientOBDaysForTxnImportDialog(importFile, crews);
                                }

                                // Saving happens only when no crew was flagged for OB days and no
                                // excluded crew was found. Otherwise the user is shown the dialog
                                // or message instead.
                                if (isProperMarkLeaver && string.IsNullOrWhiteSpace(excludedCrewList))
                                {
                                    await ImportSave(importFile);
                                }
                            }
                            else
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Warning, $"Invalid file format for pay period '{(_startDate.Value.ToShortDateString() + " to " + _endDate.Value.ToShortDateString())}' of vessel '{selectedClient.VesselName}'.");
                            }
                        }
                        else if (templateVersion != -1)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "Invalid template file.");
                        }
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Configuration for excel not found.");
                    }
                    if (importedWorkbook != null)
                    {
                        // The workbook is released on every path that reaches this point after a
                        // successful load.
                        importedWorkbook.Dispose();
                    }
                }
            }
            RemoveIsBusy();
        }
        /// <summary>
        /// Returns null through the callback without any call when clientId is blank. The callback
        /// is invoked even when the call is cancelled, so the awaiting ImportAsync always gets a
        /// value.
        /// </summary>
        private async Task FetchPayrollExcelConfigurationAsync(string clientId, CancellationToken token, Action<EarningDeductionTemplate> onCompleted)
        {
            EarningDeductionTemplate templateConfig = null;
            if (!string.IsNullOrWhiteSpace(clientId))
            {
                AddIsBusy();
                try
                {
                    templateConfig = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollExcelConfiguration(clientId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            onCompleted?.Invoke(templateConfig);
        }
        /// <summary>
        /// Only the first returned Standard template detail is used. An empty or null list, or a
        /// cancelled call, yields null, and that skips the version check in ImportAsync.
        /// </summary>
        private async Task FetchPayrollExportTemplateDetailsAsync(CancellationToken token, Action<PayrollExportTemplateDetail> onCompleted)
        {
            List<PayrollExportTemplateDetail> payrollExportTemplateDetail = null;
            AddIsBusy();
            try
            {
                payrollExportTemplateDetail = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollExportTemplateDetails(ExportTemplateTypes.Standard, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            onCompleted?.Invoke(payrollExportTemplateDetail != null && payrollExportTemplateDetail.Any() ? payrollExportTemplateDetail.First() : null);
        }
        /// <summary>
        /// Returns a loaded workbook, or null together with a message in errorsInImport. Each
        /// failure path disposes the partly created workbook before returning null.
        /// </summary>
        public Spire.Xls.Workbook ImportExcelFile(out string errorsInImport)
        {
            Spire.Xls.Workbook importedWorkbook = new Spire.Xls.Workbook();
            errorsInImport = null;
            try
            {
                string importFilePath = ValidateOpenFileDialog();
                // ValidateOpenFileDialog returns either a path or an error text, so any string
                // that is not an existing file is passed back as the error message. When nothing
                // was chosen, both the error and the workbook come back null.
                if (!string.IsNullOrWhiteSpace(importFilePath) && File.Exists(importFilePath))
                {
                    importedWorkbook.LoadFromFile(importFilePath);
                }
                else //no file was uploaded OR something went wrong in openfile
                {
                    errorsInImport = importFilePath;
                    if (importedWorkbook != null)
                    {
                        importedWorkbook.Dispose();
                        importedWorkbook = null;
                    }
                }
            }
            catch (IOException ex)
            {
                if (importedWorkbook != null)
                {
                    importedWorkbook.Dispose();
                    importedWorkbook = null;
                }
                errorsInImport = ex.Message;
            }
            catch (NullReferenceException ex)
            {
                if (importedWorkbook != null)
                {
                    importedWorkbook.Dispose();
                    importedWorkbook = null;
                }
                errorsInImport = ex.Message;
            }
            catch (Exception ex)
            {
                if (importedWorkbook != null)
                {
                    importedWorkbook.Dispose();
                    importedWorkbook = null;
                }
                errorsInImport = ex.Message;
            }

            return importedWorkbook;

        }

        /// <summary>
        /// Returns the chosen path, or a validation message in its place. Callers tell the two
        /// apart only by whether the string is an existing file.
        /// </summary>
        public string ValidateOpenFileDialog()
        {
            string selectedFile = null;
            // Only the first file is taken when the dialog reports a valid selection. Otherwise
            // selectedFile stays null.
            VMService.DialogService.OpenFileDialog(
            new FileDialogParameters(true)
            {
                Title = "Select Excel file to upload"
            },
            (isValid, result) =>
            {
                if (isValid == true && result.FileNames != null && result.FileNames.Any())
                {
                    selectedFile = result.FileNames.FirstOrDefault();
                }
            });
            if (selectedFile != null)
            {
                FileInfo file = new FileInfo(selectedFile);

                // Files above 10485760 bytes, or of zero bytes, are rejected, and so are file
                // names longer than 50 characters including the extension.
                if (file.Length > 10485760)
                {
                    return "Maximum excel size allowed is 50 KB";
                }
                else if (file.Length == 0)
                {
                    return "Excel file size has to be greater than zero byte";
                }
                else if (Path.GetFileName(selectedFile).Length > 50)
                {
                    return "Maximum excel file name length (with file extension) allowed is 30";
                }
                else if (!File.Exists(selectedFile))
                {
                    return "Invalid file selected";
                }
            }
            else
            {
                // When no file was selected, one busy marker is removed here, before ImportAsync
                // clears its own.
                RemoveIsBusy();
            }
            return selectedFile;
        }
        #endregion Commands

        #region Internal Methods

        /// <summary>
        /// True only when exactly one off-signer entry is selected.
        /// </summary>
        private bool CanOpenSingleVesselCrewDetails()
        {
            return OffsignerCrewList != null && OffsignerCrewList.Any() &&
                OffsignerCrewList.SelectedItems != null && OffsignerCrewList.SelectedItemCount == 1;
        }

        /// <summary>
        /// True when at least one off-signer entry is selected.
        /// </summary>
        private bool CanMultipleVesselSelection()
        {
            return OffsignerCrewList != null && OffsignerCrewList.SelectedItems != null && OffsignerCrewList.SelectedItems.Any();
        }
        #endregion Internal Methods
    }
}

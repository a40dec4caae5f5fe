/*
 * Imports a payroll Excel workbook for the first selected client and sends it to the gross payroll
 * service as one batch. ImportAsync loads the workbook and fetches two things in parallel: the
 * client's cell-position configuration and the export template details. It checks the template id,
 * version and pay period, then reads the pay-scale list from the second sheet and one crew per row
 * from the first sheet into the ImportPayrollTemplate. Next it checks the crew against the
 * payroll's include/exclude list and the OB days rule, asking for confirmation where crews look
 * wrong. ImportSave sends the batch, and each stage pairs AddIsBusy with RemoveIsBusy.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Microsoft.Win32;
using Spire.Xls;
using Spire.Xls.Core;
using Spire.Xls.Core.Spreadsheet;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public partial class AwaitingReviewInOfficeViewModel : Common.ViewModel.BaseNavigationViewModel
    {
        #region Private Methods

        #region Import

        private async Task ImportAsync(ImportPayrollTemplate importFile)
        {
            // The view model's current cancellation token is released and a fresh one created
            // before any request, so the two fetches below run under the new token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            // Paired with the RemoveIsBusy at the end of the method; the offsigner early return
            // calls RemoveIsBusy itself because it skips that final call.
            AddIsBusy();
            EarningDeductionTemplate templateConfig = null;
            PayrollExportTemplateDetail payrollExportTemplateDetail = null;
            Workbook importedWorkbook = new Workbook();
            // Only the first selected summary row is used; with nothing selected this is null and
            // the configuration fetch receives a null client id.
            PayrollSummaryResponseViewModel selectedClient = EarningDeductionList.SelectedItems.FirstOrDefault();

            // Any non-empty error text from reading the file stops the import with just an alert.
            var excelFile = ImportExcelFile(out string importErrors);

            if (!string.IsNullOrEmpty(importErrors))
                VMService.DialogService.Alert(importErrors);
            else 
            {
                importedWorkbook = excelFile;

                // A null workbook or one without worksheets ends the import silently, apart from
                // clearing the busy state.
                if (importedWorkbook != null && importedWorkbook.Worksheets.Any())
                {
                    //Fetch the configuration based on the clientId
                    await Task.WhenAll(FetchPayrollExcelConfigurationAsync(selectedClient?.ClientId, token, (result) => templateConfig = result),
                        FetchPayrollExportTemplateDetailsAsync(token, (result) => payrollExportTemplateDetail = result));

                    //Check for valid configuration
                    if (templateConfig != null)
                    {
                        // Check the template
                        string templateId = importedWorkbook.Worksheets[0][templateConfig.VesselId.row, templateConfig.VesselId.column].Value;

                        decimal templateVersion = -1;
                        // decimal.TryParse writes 0 into templateVersion when the cell is not a
                        // number, so the initial -1 is replaced either way.
                        decimal.TryParse(importedWorkbook.Worksheets[0][templateConfig.Version.row, templateConfig.Version.column].Value, out templateVersion);

                        // The version check runs only when template details were returned; with
                        // none, any parsed version is accepted.
                        if (payrollExportTemplateDetail != null && payrollExportTemplateDetail.TemplateVersion != templateVersion)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "The file selected is not a valid one or not matching with the correct version. \n Please select the appropriate file");
                            // Setting -1 marks the file as rejected, so the template branch below
                            // is skipped and the "Invalid template file." alert is not shown as a
                            // second error.
                            templateVersion = -1;
                        }

                        // The template id is read from the cell at the configured VesselId
                        // position and must equal the SSMPayroll export template key.
                        if (!string.IsNullOrWhiteSpace(templateId) &&
                            templateId == EnumsHelper.GetKeyValue(ExportTemplateTypes.SSMPayroll) &&
                            templateVersion != -1)
                        {
                            //Get the client and vessel from the excel
                            importFile.PayrollPeriodId = importedWorkbook.Worksheets[0][templateConfig.PeriodId.row, templateConfig.PeriodId.column].Value;

                            //Check if the vessel and period of the import file and the selected one matches
                            if (selectedClient != null && !string.IsNullOrWhiteSpace(importFile.PayrollPeriodId) && importFile.PayrollPeriodId == selectedClient.PayId)
                            {
                                // Stays null if the request is cancelled, which turns off both the
                                // excluded-crew and non-payable-crew checks further down.
                                List<PayrollCrewIncludeExcludeDetail> includeExcludePayroll = null;
                                try
                                {
                                    // This call uses whatever token is current at this point
                                    // rather than the local token captured at the start.
                                    includeExcludePayroll = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPRIncludeExcludePpcIdList(selectedClient.PayId, null, GetCurrentCancellationToken());
                                }
                                catch (OperationCanceledException e)
                                { }

                                importFile.ClientId = importedWorkbook.Worksheets[0][templateConfig.ClientId.row, templateConfig.ClientId.column].Value;
                                importFile.VesselId = importedWorkbook.Worksheets[0][templateConfig.VesselId.row, templateConfig.VesselId.column].Value;
                                // The second worksheet holds the pay-scale list that maps each pay
                                // scale to its column in the first sheet.
                                Worksheet workSheetListOfPayScale = importedWorkbook.Worksheets[1];

                                //Fetch the payscale from excel
                                List<CrewTransactionDetail> crewTransactionsDetail = new List<CrewTransactionDetail>();
                                DataTable data = new DataTable();

                                // Blank rows are deleted from the bottom up so that a deletion
                                // never shifts the index of a row still to be checked. The Rows
                                // collection is zero-based while DeleteRow takes a one-based row
                                // number, hence i + 1.
                                for (int i = workSheetListOfPayScale.Rows.Count() - 1; i >= 0; i--)
                                {
                                    if (workSheetListOfPayScale.Rows[i].IsBlank) workSheetListOfPayScale.DeleteRow(i + 1);
                                }

                                // Same bottom-up removal for blank columns, with the same
                                // zero-based to one-based shift, so the exported table has no
                                // empty columns.
                                for (int j = workSheetListOfPayScale.Columns.Count() - 1; j >= 0; j--)
                                {
                                    if (workSheetListOfPayScale.Columns[j].IsBlank) workSheetListOfPayScale.DeleteColumn(j + 1);
                                }

                                // The sheet must provide PSN_ID, PSN_Name and ColumnNumber
                                // columns, because the mapping below reads them by name.
                                data = workSheetListOfPayScale.ExportDataTable();
                                // An empty ColumnNumber cell maps to column 0.
                                crewTransactionsDetail = data.Rows.Cast<DataRow>().Select(dr => new CrewTransactionDetail
                                {
                                    PayScaleId = dr["PSN_ID"].ToString(),
                                    PayScaleName = dr["PSN_Name"].ToString(),
                                    ColumnPosition = dr["ColumnNumber"] != DBNull.Value ? Convert.ToInt32(dr["ColumnNumber"]) : 0
                                }).ToList();

                                // Overwrites any crew list already on importFile, so each import
                                // starts from an empty list.
                                importFile.CrewsDetail = new List<CrewPayrollDetail>();
                                int count = 0;
                                
                                //Fetch the crew data from excel
                                for (int i = templateConfig.ColumnHeader.row + 1; i <= importedWorkbook.Worksheets[0].Rows.Count(); i++)
                                {
                                    //Step 1 - Populate the common properties
                                    CrewPayrollDetail crewDetail = new CrewPayrollDetail();                                    
                                    // Cells here are addressed by one-based row and column
                                    // numbers. Crew rows start on the row after the configured
                                    // header row, and column 1 holds the PPC id.
                                    crewDetail.PpcId = importedWorkbook.Worksheets[0][i, 1].Value;
                                    if (string.IsNullOrWhiteSpace(crewDetail.PpcId))
                                    {
                                        // The first row with a blank PPC id ends the crew list, so
                                        // any rows after a gap are never read.
                                        break;
                                    }
                                    // Fixed columns are used for the remaining fields: 2 is the
                                    // service id, 4 the crew name, 10 the sign-on date and 12 the
                                    // leaver mark.
                                    crewDetail.ServiceId = importedWorkbook.Worksheets[0][i, 2].Value;
                                    crewDetail.CrewName = importedWorkbook.Worksheets[0][i, 4].Value;
                                    // A blank or unparsable sign-on date is left empty.
                                    crewDetail.SignOnDate = DateTime.TryParse(Convert.ToString(importedWorkbook.Worksheets[0][i, 10].Value), out DateTime signOnDate) ? signOnDate : default(DateTime?);
                                    // Only an exact "X" or "x" marks a leaver; any other value,
                                    // including " X" with a space, leaves IsLeaver false.
                                    crewDetail.IsLeaver = object.Equals(importedWorkbook.Worksheets[0][i, 12].Value, "X") || object.Equals(importedWorkbook.Worksheets[0][i, 12].Value, "x");
                                    count++;

                                    //Step 2 - Populate the payscale detail
                                    crewDetail.CrewTransactionsDetail = new List<CrewTransactionDetail>();

                                    // Every pay scale from the second sheet is looked up in this
                                    // crew's row at its own ColumnPosition.
                                    foreach (CrewTransactionDetail payScaleItem in crewTransactionsDetail)
                                    {
                                        // The rollover balance days pay scale is not stored as a
                                        // transaction; it fills RollOverBalance and sets
                                        // IsRollOverBalance instead.
                                        if (payScaleItem.PayScaleId != EnumsHelper.GetKeyValue(PayrollExcelInitialBalanceHeaders.RolloverBalanceDays))
                                        {
                                            // Pay scales whose id is a PayrollExcelSummationFields
                                            // key are skipped, so only ids that are not summation
                                            // fields become transactions.
                                            if (EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollExcelSummationFields), payScaleItem.PayScaleId) == null)
                                            {
                                                // A blank cell gives a null value, while a non-blank
                                                // cell goes through Convert.ToDecimal, which throws
                                                // when the text is not numeric.
                                                crewDetail.CrewTransactionsDetail.Add(new CrewTransactionDetail()
                                                {
                                                    PayScaleId = payScaleItem.PayScaleId,
                                                    PayScaleValue = string.IsNullOrWhiteSpace(importedWorkbook.Worksheets[0][i, payScaleItem.ColumnPosition].Value) ? default(decimal?) : Convert.ToDecimal(importedWorkbook.Worksheets[0][i, payScaleItem.ColumnPosition].Value)
                                                });
                                            }
                                        }
                                        else
                                        {
                                            // Same blank-to-null rule as the transactions above,
                                            // applied to the rollover column.
                                            crewDetail.RollOverBalance = string.IsNullOrWhiteSpace(importedWorkbook.Worksheets[0][i, payScaleItem.ColumnPosition].Value) ? default(decimal?) : Convert.ToDecimal(importedWorkbook.Worksheets[0][i, payScaleItem.ColumnPosition].Value);
                                            crewDetail.IsRollOverBalance = true;
                                        }
                                    }

                                    // Step 3 - add crew to payroll detail
                                    importFile.CrewsDetail.Add(crewDetail);
                                }

                                // The OB days pay scale id comes from the static pay-scale list,
                                // matched on the StaticPayscale.OBDays key.
                                string OBDaysPayscaleId = _staticPayScaleItem.FirstOrDefault(z => z.Code == EnumsHelper.GetKeyValue(StaticPayscale.OBDays)).PayScaleId;
                                bool isProperMarkLeaver = true;
                                // For a normal import every crew read from the file counts as
                                // present in the file.
                                List<string> listOfCrew = importFile.CrewsDetail.Select(x => x.PpcId).ToList();
                                int numberOfCrew = 1;
                                string crewNotInExcel = null;
                                // Cleared on every import so an earlier import's excluded-crew
                                // message is not carried over.
                                _excludedCrewForImportMessage = null;

                                if (importFile.IsOffSigner)
                                {
                                    // For an offsigner import only crews marked as leavers count
                                    // as present, so the exclusion check applies to leavers alone.
                                    listOfCrew = importFile.CrewsDetail.Where(x => x.IsLeaver).Select(x => x.PpcId).ToList();
                                }

                                #region "check for excluded crews"
                                // This block runs only when the include/exclude list has at least
                                // one excluded crew whose PPC id is among the crews counted as
                                // present.
                                if (importFile.CrewsDetail != null && includeExcludePayroll != null && listOfCrew != null && listOfCrew.Any() && includeExcludePayroll.Any(x => x.IsExcluded && listOfCrew.Contains(x.PpcId)))
                                {
                                    string excludedCrewList = null;

                                    foreach (var excludedCrewItem in includeExcludePayroll.Where(x => x.IsExcluded && listOfCrew.Contains(x.PpcId)))
                                    {
                                        // Builds numbered lines of the form "1. Last, First
                                        // Middle". With last name L, first name F and middle name
                                        // M this gives "1. L, F M"; a blank first name leaves just
                                        // the middle name after the comma.
                                        excludedCrewList += numberOfCrew++ + ". " + Convert.ToString((!string.IsNullOrWhiteSpace(excludedCrewItem.CrewLastName) ? excludedCrewItem.CrewLastName + ", " : "") + (!string.IsNullOrWhiteSpace(excludedCrewItem.CrewFirstName) ? excludedCrewItem.CrewFirstName + " " + excludedCrewItem.CrewMiddleName : excludedCrewItem.CrewMiddleName)) + "\n";
                                    }

                                    // The message is only stored in the field here; nothing in
                                    // this method displays it.
                                    _excludedCrewForImportMessage = string.Format("Operation has not been performed for the following crew(s) as they have been excluded for the current pay period: \n\n{0}", excludedCrewList);
                                }
                                #endregion

                                #region "check for non payable crews"
                                // Skipped for offsigner imports. Lists crews that are included in
                                // the payroll list but whose PPC id is not in the file.
                                if (!importFile.IsOffSigner && importFile.CrewsDetail != null && includeExcludePayroll != null && listOfCrew != null && listOfCrew.Any() && includeExcludePayroll.Any(x => !x.IsExcluded && !listOfCrew.Contains(x.PpcId)))
                                {
                                    // The numbering restarts at 1 because the excluded-crew loop
                                    // may have advanced the shared counter.
                                    numberOfCrew = 1;
                                    foreach (var includeExcludeItem in includeExcludePayroll.Where(x => !x.IsExcluded && !listOfCrew.Contains(x.PpcId)))
                                    {
                                        // Each entry starts with a newline, so the finished text
                                        // begins with one line break.
                                        crewNotInExcel += "\n" + numberOfCrew++ + ". " + Convert.ToString((!string.IsNullOrWhiteSpace(includeExcludeItem.CrewLastName) ? includeExcludeItem.CrewLastName + ", " : "") + (!string.IsNullOrWhiteSpace(includeExcludeItem.CrewFirstName) ? includeExcludeItem.CrewFirstName + " " + includeExcludeItem.CrewMiddleName : includeExcludeItem.CrewMiddleName));
                                    }
                                }
                                #endregion

                                #region "Offsigners Validation"
                                // An offsigner import needs at least one crew marked X in column
                                // 12.
                                if (importFile.IsOffSigner && importFile.CrewsDetail != null)
                                {
                                    bool isMarkedAsLeaver = importFile.CrewsDetail.Any(x => x.IsLeaver);

                                    if (!isMarkedAsLeaver)
                                    {
                                        // The method returns right here, so RemoveIsBusy is called
                                        // before leaving, because the final one is never reached.
                                        VMService.DialogService.AlertOnUI(MessageType.Error, "No crew is marked as leaver in excel sheet, cannot process for import transactions for offsigners.");
                                        RemoveIsBusy();
                                        return;
                                    }
                                }

                                // A crew is flagged when its OB days value is below the client's
                                // PayDays, its sign-on date is before StartDate, and it is not
                                // marked as leaver. A null OB value counts as 0 and a null date as
                                // DateTime.MinValue. Example: with PayDays 30, a crew signed on
                                // before the period start with OB days 12 and no X is flagged.
                                if (!importFile.IsOffSigner && importFile.CrewsDetail != null && importFile.CrewsDetail.Any(x => x.CrewTransactionsDetail != null && x.CrewTransactionsDetail.Any(y => y.PayScaleId == OBDaysPayscaleId) &&
                                    x.CrewTransactionsDetail.FirstOrDefault(z => z.PayScaleId == OBDaysPayscaleId).PayScaleValue.GetValueOrDefault() < selectedClient.PayDays && (DateTime.Compare(x.SignOnDate.GetValueOrDefault(), StartDate.GetValueOrDefault()) < 0) && x.IsLeaver == false))
                                {
                                    // Clearing this flag stops the separate crew-not-in-excel
                                    // dialog and the direct save below, so the user sees only the
                                    // one combined dialog.
                                    isProperMarkLeaver = false;
                                    numberOfCrew = 1;
                                    string offSignersMessage = "";

                                    // The listed crew are filtered with the same rule as the
                                    // check above, using selectedClient.PayDays.
                                    foreach (var crew in importFile.CrewsDetail.Where(x => x.CrewTransactionsDetail != null && x.CrewTransactionsDetail.Any(y => y.PayScaleId == OBDaysPayscaleId) &&
                                     x.CrewTransactionsDetail.FirstOrDefault(z => z.PayScaleId == OBDaysPayscaleId).PayScaleValue.GetValueOrDefault() < selectedClient.PayDays && (DateTime.Compare(x.SignOnDate.GetValueOrDefault(), StartDate.GetValueOrDefault()) < 0) && x.IsLeaver == false))
                                    {
                                        offSignersMessage += "\n" + numberOfCrew++ + ". " + crew.CrewName;
                                    }

                                    // The crew-not-in-excel list is appended to this dialog when
                                    // there is one, so both warnings are answered with a single
                                    // Yes or No.
                                    DialogParameters dialogParameters = new DialogParameters()
                                    {
                                        OkButtonContent = "Yes",
                                        CancelButtonContent = "No",
                                        Content = string.Format("OB days for the below listed crew(s) is less than full month and not marked as leaver:\n{0}\n\nAre you sure you want to continue?", offSignersMessage + (!string.IsNullOrWhiteSpace(crewNotInExcel) ? "\n" + string.Format("Below listed crew(s) are active in payroll but not in excel:\n{0}", crewNotInExcel) : "")),
                                        Closed = async (bool? response) =>
                                        {
                                            // Yes saves the import; No, or closing the dialog
                                            // without an answer, only clears the busy state.
                                            if (response.HasValue && response.Value)
                                            {
                                                await ImportSave(importFile);
                                            }
                                            else
                                            {
                                                RemoveIsBusy();
                                                return;
                                            }
                                        }
                                    };

                                    // The save happens inside the Closed callback, not in this
                                    // method's own flow.
                                    VMService.DialogService.Confirm(dialogParameters);
                                }

                                // Shown only when the OB days dialog was not shown, since that
                                // dialog already includes this list.
                                if (!string.IsNullOrWhiteSpace(crewNotInExcel) & isProperMarkLeaver)
                                {
                                    DialogParameters dialogParameters = new DialogParameters()
                                    {
                                        OkButtonContent = "Yes",
                                        CancelButtonContent = "No",
                                        Content = string.Format("Below listed crew(s) are active in payroll but not in excel:\n{0}", crewNotInExcel + "\n\nAre you sure you want to continue?"),
                                        Closed = async (bool? response) =>
                                        {
                                            if (response.HasValue && response.Value)
                                            {
                                                await ImportSave(importFile);
                                            }
                                            else
                                            {
                                                RemoveIsBusy();
                                                return;
                                            }
                                        }
                                    };

                                    // As with the OB days dialog, saving depends entirely on the
                                    // user's answer in Closed.
                                    VMService.DialogService.Confirm(dialogParameters);
                                }
                                #endregion

                                //Call the import method to import the file.
                                if (isProperMarkLeaver && string.IsNullOrWhiteSpace(crewNotInExcel))
                                {
                                    // The import is saved directly only when neither warning
                                    // dialog was raised.
                                    await ImportSave(importFile);
                                }
                            }
                            else
                            {
                                // Reached when the period id cell is blank, does not match the
                                // selected row's PayId, or no row is selected. The message shows
                                // the view model's start and end dates and the selected vessel
                                // name.
                                VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("Invalid file format for pay period '{0}' of vessel '{1}'.", _startDate.Value.ToShortDateString() + " to " + _endDate.Value.ToShortDateString(), selectedClient.VesselName));
                            }
                        }
                        else if(templateVersion != -1)
                        {
                            // Reached when the template id does not match but the version passed,
                            // so a file rejected for its version gets only the version alert.
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Invalid template file.");
                        }
                    }
                    else
                    {
                        // Shown when no client id was available or the configuration request
                        // returned nothing or was cancelled.
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Configuration for excel not found.");
                    }

                    // Disposes the workbook on every path through this block except the offsigner
                    // early return.
                    importedWorkbook?.Dispose();
                }
            }

            RemoveIsBusy();
        }

        /// <summary>
        /// The callback receives null when the client id is blank, when the request is cancelled or
        /// when the service returns null. ImportAsync then reports that no configuration was found.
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
                catch (OperationCanceledException e)
                { }
                finally
                {
                    // The finally block keeps the busy state balanced even when an exception other
                    // than cancellation escapes.
                    RemoveIsBusy();
                }
            }

            // Reached after a successful or cancelled request; an exception other than
            // cancellation leaves the method before this line, so the callback is not called.
            onCompleted?.Invoke(templateConfig);
        }

        /// <summary>
        /// Returns only the first template detail for the SSMPayroll type through the callback, or
        /// null when the request returns nothing, is cancelled or gives an empty list.
        /// </summary>
        private async Task FetchPayrollExportTemplateDetailsAsync(CancellationToken token, Action<PayrollExportTemplateDetail> onCompleted)
        {
            List<PayrollExportTemplateDetail> payrollExportTemplateDetail = null;
            AddIsBusy();
            try
            {
                payrollExportTemplateDetail = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollExportTemplateDetails(ExportTemplateTypes.SSMPayroll, token);
            }
            catch (OperationCanceledException e)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // A null result turns off the version comparison in ImportAsync.
            onCompleted?.Invoke((payrollExportTemplateDetail != null && payrollExportTemplateDetail.Any()) ? payrollExportTemplateDetail.First() : null);
        }

        /// <summary>
        /// Sends the crew batch to the service and reports whether a request id came back. A
        /// non-null id means the batch was accepted for later saving, and a system notification is
        /// expected once it is saved.
        /// </summary>
        private async Task ImportSave(ImportPayrollTemplate importFile)
        {
            AddIsBusy();
            // Cleared first, so a cancelled call does not report an earlier import's id.
            _importRequestId = null;
            try
            {
                // This uses the token that is current when the save runs, which for the dialog
                // paths is whenever the user confirms.
                _importRequestId = await VMService.DataService.GrossPayrollServiceCoreAPI.ImportCrewPayrollDetailsBatch(importFile, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException e)
            { }

            // A cancelled request leaves the id null, so cancellation is reported as "Import
            // failed."
            if (_importRequestId != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "The import excel file will be saved shortly. You will get a system notification once it is saved.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Import failed.");
            }

            // Balances the AddIsBusy at the start of this method.
            RemoveIsBusy();
        }

        #endregion

        #endregion
    }
}

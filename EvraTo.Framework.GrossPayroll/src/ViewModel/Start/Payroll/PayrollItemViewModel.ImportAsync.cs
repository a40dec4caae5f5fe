/*
 * Imports a crew payroll transaction spreadsheet for the selected pay period. ImportAsync opens an
 * Excel workbook and, in parallel, fetches the client's cell-position configuration and the export
 * template detail. It checks the template id, version and period id held in configured cells of
 * the first worksheet. It then reads the second worksheet as a map from pay scale ids to column
 * numbers and walks the crew rows of the first worksheet, building CrewPayrollDetail entries. The
 * result is compared with the period's include/exclude list and is then saved through ImportSave,
 * sent to the user for confirmation, or routed to a dialog listing crew with insufficient OB days.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using Spire.Xls;
using System.Windows;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public partial class PayrollItemViewModel : DetailViewModel<ClientSetUpResponseViewModel>
    {
        private async Task ImportAsync(ImportPayrollTemplate importFile)
        {
            // Any earlier operation's token is released before a fresh one is created, and the new
            // token is passed to both configuration fetches below.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            AddIsBusy();
            EarningDeductionTemplate templateConfig = null;
            PayrollExportTemplateDetail payrollExportTemplateDetail = null;
            Spire.Xls.Workbook importedWorkbook = new Spire.Xls.Workbook();

            string importErrors;
            // ImportExcelFile reports problems through importErrors, and any non-blank text stops
            // the import before the workbook is read. A null workbook, or one with no worksheets,
            // skips all processing and only clears the busy state.
            importedWorkbook = ImportExcelFile(out importErrors, false);
            if (!string.IsNullOrWhiteSpace(importErrors))
            {
                VMService.DialogService.Alert(importErrors);
            }
            else
            {
                if (importedWorkbook != null && importedWorkbook.Worksheets.Any())
                {
                    // The two fetches run at the same time and hand their results back through
                    // callbacks that assign the locals. This makes templateConfig and
                    // payrollExportTemplateDetail readable only after WhenAll completes. A blank
                    // client identifier yields a null configuration, which leads to the
                    // "Configuration for excel not found" warning.
                    await Task.WhenAll(new Task[] {
                        FetchPayrollExcelConfigurationAsync(_tempobj?.ClientIdentifier, token, (result) =>
                        {
                            templateConfig = result;
                        }),
                        FetchPayrollExportTemplateDetailsAsync(ExportTemplateTypes.NonEvratoCrewPayroll, token, (result) =>
                        {
                            payrollExportTemplateDetail = result;
                        })
                    });
                    if (templateConfig != null)
                    {
                        // Every configured position is a row/column pair on the first worksheet,
                        // addressed through Spire.XLS's 1-based Range indexer.
                        string templateId = importedWorkbook.Worksheets[0].Range[templateConfig.VesselId.row, templateConfig.VesselId.column].Value;
                        decimal templateVersion = -1;
                        // When the cell does not parse, TryParse writes 0 over the initial -1, so
                        // -1 only marks a version mismatch. For example, a cell holding "2"
                        // against a template version of 3 shows the warning and sets -1. Neither
                        // the import branch nor the "Invalid template file" branch then runs, so
                        // the user sees just one message. If no template detail was returned, the
                        // version is not compared at all.
                        decimal.TryParse(importedWorkbook.Worksheets[0].Range[templateConfig.Version.row, templateConfig.Version.column].Value, out templateVersion);
                        if (payrollExportTemplateDetail != null && payrollExportTemplateDetail.TemplateVersion != templateVersion)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Warning, "The file selected is not a valid one or not matching with the correct version. \n Please select the appropriate file");
                            templateVersion = -1;
                        }

                        // The template id is read from the cell configured as VesselId and must
                        // equal the key of the NonEvratoCrewPayroll template type. The period id
                        // must also match the selected pay period.
                        if (!string.IsNullOrWhiteSpace(templateId) && templateId == ExportTemplateTypes.NonEvratoCrewPayroll.GetKeyValue() && templateVersion != -1)
                        {
                            // The period id is stored on importFile before it is checked. A
                            // mismatch with the selected period's PayId shows the "Invalid file
                            // format" warning further down.
                            importFile.PayrollPeriodId = importedWorkbook.Worksheets[0].Range[templateConfig.PeriodId.row, templateConfig.PeriodId.column].Value;
                            if (PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(importFile.PayrollPeriodId) && importFile.PayrollPeriodId == PayPeriodListSelectedItem.PayId)
                            {
                                List<PayrollCrewIncludeExcludeDetail> includeExcludePayroll = null;
                                try
                                {
                                    // A cancelled request leaves the include/exclude list null,
                                    // which turns off both the excluded-crew message and the check
                                    // for crew missing from the sheet.
                                    includeExcludePayroll = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPRIncludeExcludePpcIdList(PayPeriodListSelectedItem.PayId, null, GetCurrentCancellationToken());
                                }
                                catch (OperationCanceledException) { }
                                // The period id is kept in a field shared with other members of
                                // the class, so it stays available after this method returns.
                                _importPayPeriodId = PayPeriodListSelectedItem.PayId;
                                importFile.ClientId = importedWorkbook.Worksheets[0].Range[templateConfig.ClientId.row, templateConfig.ClientId.column].Value;
                                // VesselId is read from the same cell as templateId, so it holds
                                // the value that was just matched against the template key.
                                importFile.VesselId = importedWorkbook.Worksheets[0].Range[templateConfig.VesselId.row, templateConfig.VesselId.column].Value;

                                // The second worksheet must give a table with PSN_ID, PSN_Name and
                                // ColumnNumber columns. The DataRow indexer throws if any of these
                                // columns is missing.
                                Worksheet workSheetListOfPayScale = importedWorkbook.Worksheets[1];
                                List<CrewTransactionDetail> crewTransactionsDetail = new List<CrewTransactionDetail>();
                                DataTable data = new DataTable();
                                // Rows are walked from last to first so that deleting one does not
                                // shift the rows still to be visited. Rows is 0-based while
                                // DeleteRow is 1-based, so a blank row at index 2 is removed with
                                // DeleteRow(3). The column loop below follows the same rule.
                                for (int i = workSheetListOfPayScale.Rows.Count() - 1; i >= 0; i--)
                                {
                                    if (workSheetListOfPayScale.Rows[i].IsBlank) workSheetListOfPayScale.DeleteRow(i + 1);
                                }
                                for (int i = workSheetListOfPayScale.Columns.Count() - 1; i >= 0; i--)
                                {
                                    if (workSheetListOfPayScale.Columns[i].IsBlank) workSheetListOfPayScale.DeleteColumn(i + 1);
                                }
                                data = workSheetListOfPayScale.ExportDataTable();
                                // An empty ColumnNumber becomes 0, which is the column position
                                // later used to read that pay scale's cell on each crew row.
                                crewTransactionsDetail = data.Rows.Cast<DataRow>().Select(dr => new CrewTransactionDetail
                                {
                                    PayScaleId = dr["PSN_ID"].ToString(),
                                    PayScaleName = dr["PSN_Name"].ToString(),
                                    ColumnPosition = dr["ColumnNumber"] != DBNull.Value ? Convert.ToInt32(dr["ColumnNumber"]) : 0
                                }).ToList();
                                importFile.CrewsDetail = new List<CrewPayrollDetail>();
                                int count = 0;
                                // Crew rows start just below the configured header row and end at
                                // the first row whose column 1 (PpcId) is blank. The fixed columns
                                // are 1 PpcId, 2 ServiceId, 3 extra-crew flag, 5 name, 11 sign-on
                                // date and 13 leaver mark.
                                for (int i = templateConfig.ColumnHeader.row + 1; i <= importedWorkbook.Worksheets[0].Rows.Count(); i++)
                                {
                                    CrewPayrollDetail crewDetail = new CrewPayrollDetail();
                                    crewDetail.PpcId = importedWorkbook.Worksheets[0].Range[i, 1].Value;
                                    if (string.IsNullOrWhiteSpace(crewDetail.PpcId))
                                    {
                                        break;
                                    }
                                    crewDetail.ServiceId = importedWorkbook.Worksheets[0].Range[i, 2].Value;
                                    // Anything other than "True" or "False" in any casing in
                                    // column 3, including an empty cell, is read as false.
                                    bool isExtraCrew;
                                    crewDetail.IsExtraCrew = bool.TryParse(importedWorkbook.Worksheets[0].Range[i, 3].Value, out isExtraCrew) && isExtraCrew;
                                    crewDetail.CrewName = importedWorkbook.Worksheets[0].Range[i, 5].Value;
                                    if (!string.IsNullOrWhiteSpace(importedWorkbook.Worksheets[0].Range[i, 11].Value))
                                    {
                                        // DateTime.Parse uses the current culture and throws on
                                        // text it cannot read as a date, which ends the import
                                        // with an exception.
                                        crewDetail.SignOnDate = DateTime.Parse(Convert.ToString(importedWorkbook.Worksheets[0].Range[i, 11].Value));
                                    }
                                    // Only an exact "X" or "x" marks a leaver. A blank cell, "Yes"
                                    // or " X" with spaces leaves IsLeaver false.
                                    crewDetail.IsLeaver = object.Equals(importedWorkbook.Worksheets[0].Range[i, 13].Value, "X") || object.Equals(importedWorkbook.Worksheets[0].Range[i, 13].Value, "x");
                                    count++;
                                    crewDetail.CrewTransactionsDetail = new List<CrewTransactionDetail>();
                                    // Each pay scale from the second worksheet is sorted into one
                                    // of four cases. OutstandingBalanceDays fills RollOverBalance
                                    // and always sets IsRollOverBalance, even when its cell is
                                    // blank. Ids that are not summation fields become numeric
                                    // transactions. Among summation fields, only OverTime and
                                    // OverTimeInUSD are kept, as text comments, and every other
                                    // summation field is dropped.
                                    foreach (CrewTransactionDetail item in crewTransactionsDetail)
                                    {
                                        if (item.PayScaleId != PayrollExcelInitialBalanceHeaders.OutstandingBalanceDays.GetKeyValue())
                                        {
                                            if (EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollExcelSummationFields), item.PayScaleId) == null)
                                            {
                                                // A blank cell gives a null value. Non-numeric text
                                                // makes Convert.ToDecimal throw.
                                                crewDetail.CrewTransactionsDetail.Add(new CrewTransactionDetail()
                                                {
                                                    PayScaleId = item.PayScaleId,
                                                    PayScaleValue = string.IsNullOrWhiteSpace(importedWorkbook.Worksheets[0].Range[i, item.ColumnPosition].Value) ? null : Convert.ToDecimal(importedWorkbook.Worksheets[0].Range[i, item.ColumnPosition].Value)
                                                });
                                            }
                                            else if (item.PayScaleId == PayrollExcelSummationFields.OverTime.GetKeyValue() || item.PayScaleId == PayrollExcelSummationFields.OverTimeInUSD.GetKeyValue())
                                            {
                                                crewDetail.CrewTransactionsDetail.Add(new CrewTransactionDetail()
                                                {
                                                    PayScaleId = item.PayScaleId,
                                                    PayScaleName = item.PayScaleName,
                                                    PayCommentValue = !string.IsNullOrWhiteSpace(importedWorkbook.Worksheets[0].Range[i, item.ColumnPosition].Value) ? Convert.ToString(importedWorkbook.Worksheets[0].Range[i, item.ColumnPosition].Value) : null
                                                });
                                            }
                                        }
                                        else
                                        {
                                            crewDetail.RollOverBalance = string.IsNullOrWhiteSpace(importedWorkbook.Worksheets[0].Range[i, item.ColumnPosition].Value) ? null : Convert.ToDecimal(importedWorkbook.Worksheets[0].Range[i, item.ColumnPosition].Value);
                                            crewDetail.IsRollOverBalance = true;
                                        }
                                    }
                                    importFile.CrewsDetail.Add(crewDetail);
                                }
                                // The static pay scale list must contain an entry with the OB_Days
                                // code, because PayScaleId is read from the FirstOrDefault result
                                // without a null check.
                                string OBDaysPayscaleId = _staticPayScaleItem.FirstOrDefault(z => z.Code == StaticPayscale.OB_Days.GetKeyValue()).PayScaleId;
                                bool isProperMarkLeaver = true;
                                // listOfCrew holds every imported PpcId, or only the leavers when
                                // the import is for off-signers. It is the set that gets compared
                                // with the include/exclude list.
                                List<string> listOfCrew = importFile.CrewsDetail.Select(x => x.PpcId).ToList();
                                int numberOfCrew = 1;
                                string crewNotInExcel = null;
                                _excludedCrewForImportMessage = null;

                                if (importFile.IsOffSigner)
                                {
                                    listOfCrew = importFile.CrewsDetail.Where(x => x.IsLeaver).Select(x => x.PpcId).ToList();
                                }

                                // Crew that appear in the sheet but are excluded for the period
                                // are collected into _excludedCrewForImportMessage as numbered
                                // lines. The message is stored here and not shown. For example,
                                // last name "Doe", first name "Ann" and no middle name give "1.
                                // Doe, Ann " followed by a newline.
                                if (importFile.CrewsDetail != null && includeExcludePayroll != null && listOfCrew != null && listOfCrew.Any() && includeExcludePayroll.Any(x => x.IsExcluded && listOfCrew.Contains(x.PpcId)))
                                {
                                    string excludedCrewList = null;
                                    foreach (PayrollCrewIncludeExcludeDetail item in includeExcludePayroll.Where(x => x.IsExcluded && listOfCrew.Contains(x.PpcId)))
                                    {
                                        excludedCrewList += numberOfCrew++ + ". " + Convert.ToString((!string.IsNullOrWhiteSpace(item.CrewLastName) ? item.CrewLastName + ", " : "") + (!string.IsNullOrWhiteSpace(item.CrewFirstName) ? item.CrewFirstName + " " + item.CrewMiddleName : item.CrewMiddleName)) + "\n";
                                    }
                                    _excludedCrewForImportMessage = string.Format("Operation has not been performed for the following crew(s) as they have been excluded for the current pay period: \n\n{0}", excludedCrewList);
                                }
                                // The outer test looks for any included crew missing from the
                                // sheet, but the loop lists only those whose status is InProgress.
                                // crewNotInExcel can therefore stay null even when this branch
                                // runs. Off-signer imports skip this check entirely.
                                if (!importFile.IsOffSigner && importFile.CrewsDetail != null && includeExcludePayroll != null && listOfCrew != null && listOfCrew.Any() && includeExcludePayroll.Any(x => !x.IsExcluded && !listOfCrew.Contains(x.PpcId)))
                                {
                                    numberOfCrew = 1;
                                    foreach (PayrollCrewIncludeExcludeDetail item in includeExcludePayroll.Where(x => !x.IsExcluded && !listOfCrew.Contains(x.PpcId) && x.CrewStatus == PayrollStatus.InProgress.GetKeyValue()))
                                    {
                                        crewNotInExcel += "\n" + numberOfCrew++ + ". " + Convert.ToString((!string.IsNullOrWhiteSpace(item.CrewLastName) ? item.CrewLastName + ", " : "") + (!string.IsNullOrWhiteSpace(item.CrewFirstName) ? item.CrewFirstName + " " + item.CrewMiddleName : item.CrewMiddleName));
                                    }
                                }

                                // An off-signer import needs at least one leaver mark. Without
                                // one, it stops here after clearing the busy state.
                                if (importFile.IsOffSigner && importFile.CrewsDetail != null && !importFile.CrewsDetail.Any(x => x.IsLeaver))
                                {
                                    VMService.DialogService.AlertOnUI(MessageType.Warning, "No crew is marked as leaver in excel sheet, cannot process for import transactions for offsigners.");
                                    RemoveIsBusy();
                                    return;
                                }
                                // A crew member is flagged when four conditions all hold. Their OB
                                // days value (null counts as 0) is below the period's PayDays,
                                // their sign-on date is before the period start, and they are
                                // neither a leaver nor extra crew. A missing sign-on date becomes
                                // DateTime.MinValue, so it always counts as before the start. For
                                // example, with PayDays 30, a non-leaver showing 20 OB days who
                                // signed on before the period is flagged.
                                if (!importFile.IsOffSigner && importFile.CrewsDetail != null && importFile.CrewsDetail.Any(x => x.CrewTransactionsDetail != null && x.CrewTransactionsDetail.Any(y => y.PayScaleId == OBDaysPayscaleId) && x.CrewTransactionsDetail.FirstOrDefault(z => z.PayScaleId == OBDaysPayscaleId).PayScaleValue.GetValueOrDefault() < PayPeriodListSelectedItem.PayDays && DateTime.Compare(x.SignOnDate.GetValueOrDefault(), PayPeriodListSelectedItem.PayPeriodStartDate)<0 && !x.IsLeaver && !x.IsExtraCrew))
                                {
                                    // Clearing isProperMarkLeaver blocks both save paths below, so
                                    // the insufficient-OB-days dialog takes over the import.
                                    isProperMarkLeaver = false;
                                    List<CrewPayrollDetail> crews = importFile.CrewsDetail.Where(x => x.CrewTransactionsDetail != null && x.CrewTransactionsDetail.Any(y => y.PayScaleId == OBDaysPayscaleId) && x.CrewTransactionsDetail.FirstOrDefault(z => z.PayScaleId == OBDaysPayscaleId).PayScaleValue.GetValueOrDefault() < PayPeriodListSelectedItem.PayDays && DateTime.Compare(x.SignOnDate.GetValueOrDefault(), PayPeriodListSelectedItem.PayPeriodStartDate)<0 && !x.IsLeaver && !x.IsExtraCrew).ToList();
                                    if (crews != null && crews.Any())
                                    {
                                        // Flagged crew are numbered from 1 in sheet order for
                                        // display in the dialog.
                                        for (int i = 0; i < crews.Count; i++)
                                        {
                                            crews[i].SerialNumber = i + 1;
                                        }
                                    }
                                    NavigateToInsufficientOBDaysForTxnImportDialog(importFile, crews);
                                }

                                // Crew active in payroll but missing from the sheet need the
                                // user's confirmation. Yes saves from inside the dialog callback,
                                // and No clears the busy state. Confirm does not wait, so the
                                // method carries on to its end while the dialog is still open.
                                if (!string.IsNullOrWhiteSpace(crewNotInExcel) & isProperMarkLeaver)
                                {
                                    VMService.DialogService.Confirm(new DialogParameters
                                    {
                                        OkButtonContent = "Yes",
                                        CancelButtonContent = "No",
                                        Content = string.Format("Below listed crew(s) are active in payroll but not in excel:\n{0}", crewNotInExcel + "\n\nAre you sure you want to continue?"),
                                        Closed = async (response) =>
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
                                    });
                                }
                                // With no missing crew and no OB-days problem, the import is saved
                                // straight away.
                                if (isProperMarkLeaver && string.IsNullOrWhiteSpace(crewNotInExcel))
                                {
                                    await ImportSave(importFile);
                                }
                            }
                            else
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("Invalid file format for pay period '{0}' of vessel '{1}'.", PayPeriodListSelectedItem?.PayName, _tempobj.VesselName));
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
                        // The workbook is disposed once its contents have been copied into
                        // importFile. A pending confirmation dialog therefore works only on
                        // importFile.
                        importedWorkbook.Dispose();
                    }
                }
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// Loads the client's Excel cell-position configuration. A blank client id skips the
        /// service call, and a cancelled call is swallowed; in both cases the callback receives
        /// null. The callback runs whenever it is supplied, unless the service throws something
        /// other than a cancellation. The busy count it adds is removed in finally, so a failed
        /// call still releases it.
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
            if (onCompleted != null)
            {
                onCompleted(templateConfig);
            }
        }
        /// <summary>
        /// Follows the same pattern as FetchPayrollExcelConfigurationAsync for the bulk adjustment
        /// template. A blank client id or a cancellation hands null to the callback, and the busy
        /// count is released in finally.
        /// </summary>
        private async Task FetchPayrollBulkAdjustmentExcelConfigurationAsync(string clientId, CancellationToken token, Action<BulkAdjustmentTemplate> onCompleted)
        {
            BulkAdjustmentTemplate templateConfig = null;
            if (!string.IsNullOrWhiteSpace(clientId))
            {
                AddIsBusy();
                try
                {
                    templateConfig = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayrollBulkAdjustmentExcelConfiguration(clientId, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            if (onCompleted != null)
            {
                onCompleted(templateConfig);
            }
        }
    }
}

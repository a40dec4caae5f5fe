/*
 * Reads two kinds of Excel workbooks into preview dialogs for the selected pay period: seniority
 * rate sheets and external bulk adjustment sheets. The seniority path reads the workbook, fetches
 * a cell-position configuration and an export template detail in parallel, checks the template and
 * period cells, and builds crew rows whose dynamic amount columns come from the second sheet. It
 * then hands those rows and the ImportCALNEVIOSenorityRate callback to a preview dialog. The bulk
 * adjustment path fetches a column configuration, parses the first sheet into a DataTable, and
 * sends it to the service for validation. Valid transactions then go to a summary dialog together
 * with grid columns built from the same configuration.
 */
#region Namespaces

using GalaSoft.MvvmLight.CommandWpf;
using Newtonsoft.Json;
using Spire.Xls;
using Spire.Xls.Core;
using Spire.Xls.Core.Spreadsheet;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.DataServices.Shared.Models;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using EvraTo.Framework.GrossPayroll.ViewModel.Data.Entity;
using EvraTo.Framework.GrossPayroll.ViewModel.Data.EntityWrapper;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;
using CellRange = Spire.Xls.CellRange;
using MessageType = EvraTo.Framework.Common.Model.MessageType;
#endregion

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public partial class PayrollItemViewModel : DetailViewModel<ClientSetUpResponseViewModel>
    {
        /// <summary>
        /// import seniority Rate excel file import handler
        /// </summary>
        private async void ImportSeniorityRateFile()
        {
            // The token is taken before the file is read and is shared by both configuration
            // fetches below.
            CancellationToken token = GetCurrentCancellationToken();
            SeniorityRateFile templateConfig = null;
            PayrollExportTemplateDetail payrollExportTemplateDetail = null;
            Workbook importedWorkbook = new Workbook();
            string importErrors;

            // When errors come back, only the alert is shown. When the workbook is null or has no
            // sheets, nothing is shown and the method just reaches the Dispose at its end.
            importedWorkbook = ImportExcelFile(out importErrors, true);

            if (!string.IsNullOrWhiteSpace(importErrors))
            {
                VMService.DialogService.Alert(importErrors);
            }
            else if (importedWorkbook != null && importedWorkbook.Worksheets != null && importedWorkbook.Worksheets.Any())
            {
                //Task to fetch active configuration for vessel account Senirity rate import file configurtation
                await Task.WhenAll(FetchPayrollCALNEVIOSeniorityRateExcelConfigurationAsync(_tempobj != null ? _tempobj.ClientIdentifier : null, token,
                   result =>
                   {
                       
                       // The callbacks only store their results in locals. Those locals are read
                       // after Task.WhenAll has completed, so both are set or still null by then.
                       templateConfig = result;
                   }), FetchPayrollExportTemplateDetailsAsync(ExportTemplateTypes.PayrollCrewCALNEVIODetails, token,
                   result =>
                   {
                       payrollExportTemplateDetail = result;
                   }));

                // A missing template configuration is reported. Without it, no cell positions are
                // known for the template id, period id or header row.
                if (templateConfig != null)
                {
                    // The template id cell on the first sheet must hold the key of the
                    // PayrollCrewCALNEVIODetails export template type. When it does not, the
                    // method ends without any message.
                    string templateId = importedWorkbook.Worksheets[0][templateConfig.TemplateId.row, templateConfig.TemplateId.column].Value;
                    if (!string.IsNullOrWhiteSpace(templateId) && templateId.Equals(EnumsHelper.GetKeyValue(ExportTemplateTypes.PayrollCrewCALNEVIODetails)))
                    {
                        // The period id read from the file is stored in the shared
                        // _importPayPeriodId field. NavigateCALNEVIOSeniorityRatePreview also
                        // writes this field, so it holds the period of whichever path ran last.
                        _importPayPeriodId = importedWorkbook.Worksheets[0][templateConfig.PeriodId.row, templateConfig.PeriodId.column].Value;
                        // Rows are only built when a pay period is selected and its PayId matches
                        // the file's period id exactly. Otherwise the invalid-format message below
                        // is shown.
                        if (PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(_importPayPeriodId) && _importPayPeriodId.Equals(PayPeriodListSelectedItem.PayId))
                        {
                            // The second sheet lists the dynamic columns, one per row from row 2
                            // down. Column 1 is the header id, column 2 the name and column 4 the
                            // visibility flag; column 3 is not read. A visibility cell that does
                            // not parse as a bool leaves IsColumnVisible at its default.
                            bool isColumnVisible = false;
                            List<PayrollColumnHeader> payrollColumnHeaderList = new List<PayrollColumnHeader>();

                            //Column collection populated on second sheet.
                            for (int row = 2; row <= importedWorkbook.Worksheets[1].Rows.Count(); row++)
                            {
                                PayrollColumnHeader payrollColumnHeader = new PayrollColumnHeader();
                                payrollColumnHeader.HeaderId = importedWorkbook.Worksheets[1][row, 1].Value;
                                payrollColumnHeader.HeaderName = importedWorkbook.Worksheets[1][row, 2].Value;
                                payrollColumnHeader.GroupName = "Contractual Seniority";
                                if (bool.TryParse(importedWorkbook.Worksheets[1][row, 4].Value, out isColumnVisible))
                                {
                                    payrollColumnHeader.IsColumnVisible = isColumnVisible;
                                }
                                payrollColumnHeaderList.Add(payrollColumnHeader);
                            }

                            //Populate CALNEVIO collection from first sheet
                            PayrollCrewCALNEVIODetailsCollectionViewModel payrollCrewDetailsCALNEVIORequest = new PayrollCrewCALNEVIODetailsCollectionViewModel(payrollColumnHeaderList.Where(x => x.IsColumnVisible).ToList(), null, NavigationContext);
                            payrollCrewDetailsCALNEVIORequest.DisplayDynamicColumns(true);

                            // The count includes hidden headers as well, because the first sheet
                            // keeps a column for every header. For example, with 3 headers the
                            // amounts sit in columns 10 to 12, the total in column 13 and
                            // CompanySeniority in column 20.
                            int dynamicColumnCount = payrollColumnHeaderList.Count();
                            // Crew rows start on the row after the configured header row and run
                            // to the last row the first sheet reports. Columns 1 to 9 hold fixed
                            // crew and anniversary fields.
                            for (int row = templateConfig.ColumnHeader.row + 1; row <= importedWorkbook.Worksheets[0].Rows.Count(); row++)
                            {
                                PayrollCrewCALNEVIODetails crewDetailCALNEVIO = new PayrollCrewCALNEVIODetails();
                                crewDetailCALNEVIO.PpcId = importedWorkbook.Worksheets[0][row, 1].Value;
                                crewDetailCALNEVIO.CrewFirstName = importedWorkbook.Worksheets[0][row, 2].Value;
                                crewDetailCALNEVIO.RankShortCode = importedWorkbook.Worksheets[0][row, 3].Value;
                                crewDetailCALNEVIO.RankStartDate = importedWorkbook.Worksheets[0][row, 4].Value.ToDateTime();
                                crewDetailCALNEVIO.RankYear = importedWorkbook.Worksheets[0][row, 5].Value.ToInt();
                                crewDetailCALNEVIO.NextRankAnniversary = importedWorkbook.Worksheets[0][row, 6].Value.ToDateTime();
                                crewDetailCALNEVIO.CompanyStartDate = importedWorkbook.Worksheets[0][row, 7].Value.ToDateTime();
                                crewDetailCALNEVIO.CompanyYear = importedWorkbook.Worksheets[0][row, 8].Value.ToInt();
                                crewDetailCALNEVIO.NextCompanyAnniversary = importedWorkbook.Worksheets[0][row, 9].Value.ToDateTime();

                                SpecialisedObservableCollection<DeductionGenericColumn> columns = new SpecialisedObservableCollection<DeductionGenericColumn>();

                                // The iterator starts at 1, so the first header's amount is read
                                // from column 10. It advances for every header, even one that is
                                // skipped, which keeps the later headers aligned with their sheet
                                // columns.
                                int dynamicColumnIterator = 1;

                                foreach (PayrollColumnHeader item in payrollColumnHeaderList)
                                {
                                    // The definition is looked up by HeaderId among the visible
                                    // columns. Hidden or unknown headers give null, and no amount
                                    // cell is created for them.
                                    DeductionGenericColumn column = payrollCrewDetailsCALNEVIORequest != null && payrollCrewDetailsCALNEVIORequest.DynamicColumnList != null && payrollCrewDetailsCALNEVIORequest.DynamicColumnList.Any(x => x.HeaderId == item.HeaderId) ? payrollCrewDetailsCALNEVIORequest.DynamicColumnList.Where(x => x.HeaderId == item.HeaderId).FirstOrDefault() : null;
                                    if (column != null && column.IsVisible)
                                    {
                                        columns.Add(new DeductionGenericColumn(NavigationContext)
                                        {
                                            HeaderId = column.HeaderId,
                                            Identifier = crewDetailCALNEVIO.PpcId,
                                            HeaderGroupName = column.HeaderGroupName,
                                            HeaderGroupText = !string.IsNullOrWhiteSpace(column.HeaderGroupText) ? column.HeaderGroupText.ToUpper() : null,
                                            Header = column.Header,
                                            ContentTemplate = column.ContentTemplate,
                                            FooterStyle = column.FooterStyle,
                                            Amount = importedWorkbook.Worksheets[0][row, 9 + dynamicColumnIterator].Value.ToDecimal(),
                                        });
                                    }
                                    dynamicColumnIterator++;
                                }

                                // Each fixed column after the dynamic block is shifted by
                                // dynamicColumnCount. A blank cell becomes 0, and any other text
                                // goes through Convert, which throws when the text is not a
                                // number.
                                crewDetailCALNEVIO.TotalContractualSeniority = string.IsNullOrWhiteSpace(importedWorkbook.Worksheets[0][row, 10 + dynamicColumnCount].Value) ? 0 : Convert.ToDecimal(importedWorkbook.Worksheets[0][row, 10 + dynamicColumnCount].Value);
                                crewDetailCALNEVIO.MaxSeniorityRankYears = string.IsNullOrWhiteSpace(importedWorkbook.Worksheets[0][row, 11 + dynamicColumnCount].Value) ? 0 : Convert.ToInt32(importedWorkbook.Worksheets[0][row, 11 + dynamicColumnCount].Value);
                                crewDetailCALNEVIO.RankRate = string.IsNullOrWhiteSpace(importedWorkbook.Worksheets[0][row, 12 + dynamicColumnCount].Value) ? 0 : Convert.ToDecimal(importedWorkbook.Worksheets[0][row, 12 + dynamicColumnCount].Value);
                                crewDetailCALNEVIO.MaxSeniorityCompanyYears = string.IsNullOrWhiteSpace(importedWorkbook.Worksheets[0][row, 13 + dynamicColumnCount].Value) ? 0 : Convert.ToInt32(importedWorkbook.Worksheets[0][row, 13 + dynamicColumnCount].Value);
                                crewDetailCALNEVIO.CompanyRate = string.IsNullOrWhiteSpace(importedWorkbook.Worksheets[0][row, 14 + dynamicColumnCount].Value) ? 0 : Convert.ToDecimal(importedWorkbook.Worksheets[0][row, 14 + dynamicColumnCount].Value);
                                crewDetailCALNEVIO.MaxSeniority = string.IsNullOrWhiteSpace(importedWorkbook.Worksheets[0][row, 15 + dynamicColumnCount].Value) ? 0 : Convert.ToDecimal(importedWorkbook.Worksheets[0][row, 15 + dynamicColumnCount].Value);
                                // Unlike the fields above, the two seniority values use TryParse.
                                // A blank or unparsable cell leaves them null instead of 0.
                                crewDetailCALNEVIO.RankSeniority = decimal.TryParse(importedWorkbook.Worksheets[0][row, 16 + dynamicColumnCount].Value, out decimal rankSeniority) ? rankSeniority : null;
                                crewDetailCALNEVIO.CompanySeniority = decimal.TryParse(importedWorkbook.Worksheets[0][row, 17 + dynamicColumnCount].Value, out decimal companySeniority) ? companySeniority : null;
                                // Nulls count as zero in the total. For example, a RankSeniority
                                // of 12.5 with a null CompanySeniority gives 12.5.
                                crewDetailCALNEVIO.TotalRateSeniority = crewDetailCALNEVIO.RankSeniority.GetValueOrDefault() + crewDetailCALNEVIO.CompanySeniority.GetValueOrDefault();

                                // Rows need a PpcId and at least one positive seniority value. A
                                // null value compares as not greater than zero, so rows where both
                                // are null, zero or negative are dropped.
                                if (!string.IsNullOrWhiteSpace(crewDetailCALNEVIO.PpcId) && (crewDetailCALNEVIO.CompanySeniority > 0 || crewDetailCALNEVIO.RankSeniority > 0))
                                {
                                    // The per-row amount cells built above replace the view
                                    // model's Columns before the row is added to the collection.
                                    PayrollCrewCALNEVIODetailsViewModel payrollCrewDetails = new PayrollCrewCALNEVIODetailsViewModel(crewDetailCALNEVIO, NavigationContext, false);
                                    payrollCrewDetails.Columns = columns;
                                    payrollCrewDetailsCALNEVIORequest.Add(payrollCrewDetails);
                                }
                            }

                            if (payrollCrewDetailsCALNEVIORequest != null && payrollCrewDetailsCALNEVIORequest.Any())
                            {

                                // The preview opens in not-yet-applied mode with the parsed rows
                                // attached. The dialog receives ImportCALNEVIOSenorityRate as the
                                // action to call with its request.
                                var inputParameters = new Dictionary<string, object>
                                {
                                    { "ClientName", ClientName},
                                    { "PayPeriod", PayPeriodListSelectedItem },
                                    { "Currency", _vesselCurrency },
                                    { "IsSeniorityRatesApplied", false },
                                    { "Action", new Action<ImportPayrollSeniorityRateRequest>(ImportCALNEVIOSenorityRate) },
                                    { "CALNEVIOSeniorityDetails", payrollCrewDetailsCALNEVIORequest }
                                };
                                VMService.ModuleNavigationService.GrossPayroll.NavigateImportCALNEVIOSeniorityRatePreviewDialogView
                                    (NavigationContext, inputParameters);

                            }
                            else
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Info, "No records to import.");
                            }
                        }
                        else
                        {
                            // This message covers both a missing pay period selection and a period
                            // id that differs from the file. The null-conditional reads keep the
                            // message itself from failing.
                            VMService.DialogService.AlertOnUI(MessageType.Info, string.Format("Invalid file format for pay period '{0}' of vessel '{1}'.", PayPeriodListSelectedItem?.PayName, _tempobj?.VesselName));
                        }
                    }
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Configuration for excel not found.");
                }
            }
            // The method has no early return, so every branch that does not throw reaches this
            // Dispose.
            importedWorkbook?.Dispose();
        }

        /// <summary>
        /// Always returns true, whatever the selection or state.
        /// </summary>
        private bool CanImportSeniorityRateFile()
        {
            return true;
        }

        /// <summary>
        /// Navigate to the CALNEVIO seniority rate preview for the selected pay period
        /// </summary>
        private void NavigateCALNEVIOSeniorityRatePreview()
        {
            // Opens the same preview dialog without a file. The selected period must have a PayId,
            // and otherwise nothing happens.
            if (PayPeriodListSelectedItem != null && !string.IsNullOrWhiteSpace(PayPeriodListSelectedItem.PayId))
            {
                // The shared period field is set to the selected period, matching what the file
                // import stores after its period check.
                _importPayPeriodId = PayPeriodListSelectedItem.PayId;
                // IsSeniorityRatesApplied is true and no seniority details are passed here, unlike
                // the file import path.
                var inputParameters = new Dictionary<string, object>
                                {
                                    { "ClientName", ClientName },
                                    { "PayPeriod", PayPeriodListSelectedItem },
                                    { "Currency", _vesselCurrency },
                                    { "IsSeniorityRatesApplied", true },
                                    { "Action", new Action<ImportPayrollSeniorityRateRequest>(ImportCALNEVIOSenorityRate) }
                                };
                VMService.ModuleNavigationService.GrossPayroll.NavigateImportCALNEVIOSeniorityRatePreviewDialogView
                                    (NavigationContext, inputParameters);
            }
        }

        /// <summary>
        /// Import External Bulk Adjustment excel file
        /// </summary>
        private async void ImportExternalBulkAdjustmentExcel()
        {
            // Import Excel and create data table
            string errors;
            // Any read error stops the import right away, before any configuration is requested.
            Workbook importedWorkbook = ImportExcelFile(out errors, true);
            if (!string.IsNullOrWhiteSpace(errors))
            {
                VMService.DialogService.Alert(errors);
                return;
            }
            else if (importedWorkbook != null && importedWorkbook.Worksheets != null && importedWorkbook.Worksheets.Any())
            {
                // The current cancellation token is released and a fresh one is created. That
                // fresh token is shared by the configuration fetch and the validation call below.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                // Get BulkAdjustmentConfig config
                List<BulkAdjustmentConfig> externalBulkAdjustmentConfig = await GetBulkAdjustmentConfig(token);
                // A null list also results from a cancelled fetch, because GetBulkAdjustmentConfig
                // returns null when the operation is cancelled.
                if (externalBulkAdjustmentConfig == null || !externalBulkAdjustmentConfig.Any())
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Configuration for excel not found.");
                    return;
                }
                // Only the first worksheet is parsed, and any other sheets are ignored.
                Worksheet worksheet = importedWorkbook.Worksheets[0];

                // Parse the Excel to data table object
                errors = null;
                // Parse errors are reported and stop the import. The partial table that comes back
                // with them is not used.
                DataTable dataTable = ConvertExcelToDataTable(worksheet, externalBulkAdjustmentConfig, out errors);
                if (!string.IsNullOrWhiteSpace(errors))
                {
                    VMService.DialogService.Alert(errors);
                    return;
                }

                // check Datatable for null or empty
                if (dataTable == null || dataTable.Rows == null || dataTable.Rows.Count <= 0)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "No records to import.");
                    return;
                }

                // Create a request and validate the rules
                ExternalBulkAdjustmentTransactionRequest validationRequest = new ExternalBulkAdjustmentTransactionRequest
                {
                    PayId = PayPeriodListSelectedItem.PayId,
                    DataTable = dataTable
                };

                // A null or empty response, for example after cancellation, ends the method
                // without any message.
                List<ExternalBulkAdjustmentTransactionDetails> validationResponse = await ValidateExternalAdjustments(validationRequest, token);
                if (validationResponse != null && validationResponse.Any())
                {
                    List<ExternalBulkAdjustmentTransactionDetailsViewModel> transactionDetails = new List<ExternalBulkAdjustmentTransactionDetailsViewModel>();
                    int serialNumber = 0;
                    // Only transactions flagged valid are wrapped. Serial numbers count these
                    // alone, so they run 1, 2, 3 with no gaps even when invalid rows sit between
                    // them.
                    foreach (ExternalBulkAdjustmentTransactionDetails transaction in validationResponse.Where(transaction => transaction.IsTransactionValid)) // Show only valid transactions in summary screen
                    {
                        // The source DataRow is found by matching the transaction's RowNumber
                        // against the ROW column, which holds the worksheet row number. No match
                        // leaves DataRow null.
                        ExternalBulkAdjustmentTransactionDetailsViewModel wrapper = new ExternalBulkAdjustmentTransactionDetailsViewModel(transaction, NavigationContext, false) 
                        { 
                            SerialNumber = ++serialNumber,
                            DataRow = dataTable.Select($"ROW = {transaction.RowNumber}").FirstOrDefault()
                        };
                        wrapper.SetDynamicColumns();
                        transactionDetails.Add(wrapper);
                    }

                    // Grid columns come from the same configuration list that shaped the
                    // DataTable, so the headers match the parsed column names.
                    SpecialisedObservableCollection<GenericColumn> dynamicColumns = GenerateDynamicColumns(externalBulkAdjustmentConfig);
                    var inputParameters = new Dictionary<string, object>
                            {
                                { "ClientName", ClientName},
                                { "PayPeriod", PayPeriodListSelectedItem },
                                { "Currency", _vesselCurrency },
                                { "TransactionDetails", transactionDetails },
                                { "DynamicColumns", dynamicColumns },
                                { "Action", new Action<List<ExternalBulkAdjustmentTransactionDetailsViewModel>>(ImportExternalAdjustments) }
                            };
                    // The summary dialog receives ImportExternalAdjustments as the action to run
                    // on the transactions it is given back.
                    VMService.ModuleNavigationService.GrossPayroll.NavigateExternalBulkAdjustmentSummaryDialogView
                        (NavigationContext, inputParameters);
                }
            }
        }

        /// <summary>
        /// Get BulkAdjustmentConfig
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task<List<BulkAdjustmentConfig>> GetBulkAdjustmentConfig(CancellationToken token)
        {
            // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy count is
            // restored even when the call fails.
            List<BulkAdjustmentConfig> externalBulkAdjustmentConfig = null;
            AddIsBusy();
            try
            {
                // Cancellation is swallowed and leaves the result null. Any other exception passes
                // through to the caller after the busy state is removed.
                externalBulkAdjustmentConfig = await VMService.DataService.GrossPayrollServiceCoreAPI.GetBulkAdjustmentConfig(token); ;
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            return externalBulkAdjustmentConfig;
        }

        /// <summary>
        /// parse the Excel to data table 
        /// </summary>
        /// <param name="worksheet"></param>
        /// <param name="errorsInImport"></param>
        /// <returns></returns>
        private DataTable ConvertExcelToDataTable(Worksheet worksheet, List<BulkAdjustmentConfig> externalBulkAdjustmentConfig, out string errorsInImport)
        {
            // Any exception here, such as a duplicate ColumnName in the configuration, ends
            // parsing. Its message becomes errorsInImport, and the partly filled table is still
            // returned.
            DataTable datatable = new DataTable();
            errorsInImport = null;
            try
            {
                // Column 0 is ROW, which holds the worksheet row number. Later the validation
                // response is matched back to its source row through it.
                datatable.Columns.Add("ROW", typeof(int));
                foreach (BulkAdjustmentConfig config in externalBulkAdjustmentConfig)
                {
                    // DataType holds a type name that Type.GetType resolves, so a config with
                    // "System.Decimal" gets a decimal column.
                    datatable.Columns.Add(config.ColumnName, Type.GetType(config.DataType));
                }

                // There is no explicit header-row skip. Each row, the first included, is kept or
                // dropped by the same cell checks.
                foreach (XlsRange row in worksheet.Rows)
                {
                    // The first blank row ends parsing, so rows below a gap are never read.
                    if (row.IsBlank)
                    {
                        // No rows to check condition
                        break;
                    }
                    DataRow dataRow = datatable.NewRow();
                    dataRow["ROW"] = row.Row;
                    bool rowHasValues = true;
                    foreach (BulkAdjustmentConfig config in externalBulkAdjustmentConfig)
                    {
                        // The Sequence value serves as both the worksheet column and the DataTable
                        // column index. With ROW at index 0, these line up only when the
                        // configuration is ordered by Sequence starting at 1.
                        string cellValue = worksheet[row.Row, config.Sequence].Value.Trim();
                        Type dataType = datatable.Columns[config.Sequence].DataType;
                        try
                        {
                            decimal decimalValue = 0;
                            DateTime dateTimeValue = default(DateTime);
                            // Each throw below sends control to the catch, which treats the cell
                            // as invalid. Blank cells, unparsable or zero decimals, and unparsable
                            // or default dates all count as invalid.
                            if (string.IsNullOrWhiteSpace(cellValue))
                            {
                                throw new Exception();
                            }
                            else if (dataType == typeof(decimal) && (!decimal.TryParse(cellValue, out decimalValue) || decimalValue == decimal.Zero))
                            {
                                throw new Exception();
                            }
                            else if (dataType == typeof(DateTime) && (!DateTime.TryParse(cellValue, out dateTimeValue) || dateTimeValue == default(DateTime)))
                            {
                                throw new Exception();
                            }
                            // Conversion uses the column's type and the current culture. A failure
                            // here lands in the same catch as the checks above.
                            dataRow[config.Sequence] = Convert.ChangeType(cellValue, dataType);
                        }
                        catch (Exception)
                        {
                            // The first invalid cell stops reading the row. For a Validate column
                            // the row is dropped; otherwise the row is kept and every column after
                            // that cell stays DBNull.
                            rowHasValues = config.Validate ? false : true; // validate the row only if the sequence is set for validation
                            break;
                        }
                    }
                    if (rowHasValues)
                    {
                        datatable.Rows.Add(dataRow);
                    }
                }
            }
            catch (Exception ex)
            {
                errorsInImport = ex.Message;
            }
            return datatable;
        }

        /// <summary>
        /// Validate Imported External Bulk Adjustment transaction rows
        /// </summary>
        /// <param name="request"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task<List<ExternalBulkAdjustmentTransactionDetails>>
            ValidateExternalAdjustments(ExternalBulkAdjustmentTransactionRequest request, CancellationToken token)
        {
            // Mirrors GetBulkAdjustmentConfig. The busy indicator is held around the call, and
            // cancellation returns null instead of throwing.
            List<ExternalBulkAdjustmentTransactionDetails> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.GrossPayrollServiceCoreAPI.ValidateExternalAdjustments(request, token); ;
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            return response;
        }

        /// <summary>
        /// Generate Dynamic Columns Collection with the configuration provide from database
        /// </summary>
        /// <returns></returns>
        private SpecialisedObservableCollection<GenericColumn> GenerateDynamicColumns(List<BulkAdjustmentConfig> externalBulkAdjustmentConfig)
        {
            // A null or empty configuration returns an empty collection, not null.
            SpecialisedObservableCollection<GenericColumn> dynamicColumns = new SpecialisedObservableCollection<GenericColumn>();

            if (externalBulkAdjustmentConfig != null && externalBulkAdjustmentConfig.Any())
            {
                foreach (BulkAdjustmentConfig config in externalBulkAdjustmentConfig)
                {
                    GenericColumn column = new GenericColumn(NavigationContext)
                    {
                        Header = config.ColumnName,
                        CellStyle = "GridViewCellZeroPaddingStylePayRoll"
                    };
                    // The type name is resolved the same way as in ConvertExcelToDataTable, so
                    // grid templates follow the DataTable column types.
                    var columnType = Type.GetType(config.DataType);
                    if (columnType == typeof(decimal))
                    {
                        // Decimal and DateTime columns get a fixed width of 80.
                        column.ContentTemplate = "AmountCellTemplate";
                        column.MaxWidth = 80;
                        column.MinWidth = 80;
                    }
                    else if (columnType == typeof(DateTime))
                    {
                        column.ContentTemplate = "DateCellTemplate";
                        column.MaxWidth = 80;
                        column.MinWidth = 80;
                    }
                    else
                    {
                        // Text columns are at least 120 wide. A Validate column is held at 120,
                        // while others may grow to 210.
                        column.ContentTemplate = "TextCellTemplate";
                        column.MinWidth = 120;
                        column.MaxWidth = config.Validate ? 120 : 210; // Identifier & remarks start with a bigger width
                    }

                    dynamicColumns.Add(column);
                }
            }
            return dynamicColumns;
        }
    }
}

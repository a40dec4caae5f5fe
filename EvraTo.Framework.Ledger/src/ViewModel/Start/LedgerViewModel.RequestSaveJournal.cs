/*
 * Imports voucher lines from the first worksheet of a chosen Excel file and validates them through
 * the finance services. It then either exports the validation errors or opens a new voucher screen
 * preloaded with the lines. RequestSaveJournal reads the file, turns the sheet into a string
 * DataTable with ConvertExcelToDataTable, checks the headers against an allowed list, maps rows to
 * line objects, numbers them and sends them for validation. The accounting company type picks the
 * corporate or the vessel line type, column list and service call. Both async methods here bracket
 * their work with AddIsBusy and a RemoveIsBusy in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.Model;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using System.IO;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using System.Data;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.DataServices.Shared;
using System.Windows;
using System.Threading;
using EvraTo.DataServices.Shared.Constants.Common;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.Services;

using Spire.Pdf;
using Spire.Pdf.Conversion;
using EvraTo.Contracts.Custom.Accounts;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Newtonsoft.Json;
using EvraTo.Framework.Ledger.ViewModel.Data;

namespace EvraTo.Framework.Ledger.ViewModel.Start
{
    /// <summary>
    /// This class contains properties that the Start View can data bind to.
    /// <para>
    /// You can also use Blend to data bind with the tool's support.
    /// </para>
    /// <para>
    /// See http://www.galasoft.ch/mvvm
    /// </para>
    /// </summary>
    public partial class LedgerViewModel : BaseScrollItem<LedgerCustomEntity>
    {
        /// <summary>
        /// journalType only decides which voucher screen opens after a clean validation.
        /// BankReceipt, JournalEntry and ReversingEntry each map to a screen; any other value
        /// builds the lines but opens nothing.
        /// </summary>
        private async Task RequestSaveJournal(JournalType journalType)
        {
            // The chosen path is read twice below, once as raw bytes and once as a stream for the
            // spreadsheet import.
            var file = SharedFunctions.ValidateOpenFileDialog();

            // Paired with RemoveIsBusy in the finally block, which also runs when an early return
            // inside the try leaves the method.
            AddIsBusy();

            try
            {
                // Reading the bytes first means a locked or unreadable file throws straight into
                // the outer catch, before any parsing starts.
                var reader = File.ReadAllBytes(file);
                var request = new ImportFromExcelRequest()
                {
                    AccountingCompanyId = Entity.AccoutingCompanyDetails.CoyId,
                    File = reader,
                    VoucherJournalType = JournalType.JournalEntry,
                };

                // Corporate companies use the entity line type, the entity column list and a
                // compressed JSON validation call. Every other company type goes to the vessel
                // branch below, which repeats the same steps with vessel fields.
                if (Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Corporate)
                {
                    List<EntityVoucherDetailLine> importRequest = null;
                    List<EntityVoucherDetailLine> validationErrors = null;
                    DataTable data = new DataTable();
                    string error = "";
                    Workbook workbook = new Workbook();
                    using (var stream = File.OpenRead(file))
                    {
                        XlsxFormatProvider provider = new XlsxFormatProvider();
                        workbook = provider.Import(stream);
                    }
                    // Only the first worksheet is read. The helper returns a table even on
                    // failure, so the error text decides whether to continue; with an error the
                    // whole block is skipped and the method only clears the busy state.
                    data = ConvertExcelToDataTable(workbook.Worksheets[0], out error);
                    if (data != null && string.IsNullOrWhiteSpace(error))
                    {
                        // A sheet with headers but no data rows leaves importRequest null, which
                        // later falls through to the "does not contain lines" alert.
                        if (data.Columns != null && data.Columns.Count > 0 && data.Rows.Count > 0)
                        {
                            var inputFileColumnNames = data.Columns.Cast<DataColumn>().Select(dc => dc.ColumnName).ToList();
                            var validColumnNames = false;
                            // Every header in the file must appear in the allowed list, compared
                            // with case-sensitive string Equals, and one unknown header stops the
                            // import. The listed columns are not required to exist, so a missing
                            // one such as "Trans Date" makes the row indexer below throw, and the
                            // outer catch shows that exception's message.
                            foreach (var name in inputFileColumnNames)
                            {
                                validColumnNames = SettingsHelper.EntityColumnNameList.Any(columnName => columnName.Equals(name));
                                if (!validColumnNames)
                                {
                                    VMService.DialogService.AlertOnUI(MessageType.Error, "Voucher creation has failed due to invalid file format.");
                                    RemoveIsBusy();
                                    return;
                                }
                            }
                            importRequest = new List<EntityVoucherDetailLine>();
                            foreach (DataRow dr in data.Rows)
                            {
                                // Rows whose cells are all blank are skipped, so empty rows inside
                                // the used range add no lines. Cells hold the formatted text from
                                // ConvertExcelToDataTable, so ToString returns that text.
                                if (dr.ItemArray.Any(x => !string.IsNullOrWhiteSpace(x.ToString())))
                                {
                                    EntityVoucherDetailLine item = new EntityVoucherDetailLine();
                                    // Convert.ToDateTime and Convert.ToDecimal parse the formatted
                                    // cell text with the current thread culture. Text that does
                                    // not parse throws FormatException, which reaches the outer
                                    // catch and is shown as its message. Blank cells become null
                                    // rather than a default date or zero.
                                    item.Trans_Date = !string.IsNullOrWhiteSpace(dr["Trans Date"].ToString()) ? Convert.ToDateTime(dr["Trans Date"]) : null;
                                    item.DR_Account = dr["DR Account"].ToString();
                                    item.CR_Account = dr["CR Account"].ToString();
                                    item.Orig_Amount = !string.IsNullOrWhiteSpace(dr["Orig Amount"].ToString()) ? Convert.ToDecimal(dr["Orig Amount"]) : null;
                                    item.Curr = dr["Curr"].ToString();
                                    item.Ref = dr["Ref"].ToString();
                                    item.Text = dr["Text"].ToString();
                                    // Optional dimension columns store null instead of an empty
                                    // string when blank, which lets the serializer below leave
                                    // them out.
                                    item.Vessel = !string.IsNullOrWhiteSpace(dr["Vessel"].ToString()) ? dr["Vessel"].ToString() : null;
                                    item.Department = !string.IsNullOrWhiteSpace(dr["Dept"].ToString()) ? dr["Dept"].ToString() : null;
                                    item.Employee = !string.IsNullOrWhiteSpace(dr["Employee"].ToString()) ? dr["Employee"].ToString() : null;
                                    item.Project = !string.IsNullOrWhiteSpace(dr["Project"].ToString()) ? dr["Project"].ToString() : null;
                                    item.Group = !string.IsNullOrWhiteSpace(dr["Group"].ToString()) ? dr["Group"].ToString() : null;
                                    item.Expense = !string.IsNullOrWhiteSpace(dr["Expense"].ToString()) ? dr["Expense"].ToString() : null;
                                    item.Aux7 = !string.IsNullOrWhiteSpace(dr["Aux 7"].ToString()) ? dr["Aux 7"].ToString() : null;
                                    item.Aux8 = !string.IsNullOrWhiteSpace(dr["Aux 8"].ToString()) ? dr["Aux 8"].ToString() : null;
                                    item.Aux9 = !string.IsNullOrWhiteSpace(dr["Aux 9"].ToString()) ? dr["Aux 9"].ToString() : null;
                                    item.Hfmc1 = !string.IsNullOrWhiteSpace(dr["HFM C1"].ToString()) ? dr["HFM C1"].ToString() : null;
                                    item.Hfmc3 = !string.IsNullOrWhiteSpace(dr["HFM C3"].ToString()) ? dr["HFM C3"].ToString() : null;
                                    importRequest.Add(item);

                                }
                            }

                        }
                        // Validation runs only when at least one line was built.
                        if (importRequest != null && importRequest.Any())
                        {
                            try
                            {
                                // Numbers are 1-based in sheet order among the kept rows, e.g.
                                // three non-blank rows get 1, 2 and 3; blank rows skipped earlier
                                // are not counted. The service's returned lines carry these
                                // numbers, which is how they are matched back below.
                                for (var i = 0; i < importRequest.Count; i++)
                                {
                                    importRequest[i].LineNumber = i + 1;
                                }
                                // NullValueHandling.Ignore drops null properties from the JSON, so
                                // blank optional fields are not sent at all.
                                string serializeJSON = JsonConvert.SerializeObject(importRequest, Formatting.Indented, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                                
                                // The validation call receives this compressed string rather than
                                // the list, together with the company id and the Ledger permission
                                // read from the module service.
                                string detailAccountRequest = CompressToMemoryStream(serializeJSON);
                                var res = await VMService.DataService.SSFinanceAPI.ValidateEntityVoucherDetails(detailAccountRequest, Entity.AccoutingCompanyDetails.CoyId, VMService.ModuleService.GetSecurityKey("Ledger", "1587BA90-38A1-48A4-ABA2-EC607D3BD003").Permission, CreateCurrentCancelationToken());
                                // A failed call answers null; the lines are then not validated,
                                // so no voucher screen opens.
                                if (res == null)
                                {
                                    VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
                                    return;
                                }
                                // The balance difference is reported only when both the amount and
                                // the company currency are present. A non-null DetailsList then
                                // becomes the error set and selects the export below; a null one
                                // leaves validationErrors unset.
                                if (res != null && res.IsError)
                                {
                                    if (res.BalanceDifference.HasValue && !string.IsNullOrEmpty(res.CoyCurrency))
                                    {
                                        VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("The voucher could not be imported as the functional balance is off by amount {0} {1}.", res.BalanceDifference.Value, res.CoyCurrency));
                                    }
                                    validationErrors = res.DetailsList;
                                }
                                else if (res != null && res.DetailsList != null && res.DetailsList.Any())
                                {
                                    List<int> uniqueLineNum = res.DetailsList.Select(x => x.LineNumber).ToList();
                                    importRequest.RemoveAll(x => uniqueLineNum.Any(y => y == x.LineNumber));
                                    importRequest.AddRange(res.DetailsList);
                                    importRequest = importRequest.OrderBy(x => x.LineNumber).ToList();
                                }

                            }
                            catch (Exception ex)
                            {
                                // The bare throw keeps the original stack trace and hands the
                                // exception to the outer catch for display.
                                throw;
                            }
                        }
                        var fileName = Entity.AccoutingCompanyDetails.CoyId + Guid.NewGuid().ToString();
                        // The error export is chosen only when validationErrors was set; an
                        // exception during validation is rethrown to the outer handler, so the
                        // navigation branch is not reached.
                        if (validationErrors != null)
                        {
                            // The returned error lines are passed with the original sheet table,
                            // so the export can be built from both.
                            ConvertDataToExcelAndDownLoad(validationErrors, data);
                        }
                        else
                        {
                            if (importRequest != null && importRequest.Any())
                            {
                                // The lines are stored both on this view model and on a clone of
                                // the current entity that is handed to the new screen.
                                ExcelRequest = importRequest;
                                var newEntity = (LedgerCustomEntity)Entity.Clone();
                                // The clone's voucher number is cleared and HasImportLines is set,
                                // marking it as a new voucher filled from imported lines.
                                newEntity.VoucherNo = null;
                                newEntity.ExcelRequest = importRequest;
                                newEntity.HasImportLines = true;
                                if (journalType == JournalType.BankReceipt)
                                {
                                    newEntity.EntryType = JournalType.BankReceipt;
                                    newEntity.CallingView = MainGridMenu.CreateBankEntry;
                                    VMService.ModuleNavigationService.Ledger.CreateBankVoucher(newEntity);
                                }
                                else if (journalType == JournalType.JournalEntry)
                                {
                                    newEntity.EntryType = JournalType.JournalEntry;
                                    newEntity.CallingView = MainGridMenu.CreateJournalEntry;
                                   
                                    // JournalEntry opens its screen through
                                    // CreateVesselAccountLedger in this corporate branch as well.
                                    VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(newEntity);
                                }
                                else if (journalType == JournalType.ReversingEntry)
                                {
                                    newEntity.EntryType = JournalType.ReversingEntry;
                                    newEntity.CallingView = MainGridMenu.CreateReversingEntry;
                                    VMService.ModuleNavigationService.Ledger.CreateReversalAccountLedger(newEntity);
                                }

                            }
                            else
                            {
                                // Reached when no non-blank data rows were found in the sheet.
                                VMService.DialogService.AlertOnUI(MessageType.Error, "Selected Excel file does not contain lines to import");
                            }
                        }
                        
                    }
                }
                else
                {
                    // Same pipeline as the corporate branch, with vessel line types, the vessel
                    // column list and vessel dimension columns.
                    List<VesselVoucherDetailLine> importRequest = null;
                    List<VesselVoucherDetailLine> validationErrors = null;
                    DataTable data = new DataTable();
                    string error = "";
                    Workbook workbook = new Workbook();
                    using (var stream = File.OpenRead(file))
                    {
                        XlsxFormatProvider provider = new XlsxFormatProvider();
                        workbook = provider.Import(stream);
                    }
                    data = ConvertExcelToDataTable(workbook.Worksheets[0], out error);
                    if (data != null && string.IsNullOrWhiteSpace(error))
                    {
                        if (data.Columns != null && data.Columns.Count > 0 && data.Rows.Count > 0)
                        {
                            var inputFileColumnNames = data.Columns.Cast<DataColumn>().Select(dc => dc.ColumnName).ToList();
                            var validColumnNames = false;
                            foreach (var name in inputFileColumnNames)
                            {
                                // The vessel header list applies here, with the same
                                // all-headers-must-be-known rule and the same missing-column
                                // behaviour.
                                validColumnNames = SettingsHelper.VesselColumnNameList.Any(columnName => columnName.Equals(name));
                                if (!validColumnNames)
                                {
                                    VMService.DialogService.AlertOnUI(MessageType.Error, "Voucher creation has failed due to invalid file format.");
                                    RemoveIsBusy();
                                    return;
                                }
                            }
                            importRequest = new List<VesselVoucherDetailLine>();
                            foreach (DataRow dr in data.Rows)
                            {
                                if (dr.ItemArray.Any(x => !string.IsNullOrWhiteSpace(x.ToString())))
                                {
                                    VesselVoucherDetailLine item = new VesselVoucherDetailLine();
                                    item.Trans_Date = !string.IsNullOrWhiteSpace(dr["Trans Date"].ToString()) ? Convert.ToDateTime(dr["Trans Date"]) : null;
                                    item.DR_Account = dr["DR Account"].ToString();
                                    item.CR_Account = dr["CR Account"].ToString();
                                    item.Orig_Amount = !string.IsNullOrWhiteSpace(dr["Orig Amount"].ToString()) ? Convert.ToDecimal(dr["Orig Amount"]) : null;
                                    item.Curr = dr["Curr"].ToString();
                                    item.Ref = dr["Ref"].ToString();
                                    item.Text = dr["Text"].ToString();
                                    // Vessel-specific dimension columns follow the same
                                    // blank-to-null rule.
                                    item.Claims = !string.IsNullOrWhiteSpace(dr["Claims"].ToString()) ? dr["Claims"].ToString() : null;
                                    item.Seasonal = !string.IsNullOrWhiteSpace(dr["Seasonal"].ToString()) ? dr["Seasonal"].ToString() : null;
                                    item.Nationality = !string.IsNullOrWhiteSpace(dr["Nationality"].ToString()) ? dr["Nationality"].ToString() : null;
                                    item.Rank = !string.IsNullOrWhiteSpace(dr["Rank"].ToString()) ? dr["Rank"].ToString() : null;
                                    item.Vessel = !string.IsNullOrWhiteSpace(dr["Vessel"].ToString()) ? dr["Vessel"].ToString() : null;
                                    item.General1 = !string.IsNullOrWhiteSpace(dr["General 1"].ToString()) ? dr["General 1"].ToString() : null;
                                    item.General3 = !string.IsNullOrWhiteSpace(dr["General 3"].ToString()) ? dr["General 3"].ToString() : null;
                                    importRequest.Add(item);

                                }
                            }

                        }
                        if (importRequest != null && importRequest.Any())
                        {
                            try
                            {
                                for (var i = 0; i < importRequest.Count; i++)
                                {
                                    importRequest[i].LineNumber = i + 1;
                                }
                                List<VesselVoucherDetailLine> detailAccountRequest = importRequest;
                                // The list goes to ValidateVesselVoucherDetails uncompressed.
                                // Errors are detected per line rather than by a response flag: any
                                // returned line with non-blank Errors text turns the whole
                                // returned list into the error set.
                                List<VesselVoucherDetailLine> detailsList = await ValidateVesselVoucherDetails(detailAccountRequest, Entity.AccoutingCompanyDetails.CoyId, CreateCurrentCancelationToken());
                                if (detailsList != null && detailsList.Any(x => x.Errors != null && !string.IsNullOrWhiteSpace(x.Errors.ToString())))
                                {
                                    validationErrors = detailsList;
                                }
                                else if (detailsList != null)
                                {
                                    // A null detailsList means every line passed, so the lines
                                    // stay as they are.
                                    List<int> uniqueLineNum = detailsList.Select(x => x.LineNumber).ToList();
                                    // Same LineNumber merge as the corporate branch: returned
                                    // lines replace their local counterparts and the list is
                                    // re-sorted into sheet order.
                                    importRequest.RemoveAll(x => uniqueLineNum.Any(y => y == x.LineNumber));
                                    importRequest.AddRange(detailsList);
                                    importRequest = importRequest.OrderBy(x => x.LineNumber).ToList();
                                }
                            }
                            catch (Exception ex)
                            {
                                throw;
                            }
                        }
                        var fileName = Entity.AccoutingCompanyDetails.CoyId + Guid.NewGuid().ToString();
                        if (validationErrors != null)
                        {
                            // As in the corporate branch, error lines are exported with the sheet
                            // table instead of opening a screen.
                            ConvertDataToExcelAndDownLoad(validationErrors, data);
                        }
                        else
                        {
                            if (importRequest != null && importRequest.Any())
                            {
                                // Vessel lines go to VesselVoucherLineExcelRequest rather than
                                // ExcelRequest, on both this view model and the clone.
                                VesselVoucherLineExcelRequest = importRequest;
                                var newEntity = (LedgerCustomEntity)Entity.Clone();
                                newEntity.VoucherNo = null;
                                newEntity.VesselVoucherLineExcelRequest = importRequest;
                                newEntity.HasImportLines = true;
                                if (journalType == JournalType.BankReceipt)
                                {
                                    newEntity.EntryType = JournalType.BankReceipt;
                                    newEntity.CallingView = MainGridMenu.CreateBankEntry;
                                    VMService.ModuleNavigationService.Ledger.CreateBankVoucher(newEntity);
                                }
                                else if (journalType == JournalType.JournalEntry)
                                {
                                    newEntity.EntryType = JournalType.JournalEntry;
                                    newEntity.CallingView = MainGridMenu.CreateJournalEntry;
                                    VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(newEntity);
                                }
                                else if (journalType == JournalType.ReversingEntry)
                                {
                                    newEntity.EntryType = JournalType.ReversingEntry;
                                    newEntity.CallingView = MainGridMenu.CreateReversingEntry;
                                    VMService.ModuleNavigationService.Ledger.CreateReversalAccountLedger(newEntity);
                                }

                            }
                            else
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Error, "Selected Excel file does not contain lines to import");
                            }
                        }
                        
                    }


                }
            }
            catch (Exception ex)
            {
                // The HResult compared here selects the "used by another process" wording. Any
                // other failure, including parse errors and exceptions rethrown from validation,
                // shows its own message.
                if (ex != null && ex.HResult == -2147024864)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Can not import file, \r\nbecause it is being used by another process.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
                }
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Wraps the company search with the busy indicator. A cancelled request returns null
        /// rather than throwing; other exceptions propagate to the caller after the busy state is
        /// cleared.
        /// </summary>
        private async Task<PagedResponse<List<CompanySearchResponse>>> SearchMultiCompaniesPaged(SearchMultiCompaniesPagedRequest request)
        {
            PagedResponse<List<CompanySearchResponse>> companyDetails = null;
            AddIsBusy();
            try
            {
                companyDetails = await VMService.DataService.ShipsureMaintainerService.SearchMultiCompaniesPaged(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                // Return, cancelled use case
            }
            finally
            {
                RemoveIsBusy();
            }

            return companyDetails;
        }

        /// <summary>
        /// Clearing the field after restoring makes a repeated call do nothing until a culture is
        /// saved again.
        /// </summary>
        void RestoreCulture()
        {
            // Restore the culture info, otherwise other sections of the application might run in en-GB and therefore cause issues with date format masks/conversions
            if (_cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        /// <summary>
        /// Builds a string table from a worksheet: the cells of row 0 give the column names, and
        /// each later row within the used range's row count becomes one DataRow of display text.
        /// Example: a used range of 4 rows by 3 columns gives 3 columns and 3 data rows. Failures
        /// are caught and reported through errorsInImport rather than thrown.
        /// </summary>
        private DataTable ConvertExcelToDataTable(Telerik.Windows.Documents.Spreadsheet.Model.Worksheet worksheet, out string errorsInImport)
        {
            DataTable dataTable = new DataTable();
            string imerrorFileUsedByAnotherApp = "Can not import file \r\nbecause it is being used by another process.";
            string imerrorImportFailed = "Import failed";
            errorsInImport = null;
            try
            {
                if (worksheet != null && worksheet.Rows != null && worksheet.Rows.Count > 0)
                {
                    int maxNumberOfColumns = worksheet.UsedCellRange.ColumnCount;
                    for (int j = 0; j < worksheet.UsedCellRange.ColumnCount; j++)
                    {

                        // Headers use the raw cell value. Two identical header texts make
                        // Columns.Add throw, and the catch reports that through errorsInImport.
                        dataTable.Columns.Add(worksheet.Cells[0, j].GetValue().Value.RawValue.ToString());

                    }

                    // Starts at 1 because row 0 was consumed as headers.
                    for (int i = 1; i < worksheet.UsedCellRange.RowCount; i++)
                    {


                        object[] rowCells = new object[worksheet.UsedCellRange.ColumnCount];
                        for (int j = 0; j < worksheet.UsedCellRange.ColumnCount; j++)
                        {
                            var cell = worksheet.Cells[i, j];
                            var cellValue = cell.GetValue().Value;
                            var cellformat = cell.GetFormat().Value;
                            // Each value is run through the cell's own format, so InfosText is the
                            // text as displayed rather than the raw value. The caller parses these
                            // strings back into dates and amounts.
                            var fromattedCell = cellformat.GetFormatResult(cellValue);
                            var cellText = fromattedCell.InfosText;
                            rowCells[j] = cellText;
                        }
                        dataTable.Rows.Add(rowCells);
                    }
                }
                else
                {
                    // An empty or missing sheet throws so that the catch below sets the final
                    // message; the text set here is overwritten there.
                    errorsInImport = "Can not read file";
                    throw new FileNotFoundException(errorsInImport);
                }
            }
            catch (Exception ex)
            {
                // Same HResult check as the caller's handler; everything else is reported as a
                // generic "Import failed".
                if (ex != null && ex.HResult == -2147024864)
                {
                    errorsInImport = imerrorFileUsedByAnotherApp;
                }
                else
                {
                    errorsInImport = imerrorImportFailed;
                }
            }
            // Never null: on failure the partial or empty table is returned alongside the message,
            // so callers must check errorsInImport rather than the table alone.
            return dataTable;
        }



    }
}

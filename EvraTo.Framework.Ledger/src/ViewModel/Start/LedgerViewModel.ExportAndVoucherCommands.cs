/*
 * Exports imported voucher lines that failed validation to an Excel workbook, and holds the ledger
 * start view's voucher commands together with their enable checks. The export methods copy the
 * schema of the imported DataTable, fill it with the failed lines plus an "Error" column, and
 * write it to an in-memory XLSX through Telerik. They then hand the stream to the document
 * download service and open the saved file. The create commands clone the current Entity, set its
 * entry type and calling view, and navigate to a journal screen. The dialog commands open one
 * shared dialog whose title string selects the mode. The Can* predicates gate these commands on
 * NavigationContext, IsActionsAllowed and, for create actions, an active company preview.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.Ledger;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.Ledger.ViewModel.Data;


namespace EvraTo.Framework.Ledger.ViewModel.Start
{
    public partial class LedgerViewModel : BaseScrollItem<LedgerCustomEntity>
    {
        #region Export Methods

        /// <summary>
        /// validationErrors is cast by company type: Entity companies expect a
        /// List&lt;EntityVoucherDetailLine&gt;, all others a List&lt;VesselVoucherDetailLine&gt;.
        /// data supplies only the column schema. Being async void, the method cannot be awaited by
        /// its caller, so the export finishes in the background after the first await.
        /// </summary>
        public async void ConvertDataToExcelAndDownLoad(object validationErrors, DataTable data)
        {
            // Copy followed by Clear keeps the imported table's column names and types but drops
            // its rows. Error rows can then be addressed by the same column names. For example, an
            // 18-column import yields a 19-column error table with "Error" at index 18.
            var errorTable = new DataTable();
            errorTable = data.Copy();
            errorTable.Clear();
            errorTable.Columns.Add("Error", typeof(string));

            // The same company-type test is repeated further down to pick the header list, so both
            // choices always agree for one call.
            if(Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity)
            {
                List<EntityVoucherDetailLine> entityData = (validationErrors as List<EntityVoucherDetailLine>);
                foreach (var row in entityData)
                {
                    // Each name used below must exist in data's schema. The DataRow string indexer
                    // throws ArgumentException for a column that is not there, and Entity imports
                    // and vessel imports use different column sets.
                    DataRow newOrder = errorTable.NewRow();
                    newOrder["Trans Date"] = row.Trans_Date;
                    newOrder["DR Account"] = row.DR_Account;
                    newOrder["CR Account"] = row.CR_Account;
                    newOrder["Orig Amount"] = row.Orig_Amount;
                    newOrder["Curr"] = row.Curr;
                    newOrder["Ref"] = row.Ref;
                    newOrder["Text"] = row.Text;
                    newOrder["Vessel"] = row.Vessel;
                    newOrder["Dept"] = row.Department;
                    newOrder["Employee"] = row.Employee;
                    newOrder["Project"] = row.Project;
                    newOrder["Group"] = row.Group;
                    newOrder["Expense"] = row.Expense;
                    newOrder["Aux 7"] = row.Aux7;
                    newOrder["Aux 8"] = row.Aux8;
                    newOrder["Aux 9"] = row.Aux9;
                    newOrder["HFM C1"] = row.Hfmc1;
                    newOrder["HFM C3"] = row.Hfmc3;
                    newOrder["Error"] = row.Errors;
                    errorTable.Rows.Add(newOrder);
                }
            }
            else
            {
                var vesselData = (validationErrors as List<VesselVoucherDetailLine>);
                foreach (var row in vesselData)
                {
                    DataRow newOrder = errorTable.NewRow();
                    newOrder["Trans Date"] = row.Trans_Date;
                    newOrder["DR Account"] = row.DR_Account;
                    newOrder["CR Account"] = row.CR_Account;
                    newOrder["Orig Amount"] = row.Orig_Amount;
                    newOrder["Curr"] = row.Curr;
                    newOrder["Ref"] = row.Ref;
                    newOrder["Text"] = row.Text;
                    newOrder["Claims"] = row.Claims;
                    newOrder["Seasonal"] = row.Seasonal;
                    newOrder["Nationality"] = row.Nationality;
                    newOrder["Rank"] = row.Rank;
                    newOrder["Vessel"] = row.Vessel;
                    newOrder["General 1"] = row.General1;
                    newOrder["General 3"] = row.General3;
                    newOrder["Error"] = row.Errors;
                    errorTable.Rows.Add(newOrder);
                }
            }

            // The provider serves two purposes: it serializes the workbook, and its first
            // supported extension becomes the suffix of the download file name.
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();

            try
            {
                using (var stream = new MemoryStream())
                {
                    var workbookOutput = new Telerik.Windows.Documents.Spreadsheet.Model.Workbook();
                    var worksheet = workbookOutput.Worksheets.Add();
                    // Undo history is switched off so the bulk cell writes below are not recorded
                    // as undoable steps.
                    workbookOutput.History.IsEnabled = false;
                    // Header texts come from shared settings lists. Each list must have the same
                    // count and order as the data columns of errorTable (excluding Error), because
                    // values are written by column index under these headers.
                    var columnList = Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity ? EvraTo.DataServices.Shared.Constants.Common.SettingsHelper.EntityColumnNameList : EvraTo.DataServices.Shared.Constants.Common.SettingsHelper.VesselColumnNameList;

                    // Only the header row gets a custom height: 32 points, converted to pixels for
                    // RowHeight.
                    worksheet.Rows[0].SetHeight(new RowHeight(PointToPixelConverter(32d), true));
                    // The style is registered on the workbook under a name so header cells can
                    // refer to it with SetStyleName. The helper returns the configured style.
                    var cellStyle = workbookOutput.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);

                    cellStyle = SpreadsheetHelper.SetGridHeaderRowStyle(cellStyle);

                    //Format each column
                    SetFormatForColumn(worksheet, columnList.Count());

                    //Add headers
                    for (int i = 0; i < columnList.Count; i++)
                    {
                        //Add columns
                        worksheet.Cells[0, i].SetValue(columnList[i]);
                        // The header cell takes the registered style by name, so the same name
                        // must be used when the style is added.
                        worksheet.Cells[0, i].SetStyleName("GridHeaderRowStyle");
                    }

                    // The Error header goes in the column just after the last configured header,
                    // at index columnList.Count. It matches errorTable's last column only if the
                    // settings list length equals the number of imported columns. It is widened to
                    // 200 so long messages stay readable.
                    worksheet.Cells[0, columnList.Count].SetValue("Error");
                    worksheet.Cells[0, columnList.Count].SetStyleName("GridHeaderRowStyle");
                    worksheet.Columns[columnList.Count].SetWidth(new ColumnWidth(200, true));

                    // Data starts at sheet row 1 because row 0 holds headers. Table row i goes to
                    // sheet row i + 1.
                    for (int i = 0; i < errorTable.Rows.Count; i++)
                    {
                        for (int j = 0; j < errorTable.Columns.Count; j++)
                        {
                            // Every value is written as text through ToString, so dates and
                            // amounts lose their numeric type in the sheet. DBNull fields become
                            // empty cells.
                            worksheet.Cells[i + 1, j].SetValue(errorTable.Rows[i].ItemArray[j].ToString());
                        }
                    }

                    // Export leaves the stream positioned at its end. Rewinding to 0 lets the
                    // download service read the whole file.
                    formatProvider.Export(workbookOutput, stream);
                    stream.Seek(0, SeekOrigin.Begin);

                    var response = new ShipSureDocumentDownloadResponse();
                    response.ByteStream = stream;
                    response.Identifier = "Import File Template With Errors" + formatProvider.SupportedExtensions.First();
                    // The returned path is the location where the document was saved. A null or
                    // empty path skips the success alert and opening the file.
                    var path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new EvraTo.Framework.Common.ViewModel.ProgressIndicator(), new EvraTo.Framework.Common.Model.CustomQueueRequest { HideDownloadedDocumentOnUI = false });

                    // The busy indicator is cleared before the alert so it does not stay up while
                    // the message is shown. The finally block below calls RemoveIsBusy again on
                    // every path.
                    RemoveIsBusy();
                    RestoreCulture();

                    if (!string.IsNullOrEmpty(path))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported successfully");

                        // Process.Start with a file path opens it in the application associated
                        // with .xlsx files.
                        Process.Start(path);
                    }
                }
            }
            catch(Exception ex)
            {
                // Failures are only logged, and the user sees no alert. Exceptions thrown while
                // building errorTable above happen outside this try and are not caught here.
                ServiceLocator.Current.GetInstance<ILoggerService>().Error("An error occurred exporting.", ex.Message, ex, false, "");
            }
            finally
            {
                RemoveIsBusy();
            }
            return;
        }

        /// <summary>
        /// Writes a two-sheet workbook, "Transaction" and "Recovery", from two error lists. Either
        /// list may be null or empty; its sheet then holds only the header row. Recovery errors can
        /// only be written when recoveryData is supplied, since its schema provides their columns.
        /// </summary>
        public async void ConvertMultiDataToExcelAndDownLoad(List<EntityTransactionVoucherDetailLineRequest> validationErrors, List<EntityRecoveryDetailLineRequest> recoveryValidationErrors, DataTable data, DataTable recoveryData)
        {
            // Same schema-only copy as in the single-sheet export, with "Error" appended as the
            // last column.
            var errorTable = new DataTable();
            errorTable = data.Copy();
            errorTable.Clear();

            errorTable.Columns.Add("Error", typeof(string));

            // If recoveryData is null, this table keeps no columns at all. The Recovery sheet then
            // gets headers and an Error header but no data rows.
            var recoveryErrorTable = new DataTable();

            if(recoveryData != null)
            {
                recoveryErrorTable = recoveryData.Copy();
                recoveryErrorTable.Clear();

                recoveryErrorTable.Columns.Add("Error", typeof(string));
            }

            if (validationErrors != null && validationErrors.Any())
            {
                foreach (var row in validationErrors)
                {
                    DataRow newOrder = errorTable.NewRow();
                    // Transaction rows carry "Coy Id", "Rec No", "Recharge Type" and "Recharge
                    // Company" in addition to the single-sheet entity columns, so data must
                    // contain all of them.
                    newOrder["Coy Id"] = row.CoyId;
                    newOrder["Rec No"] = row.RecNo;
                    newOrder["Trans Date"] = row.TransDate;
                    newOrder["DR Account"] = row.DRAccount;
                    newOrder["CR Account"] = row.CRAccount;
                    newOrder["Orig Amount"] = row.OrigAmount;
                    newOrder["Curr"] = row.Curr;
                    newOrder["Ref"] = row.Ref;
                    newOrder["Text"] = row.Text;
                    newOrder["Vessel"] = row.Vessel;
                    newOrder["Dept"] = row.Department;
                    newOrder["Employee"] = row.Employee;
                    newOrder["Project"] = row.Project;
                    newOrder["Group"] = row.Group;
                    newOrder["Expense"] = row.Expense;
                    newOrder["Aux 7"] = row.Aux7;
                    newOrder["Aux 8"] = row.Aux8;
                    newOrder["Aux 9"] = row.Aux9;
                    newOrder["HFM C1"] = row.Hfmc1;
                    newOrder["HFM C3"] = row.Hfmc3;
                    newOrder["Recharge Type"] = row.RechargeType;
                    newOrder["Recharge Company"] = row.RechargeCompanyId;
                    newOrder["Error"] = row.Errors;
                    errorTable.Rows.Add(newOrder);
                }
            }

            if (recoveryValidationErrors != null && recoveryValidationErrors.Any())
            {
                foreach(var row in recoveryValidationErrors)
                {
                    DataRow newOrder = recoveryErrorTable.NewRow();
                    newOrder["Coy Id"] = row.CoyId;
                    newOrder["Rec No"] = row.RecNo;
                    // Recovery columns differ from transaction ones. Account, Amount, Recovery
                    // Type and Company map to AccountId, AmountInCurrency, RecoveryType and
                    // RecoveryCmpId.
                    newOrder["Account"] = row.AccountId;
                    newOrder["Amount"] = row.AmountInCurrency;
                    newOrder["Text"] = row.RecoveryText;
                    newOrder["Vessel"] = row.Vessel;
                    newOrder["Dept"] = row.Department;
                    newOrder["Employee"] = row.Employee;
                    newOrder["Project"] = row.Project;
                    newOrder["Group"] = row.Group;
                    newOrder["Expense"] = row.Expense;
                    newOrder["Aux 7"] = row.Aux7;
                    newOrder["Aux 8"] = row.Aux8;
                    newOrder["Aux 9"] = row.Aux9;
                    newOrder["HFM C1"] = row.Hfmc1;
                    newOrder["HFM C3"] = row.Hfmc3;
                    newOrder["Recovery Type"] = row.RecoveryType;
                    newOrder["Company"] = row.RecoveryCmpId;
                    newOrder["Error"] = row.Errors;
                    recoveryErrorTable.Rows.Add(newOrder);
                }
            }

            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();

            try
            {
                using (var stream = new MemoryStream())
                {
                    var workbookOutput = new Telerik.Windows.Documents.Spreadsheet.Model.Workbook();
                    workbookOutput.History.IsEnabled = false;
                    // The named header style must exist before PrepareWorksheet runs, because that
                    // method styles header cells by this name.
                    var cellStyle = workbookOutput.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
                    cellStyle = SpreadsheetHelper.SetGridHeaderRowStyle(cellStyle);
                    // Worksheets appear in the order they are added, so Transaction is the first
                    // sheet and Recovery the second.
                    var transactionWorksheet = workbookOutput.Worksheets.Add();
                    transactionWorksheet.Name = "Transaction";

                    var recoveryWorksheet = workbookOutput.Worksheets.Add();
                    recoveryWorksheet.Name = "Recovery";
                    
                    // Column headers come from fixed lists. Each list's length and order must
                    // match the data columns of the table passed with it, because cells are
                    // written by index.
                    PrepareWorksheet(workbookOutput, transactionWorksheet, ConstantValues.JournalWithTransactionColumnNameList, errorTable);
                    PrepareWorksheet(workbookOutput, recoveryWorksheet, ConstantValues.JournalWithRecoveryColumnNameList, recoveryErrorTable);

                    // The stream is rewound after export so the download service reads from the
                    // first byte.
                    formatProvider.Export(workbookOutput, stream);
                    stream.Seek(0, SeekOrigin.Begin);

                    var response = new ShipSureDocumentDownloadResponse();
                    response.ByteStream = stream;
                    response.Identifier = $"Import File Template With Errors{formatProvider.SupportedExtensions.First()}";
                    var path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new EvraTo.Framework.Common.ViewModel.ProgressIndicator(), new EvraTo.Framework.Common.Model.CustomQueueRequest { HideDownloadedDocumentOnUI = false });
                    // Unlike the single-sheet export, the busy indicator stays up until the
                    // finally block, which runs after the alert and the file opening.
                    RestoreCulture();

                    if (!string.IsNullOrEmpty(path))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported successfully");

                        Process.Start(path);
                    }
                }
            }
            catch (Exception ex)
            {
                ServiceLocator.Current.GetInstance<ILoggerService>().Error("An error occurred exporting.", ex.Message, ex, false, "");
            }
            finally
            {
                RemoveIsBusy();
            }
            return;
        }

        /// <summary>
        /// Lays out one sheet. Row 0 gets a 32-point height, column formats, styled headers from
        /// columnList and an "Error" header at index columnList.Count with width 200. Each table
        /// row then goes to sheet row i + 1. The "GridHeaderRowStyle" style must already be
        /// registered in the workbook that owns the worksheet.
        /// </summary>
        private void PrepareWorksheet(Workbook workbook, Worksheet worksheet, List<string> columnList, DataTable table)
        {
            worksheet.Rows[0].SetHeight(new RowHeight(PointToPixelConverter(32d), true));
            //Format each column
            SetFormatForColumn(worksheet, columnList.Count());

            //Add headers
            for (int i = 0; i < columnList.Count; i++)
            {
                //Add columns
                worksheet.Cells[0, i].SetValue(columnList[i]);
                worksheet.Cells[0, i].SetStyleName("GridHeaderRowStyle");
            }

            worksheet.Cells[0, columnList.Count].SetValue("Error");
            worksheet.Cells[0, columnList.Count].SetStyleName("GridHeaderRowStyle");
            // The Error column width is fixed at 200 and applied after SetFormatForColumn, so it
            // sets the final width of that column.
            worksheet.Columns[columnList.Count].SetWidth(new ColumnWidth(200, true));

            for (int i = 0; i < table.Rows.Count; i++)
            {
                for (int j = 0; j < table.Columns.Count; j++)
                {
                    // The DataRow indexer returns DBNull.Value for unset fields. Its ToString is
                    // an empty string, so such cells come out blank through the else branch.
                    var cellValue = table.Rows[i][j];

                    if (cellValue == null)
                    {
                        worksheet.Cells[i + 1, j].SetValue(string.Empty);
                    }
                    else
                    {
                        worksheet.Cells[i + 1, j].SetValue(cellValue.ToString());
                    }
                }
            }
        }
        #endregion

        #region Start View

        #region Vouchers

        /// <summary>
        /// Handles queue responses raised by the notification service. Only a response whose
        /// ResponseId equals _voucherSaveRequestId is acted on. A failed save shows an error alert,
        /// while a successful save shows nothing.
        /// </summary>
        private void VoucherSaved(object sender, CustomQueueResponse voucherSavedMessage)
        {
            // The static string.Equals compares by value and treats two nulls as equal, so a null
            // ResponseId against a null request id passes here. The detach test below also
            // requires a non-blank id.
            if (voucherSavedMessage != null && string.Equals(voucherSavedMessage.ResponseId, _voucherSaveRequestId))
            {
                if (!voucherSavedMessage.IsSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Voucher creation failed.");
                }
            }

            // While a request id is set, the handler detaches itself once the matching response
            // arrives. Later responses are not seen here.
            if (!string.IsNullOrWhiteSpace(_voucherSaveRequestId) && voucherSavedMessage != null && string.Equals(voucherSavedMessage.ResponseId, _voucherSaveRequestId))
            {
                ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= VoucherSaved;
            }
        }

        /// <summary>
        /// Entity companies open the general ledger report titled "General Ledger Report" with the
        /// company name. All other companies open the vessel report with the vessel name. Nothing
        /// happens while Entity or its company details are null.
        /// </summary>
        private void GeneralLedgerReport()
        {
            if (Entity != null && Entity.AccoutingCompanyDetails != null)
            {
                var isBusinessUnit = Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity;
                if (isBusinessUnit)
                {
                    // Inside this branch isBusinessUnit is true. The name argument therefore
                    // resolves to AccountingCompanyName, or "" when there is no preview, and the
                    // final argument is false.
                    VMService.ModuleNavigationService.Ledger.GeneralLedgerReportView(NavigationContext, Entity.AccoutingCompanyDetails, "General Ledger Report", isBusinessUnit ? (Entity.AccCompPreview != null ? Entity.AccCompPreview.AccountingCompanyName : "") : (Entity.AccCompPreview != null ? Entity.AccCompPreview.VesselName : ""), !isBusinessUnit);
                }
                else
                {
                    VMService.ModuleNavigationService.AccountMaintenance.VesselGeneralLedgerReportNavigationView(NavigationContext, Entity.AccoutingCompanyDetails, Entity.AccCompPreview != null ? Entity.AccCompPreview.VesselName : string.Empty);
                }
            }
        }

        /// <summary>
        /// Needs only the navigation context, matching CanNRSGeneralLedgerReport, which checks
        /// nothing else.
        /// </summary>
        private void NRSGeneralLedgerReport()
        {
            VMService.ModuleNavigationService.Ledger.NRSGeneralLedgerReportView(NavigationContext);
        }

        /// <summary>
        /// The journal screen receives a clone of the current Entity, not Entity itself. The
        /// clone's voucher number is cleared, and EntryType and CallingView are set so the target
        /// screen knows which kind of entry was requested.
        /// </summary>
        private void CreateNewLedger()
        {
            var replica = (LedgerCustomEntity)Entity.Clone();
            replica.EntryType = JournalType.VesselAccountsReceivable;
            replica.VoucherNo = null;
            replica.CallingView = MainGridMenu.CreateJournalEntry;

            VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(replica, null);
        }

        /// <summary>
        /// Previous-year journals do not navigate directly. They go through
        /// OpenNewPreviousYearJournal, which first requires a retained-earnings account for the
        /// company's chart (ChhId).
        /// </summary>
        private void CreateNewPreviousYearJournalLedger()
        {
            var replica = (LedgerCustomEntity)Entity.Clone();
            replica.EntryType = JournalType.PreviousYearJournal;
            replica.VoucherNo = null;
            replica.CallingView = MainGridMenu.CreatePreviousYearJournalEntry;
            OpenNewPreviousYearJournal(replica, Entity.AccoutingCompanyDetails.ChhId);
        }

        /// <summary>
        /// Fetches the retained-earnings account for the chart, then navigates by
        /// ledgerCustomEntity.EntryType. Only PreviousYearJournal and PreviousYearReversal lead
        /// anywhere; any other type ends without navigation or message.
        /// </summary>
        private async void OpenNewPreviousYearJournal(LedgerCustomEntity ledgerCustomEntity, string chartHeaderId)
        {
            string retainedEarningAccount = null;
            ReleaseCurrentCancelationToken();
            // The token passed to the service call lets a newer request cancel this one.
            var token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                retainedEarningAccount = await VMService.DataService.AccountsServiceCoreAPI.GetRetainedEarningsAccount(chartHeaderId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // The busy indicator is cleared before the result is checked, so it is not showing
                // during the alert or navigation.
                RemoveIsBusy();
            }

            // Null, empty or whitespace-only replies all count as no account configured.
            if (string.IsNullOrWhiteSpace(retainedEarningAccount))
            {
                VMService.DialogService.Alert("The Retained-Earnings account has not been specified for the accounting company.");
            }
            else
            {
                if (ledgerCustomEntity.EntryType == JournalType.PreviousYearJournal)
                {
                    VMService.ModuleNavigationService.Ledger.CreateVesselPreviousYearJournalLedger(ledgerCustomEntity, null);
                }
                else if (ledgerCustomEntity.EntryType == JournalType.PreviousYearReversal)
                {
                    VMService.ModuleNavigationService.Ledger.CreateVesselPreviousYearReversalLedger(ledgerCustomEntity, null);
                }
            }
        }

        /// <summary>
        /// Shares the retained-earnings check with the previous-year journal path, differing only
        /// in EntryType and CallingView.
        /// </summary>
        private void CreateNewPreviousYearReversalLedger()
        {
            var replica = (LedgerCustomEntity)Entity.Clone();
            replica.EntryType = JournalType.PreviousYearReversal;
            replica.VoucherNo = null;
            replica.CallingView = MainGridMenu.CreatePreviousYearReversalEntry;

            OpenNewPreviousYearJournal(replica, Entity.AccoutingCompanyDetails.ChhId);
        }

        private void CreateRecurringLedger()
        {
        }

        private void CreateCrossCompanyLedger()
        {
        }

        /// <summary>
        /// Reversing entries also set IsReversalEntry on the clone, in addition to the
        /// VesselReversal entry type.
        /// </summary>
        private void CreateReversingLedger()
        {
            var replica = (LedgerCustomEntity)Entity.Clone();
            replica.IsReversalEntry = true;
            replica.EntryType = JournalType.VesselReversal;
            replica.VoucherNo = null;
            replica.CallingView = MainGridMenu.CreateReversingEntry;


            VMService.ModuleNavigationService.Ledger.CreateReversalAccountLedger(replica, null);
        }

        /// <summary>
        /// Copy, edit, undo, draft, awaiting-approval and rejected voucher commands all open the
        /// same dialog. The title string passed is the only argument that differs, so its exact
        /// text selects the dialog's mode.
        /// </summary>
        private void CopyVoucher()
        {
            if (Entity != null && Entity.AccoutingCompanyDetails != null)
            {
                VMService.ModuleNavigationService.Ledger.CopyEditTransactionDialogView(NavigationContext, Entity.AccoutingCompanyDetails, Entity.AccCompPreview, "Copy Voucher");
            }
        }

        private void EditVoucher()
        {
            if (Entity != null && Entity.AccoutingCompanyDetails != null)
            {
                VMService.ModuleNavigationService.Ledger.CopyEditTransactionDialogView(NavigationContext, Entity.AccoutingCompanyDetails, Entity.AccCompPreview, "Edit Voucher");
            }
        }

        /// <summary>
        /// Entity companies get the dialog titled "Reverse Voucher". All other company types get
        /// "Undo Voucher".
        /// </summary>
        private void UndoVoucher()
        {
            if (Entity != null && Entity.AccoutingCompanyDetails != null)
            {
                if(Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity)
                {
                    VMService.ModuleNavigationService.Ledger.CopyEditTransactionDialogView(NavigationContext, Entity.AccoutingCompanyDetails, Entity.AccCompPreview, "Reverse Voucher");
                }
                else
                {
                    VMService.ModuleNavigationService.Ledger.CopyEditTransactionDialogView(NavigationContext, Entity.AccoutingCompanyDetails, Entity.AccCompPreview, "Undo Voucher");
                }
            }
        }

        private void LoadDraftVouchers()
        {
            if (Entity != null && Entity.AccoutingCompanyDetails != null)
            {
                VMService.ModuleNavigationService.Ledger.CopyEditTransactionDialogView(NavigationContext, Entity.AccoutingCompanyDetails, Entity.AccCompPreview, "Draft Vouchers");
            }
        }

        /// <summary>
        /// Recent vouchers use a separate navigation that takes only the company type, not the
        /// company details or preview.
        /// </summary>
        private void RecentVouchers()
        {
            if (Entity != null && Entity.AccoutingCompanyDetails != null)
            {
                VMService.ModuleNavigationService.Ledger.LedgerNavigationRecentVouchers(NavigationContext, Entity.AccoutingCompanyDetails.CoyCoyType);
            }
        }

        private void LoadPendingApprovalVouchers()
        {
            if (Entity != null && Entity.AccoutingCompanyDetails != null)
            {
                VMService.ModuleNavigationService.Ledger.CopyEditTransactionDialogView(NavigationContext, Entity.AccoutingCompanyDetails, Entity.AccCompPreview, "Awaiting Approval Vouchers");
            }
        }

        private void RejectedVoucher()
        {
            if (Entity != null && Entity.AccoutingCompanyDetails != null)
            {
                VMService.ModuleNavigationService.Ledger.CopyEditTransactionDialogView(NavigationContext, Entity.AccoutingCompanyDetails, Entity.AccCompPreview, "Rejected Vouchers");
            }
        }

        /// <summary>
        /// Requires a chart id (ChhId) as well as company details. The navigation receives only the
        /// company id and whether the company is of Entity type.
        /// </summary>
        private void OpenSearchVoucherTransactionDetail()
        {
            if (Entity != null && Entity.AccoutingCompanyDetails != null && Entity.AccoutingCompanyDetails.ChhId != null)
            {
                var isBusinessUnit = Entity.AccoutingCompanyDetails.CoyCoyType == AccountingCompanyType.Entity;

                var ledgerStartParameter = new LedgerStartParameter(Entity.AccoutingCompanyDetails.CoyId, Entity.AccoutingCompanyDetails.CoyCmpName)
                {
                    ChhId = Entity.AccoutingCompanyDetails.ChhId,
                };
                
                VMService.ModuleNavigationService.Ledger.OpenSearchVoucherTransactionDetail(Entity.AccoutingCompanyDetails.CoyId, isBusinessUnit);
            }
        }

        #endregion

        #region Ledger Start Actions Enable/Disable/Hide
        /// <summary>
        /// Create commands need a navigation context, IsActionsAllowed, a loaded Entity and a
        /// company preview that is not inactive. A missing preview disables them, as an inactive
        /// one does.
        /// </summary>
        private bool CanCreateNewLedger()
        {
            return NavigationContext != null && IsActionsAllowed && Entity != null && Entity.AccCompPreview != null && !Entity.AccCompPreview.IsInactive;
        }

        private bool CanCreateNewPreviousYearJournalLedger()
        {
            return NavigationContext != null && IsActionsAllowed && Entity != null && Entity.AccCompPreview != null && !Entity.AccCompPreview.IsInactive;
        }

        private bool CanCreateNewPreviousYearReversalLedger()
        {
            return NavigationContext != null && IsActionsAllowed && Entity != null && Entity.AccCompPreview != null && !Entity.AccCompPreview.IsInactive;
        }

        private bool CanCreateReversingLedger()
        {
            return NavigationContext != null && IsActionsAllowed && Entity != null && Entity.AccCompPreview != null && !Entity.AccCompPreview.IsInactive;
        }

        /// <summary>
        /// Recurring and cross-company creation always return false, so those commands are always
        /// disabled.
        /// </summary>
        private bool CanCreateRecurringLedger()
        {
            return false;
        }

        private bool CanCreateCrossCompanyLedger()
        {
            return false;
        }

        /// <summary>
        /// Dialog and report commands check only the navigation context and IsActionsAllowed. They
        /// stay enabled for inactive companies.
        /// </summary>
        private bool CanUndoVoucher()
        {
            return NavigationContext != null && IsActionsAllowed;
        }

        private bool CanEditVoucher()
        {
            return NavigationContext != null && IsActionsAllowed;
        }

        private bool CanCopyVoucher()
        {
            return NavigationContext != null && IsActionsAllowed;
        }

        private bool CanOpenSearchVoucherTransactionDetail()
        {
            return NavigationContext != null && IsActionsAllowed;
        }

        private bool CanLoadPendingApprovalVouchers()
        {
            return NavigationContext != null && IsActionsAllowed;
        }

        private bool CanRejectVoucher()
        {
            return NavigationContext != null && IsActionsAllowed;
        }

        /// <summary>
        /// Approval availability is a global setting chosen by _isVessel, with separate switches
        /// for vessel and entity ledgers. It does not depend on the current Entity.
        /// </summary>
        private bool IsLoadApprovalFunctionalityAvailable()
        {
            if (_isVessel)
            {
                return VMService.ModuleService.GlobalSettings.IsVesselLedgerApprovalAvailable;
            }
            else
            {
                return VMService.ModuleService.GlobalSettings.IsEntityLedgerApprovalAvailable;
            }
        }

        private bool CanLoadDraftVouchers()
        {
            return NavigationContext != null && IsActionsAllowed;
        }

        private bool CanGeneralLedgerReport()
        {
            return NavigationContext != null && IsActionsAllowed;
        }

        /// <summary>
        /// The NRS report is the only command not gated by IsActionsAllowed.
        /// </summary>
        private bool CanNRSGeneralLedgerReport()
        {
            return NavigationContext != null;
        }

        #endregion

        #endregion
    }
}

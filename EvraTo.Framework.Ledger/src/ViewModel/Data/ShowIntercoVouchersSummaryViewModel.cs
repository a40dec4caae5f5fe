/*
 * Builds an intercompany voucher summary from the request passed to Refresh and exports it as a
 * spreadsheet. Refresh wraps each detail line in a view model and flips the sign of lines that
 * have no debit account. It then groups the lines by company and journal type into header view
 * models, putting the parent company's groups first. ExportCommand runs Export, which awaits
 * ExportAsync: that builds an xlsx workbook from the grouped collection through
 * CreateIntercoSummaryWorkbook, passes the bytes to the document service for download and opens
 * the saved file. The export therefore reflects whatever the last Refresh produced, and Cleanup
 * releases both collections and the request.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Document;
using System;
using System.Diagnostics;
using System.IO;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class ShowIntercoVouchersSummaryViewModel : BaseNavigationViewModel
    {
        #region Property

        /// <summary>
        /// Request from the last accepted Refresh; the ordering lambdas read its ParentCoyId when
        /// they sort the groups.
        /// </summary>
        private IntercoGeneralLedgerVoucherRequest _transactionDetail;

        private SpecialisedObservableCollection<GeneralLedgerIntercoVoucherDetailViewModel> _transactionLines;
        /// <summary>
        /// Flat list with one view model per request detail, holding amounts already sign-adjusted
        /// by Refresh.
        /// </summary>
        public SpecialisedObservableCollection<GeneralLedgerIntercoVoucherDetailViewModel> TransactionLines
        {
            get => _transactionLines;
            set => Set(() => TransactionLines, ref _transactionLines, value);
        }

        private SpecialisedObservableCollection<GeneralLedgerIntercoVoucherDetailViewModel> _transactionLinesByCoyId;
        /// <summary>
        /// Header view models, one per company and journal type group, each carrying that group's
        /// entities in TransactionList; this is the collection the export writes.
        /// </summary>
        public SpecialisedObservableCollection<GeneralLedgerIntercoVoucherDetailViewModel> TransactionLinesByCoyId
        {
            get => _transactionLinesByCoyId;
            set => Set(() => TransactionLinesByCoyId, ref _transactionLinesByCoyId, value);
        }

        private string _baseCurrencyId;
        /// <summary>
        /// Copied from the first detail line only and shown in the amount column header of every
        /// group in the export.
        /// </summary>
        public string BaseCurrencyId
        {
            get => _baseCurrencyId;
            set => Set(() => BaseCurrencyId, ref _baseCurrencyId, value);
        }

        private bool _isReversalVoucher;
        /// <summary>
        /// Chooses between the single grouping pass and the accrual-then-reversal split in Refresh.
        /// </summary>
        public bool IsReversalVoucher
        {
            get => _isReversalVoucher;
            set => Set(() => IsReversalVoucher, ref _isReversalVoucher, value);
        }
        #endregion

        #region Constructor

        public ShowIntercoVouchersSummaryViewModel() : base("Summary", "Summary")
        {
            if (IsInDesignMode)
            {
            }
        }
        #endregion
        protected override void Refresh(object parameter)
        {
            // Any other parameter, or a request with no details, skips straight to base.Refresh,
            // so the collections from an earlier call stay in place.
            if (parameter != null && parameter is IntercoGeneralLedgerVoucherRequest)
            {
                _transactionDetail = (IntercoGeneralLedgerVoucherRequest)parameter;

                if (_transactionDetail != null && _transactionDetail.TransactionDetails != null && _transactionDetail.TransactionDetails.Any())
                {
                    TransactionLines = new SpecialisedObservableCollection<GeneralLedgerIntercoVoucherDetailViewModel>();

                    // Line view models get null as their second constructor argument, while the
                    // group headers built below get NavigationContext.
                    TransactionLines.AddRange(_transactionDetail.TransactionDetails.Select(x => new GeneralLedgerIntercoVoucherDetailViewModel(x, null)));

                    BaseCurrencyId = _transactionDetail.TransactionDetails[0].BaseCurrencyId;

                    // True only when the request's VoucherType equals the key value of
                    // JournalAccrualAuto; otherwise false.
                    IsReversalVoucher = _transactionDetail != null && _transactionDetail.VoucherType != null && (_transactionDetail.VoucherType == EnumsHelper.GetKeyValue(JournalType.JournalAccrualAuto) || _transactionDetail.VoucherType == EnumsHelper.GetKeyValue(JournalType.JournalAccrualAuto)) ? true : false;

                    foreach (var item in TransactionLines)
                    {
                        //Lines without a debit account have their amounts sign-reversed
                        int n = (item.DebitAccount != null && !string.IsNullOrEmpty(item.DebitAccount.AccountId)) ? 1 : -1;

                        // Example: a line with Amount 250 and AmountBase 200 whose DebitAccount is
                        // null, or has an empty AccountId, becomes -250 and -200. Grouping runs
                        // after this loop, so the summary and the export show the signed values.
                        item.Amount = item.Amount * n;
                        item.AmountBase = item.AmountBase * n;

                        item.Entity.VoucherJournalType = item.Entity.VoucherJournalType;
                    }

                    // Replaced on every accepted Refresh rather than cleared, so bindings see a
                    // new collection through the property setter.
                    TransactionLinesByCoyId = new SpecialisedObservableCollection<GeneralLedgerIntercoVoucherDetailViewModel>();

                    if (!IsReversalVoucher)
                    {
                        // Groups are keyed by company id, name and journal type. Each group's
                        // TransactionList takes that company's lines of the group's journal type,
                        // ordered by RecordNo. OrderBy on a bool puts false first, so the
                        // parent company's groups lead. The sort is stable, so the other groups
                        // keep their grouping order.
                        TransactionLinesByCoyId.AddRange(TransactionLines.GroupBy(x => new { x.AccountingCompanyId, x.AccountingCompanyName, x.Entity.VoucherJournalType }).Select(grp => new GeneralLedgerIntercoVoucherDetailViewModel(new GeneralLedgerIntercoVoucherDetail() { AccountingCompanyId = grp.Key.AccountingCompanyId, AccountingCompanyName = grp.Key.AccountingCompanyName, VoucherJournalType = grp.Key.VoucherJournalType }, NavigationContext, TransactionLines.Where(x => x.AccountingCompanyId == grp.Key.AccountingCompanyId && x.Entity.VoucherJournalType == grp.Key.VoucherJournalType).OrderBy(y => y.Entity.RecordNo).Select(y => y.Entity).ToList())).OrderBy(o => o.Entity.AccountingCompanyId != _transactionDetail.ParentCoyId).ToList());
                    }
                    else
                    {
                        // In this branch, only JournalAccrualAuto and JournalReversalAuto lines
                        // reach the summary; lines of any other journal type are left out.
                        List<GeneralLedgerIntercoVoucherDetailViewModel> transactionLinesForAccrual = new List<GeneralLedgerIntercoVoucherDetailViewModel>();
                        transactionLinesForAccrual = TransactionLines.Where(x => x.Entity.VoucherJournalType == EnumsHelper.GetKeyValue(JournalType.JournalAccrualAuto)).ToList();

                        // The input already holds one journal type, so each group is in effect one
                        // company, and filtering TransactionList by company alone gives that
                        // group's lines.
                        TransactionLinesByCoyId.AddRange(transactionLinesForAccrual.GroupBy(x => new { x.AccountingCompanyId, x.AccountingCompanyName, x.Entity.VoucherJournalType }).Select(grp => new GeneralLedgerIntercoVoucherDetailViewModel(new GeneralLedgerIntercoVoucherDetail() { AccountingCompanyId = grp.Key.AccountingCompanyId, AccountingCompanyName = grp.Key.AccountingCompanyName, VoucherJournalType = grp.Key.VoucherJournalType }, NavigationContext, transactionLinesForAccrual.Where(x => x.AccountingCompanyId == grp.Key.AccountingCompanyId).OrderBy(y => y.Entity.RecordNo).Select(y => y.Entity).ToList())).OrderBy(o => o.Entity.AccountingCompanyId != _transactionDetail.ParentCoyId).ToList());

                        List<GeneralLedgerIntercoVoucherDetailViewModel> transactionLinesForReversal = new List<GeneralLedgerIntercoVoucherDetailViewModel>();
                        transactionLinesForReversal = TransactionLines.Where(x => x.Entity.VoucherJournalType == EnumsHelper.GetKeyValue(JournalType.JournalReversalAuto)).ToList();

                        // Reversal groups are appended after all accrual groups, and the
                        // parent-first ordering applies within each block. With parent P and
                        // company A, the order is P accrual, A accrual, P reversal, A reversal.
                        TransactionLinesByCoyId.AddRange(transactionLinesForReversal.GroupBy(x => new { x.AccountingCompanyId, x.AccountingCompanyName, x.Entity.VoucherJournalType }).Select(grp => new GeneralLedgerIntercoVoucherDetailViewModel(new GeneralLedgerIntercoVoucherDetail() { AccountingCompanyId = grp.Key.AccountingCompanyId, AccountingCompanyName = grp.Key.AccountingCompanyName, VoucherJournalType = grp.Key.VoucherJournalType }, NavigationContext, transactionLinesForReversal.Where(x => x.AccountingCompanyId == grp.Key.AccountingCompanyId).OrderBy(y => y.Entity.RecordNo).Select(y => y.Entity).ToList())).OrderBy(o => o.Entity.AccountingCompanyId != _transactionDetail.ParentCoyId).ToList());
                    }

                }

            }

            // Runs for every parameter, after the fields above have been set.
            base.Refresh(parameter);
        }

        #region ExportCommand

        private RelayCommand _exportCommand;
        /// <summary>
        /// Created on first access and reused after that.
        /// </summary>
        public RelayCommand ExportCommand => _exportCommand ?? (_exportCommand = new RelayCommand(Export));

        /// <summary>
        /// RelayCommand needs a void handler. Any exception from ExportAsync other than
        /// cancellation is shown as an alert here.
        /// </summary>
        private async void Export()
        {
            try
            {
                // Passes the collection as it stands at click time.
                await ExportAsync(TransactionLinesByCoyId);
            }
            catch (Exception ex)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
            }
        }

        private async Task ExportAsync(SpecialisedObservableCollection<GeneralLedgerIntercoVoucherDetailViewModel> transactionLinesByCoyId)
        {
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            string fileName = "Inter company summary";
            Stream stream = new MemoryStream();
            Workbook workbook = new Workbook();

            // The whole workbook is built in memory before the busy indicator is raised.
            workbook = CreateIntercoSummaryWorkbook(transactionLinesByCoyId);
            formatProvider.Export(workbook, stream);
            // Rewinds the stream so that the download service reads the exported bytes from the
            // start.
            stream.Seek(0, SeekOrigin.Begin);

            // Generate the path and store the file
            var response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The file name is the fixed text followed by the provider's first supported
            // extension.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();
            string path = string.Empty;

            AddIsBusy();

            try
            {
                // If the download is cancelled, path stays empty. Any other exception still clears
                // busy in finally, then propagates to Export's alert.
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            catch (OperationCanceledException)
            {
                // Operation cancelled..
                // We can ignore this exception..
            }
            finally
            {
                // Busy is cleared whether the download finished, was cancelled or failed.
                RemoveIsBusy();
            }

            // The success alert and the file opening happen only when the service returned a path.
            if (string.IsNullOrEmpty(path) == false)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, $"Data exported successfully.");
                // Process.Start receives the saved file's path directly.
                Process.Start(path);
            }
        }

        private Workbook CreateIntercoSummaryWorkbook(SpecialisedObservableCollection<GeneralLedgerIntercoVoucherDetailViewModel> transactionLinesByCoyId)
        {
            Workbook workbook = new Workbook();

            Worksheet sheet = workbook.Worksheets.Add();
            // Turns off undo history so that the many programmatic cell edits below are not
            // recorded.
            workbook.History.IsEnabled = false;

            //Add header style
            CellStyle GridHeaderRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            // Header cells apply this style by its name through SetStyleName, so the name
            // registered here must match those calls.
            GridHeaderRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(GridHeaderRowStyle);

            // The title sits in a cell merged across columns 0 and 1 of row 0; row 1 stays blank
            // because rowIndex starts at 2.
            sheet.Cells[new CellIndex(0, 0), new CellIndex(0, 1)].Merge();
            sheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetIsBold(true);
            sheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFontSize(16);
            sheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetValue("TRANSACTIONS");

            var rowIndex = 2;

            // Each group writes a title row at rowIndex, a header row at rowIndex + 1 and its
            // lines from rowIndex + 2 onward.
            foreach (var coyTrans in transactionLinesByCoyId)
            {
                sheet.Cells[new CellIndex(rowIndex, 0), new CellIndex(rowIndex, 3)].Merge();
                sheet.Cells[new CellIndex(rowIndex, 0), new CellIndex(rowIndex, 0)].SetIsBold(true);
                sheet.Cells[new CellIndex(rowIndex, 0), new CellIndex(rowIndex, 0)].SetFontSize(14);
                // The title reads as the company id, a dash, the company name and the journal type
                // in parentheses, with a trailing space.
                sheet.Cells[new CellIndex(rowIndex, 0), new CellIndex(rowIndex, 0)].SetValue(coyTrans.AccountingCompanyId + " - " + coyTrans.AccountingCompanyName + " (" + coyTrans.Entity.VoucherJournalType + ") ");

                sheet.Cells[new CellIndex(rowIndex + 1, 0), new CellIndex(rowIndex + 1, 0)].SetIsBold(true);
                sheet.Cells[new CellIndex(rowIndex + 1, 0), new CellIndex(rowIndex + 1, 0)].SetStyleName("GridHeaderRowStyle");
                sheet.Cells[new CellIndex(rowIndex + 1, 0), new CellIndex(rowIndex + 1, 0)].SetFontSize(12);
                // Column widths are set again for each group with the same values, so the last
                // group's call leaves the widths unchanged.
                sheet.Columns[new CellIndex(rowIndex + 1, 0)].SetWidth(new ColumnWidth(130, true));
                sheet.Cells[new CellIndex(rowIndex + 1, 0), new CellIndex(rowIndex + 1, 0)].SetValue("Transaction Type");

                sheet.Cells[new CellIndex(rowIndex + 1, 1), new CellIndex(rowIndex + 1, 1)].SetIsBold(true);
                sheet.Cells[new CellIndex(rowIndex + 1, 1), new CellIndex(rowIndex + 1, 1)].SetStyleName("GridHeaderRowStyle");
                sheet.Cells[new CellIndex(rowIndex + 1, 1), new CellIndex(rowIndex + 1, 1)].SetFontSize(12);
                sheet.Columns[new CellIndex(rowIndex + 1, 1)].SetWidth(new ColumnWidth(130, true));
                sheet.Cells[new CellIndex(rowIndex + 1, 1), new CellIndex(rowIndex + 1, 1)].SetValue("Account Code");

                sheet.Cells[new CellIndex(rowIndex + 1, 2), new CellIndex(rowIndex + 1, 2)].SetIsBold(true);
                sheet.Cells[new CellIndex(rowIndex + 1, 2), new CellIndex(rowIndex + 1, 2)].SetStyleName("GridHeaderRowStyle");
                sheet.Cells[new CellIndex(rowIndex + 1, 2), new CellIndex(rowIndex + 1, 2)].SetFontSize(12);
                sheet.Columns[new CellIndex(rowIndex + 1, 2)].SetWidth(new ColumnWidth(300, true));
                sheet.Cells[new CellIndex(rowIndex + 1, 2), new CellIndex(rowIndex + 1, 2)].SetValue("Text");

                sheet.Cells[new CellIndex(rowIndex + 1, 3), new CellIndex(rowIndex + 1, 3)].SetIsBold(true);
                sheet.Cells[new CellIndex(rowIndex + 1, 3), new CellIndex(rowIndex + 1, 3)].SetStyleName("GridHeaderRowStyle");
                sheet.Cells[new CellIndex(rowIndex + 1, 3), new CellIndex(rowIndex + 1, 3)].SetFontSize(12);
                sheet.Columns[new CellIndex(rowIndex + 1, 3)].SetWidth(new ColumnWidth(130, true));
                // The amount header names the currency taken from the first detail in Refresh.
                sheet.Cells[new CellIndex(rowIndex + 1, 3), new CellIndex(rowIndex + 1, 3)].SetValue("Functional Amount (" + BaseCurrencyId + ")");

                // This offset is relative to the group's title row, so line rows start just below
                // the header row.
                int transRowIndex = 2;

                foreach (var item in coyTrans.TransactionList)
                {
                    sheet.Cells[new CellIndex(rowIndex + transRowIndex, 0), new CellIndex(rowIndex + transRowIndex, 0)].SetFontSize(12);
                    sheet.Cells[new CellIndex(rowIndex + transRowIndex, 0), new CellIndex(rowIndex + transRowIndex, 0)].SetValue(item.TransactionType);

                    sheet.Cells[new CellIndex(rowIndex + transRowIndex, 1), new CellIndex(rowIndex + transRowIndex, 1)].SetFontSize(12);
                    sheet.Cells[new CellIndex(rowIndex + transRowIndex, 1), new CellIndex(rowIndex + transRowIndex, 1)].SetValue(item.AccountCode);

                    sheet.Cells[new CellIndex(rowIndex + transRowIndex, 2), new CellIndex(rowIndex + transRowIndex, 2)].SetFontSize(12);
                    sheet.Cells[new CellIndex(rowIndex + transRowIndex, 2), new CellIndex(rowIndex + transRowIndex, 2)].SetValue(item.Remarks);

                    sheet.Cells[new CellIndex(rowIndex + transRowIndex, 3), new CellIndex(rowIndex + transRowIndex, 3)].SetFontSize(12);
                    // Writes the sign-adjusted AmountBase as its string form.
                    sheet.Cells[new CellIndex(rowIndex + transRowIndex, 3), new CellIndex(rowIndex + transRowIndex, 3)].SetValue(item.AmountBase.ToString());

                    transRowIndex++;
                }

                // Example: a group at row 2 with two lines uses rows 2 to 5, so the next group
                // starts at 2 + 2 + 3 = 7, leaving row 6 blank.
                rowIndex = rowIndex + coyTrans.TransactionList.Count() + 3;
            }

            return workbook;
        }
        #endregion

        /// <summary>
        /// Releases both collections and the stored request before the base cleanup; a later
        /// Refresh builds new collections.
        /// </summary>
        public override void Cleanup()
        {
            if (_transactionLines != null)
            {
                _transactionLines.Cleanup();
                _transactionLines = null;
            }

            if (_transactionLinesByCoyId != null)
            {
                _transactionLinesByCoyId.Cleanup();
                _transactionLinesByCoyId = null;
            }

            // Dropping the request also drops the ParentCoyId that the grouping depends on until
            // the next Refresh.
            _transactionDetail = null;

            // Base cleanup runs last, after this class's own state has been released.
            base.Cleanup();
        }

    }
}

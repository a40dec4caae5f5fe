/*
 * Shows a drill-down of auxiliary balances for one account as a grid, and exports that grid to an
 * Excel file. Refresh reads an AuxDetailRequest and related values from a navigation dictionary,
 * loads the detail rows from the accounts service, fills the row collection, and works out the two
 * totals. The vessel or entity flag chosen there decides which service call loads the rows, where
 * the totals come from, and which transaction dialog the View command opens. Export builds a
 * Telerik workbook from the grid's bound columns: a merged title over rows 0–2, a header row at
 * index 3, then the data rows and a summed "Total" row. The workbook goes to the document download
 * service and the saved file is opened.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Constants;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Custom.Collection;
using EvraTo.Framework.Resource.Helpers;
using ChartDetailAccountType = EvraTo.DataServices.Shared.Enumerations.Accounts.ChartDetailAccountType;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;

#endregion

namespace EvraTo.Framework.Ledger.ViewModel.Start.AccountBalance
{
    public class AuxAccountBalanceDialogViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        private string _coyId;

        private string _coyAndCoyDisplayName;

        private string _accountId;

        private DateTime? _fromDate;

        private DateTime? _toDate;

        private Auxiliary? _auxiliary;

        /// <summary>
        /// Holds the rows bound to the grid. It is replaced as a whole on each successful load, and
        /// its selection drives whether the View command can run.
        /// </summary>
        private SpecialisedObservableCollection<AccountBalanceAuxDetailResponseViewModel> _accountBalanceAuxDetail;

        private decimal? _totalOriginalBalance;

        private decimal? _totalBaseBalance;

        private List<MenuItem> _contextMenu;

        private string _baseCurrency;

        private string _accountDescription;

        /// <summary>
        /// The request from the last Refresh. It is reused for the load and passed on to the
        /// transaction dialogs, so any change made to it during Refresh carries through to them.
        /// </summary>
        private AuxDetailRequest _auxRequest;

        /// <summary>
        /// Account type key from the navigation input. In the entity path, a Debit or Credit value
        /// moves the request's start date back before loading.
        /// </summary>
        private string _accountType;

        /// <summary>
        /// Copied from the request and later read by ShowTransactionDetails to choose between the
        /// vessel and the entity transaction dialog.
        /// </summary>
        private bool _isVessel;

        private RelayCommand _showTransactionDetailsCommand;

        private RelayCommand<VGridView> _exportCommand;

        #endregion

        #region Properties

        public string CoyId
        {
            get
            {
                return _coyId;
            }

            private set
            {
                Set(() => CoyId, ref _coyId, value);
            }
        }

        public string CoyAndCoyDisplayName
        {
            get
            {
                return _coyAndCoyDisplayName;
            }

            private set
            {
                Set(() => CoyAndCoyDisplayName, ref _coyAndCoyDisplayName, value);
            }
        }

        public string AccountId
        {
            get
            {
                return _accountId;
            }

            private set
            {
                Set(() => AccountId, ref _accountId, value);
            }
        }

        public DateTime? FromDate
        {
            get
            {
                return _fromDate;
            }

            private set
            {
                Set(() => FromDate, ref _fromDate, value);
            }
        }

        public DateTime? ToDate
        {
            get
            {
                return _toDate;
            }

            private set
            {
                Set(() => ToDate, ref _toDate, value);
            }
        }

        public SpecialisedObservableCollection<AccountBalanceAuxDetailResponseViewModel> AccountBalanceAuxDetail
        {
            get
            {
                return _accountBalanceAuxDetail;
            }

            private set
            {
                Set(() => AccountBalanceAuxDetail, ref _accountBalanceAuxDetail, value);
            }
            }

        public decimal? TotalOriginalBalance
        {
            get
            {
                return _totalOriginalBalance;
            }

            private set
            {
                Set(() => TotalOriginalBalance, ref _totalOriginalBalance, value);
            }
            }

        public decimal? TotalBaseBalance
        {
            get
            {
                return _totalBaseBalance;
            }

            private set
            {
                Set(() => TotalBaseBalance, ref _totalBaseBalance, value);
            }
            }

        public List<MenuItem> ContextMenu
        {
            get
            {
                return _contextMenu;
            }

            set
            {
                Set(() => ContextMenu, ref _contextMenu, value);
            }
        }

        public string BaseCurrency
        {
            get
            {
                return _baseCurrency;
            }
            set
            {
                Set(() => BaseCurrency, ref _baseCurrency, value);
            }
        }
        /// <summary>
        /// Created once, on first access, and bound to CanShowTransaction. Cleanup clears the
        /// field, so the next access builds a fresh command.
        /// </summary>
        public RelayCommand ShowTransactionDetailsCommand
        {
            get
            {
                return _showTransactionDetailsCommand ??
                       (_showTransactionDetailsCommand = new RelayCommand(ShowTransactionDetails,
                           CanShowTransaction));
            }
        }

        /// <summary>
        /// Takes the grid control as its parameter so that both the check and the export work on
        /// the rows currently shown in the grid.
        /// </summary>
        public RelayCommand<VGridView> ExportCommand
        {
            get
            {
                return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export, CanExport));
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for the ViewModel
        /// </summary>
        public AuxAccountBalanceDialogViewModel() : base("Cost Centre Balance", "Cost Centre Balance", null)
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// The parameter must be a dictionary holding the request, the company display name,
        /// BaseCurrency and the account description and type. For vessel requests it must also hold
        /// the two totals. A null parameter skips loading and only refreshes export availability
        /// and the base state.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> input = parameter as Dictionary<string, object>;
                _auxRequest = (AuxDetailRequest)input[Common.ModuleNavigation.Ledger.Constants.AuxDetailRequest];
                CoyId = _auxRequest.CoyId;
                AccountId = _auxRequest.AccountId;
                FromDate = _auxRequest.DateFrom;
                ToDate = _auxRequest.DateTo;
                _auxiliary = _auxRequest.AuxType;
                CoyAndCoyDisplayName = (string)input["coyAndCoyDisplayName"];

                // For vessel requests the totals come from the caller. For entity requests they
                // are summed from the loaded rows further down.
                if (_auxRequest.IsVessel)
                {
                    TotalOriginalBalance = input["totalOriginalBalance"] as decimal?;
                    TotalBaseBalance = input["totalBaseBalance"] as decimal?;
                }

                // Set before the rows are built, because single-base-currency rows copy this value
                // into their Curr column.
                BaseCurrency = input["BaseCurrency"] as string;

                _accountDescription = input[Common.ModuleNavigation.Ledger.Constants.AccountDescription] as string;
                _accountType = input[Common.ModuleNavigation.Ledger.Constants.AccountType] as string;
                _isVessel = _auxRequest.IsVessel;

                List<AccountBalanceAuxDetailResponse> data = null;
                if (_auxRequest != null)
                {
                    // Each load gets its own cancellation token, created right after the current
                    // one is released, and the token is passed to the service call.
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = CreateCurrentCancelationToken();
                    AddIsBusy();
                    //Get Auxiliary Account Balance Detail Drill Down
                    try
                    {
                        // The vessel path sends the request unchanged. The entity path uses a
                        // different service method and, for Debit or Credit account types, first
                        // changes the request's start date.
                        if (_auxRequest.IsVessel)
                        {
                            data = await VMService.DataService.AccountsServiceCoreAPI.GetAuxDetailbyAuxType(_auxRequest, token);
                        }
                        else
                        {
                            if (!String.IsNullOrEmpty(_accountType) && (_accountType == ChartDetailAccountType.Debit.GetKeyValue() || _accountType == ChartDetailAccountType.Credit.GetKeyValue()))
                            {
                                // This overwrites DateFrom on the shared request object, so the
                                // later transaction dialog also receives the changed start date,
                                // not the date the caller chose.
                                _auxRequest.DateFrom = new DateTime(1997, 12, 31);
                            }

                            data = await VMService.DataService.AccountsServiceCoreAPI.GetEntityAuxDetailbyAuxType(_auxRequest, token);
                        }
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // If the call was cancelled, the OperationCanceledException is swallowed and
                    // data stays null. The grid and totals then keep the values from before this
                    // refresh.
                    if (data != null)
                    {
                        if (!_auxRequest.IsVessel)
                        {
                            // The sums run over the loaded rows. An empty result gives totals of
                            // zero, not null.
                            TotalBaseBalance = data.Sum(x => x.BaseBalance);
                            TotalOriginalBalance = data.Sum(x => x.OriginalBalance);
                        }

                        // Each response is wrapped in a row view model with the navigation
                        // context, and the rows are kept in service order.
                        SpecialisedObservableCollection<AccountBalanceAuxDetailResponseViewModel> vms =
                            new SpecialisedObservableCollection<AccountBalanceAuxDetailResponseViewModel>(
                                data.Select((l) => new AccountBalanceAuxDetailResponseViewModel(l, NavigationContext))
                                    .ToList());
                        foreach (AccountBalanceAuxDetailResponseViewModel item in vms)
                        {
                            // A row with no currency type, or with the single-base-currency key,
                            // shows the base currency. For example, with BaseCurrency "USD" such a
                            // row shows "USD" whatever Curr held before.
                            if (item.CurrencyType == null || item.CurrencyType.Equals(ChartDetailCurrencyType.SingleBaseCurrency.GetKeyValue()))
                            {
                                item.Curr = _baseCurrency;
                            }
                            else
                            {
                                item.Curr = item.Curr;
                            }

                            // This check runs after the one above, so a CurrencyType of "2" always
                            // ends with Curr set to "Multi".
                            if (item.CurrencyType == "2")
                            {
                                item.Curr = "Multi";
                            }
                        }

                        AccountBalanceAuxDetail = vms;

                        // The handler is attached to each newly loaded collection, so a change of
                        // selection re-evaluates whether the View command can run.
                        AccountBalanceAuxDetail.OnSelectedItemChanged += OnSelectedItemChanged;
                    }
                }


                // The menu is rebuilt on every refresh that has a parameter. It holds a single
                // View entry bound to ShowTransactionDetailsCommand.
                ContextMenu = new List<MenuItem>();

                ContextMenu.Add(new MenuItem()
                {
                    Label = "View",
                    Command = ShowTransactionDetailsCommand,
                    Icon = "ViewGeometry"
                });
            }

            // The export check reads the grid's items, so it is re-evaluated after each load.
            RaiseExportCommandChanges();

            base.Refresh(parameter);
        }

        /// <summary>
        /// The selected item itself is ignored. Only the command states are refreshed.
        /// </summary>
        private void OnSelectedItemChanged(AccountBalanceAuxDetailResponseViewModel selectedItem)
        {
            RaiseCommandChanges();
        }

        #endregion

        #region Commands
        /// <summary>
        /// View is enabled only when rows are loaded and one of them is selected.
        /// </summary>
        private bool CanShowTransaction()
        {
            return AccountBalanceAuxDetail != null && AccountBalanceAuxDetail.SelectedItem != null;
        }

        /// <summary>
        /// Opens the vessel transaction list or the entity transaction list for the selected row.
        /// Both get the stored request and account description, and the entity dialog also gets the
        /// account type.
        /// </summary>
        private void ShowTransactionDetails()
        {
            if (_isVessel)
            {

                VMService.ModuleNavigationService.Ledger.TransactionListDialogView(NavigationContext, AccountBalanceAuxDetail.SelectedItem, _auxRequest, _accountDescription);
            }

            else
            {

                VMService.ModuleNavigationService.Ledger.EntityTransactionListDialogView(NavigationContext, AccountBalanceAuxDetail.SelectedItem, _auxRequest, _accountDescription, _accountType);
            }



        }

        /// <summary>
        /// Only the transaction command is refreshed here. Export availability is raised separately
        /// by RaiseExportCommandChanges.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_showTransactionDetailsCommand != null)
            {
                _showTransactionDetailsCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
        #endregion

        #region Export
        /// <summary>
        /// Export is allowed only for a non-null grid that has at least one item.
        /// </summary>
        private bool CanExport(VGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.Items != null && dataGrid.Items.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Any exception from building, saving or opening the file is shown to the user as an error
        /// alert, not passed on.
        /// </summary>
        private async void Export(VGridView dataGrid)
        {
            try
            {
                await ExportAsync(dataGrid);
            }
            catch (Exception ex)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, ex.Message);
            }
        }

        private async Task ExportAsync(VGridView dataGrid)
        {
            // The file name is Title-CoyId, then the short date with slashes turned into dashes,
            // then hour, minute and second with no separators or padding. For example, 9:05:07
            // becomes "957".
            string fileName = string.Format("{0}-{1} {2}{3}{4}{5}",
                Title, CoyId, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour,
                DateTime.Now.Minute, DateTime.Now.Second);
            string header = string.Format("{0}-{1}", Title, CoyId);
            // Both flags are false here, so every bound column of the grid is exported.
            bool removeFirstCol = false;
            bool removeLastCol = false;
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            // The workbook is written to memory and the stream is rewound to the start, so the
            // download service reads the full file.
            Stream stream = new MemoryStream();
            Workbook workbook = CreateWorkbook(dataGrid, header, removeFirstCol, removeLastCol);
            formatProvider.Export(workbook, stream);
            stream.Seek(0, SeekOrigin.Begin);


            var response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The extension comes from the format provider, so the identifier ends with the xlsx
            // provider's first supported extension.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();

            AddIsBusy();
            string path;
            try
            {
                // The busy indicator is shown only during the download call. The finally block
                // clears it even if the call throws, and the exception then goes up to Export.
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            finally
            {
                RemoveIsBusy();
            }

            // The success alert and opening the file both happen only when the service returns a
            // non-empty path.
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Okay, "Exported successfully.");
                System.Diagnostics.Process.Start(path);
            }
        }

        /// <summary>
        /// Only GridViewBoundColumnBase columns are taken, in on-screen DisplayIndex order. Other
        /// column types are left out of the export entirely.
        /// </summary>
        private Workbook CreateWorkbook(RadGridView grid, string fileHeader, bool removeFirstCol = false,
            bool removeLastCol = false)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            // Undo history is turned off so the bulk cell writes below are not recorded.
            workbook.History.IsEnabled = false;
            IList<GridViewBoundColumnBase> columns = grid.Columns
                .OfType<GridViewBoundColumnBase>()
                .OrderBy(c => c.DisplayIndex)
                .ToList();

            if (columns != null && columns.Any() && removeFirstCol)
            {
                columns.Remove(columns.First());
            }

            if (columns != null && columns.Any() && removeLastCol)
            {
                columns.Remove(columns.LastOrDefault());
            }
            // Widths use the grid's group count, while formats and headers are placed from column
            // 0.
            worksheet = worksheet.SetWidthOfColumns(grid.GroupDescriptors.Count, columns);
            SetFormatForColumn(worksheet, columns);

            int endRowIndex = 0;

            // endRowIndex becomes AddDataRows' startRowIndex. With headers shown, data starts one
            // row lower (index 4, below the header at index 3). Without headers it starts at index
            // 3.
            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                endRowIndex = 1;
            }

            AddDataRows(workbook, worksheet, endRowIndex, 0, grid.Items, columns, fileHeader);
            return workbook;
        }

        /// <summary>
        /// Worksheet column i takes its format from bound column i. A column hidden in the grid is
        /// still exported, but it is hidden in the sheet.
        /// </summary>
        private void SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            ThemableFontFamily fontFamily = new ThemableFontFamily(new FontFamily("Arial"));
            for (int i = 0; i < columns.Count; i++)
            {
                worksheet.Columns[i].SetFontFamily(fontFamily);
                worksheet.Columns[i].SetIsWrapped(true);
                // Font size and row heights pass through PointToPixelConverter. For example, 8
                // points becomes about 10.67.
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8));
                worksheet.Columns[i].SetHidden(!columns[i].IsVisible);
                var align = columns[i].TextAlignment;
                if (align == TextAlignment.Left)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                }
                else if (align == TextAlignment.Right)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                }
                else
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                }
            }
        }

        /// <summary>
        /// The header row is always written to sheet row 3, below the merged title block of rows
        /// 0–2.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors,
            IList<GridViewBoundColumnBase> columns)
        {
            // The passed group count is overwritten, so headers always start at column 0 and line
            // up with the formats set in SetFormatForColumn.
            numberOfGroupDescriptors = 0;
            var startingColumnIndex = numberOfGroupDescriptors;

            // AddDataRows runs after this and sets row 3 to a 30-point height, which replaces the
            // 60-point height set here.
            worksheet.Rows[3].SetHeight(new RowHeight(PointToPixelConverter(60), true));

            CellStyle cellStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);

            cellStyle = cellStyle.SetGridHeaderRowStyle();

            for (int i = 0; i < columns.Count; i++)
            {
                // A TextBlock header exports its Text. Any other non-null header exports its
                // ToString(). A null header leaves the cell empty, though it still gets the style.
                if (columns[i].Header is TextBlock)
                {
                    worksheet.Cells[3, startingColumnIndex + i].SetValue((columns[i].Header as TextBlock).Text);
                }
                else
                {
                    if (columns[i].Header != null)
                    {
                        worksheet.Cells[3, startingColumnIndex + i].SetValue(columns[i].Header.ToString());
                    }
                }

                worksheet.Cells[3, startingColumnIndex + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Writes "Total" in column 0 and, in column 4, the sum of column 4 over all items. The
        /// columns list must therefore have at least five entries.
        /// </summary>
        private void AddFooterRow(Workbook workbook, Worksheet worksheet, int footerStartRowIndex,
            IList items,
            IList<GridViewBoundColumnBase> columns)
        {
            // The total sits one row below the row count passed in. For example, 5 items with
            // headers shown put data in rows 4–8 and the total in row 9.
            int footerRowIndex = footerStartRowIndex + 1;


            decimal curSum;
            curSum = 0;


            worksheet.Cells[footerRowIndex, 0].SetValue("Total");

            for (int j = 0; j < (items.Count); j++)
            {
                // Convert.ToDecimal turns a null value into 0, so rows with an empty amount add
                // nothing to the total.
                var amount1 = columns[4].GetValueForItem(items[j]);


                curSum += (Convert.ToDecimal(amount1));
            }

            double curSumOnExcel = 0;
            // The decimal sum is turned into a double rounded to two places, the same treatment
            // the data cells get, and is shown with thousands separators.
            curSumOnExcel = Math.Round(Convert.ToDouble(curSum.ToString()), 2);
            worksheet.Cells[footerRowIndex, 4].SetFormat(new CellValueFormat("#,##0.00"));
            worksheet.Cells[footerRowIndex, 4].SetValue(curSumOnExcel);
        }

        /// <summary>
        /// Besides the data cells, this also writes the title block and sets row heights, and it
        /// ends by adding the footer row.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex,
            IList items, IList<GridViewBoundColumnBase> columns, string fileHeader)
        {
            CellStyle cellStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);

            cellStyle = cellStyle.SetGridDataRowStyle();

            // The title cell at (0,0) is merged across rows 0–2 and every exported column. It is
            // then made bold, 16 point and centred, with a white fill.
            worksheet.Cells[
                    new CellIndex(0, 0),
                    new CellIndex(2, columns.Count - 1)]
                .Merge();

            worksheet.Cells[
                    new CellIndex(0, 0),
                    new CellIndex(0, 0)]
                .SetIsBold(true);

            worksheet.Cells[
                    new CellIndex(0, 0),
                    new CellIndex(0, 0)]
                .SetFontSize(16);

            worksheet.Cells[
                    new CellIndex(0, 0),
                    new CellIndex(0, 0)]
                .SetValue(fileHeader);

            worksheet.Cells[
                   new CellIndex(0, 0),
                   new CellIndex(0, 0)]
               .SetVerticalAlignment(RadVerticalAlignment.Center);

            worksheet.Cells[
                   new CellIndex(0, 0),
                   new CellIndex(0, 0)]
               .SetHorizontalAlignment(RadHorizontalAlignment.Center);

            IFill fill = new PatternFill(PatternType.Solid, Colors.White, Colors.Transparent);
            worksheet.Cells[
                    new CellIndex(0, 0),
                    new CellIndex(0, 0)]
                .SetFill(fill);

            int endRowIndex = 0;

            // The loop runs items.Count + 3 times so that row heights cover the title and header
            // rows as well. Cells are written only while i is below items.Count.
            for (int i = 0; i < items.Count + 3; i++)
            {
                // Row 3 (the header row) is set to 30 points. Every other row is set to 20 points.
                if (i == 3)
                {
                    worksheet.Rows[i].SetHeight(new RowHeight(PointToPixelConverter(30), true));
                }
                else
                {
                    worksheet.Rows[i].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                }

                for (int j = 0; i < items.Count && j < columns.Count; j++)
                {
                    object cellValue = columns[j].GetValueForItem(items[i]);

                    // Item i goes to sheet row startRowIndex + i + 3. With headers shown, the
                    // first item lands in row 4.
                    int rowIndex = startRowIndex + i + 3;
                    int columnIndex = startColumnIndex + j;



                    // Dates are written as short-date text, not as date values, so the time part
                    // is dropped.
                    if (cellValue != null && cellValue is DateTime)
                    {
                        string formatdate = Convert.ToDateTime(cellValue).Date.ToShortDateString();

                        worksheet.Cells[rowIndex, columnIndex].SetValue(formatdate);

                    }

                    else if (cellValue != null && cellValue is decimal)
                    {
                        // Decimals are rounded to two places as doubles and shown with the
                        // "#,##0.00" format. For example, 1234.567 shows as 1,234.57.
                        double amountValue = 0;
                        amountValue = Math.Round(Convert.ToDouble(cellValue.ToString()), 2);
                        worksheet.Cells[rowIndex, columnIndex].SetFormat(new CellValueFormat("#,##0.00"));
                        worksheet.Cells[rowIndex, columnIndex].SetValue(amountValue);
                    }



                    else
                    {
                        // To not display the data with the type-> System.Windows.UIElement;
                        string re1 = "";
                        worksheet.Cells[rowIndex, columnIndex].SetValue(cellValue != null
                            ? Regex.Replace(cellValue.ToString(), re1, "", RegexOptions.Compiled)
                            : null);
                    }

                    worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");
                }

                endRowIndex++;
            }

            // endRowIndex equals items.Count + 3 here, which puts the footer at items.Count + 4,
            // right after the last data row.
            AddFooterRow(workbook, worksheet, endRowIndex, items, columns);

        }

        /// <summary>
        /// Divides by 0.75. For example, 60 gives 80 and 20 gives about 26.67.
        /// </summary>
        static double PointToPixelConverter(double point)
        {
            return point / 0.75;
        }

        /// <summary>
        /// Does nothing until ExportCommand has been read at least once.
        /// </summary>
        private void RaiseExportCommandChanges()
        {
            if (_exportCommand != null)
            {
                _exportCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        #region IHaveMessengerAndCommanding Implementation
        /// <summary>
        /// The row collection is cleaned up and cleared, and both commands are dropped, before the
        /// base cleanup runs. Reading the command properties afterwards creates new commands.
        /// </summary>
        public override void Cleanup()
        {
            if (_accountBalanceAuxDetail != null)
            {
                _accountBalanceAuxDetail.Cleanup();
                _accountBalanceAuxDetail = null;
            }

            if (_exportCommand != null)
            {
                _exportCommand = null;
            }


            _showTransactionDetailsCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}

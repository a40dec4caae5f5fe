/*
 * Backs a dialog that lists the purchase ledger invoices of one grouped search, shows supplier or
 * vessel details on demand and exports the grid to an Excel workbook. Refresh reads the search
 * request and flags from a parameter dictionary, builds the invoice list, subscribes to its
 * refresh completion and starts loading. The supplier and vessel commands fetch details
 * asynchronously and replace the matching detail view model. Export builds a workbook in memory
 * from the grid's bound columns and items, passes the stream to the document service and opens the
 * saved file.
 */
using GalaSoft.MvvmLight.Command;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using System.Diagnostics;
using System;
using Telerik.Windows.Controls;
using System.Windows;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Framework.Resource.Controls;
using System.Collections;
using Microsoft.Win32;
using System.Text.RegularExpressions;
using EvraTo.Framework.Resource.Helpers;
using Telerik.Windows.Data;
using System.Windows.Media;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.Ledger.ViewModel.Start.PurchaseLedger.Entity.Grouped
{
    public class EntityPurchaseLedgerInvoicesListDialogViewModel : BaseNavigationViewModel
    {
        private CompanyEntityDetailsViewModel _supplierDetail; public CompanyEntityDetailsViewModel SupplierDetail { get { return _supplierDetail; } set { Set(() => SupplierDetail, ref _supplierDetail, value); } }
        private VesselManagementEntityViewModel _vesselDetail; public VesselManagementEntityViewModel VesselDetail { get { return _vesselDetail; } set { Set(() => VesselDetail, ref _vesselDetail, value); } }
        private EntityPurchaseLedgerInvoicesListCollectionViewModel _purchaseLedgerInvoiceList;
        public EntityPurchaseLedgerInvoicesListCollectionViewModel PurchaseLedgerInvoiceList { get { return _purchaseLedgerInvoiceList; } set { Set(() => PurchaseLedgerInvoiceList, ref _purchaseLedgerInvoiceList, value); } }
        /// <summary>
        /// Set from the BaseCurrency parameter in Refresh and copied onto the search request as
        /// CoyCur.
        /// </summary>
        private string _functionalCurrency;
        public string FunctionalCurrency { get { return _functionalCurrency; } set { Set(() => FunctionalCurrency, ref _functionalCurrency, value); } }
        private bool _isAsAtDateAmount; public bool IsAsAtDateAmount { get { return _isAsAtDateAmount; } set { Set(() => IsAsAtDateAmount, ref _isAsAtDateAmount, value); } }
        private bool _isTravelCoy; public bool IsTravelCoy { get { return _isTravelCoy; } set { Set(() => IsTravelCoy, ref _isTravelCoy, value); } }
        private RelayCommand<string> _getSupplierDetailCommand; public RelayCommand<string> GetSupplierDetailCommand { get { return _getSupplierDetailCommand ?? (_getSupplierDetailCommand = new RelayCommand<string>(GetSupplierDetail)); } }
        /// <summary>
        /// Can run only when the grid passed as the parameter has at least one item.
        /// RaiseCommandChanges re-queries this after each list refresh.
        /// </summary>
        private RelayCommand<VGridView> _exportCommand; public RelayCommand<VGridView> ExportCommand { get { return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(Export, CanExport)); } }
        private RelayCommand<string> _getVesselDetailCommand; public RelayCommand<string> GetVesselDetailCommand { get { return _getVesselDetailCommand ?? (_getVesselDetailCommand = new RelayCommand<string>(GetVesselDetail)); } }



        public EntityPurchaseLedgerInvoicesListDialogViewModel()
            : base("Invoice List", "Invoice List", null)
        {
            if (IsInDesignMode)
            {
            }
        }

        private async void GetSupplierDetail(string selectedSupplierId)
        {
            if (selectedSupplierId != null)
            {
                // Any previous detail view model is cleaned up before the new lookup starts.
                if (_supplierDetail != null)
                {
                    _supplierDetail.Cleanup();
                }
                ReleaseCurrentCancelationToken();
                AddIsBusy();
                CancellationToken token = CreateCurrentCancelationToken();
                CompanyEntityDetails companyProfileResult = null;

                try
                {
                    // Every exception from the lookup is swallowed, not just cancellation, which
                    // leaves the result null. The busy indicator is released in finally either
                    // way.
                    companyProfileResult = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(selectedSupplierId, token);
                }
                catch (OperationCanceledException) { }
                catch (Exception) { }
                finally
                {
                    RemoveIsBusy();
                }

                // When the lookup gives no result, SupplierDetail keeps its current value.
                if (companyProfileResult != null)
                {
                    // If all nine contact fields are null or empty, there is nothing to show, so
                    // SupplierDetail is set to null instead of to a view model.
                    if
                    (
                        string.IsNullOrEmpty(companyProfileResult.CmpAddr) &&
                        string.IsNullOrEmpty(companyProfileResult.CmpTown) &&
                        string.IsNullOrEmpty(companyProfileResult.CmpState) &&
                        string.IsNullOrEmpty(companyProfileResult.CmpPostCode) &&
                        string.IsNullOrEmpty(companyProfileResult.CmpTelephone) &&
                        string.IsNullOrEmpty(companyProfileResult.CmpMobile) &&
                        string.IsNullOrEmpty(companyProfileResult.CmpFax) &&
                        string.IsNullOrEmpty(companyProfileResult.CmpEmail) &&
                        string.IsNullOrEmpty(companyProfileResult.CmpWww)
                    )
                    {
                        SupplierDetail = null;
                    }
                    else
                    {
                        SupplierDetail = new CompanyEntityDetailsViewModel(companyProfileResult, NavigationContext);
                    }
                }
            }
        }

        private async void GetVesselDetail(string selectedAuxId)
        {
            if (selectedAuxId != null)
            {
                if (_vesselDetail != null)
                {
                    _vesselDetail.Cleanup();
                }

                AddIsBusy();

                VesselManagementDetailsResponse vesselResult = null;

                try
                {
                    // Only cancellation is caught here; the busy indicator is still released in
                    // finally.
                    vesselResult = await VMService.DataService.SSFinanceAPI.GetVesselManagementDetails(selectedAuxId, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // VesselDetail is cleared first, so a cancelled lookup leaves no vessel shown.
                VesselDetail = null;

                if (vesselResult != null)
                {
                    VesselDetail = new VesselManagementEntityViewModel(vesselResult, NavigationContext);
                }
            }
        }

        protected override void Refresh(object parameter)
        {
            // Only a Dictionary<string, object> parameter is handled; any other value goes
            // straight to the base refresh.
            if (parameter != null)
            {
                if (parameter is Dictionary<string, object>)
                {
                    var parameters = (parameter as Dictionary<string, object>);

                    // All four keys must be present, or the indexer throws. The two flags must be
                    // boxed bools, and the request must be a PurchaseLedgerInvoiceSearchRequest,
                    // or the property writes below throw.
                    var groupInvoiceRequest = parameters["GroupInvoiceRequest"] as PurchaseLedgerInvoiceSearchRequest;
                    FunctionalCurrency = parameters["BaseCurrency"] as string;
                    IsTravelCoy = (bool)parameters["IsTravelType"];
                    IsAsAtDateAmount = (bool)parameters["IsAsAtDateAmount"];
                    // The as-at flag and the functional currency are copied onto the request, so
                    // the list's API call carries them.
                    groupInvoiceRequest.IsAsAtDateAmount = IsAsAtDateAmount;
                    groupInvoiceRequest.CoyCur = FunctionalCurrency;

                    PurchaseLedgerInvoiceList = new EntityPurchaseLedgerInvoicesListCollectionViewModel(NavigationContext, groupInvoiceRequest);
                    // Subscribing before Refresh means the export command is re-queried as soon as
                    // the first load completes.
                    PurchaseLedgerInvoiceList.OnRefreshComplete += RaiseCommandChanges;
                    PurchaseLedgerInvoiceList.Refresh();
                    // Appends the accounting company id to the current Title. For example, Invoice
                    // List becomes Invoice List, a dash, then the id.
                    Title = $"{Title} - {groupInvoiceRequest.AccountingCompanyId}";

                }
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// Any failure during export is caught and only written to the debug output.
        /// </summary>
        private async void Export(VGridView dataGrid)
        {
            try
            {
                await ExportAsync(dataGrid);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
            }
        }

        private bool CanExport(VGridView dataGrid)
        {
            return dataGrid != null && dataGrid.Items != null && dataGrid.Items.Count > 0;
        }

        private async Task ExportAsync(VGridView dataGrid)
        {
            // The name is the title and the short date with slashes and backslashes turned into
            // dashes. The hour, minute and second follow, run together without padding, so 9:03:05
            // adds 935.
            string fileName = string.Format($"{Title} {DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")}{DateTime.Now.Hour}{DateTime.Now.Minute}{DateTime.Now.Second}");

            string header = string.Format($"{Title}");
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();

            // The workbook is written to an in-memory stream and rewound to the start, so the
            // document service reads it from the first byte.
            Stream stream = new MemoryStream();
            Workbook workbook = CreateWorkbook(dataGrid);
            formatProvider.Export(workbook, stream);
            stream.Seek(0, SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse result = new ShipSureDocumentDownloadResponse();
            result.ByteStream = stream;
            // The extension is the first one the XLSX provider lists.
            result.Identifier = fileName + formatProvider.SupportedExtensions.First();

            AddIsBusy();
            string path;
            try
            {
                // The busy indicator wraps only the save. It is released in finally even if the
                // save throws, and the exception then reaches Export.
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(result, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            finally
            {
                RemoveIsBusy();
            }

            // A blank path means nothing was saved, so no message is shown and nothing is opened.
            // Otherwise the user is told, and the file opens with its default program.
            if (!string.IsNullOrWhiteSpace(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Data exported successfully.");
                Process.Start(path);
            }
        }

        /// <summary>
        /// Called when the invoice list finishes a refresh, so the export button can become enabled
        /// once rows exist.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_exportCommand != null)
            {
                _exportCommand.RaiseCanExecuteChanged();
            }
        }
        private Telerik.Windows.Documents.Spreadsheet.Model.Workbook CreateWorkbook(VGridView grid)
        {
            Telerik.Windows.Documents.Spreadsheet.Model.Workbook workbook = new Telerik.Windows.Documents.Spreadsheet.Model.Workbook();

            Telerik.Windows.Documents.Spreadsheet.Model.Worksheet worksheet = workbook.Worksheets.Add();
            // Undo history is turned off, so the many cell writes that follow are not recorded.
            workbook.History.IsEnabled = false;

            // Only bound columns are exported, in their on-screen display order. Worksheet column
            // i matches columns[i] throughout the export.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            worksheet = worksheet.SetWidthOfColumns(grid.GroupDescriptors.Count, columns);

            this.SetFormatForColumn(worksheet, columns);


            int startRowIndexForData = 0;

            // With headers shown, row 0 holds the header and data starts at row 1; otherwise data
            // starts at row 0.
            if (grid.ShowColumnHeaders)
            {
                this.AddHeaderRow(workbook, worksheet, columns, grid.GroupDescriptors.Count, 0);
                startRowIndexForData = 1;
            }

            this.AddDataRows(workbook, worksheet, grid.Items, columns, startRowIndexForData, 0);

            return workbook;
        }

        private void SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            var fontFamily = new ThemableFontFamily(new FontFamily("Arial"));

            // Hidden grid columns are kept but hidden in the sheet, so column indices still line
            // up with the data.
            for (int i = 0; i < columns.Count; i++)
            {
                worksheet.Columns[i].SetFontFamily(fontFamily);
                worksheet.Columns[i].SetIsWrapped(true);
                // The font size is 8 points passed through the shared helper's converter.
                worksheet.Columns[i].SetFontSize(SpreadsheetHelper.PointToPixelConverter(8));
                worksheet.Columns[i].SetHidden(!columns[i].IsVisible);


                // Left and Right map directly. Every other alignment, such as Center or Justify,
                // becomes centered.
                switch (columns[i].TextAlignment)
                {
                    case TextAlignment.Left:
                        worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                        break;
                    case TextAlignment.Right:
                        worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                        break;
                    default:
                        worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                        break;
                }
            }
        }

        private void AddHeaderRow(Telerik.Windows.Documents.Spreadsheet.Model.Workbook workbook, Telerik.Windows.Documents.Spreadsheet.Model.Worksheet worksheet, IList<GridViewBoundColumnBase> columns, int numberOfGroupDescriptors, int rowNumber)
        {
            // to remove group descriptors
            numberOfGroupDescriptors = 0;

            int rowIndex = rowNumber;
            int startColumnIndex = numberOfGroupDescriptors;
            // The bold header style is added to this workbook's styles as StyleBold and then
            // applied to each header cell by name.
            Telerik.Windows.Documents.Spreadsheet.PropertySystem.CellStyle boldedCellStyle = workbook.Styles.Add("StyleBold", Telerik.Windows.Documents.Spreadsheet.PropertySystem.CellStyleCategory.Custom, true);
            boldedCellStyle = SetBold(boldedCellStyle);

            for (int i = 0; i < columns.Count; i++)
            {
                // TextBlock headers use their text, reformatted by ToCamelCase. Other non-null
                // headers use ToString, and a null header leaves the cell empty but still styled.
                if (columns[i].Header is System.Windows.Controls.TextBlock)
                {
                    string cellStyleValue = ToCamelCase((columns[i].Header as System.Windows.Controls.TextBlock).Text);
                    worksheet.Cells[rowIndex, startColumnIndex + i].SetValue(cellStyleValue);
                }
                else
                {
                    if (columns[i].Header != null)
                        worksheet.Cells[rowIndex, startColumnIndex + i].SetValue(columns[i].Header.ToString());
                }

                worksheet.Cells[rowIndex, startColumnIndex + i].SetStyleName("StyleBold");
            }
        }

        /// <summary>
        /// Starts from the style returned by SetGridHeaderRowStyle, then sets a fill with no
        /// pattern and thin black borders on all four sides; the same style object is returned.
        /// </summary>
        public Telerik.Windows.Documents.Spreadsheet.PropertySystem.CellStyle SetBold(Telerik.Windows.Documents.Spreadsheet.PropertySystem.CellStyle cellStyle)
        {
            var border = new CellBorder(CellBorderStyle.Thin, new ThemableColor(Color.FromArgb(255, 0, 0, 0)));
            cellStyle = cellStyle.SetGridHeaderRowStyle();
            cellStyle.BeginUpdate();
            cellStyle.Fill = new PatternFill(PatternType.None, new ThemableColor(Color.FromRgb(255, 255, 255)), new ThemableColor(Color.FromRgb(255, 0, 0)));

            cellStyle.BottomBorder = border;
            cellStyle.LeftBorder = border;
            cellStyle.RightBorder = border;
            cellStyle.TopBorder = border;
            return cellStyle;
        }

        private string ToCamelCase(string str)
        {
            // Each word gets an upper-case first letter and a lower-case rest, so INVOICE date
            // becomes Invoice Date. Empty pieces from repeated spaces stay empty, so the spacing
            // is kept. A null input throws.
            string[] words = str.Split(new string[] { " ", " " }, StringSplitOptions.None);
            List<string> camelCaseWords = new List<string>();
            foreach (var word in words)
            {
                camelCaseWords.Add(word.Length > 0 ? Char.ToUpper(word[0]) + word.ToLower().Substring(1) : word);
            }
            return string.Join(" ", camelCaseWords);
        }

        private void AddDataRows(Telerik.Windows.Documents.Spreadsheet.Model.Workbook workbook, Telerik.Windows.Documents.Spreadsheet.Model.Worksheet worksheet, IList items, IList<GridViewBoundColumnBase> columns, int startRowIndex, int startColumnIndex)
        {
            // One GridDataRowStyle is added per workbook and applied by name to every data cell.
            Telerik.Windows.Documents.Spreadsheet.PropertySystem.CellStyle cellStyle = workbook.Styles.Add("GridDataRowStyle", Telerik.Windows.Documents.Spreadsheet.PropertySystem.CellStyleCategory.Custom, true);
            cellStyle = cellStyle.SetGridDataRowStyle();
            for (int rowIndex = 0; rowIndex < items.Count; rowIndex++)
            {
                // The row height is 20 points, which PointToPixelConverter turns into about 26.67
                // pixels.
                worksheet.Rows[rowIndex].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                for (int colIndex = 0; colIndex < columns.Count; colIndex++)
                {
                    // The column's bound value for this item is read, then written according to
                    // its type below.
                    var cellValue = columns[colIndex].GetValueForItem(items[rowIndex]);
                    var rowIndex2 = startRowIndex + rowIndex;
                    var colIndex2 = startColumnIndex + colIndex;

                    // Dates are written as short date text without the time, so the cell holds a
                    // string rather than a date value.
                    if (cellValue != null && cellValue is DateTime)
                    {
                        string val = Convert.ToDateTime(cellValue).Date.ToShortDateString();
                        worksheet.Cells[rowIndex2, colIndex2].SetValue(val);
                    }
                    else if (cellValue != null && cellValue is decimal)
                    {
                        double val = 0;
                        // Decimals go through a string to a double rounded to two places and are
                        // shown with thousands separators, so 1234.567 becomes 1,234.57.
                        val = Math.Round(Convert.ToDouble(cellValue.ToString()), 2);
                        worksheet.Cells[rowIndex2, colIndex2].SetFormat(new CellValueFormat("#,##0.00"));
                        worksheet.Cells[rowIndex2, colIndex2].SetValue(val);
                    }
                    else
                    {
                        // Other values are written as text. A whole value of p or P followed by
                        // exactly seven digits is replaced with an empty string, and null stays
                        // null.
                        string pattern = @"(?i)(^p[0-9]{7}$)";
                        worksheet.Cells[rowIndex2, colIndex2].SetValue(cellValue != null ? Regex.Replace(cellValue.ToString(), pattern, "", RegexOptions.Compiled) : null);
                    }
                    worksheet.Cells[rowIndex2, colIndex2].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// Divides by 0.75, the ratio of 72 points to 96 pixels per inch, so 20 points gives about
        /// 26.67 pixels.
        /// </summary>
        private static double PointToPixelConverter(double point)
        {
            return point / 0.75;
        }

        public override void Cleanup()
        {
            if (_purchaseLedgerInvoiceList != null)
            {
                // Unsubscribes before cleaning up the list, so the list no longer calls back into
                // this dialog.
                _purchaseLedgerInvoiceList.OnRefreshComplete -= RaiseCommandChanges;
                _purchaseLedgerInvoiceList.Cleanup();
                _purchaseLedgerInvoiceList = null;
            }

            if (_supplierDetail != null)
            {
                _supplierDetail.Cleanup();
                _supplierDetail = null;
            }

            if (_vesselDetail != null)
            {
                _vesselDetail.Cleanup();
                _vesselDetail = null;
            }

            // With the command fields cleared, the getters would build new commands if the
            // properties are read again.
            _getSupplierDetailCommand = null;
            _getVesselDetailCommand = null;
            _exportCommand = null;
            base.Cleanup();
        }
    }
}

/*
 * Drives a summary-of-accounts report screen: the client lookup fills the client id, vessel name,
 * company id and currency, and the from/to dates snap to whole calendar months. Search validates
 * those inputs, then replaces the list contents with rows fetched from the gross payroll service.
 * Export takes the grid from the view, stores it in a field, and may switch the thread culture to
 * the grid's language. It then builds an xlsx workbook from the grid's bound columns and items and
 * passes the stream to the document download service. Last, it restores the culture and opens the
 * saved file.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.Text;
using Microsoft.Win32;
using Telerik.Windows.Documents.Spreadsheet.Model;
using System.IO;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using System.Linq;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Lookups;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.GrossPayroll;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using System.Globalization;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Reports
{
    public class SummaryOfAccountsStartViewModel : BaseNavigationViewModel
    {
        #region Private Fields
        /// <summary>
        /// Holds the thread culture that SetCulture replaced, so RestoreCulture can put it back; it
        /// stays null when no switch happened.
        /// </summary>
        private CultureInfo _cultureToRestore;
        private SpecialisedObservableCollection<SummaryOfAccountsResponseViewModel> _summaryOfAccountsList;
        private PayrollClientLookupControlViewModel _clientLookup;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private string _selectedClientId;
        private string _vesselName;
        private string _coyId;
        private string _currency;
        private RelayCommand _searchCommand;
        private RelayCommand<VGridView> _exportCommand;
        /// <summary>
        /// Set by ExportSummaryOfAccounts before any export step, because SetCulture and
        /// CreateWorkbook both read it.
        /// </summary>
        private  VGridView _dataGrid = null;

        #endregion

        /// <summary>
        /// Populate/clear Summary of accounts container
        /// </summary>
        public SpecialisedObservableCollection<SummaryOfAccountsResponseViewModel> SummaryOfAccountsList
        {
            get { return _summaryOfAccountsList; }
            set { Set(() => SummaryOfAccountsList, ref _summaryOfAccountsList, value); }
        }

        /// <summary>
        /// Get or set Client list container
        /// </summary>
        public PayrollClientLookupControlViewModel ClientLookup
        {
            get { return _clientLookup; }
            set { Set(() => ClientLookup, ref _clientLookup, value); }
        }

        /// <summary>
        /// Stores the from date value
        /// </summary>
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                // Set returns false when the value is unchanged, so the nested assignments made
                // through OnDateChanged stop once the date is already snapped.
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    if (value.HasValue)
                    {
                        // Snaps the value to the first of the month at midnight, which re-enters
                        // this setter. For example, day 15 at 10:30 becomes day 1 at 00:00. The
                        // line below then sets ToDate to the last day of that month at 23:59.
                        OnDateChanged(value.Value, true);
                        // Any change to FromDate overwrites ToDate, so a user-chosen end date is
                        // lost. A null FromDate leaves ToDate as it was.
                        ToDate = FromDate.Value.AddMonths(1).AddMinutes(-1);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the to date value
        /// </summary>
        public DateTime? ToDate
        {
            get { return _toDate; }
            set
            {
                if (Set(() => ToDate, ref _toDate, value))
                {
                    if (value.HasValue)
                    {
                        // A ToDate set directly is moved to the last day of its month at midnight.
                        // The FromDate path instead produces 23:59 of that same day, because that
                        // value already falls on the last day and is left alone.
                        OnDateChanged(value.Value, false);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the SelectedClientId value
        /// </summary>
        public string SelectedClientId
        {
            get { return _selectedClientId; }
            set { Set(() => SelectedClientId, ref _selectedClientId, value); }
        }

        /// <summary>
        /// Stores the VesselName value
        /// </summary>
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        /// <summary>
        /// Stores the CoyId value
        /// </summary>
        public string CoyId
        {
            get { return _coyId; }
            set { Set(() => CoyId, ref _coyId, value); }
        }

        /// <summary>
        /// Stores the Currency value
        /// </summary>
        public string Currency
        {
            get { return _currency; }
            set { Set(() => Currency, ref _currency, value); }
        }

        /// <summary>
        /// Search command
        /// </summary>
        public RelayCommand SearchCommand
        {
            get
            {
                // The command is created on first read and reused afterwards. Cleanup drops it, so
                // a later read builds a new one.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search));
            }
        }

        /// <summary>
        /// The view passes its grid as the command parameter, which supplies the columns, items and
        /// language that the export uses.
        /// </summary>
        public RelayCommand<VGridView> ExportCommand
        {
            get { return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(ExportSummaryOfAccounts)); }
        }

        public SummaryOfAccountsStartViewModel()
            : base("Summary of Accounts", "Summary of Accounts", new ResourceIcon("GrossPayableGeometry"))
        {
            // Design-time sample values only; the real values arrive through
            // OnClientSelectionChanged.
            if (IsInDesignMode)
            {
                //Data for designer
                VesselName = "Vessel";
                Currency = "USD";
                CoyId = "123";
            }

            // Goes through the FromDate setter, so the screen opens on the current month: the
            // first of the month at midnight to the last day at 23:59.
            FromDate = DateTime.Now;
            SummaryOfAccountsList = new SpecialisedObservableCollection<SummaryOfAccountsResponseViewModel>(NavigationContext);
            // The lookup calls OnClientSelectionChanged whenever its selection changes, keeping
            // the four client-derived properties in step.
            ClientLookup = new PayrollClientLookupControlViewModel(NavigationContext, OnClientSelectionChanged);
            AddValidationRules();
        }
        private async void ExportSummaryOfAccounts(VGridView grid)
        {
            this._dataGrid = grid;
            // With a null or empty list nothing is exported and no message is shown.
            if (SummaryOfAccountsList != null && SummaryOfAccountsList.Any())
            {
                try
                {
                    await this.ExportSummaryOfAccountsGrid();
                }
                catch (Exception)
                {
                    // Also covers failures before the inner try/finally, such as workbook
                    // creation, which would otherwise leave the switched culture in place.
                    this.RestoreCulture();
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Data export failed");
                }
            }
        }
        private async Task ExportSummaryOfAccountsGrid()
        {
            string filename = string.Empty;
            // Runs before the file name is built, so the short date in the name and the date text
            // in the sheet follow the grid's language when it is respected.
            this.SetCulture();
            // The time part is hour-minute, for example "SummaryOfAccount_Vessel 05-03-2024-14-7".
            // The extension is appended from the format provider below.
            filename = string.Format("SummaryOfAccount_{0} {1}-{2}-{3}", this.VesselName, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            // The stream is rewound after export so the download service reads the workbook from
            // its first byte.
            Stream stream = new MemoryStream();
            Workbook workbook = this.CreateWorkbook(this._dataGrid);
            formatProvider.Export(workbook, stream);
            stream.Seek(0L, SeekOrigin.Begin);

            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // The file extension comes from the xlsx provider's first supported extension rather
            // than being written out here.
            response.Identifier = filename + formatProvider.SupportedExtensions.First<string>();
            AddIsBusy();
            string path;
            try
            {
                path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new CustomQueueRequest() { HideDownloadedDocumentOnUI = false });
            }
            finally
            {
                // Runs whether the download succeeds or throws, so the busy indicator and the
                // culture are always reset.
                RemoveIsBusy();
                this.RestoreCulture();
            }
            // A null or empty path means nothing was saved, so no message is shown and nothing is
            // opened.
            if (!string.IsNullOrEmpty(path))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported successfully");
                Process.Start(path);
            }
        }
        private void RestoreCulture()
        {
            if (this._cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = this._cultureToRestore;
                // Clearing the field makes a second call, such as the one in the catch block, do
                // nothing.
                this._cultureToRestore = null;
            }
        }
        private void SetCulture()
        {
            // The culture is switched only when the grid respects its localization language, and
            // only when that culture differs from the current one. Otherwise _cultureToRestore
            // stays null.
            if (this._dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo dataLanguage = null;
                dataLanguage = this._dataGrid.Language.GetSpecificCulture();
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, dataLanguage.Name, System.StringComparison.OrdinalIgnoreCase))
                {
                    this._cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = dataLanguage;
                }
            }
        }
        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            // History is turned off so the many cell writes are not recorded as undo steps.
            workbook.History.IsEnabled = false;
            // Only bound columns are exported, sorted by on-screen order. A column's position in
            // this list is also its worksheet column index.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy((GridViewBoundColumnBase c) => c.DisplayIndex).ToList<GridViewBoundColumnBase>();
            int numberOfGroupDescriptors = grid.GroupDescriptors.Count;
            worksheet = worksheet.SetWidthOfColumns(numberOfGroupDescriptors, columns);
            this.SetFormatForColumn(worksheet, columns);
            int startRowIndex = 0;
            if (grid.ShowColumnHeaders)
            {
                this.AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                // The offset from this value combines with the +2 in AddDataRows. With headers,
                // rows 0-1 hold the title, row 2 the headers, and data starts at row 3. Without
                // headers, data starts at row 2.
                startRowIndex = 1;
            }
            this.AddDataRows(workbook, worksheet, startRowIndex, 0, grid.Items, columns);
            return workbook;
        }
        private void SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            ThemableFontFamily themableFontFamily = new ThemableFontFamily(new FontFamily("Arial"));
            for (int i = 0; i < columns.Count; i++)
            {
                worksheet.Columns[i].SetFontFamily(themableFontFamily);
                worksheet.Columns[i].SetIsWrapped(true);
                // Font size is given in points and converted to pixels: 8 / 0.75 ≈ 10.67.
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8));
                // Columns hidden in the grid are still written but hidden in the sheet, so indexes
                // stay aligned.
                worksheet.Columns[i].SetHidden(!columns[i].IsVisible);
                System.Windows.TextAlignment textAlignment = columns[i].TextAlignment;
                if (textAlignment == System.Windows.TextAlignment.Left)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                }
                else if (textAlignment == System.Windows.TextAlignment.Right)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                }
                else
                {
                    // Any alignment other than Left or Right, such as Center or Justify, becomes
                    // centered.
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                }
            }
        }
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            // The group-descriptor count is discarded, so headers start at column 0, matching the
            // startColumnIndex of 0 used for data.
            numberOfGroupDescriptors = 0;
            int firstColumnIndex = numberOfGroupDescriptors;
            worksheet.Rows[3].SetHeight(new Telerik.Windows.Documents.Spreadsheet.Model.RowHeight((double) PointToPixelConverter(60), true));
            CellStyle cellStyle = workbook.Styles.Add("GridHeaderRowStyle");
            cellStyle = cellStyle.SetGridHeaderRowStyle();
         
            for (int i = 0; i < columns.Count; i++)
            {
                // A TextBlock header contributes its Text. Other non-null headers use ToString. A
                // null header leaves the cell empty but still styled.
                if (columns[i].Header is System.Windows.Controls.TextBlock)
                {
                    worksheet.Cells[2, firstColumnIndex + i].SetValue((columns[i].Header as System.Windows.Controls.TextBlock).Text);
                }
                else if (columns[i].Header != null)
                {
                    worksheet.Cells[2, firstColumnIndex + i].SetValue(columns[i].Header.ToString());
                }
                worksheet.Cells[2, firstColumnIndex + i].SetStyleName("GridHeaderRowStyle");
            }
        }
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            CellStyle cellStyle = workbook.Styles.Add("GridDataRowStyle");
            cellStyle = cellStyle.SetGridDataRowStyle();
            // The title spans the first two rows across every exported column.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(1, columns.Count - 1)].Merge();
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetIsBold(isBold: true);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFontSize(16);
            // Reads FromDate.Value and ToDate.Value. A null date throws here, and the catch in
            // ExportSummaryOfAccounts reports that as a failed export.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetValue(string.Format("SUMMARY OF ACCOUNT  - " + this.VesselName + " - " + this.FromDate.Value.ToShortDateString() + " - " + this.ToDate.Value.ToShortDateString() + ""));
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            IFill fill = new PatternFill(PatternType.Solid, Colors.White, Colors.Transparent);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFill(fill);
            
            // Row heights follow the loop counter, not the data row index; the three extra passes
            // cover the rows shifted down by the title and header. For example, with headers and 5
            // items, rows 0-7 are sized (row 2 at 30pt, the rest at 20pt) and data lands in rows
            // 3-7.
            for (int i = 0; i < items.Count + 3; i++)
            {
                if (i == 2)
                {
                    worksheet.Rows[i].SetHeight(new Telerik.Windows.Documents.Spreadsheet.Model.RowHeight((double)PointToPixelConverter(30), true));
                }
                else
                {
                    worksheet.Rows[i].SetHeight(new Telerik.Windows.Documents.Spreadsheet.Model.RowHeight((double)PointToPixelConverter(20), true));
                }
                if (i >= items.Count)
                {
                    continue;
                }
                for (int j = 0; j < columns.Count; j++)
                {
                    object cellValue = columns[j].GetValueForItem(items[i]);
                    if (cellValue != null && cellValue is DateTime)
                    {
                        // Dates are written as short date text in the current culture, not as
                        // spreadsheet date values.
                        cellValue = ((DateTime)cellValue).Date.ToShortDateString();
                    }
                    if (cellValue != null && cellValue is decimal)
                    {
                        // Decimals are rounded to two places and stored as numbers with a
                        // thousands-separated format. For example, 1234.567 is rounded to 1234.57
                        // and shown as 1,234.57. The string round trip uses the same current
                        // culture in both directions.
                        cellValue = Decimal.Round((decimal)cellValue, 2);
                    }
                    int rowIndex = startRowIndex + i + 2;
                    int columnIndex = startColumnIndex + j;
                    string format = "#,##0.00";
                    if (cellValue != null && cellValue is decimal)
                    {                       
                        double resultp = 0;
                        resultp = Math.Round(Convert.ToDouble(cellValue.ToString()), 2);
                        worksheet.Cells[rowIndex, columnIndex].SetFormat(new CellValueFormat(format));
                        worksheet.Cells[rowIndex, columnIndex].SetValue(resultp);                      
                    }
                    else
                    {
                        // Any other value is stored as its text; a null value is stored as null.
                        worksheet.Cells[rowIndex, columnIndex].SetValue(cellValue?.ToString());
                    }
                    worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }
        private static double PointToPixelConverter(double point)
        {
            // Points to pixels at 96 pixels per 72 points, so 60 points becomes 80 pixels.
            return point / 0.75;
        }

        private void AddValidationRules()
        {
            base.AddPropertyValidation(() => FromDate, () => FromDate.HasValue ? string.Empty : "From date is missing.");
            // ToDate fails when missing or earlier than FromDate. An equal ToDate passes.
            base.AddPropertyValidation(() => ToDate, () => ToDate.HasValue ? (FromDate.HasValue && ToDate.Value < FromDate.Value) ? "To date should be greater than from date." : string.Empty : "To date is missing.");
            base.AddPropertyValidation(() => SelectedClientId, () => string.IsNullOrWhiteSpace(SelectedClientId) ? "Please select a vessel." : string.Empty);
        }

        /// <summary>
        /// Validate date on change
        /// Called on From/To date changed
        /// </summary>
        /// <param name="date"></param>
        /// <param name="isFromDate"></param>
        private void OnDateChanged(DateTime date, bool isFromDate)
        {
            if (isFromDate)
            {
                // The condition holds after one snap, which ends the recursion through the
                // FromDate setter.
                if (!(date.Day == 1) || date.TimeOfDay != TimeSpan.Zero)
                {
                    FromDate = new DateTime(date.Year, date.Month, 1);
                }
            }
            else
            {
                var days = DateTime.DaysInMonth(date.Year, date.Month);
                // A date already on the last day is kept with its time of day, which is why 23:59
                // survives from the FromDate path.
                if (!(days == date.Day))
                {
                    ToDate = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
                }
            }
        }

        /// <summary>
        /// Client changed event
        /// </summary>
        /// <param name="selectedItem"></param>
        private void OnClientSelectionChanged(PayrollClientLookupResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                SelectedClientId = selectedItem.ClientIdentifier;
                VesselName = selectedItem.VesselName;
                CoyId = selectedItem.AccountingCompanyId;
                Currency = selectedItem.Currency;
            }
            else
            {
                SelectedClientId = null;
                VesselName = null;
                CoyId = null;
                Currency = null;
            }
        }

        /// <summary>
        /// Validate and populate data
        /// </summary>
        private void Search()
        {
            // Validate runs the rules from AddValidationRules; data loads only when all of them
            // pass.
            if (Validate())
            {
                GetSummaryOfAccountsList();
            }
        }

        private async void GetSummaryOfAccountsList()
        {
            if (SummaryOfAccountsList != null)
                SummaryOfAccountsList.Cleanup();
            if (!string.IsNullOrWhiteSpace(SelectedClientId) && FromDate.HasValue && FromDate.Value != DateTime.MinValue && ToDate.HasValue && ToDate.Value != DateTime.MinValue)
            {
                List<SummaryOfAccountsResponse> result = new List<SummaryOfAccountsResponse>();
                var requset = new PayrollSummaryRequest();
                requset.ClientId = SelectedClientId;
                requset.FromDate = FromDate.Value;
                requset.ToDate = ToDate.Value;

                try
                {
                    AddIsBusy();
                    // The current token is released before a new one is taken for this request.
                    ReleaseCurrentCancelationToken();

                    result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetSummaryOfAccountsList(requset, GetCurrentCancellationToken());

                    // A null or empty result leaves the list empty.
                    if (result != null && result.Any())
                    {
                        SummaryOfAccountsList.AddRange(result.Select(x => new SummaryOfAccountsResponseViewModel(x, NavigationContext)));
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }


        #region Cleanup

        public override void Cleanup()
        {
            if (_summaryOfAccountsList != null)
            {
                _summaryOfAccountsList.Cleanup();
                _summaryOfAccountsList = null;
            }

            if (_clientLookup != null)
            {
                _clientLookup.Cleanup();
                _clientLookup = null;
            }

            _searchCommand = null;

            // The base cleanup runs last, after this class has released its own children.
            base.Cleanup();
        }
       
        #endregion
    }
}

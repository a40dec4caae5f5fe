/*
 * Exports the crew payroll summary of earnings for one client and month range as a two-level
 * drill-down. The user searches for a client and dates, then picks a level-zero row to load that
 * crew member's transaction detail into level one. Search validates, clears the old results, calls
 * the gross payroll service and fills DrillDownLevelZero. The selection callback on that
 * collection then fetches DrillDownLevelOne. Export builds an xlsx workbook from a passed grid's
 * bound columns and items under a temporarily switched thread culture, hands the stream to the
 * document service and opens the saved file.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Lookups;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using Telerik.Windows.Controls.GridView;
using System.Windows.Media;
using System.IO;
using System.Globalization;
using System.Threading;
using System.Windows;
using TextBlock = System.Windows.Controls.TextBlock;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Reports
{
    /// <summary>
    /// Navigation view model behind the summary-of-earnings drill-down screen; its header fields
    /// (VesselName, CoyId, Currency) come from the first row of the last successful search.
    /// </summary>
    public class SummaryOfEarningsDrillDownStartViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Thread culture that was active before SetCulture switched it; null means there is
        /// nothing to restore, which lets RestoreCulture run more than once safely.
        /// </summary>
        private CultureInfo _cultureToRestore;
        #region Private Properties        
        /// <summary>
        /// Level-zero rows from the summary search; replaced wholesale on each search and given a
        /// selection callback that drives level one.
        /// </summary>
        private SpecialisedObservableCollection<SummaryOfEarningsResponseViewModel> _drillDownLevelZero;
        /// <summary>
        /// Detail rows for the crew member selected in level zero; rebuilt on every selection.
        /// </summary>
        private SpecialisedObservableCollection<CrewPayscaleTransactionDetailViewModel> _drillDownLevelOne;
        private PayrollClientLookupControlViewModel _clientLookup;

        private DateTime? _toDate;
        private DateTime? _fromDate;
        
        private string _selectedClientId;
        private string _vesselName;
        private string _coyId;
        private string _currency;

        private SummaryOfEarningsResponseViewModel _previousSelectedItem;
       
        #endregion

        #region Binding Properties        

        public SpecialisedObservableCollection<SummaryOfEarningsResponseViewModel> DrillDownLevelZero
        {
            get
            {
                return _drillDownLevelZero;
            }
            set 
            { Set(() => DrillDownLevelZero, ref _drillDownLevelZero, value); }
        }        

        public SpecialisedObservableCollection<CrewPayscaleTransactionDetailViewModel> DrillDownLevelOne
        {
            get
            {
                return _drillDownLevelOne;
            }
            set { Set(() => DrillDownLevelOne, ref _drillDownLevelOne, value); }
        }       

        public PayrollClientLookupControlViewModel ClientLookup
        {
            get { return _clientLookup; }
            set
            {
                Set(() => ClientLookup, ref _clientLookup, value);
            }
        }

        /// <summary>
        /// Any new non-null value is snapped to the last day of its month by OnDateChanged, which
        /// sets ToDate again through this same setter.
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
                        OnDateChanged(value.Value, false);
                    }
                }
            }
        }

        /// <summary>
        /// Setting a from date snaps it to the first of its month at midnight, then derives ToDate
        /// as one month later minus one minute. For example, a from date on the 17th at 14:30
        /// becomes the 1st at 00:00. ToDate then becomes the last day of that month at 23:59, which
        /// OnDateChanged leaves alone because its day already equals the month length.
        /// </summary>
        public DateTime? FromDate
        {
            get { return _fromDate; }
            set
            {
                if (Set(() => FromDate, ref _fromDate, value))
                {
                    if (value.HasValue)
                    {
                        OnDateChanged(value.Value, true);
                        // Runs after OnDateChanged may already have re-entered this setter with
                        // the snapped value, so FromDate here is the first of the month.
                        ToDate = FromDate.Value.AddMonths(1).AddMinutes(-1);
                    }
                }
            }
        }

        public string SelectedClientId
        {
            get { return _selectedClientId; }
            set { Set(() => SelectedClientId, ref _selectedClientId, value); }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        public string CoyId
        {
            get { return _coyId; }
            set { Set(() => CoyId, ref _coyId, value); }
        }

        public string Currency
        {
            get { return _currency; }
            set { Set(() => Currency, ref _currency, value); }
        }        
        #endregion

        #region Command Properties 
        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search)); }
        }

        private RelayCommand _resetLevelZeroSelectedItemCommand;
        public RelayCommand ResetLevelZeroSelectedItemCommand
        {
            get { return _resetLevelZeroSelectedItemCommand ?? (_resetLevelZeroSelectedItemCommand = new RelayCommand(ResetLevelZeroSelectedItem)); }
        }

        private RelayCommand<VGridView> _exportCommand;
        public RelayCommand<VGridView> ExportCommand
        {
            // The command's parameter is the grid to export; its columns and items, not
            // DrillDownLevelZero itself, are what end up in the workbook.
            get { return _exportCommand ?? (_exportCommand = new RelayCommand<VGridView>(ExportSummaryOfEarning)); }
        }

        #endregion

        /// <summary>
        /// Grid captured by the latest export call; SetCulture and CreateWorkbook read it, so it
        /// must be set before either runs.
        /// </summary>
        VGridView _dataGrid = null;

        #region Constructor
        /// <summary>
        /// Designer mode gets empty collections and sample header values so the view renders
        /// without a service.
        /// </summary>
        public SummaryOfEarningsDrillDownStartViewModel()
           : base(
               "Summary of Earning Drill Down",
               "Summary of Earning Drill Down",
               new ResourceIcon("GrossPayableGeometry"))
        {
            if (IsInDesignMode)
            {
                DrillDownLevelZero = new SpecialisedObservableCollection<SummaryOfEarningsResponseViewModel>();
                DrillDownLevelOne = new SpecialisedObservableCollection<CrewPayscaleTransactionDetailViewModel>();
                VesselName = "Vessel";
                Currency = "USD";
                CoyId = "123";
            }
            // Goes through the FromDate setter, so the screen opens on the current month: first
            // day at midnight through last day at 23:59.
            FromDate = DateTime.Now;
            // The lookup reports each client pick back through OnClientSelectionChanged, which is
            // the only path that sets SelectedClientId.
            ClientLookup = new PayrollClientLookupControlViewModel(NavigationContext, OnClientSelectionChanged);
            // Registered last, after the dates and lookup exist, so the rules read fully
            // initialised state.
            AddValidationRules();
        }
        #endregion

        /// <summary>
        /// Entry point of ExportCommand. Nothing is exported unless a search has produced
        /// level-zero rows.
        /// </summary>
        private async void ExportSummaryOfEarning(VGridView grid)
        {
            _dataGrid = grid;
            if (DrillDownLevelZero != null && DrillDownLevelZero.Any())
            {
                try
                {
                    await ExportSummaryOfEarningGrid();
                }
                catch (Exception)
                {
                    // Failures raised before the inner finally in ExportSummaryOfEarningGrid, such
                    // as while building the workbook, would otherwise leave the switched culture
                    // in place; RestoreCulture is a no-op if it already ran.
                    RestoreCulture();
                    VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Data export failed");
                }
            }
        }

        #region Export Excel
        /// <summary>
        /// The order matters: the culture is switched before any date or number is turned into
        /// text, and it is put back only after the download completes or fails.
        /// </summary>
        private async Task ExportSummaryOfEarningGrid()
        {            
            string fileName = string.Empty;
            SetCulture();
            // The file name is built from the vessel name, today's short date with slashes turned
            // into dashes so it is valid in a path, and the current hour and minute.
            fileName = string.Format("SummaryOfEarning_{0} {1}-{2}-{3}", this.VesselName, DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();
            Stream stream = new MemoryStream();
            Workbook workbook = this.CreateWorkbook(_dataGrid);
            formatProvider.Export(workbook, stream);
            // Rewinds the memory stream after the export wrote to it, so the document service
            // reads the workbook from its start.
            stream.Seek(0, SeekOrigin.Begin);
            ShipSureDocumentDownloadResponse response = new ShipSureDocumentDownloadResponse();
            response.ByteStream = stream;
            // Adds the provider's first supported extension, which for the xlsx provider gives the
            // file its spreadsheet extension.
            response.Identifier = fileName + formatProvider.SupportedExtensions.First();
            AddIsBusy();
            string outputPath;
            try
            {
                // The returned path is where the document service saved the file; an empty result
                // means nothing was saved, and no success message is shown.
                outputPath = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), new Common.Model.CustomQueueRequest { HideDownloadedDocumentOnUI = false });
            }
            finally
            {
                RemoveIsBusy();
                RestoreCulture();
            }
            if (!string.IsNullOrEmpty(outputPath))
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Data exported successfully");
                // Opens the saved workbook with whatever program the operating system associates
                // with the file type.
                System.Diagnostics.Process.Start(outputPath);
            }
        }

        /// <summary>
        /// Puts back the culture saved by SetCulture and clears the saved value, so a second call
        /// does nothing.
        /// </summary>
        private void RestoreCulture()
        {
            if (this._cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = this._cultureToRestore;
                this._cultureToRestore = null;
            }
        }

        /// <summary>
        /// Only switches when the grid asks to respect its localization language and that
        /// language's specific culture differs, by name and ignoring case, from the thread's
        /// current one. Otherwise no culture is saved and RestoreCulture stays a no-op.
        /// </summary>
        private void SetCulture()
        {
            if (this._dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo cultureInfo = null;
                cultureInfo = this._dataGrid.Language.GetSpecificCulture();
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, cultureInfo.Name, StringComparison.OrdinalIgnoreCase))
                {
                    CultureInfo previousCulture = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = cultureInfo;
                    this._cultureToRestore = previousCulture;
                }
            }
        }

        /// <summary>
        /// Builds a single-sheet workbook. Rows 0 and 1 hold a merged title, row 2 holds the column
        /// headers, and data starts at row 3. Without headers, data starts at row 2.
        /// </summary>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            // Undo history is turned off because the workbook is only generated and exported,
            // never edited.
            workbook.History.IsEnabled = false;
            // Only bound columns are exported, in their on-screen order; index i in this list is
            // column i in the sheet.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            worksheet = worksheet.SetWidthOfColumns(grid.GroupDescriptors.Count, columns);
            this.SetFormatForColumn(worksheet, columns);
            int startRowIndex = 0;
            if (grid.ShowColumnHeaders)
            {
                this.AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                // Shifts data down one row to leave room for the header row at index 2.
                startRowIndex = 1;
            }
            this.AddDataRows(workbook, worksheet, startRowIndex, 0, grid.Items, columns);
            return workbook;
        }

        /// <summary>
        /// Applies sheet-wide column formatting: Arial 8 pt, converted by PointToPixelConverter to
        /// about 10.67 px, wrapped text, and hidden state copied from the grid column's visibility.
        /// </summary>
        private void SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            ThemableFontFamily themableFont = new ThemableFontFamily(new FontFamily("Arial"));
            for (int i = 0; i < columns.Count; i++)
            {
                worksheet.Columns[i].SetFontFamily(themableFont);
                worksheet.Columns[i].SetIsWrapped(true);
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8));
                worksheet.Columns[i].SetHidden(!columns[i].IsVisible);
                // Left and Right keep their sides; every other alignment, including Justify, falls
                // back to Center.
                TextAlignment textAlignment = columns[i].TextAlignment;
                if (textAlignment == TextAlignment.Left)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                }
                else
                {
                    if (textAlignment == TextAlignment.Right)
                    {
                        worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                    }
                    else
                    {
                        worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                    }
                }
            }
        }

        /// <summary>
        /// Writes header text into row 2. A TextBlock header contributes its Text, any other
        /// non-null header contributes its ToString, and a null header leaves the cell empty but
        /// still styled.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            // The passed group count is replaced by zero, so headers always start at sheet column
            // 0 and line up with the data written by AddDataRows.
            numberOfGroupDescriptors = 0;
            int numberOfCalculatedColumns = numberOfGroupDescriptors;
            // Gives row 3 a height of 60 pt (80 px). AddDataRows runs afterwards and sets heights
            // again for rows 0 through items.Count + 2.
            worksheet.Rows[3].SetHeight(new RowHeight(PointToPixelConverter(60), true));
            CellStyle gridHeaderRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            gridHeaderRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(gridHeaderRowStyle);
            for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
            {
                if (columns[columnIndex].Header is TextBlock)
                {
                    worksheet.Cells[2, numberOfCalculatedColumns + columnIndex].SetValue(((columns[columnIndex].Header as TextBlock).Text));
                }
                else
                {
                    if (columns[columnIndex].Header != null)
                    {
                        worksheet.Cells[2, numberOfCalculatedColumns + columnIndex].SetValue(((columns[columnIndex].Header).ToString()));
                    }
                }
                worksheet.Cells[2, numberOfCalculatedColumns + columnIndex].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Writes the merged title and one sheet row per item, with each value converted to a
        /// number where its text parses as a decimal.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            CellStyle gridDataRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            gridDataRowStyle = SpreadsheetHelper.SetGridDataRowStyle(gridDataRowStyle);
            // Merges rows 0 and 1 across every exported column into a single title cell; this
            // needs at least one column.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(1, columns.Count - 1)].Merge();
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFontSize(16);
            // The title requires FromDate and ToDate to have values and formats them in the
            // current, possibly switched, thread culture.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetValue(String.Format("SUMMARY OF EARNING  - " + this.VesselName + " - " + this.FromDate.Value.ToShortDateString() + " - " + this.ToDate.Value.ToShortDateString()));
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            IFill whiteFill = new PatternFill(PatternType.Solid, Colors.White, Colors.Transparent);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFill(whiteFill);

            // The loop bound adds three so heights cover the two title rows and the header row as
            // well as all data rows. For 5 items, rows 0 to 7 get heights: row 2 gets 30 pt (40
            // px) and the rest 20 pt (about 26.67 px).
            for (int dataItemIndex = 0; dataItemIndex < items.Count + 3; dataItemIndex++)
            {
                if (dataItemIndex == 2)
                {
                    worksheet.Rows[dataItemIndex].SetHeight(new RowHeight(PointToPixelConverter(30), true));
                }
                else
                {
                    worksheet.Rows[dataItemIndex].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                }
                // Indexes at or past items.Count have only set a height; there is no item to write
                // for them.
                if (dataItemIndex >= items.Count)
                {
                    continue;
                }
                for (int i = 0; i < columns.Count; i++)
                {
                    // Reads each value through the column's own binding, so the values match what
                    // the grid shows for that item.
                    object cellValue = columns[i].GetValueForItem(items[dataItemIndex]);
                    if (cellValue != null && cellValue is DateTime)
                    {
                        // Dates lose their time part and become short-date text in the current
                        // thread culture; that text then fails the decimal parse below and is
                        // written as a string.
                        cellValue = ((DateTime)cellValue).Date.ToShortDateString();
                    }

                    if (cellValue != null && cellValue is decimal)
                    {
                        // Decimals are rounded to 2 places first, for example 1234.567 becomes
                        // 1234.57.
                        cellValue = decimal.Round((decimal)cellValue, 2);
                    }

                    // The extra 2 skips the title rows. With headers, startRowIndex is 1, so item
                    // 0 lands in row 3, directly below the header in row 2.
                    int rowIndex = startRowIndex + dataItemIndex + 2;
                    int columnIndex = startColumnIndex + i;
                    decimal number;
                    // Any value whose text parses as a decimal, including numeric strings and
                    // integers, is stored as a double rounded to 2 places and shown with thousands
                    // separators. For example, 1234.57 displays as 1,234.57.
                    if (cellValue != null && decimal.TryParse(cellValue.ToString(), out number))
                    {
                        double val = 0.0;
                        val = Math.Round(Convert.ToDouble(cellValue.ToString()), 2);
                        worksheet.Cells[rowIndex, columnIndex].SetFormat(new CellValueFormat("#,##0.00"));
                        worksheet.Cells[rowIndex, columnIndex].SetValue(val);
                    }
                    else
                    {
                        // Values that do not parse are written as text; null values leave the cell
                        // empty.
                        worksheet.Cells[rowIndex, columnIndex].SetValue((cellValue != null ? (cellValue.ToString()) : null));
                    }
                    
                    worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// Converts points to pixels at 96 DPI, where one point is 0.75 pixels. For example, 60 pt
        /// gives 80 px.
        /// </summary>
        private static double PointToPixelConverter(double point)
        {
            return (point / 0.75);
        }
        #endregion


        #region Private Methods
        /// <summary>
        /// These rules feed Validate in Search. A missing from date, a missing or earlier to date,
        /// or no selected client blocks the search.
        /// </summary>
        private void AddValidationRules()
        {
            this.AddPropertyValidation(() => this.FromDate,
                () =>
                {
                    return (!this.FromDate.HasValue) ? "From date is missing." : string.Empty;
                });
            this.AddPropertyValidation(() => this.ToDate,
                () => 
                { 
                    return (!this.ToDate.HasValue)? "To date is missing.": (this.FromDate.HasValue && this.ToDate.Value < this.FromDate.Value)? "To date should be greater than from date."  : string.Empty;
                });
            this.AddPropertyValidation(()=> this.SelectedClientId,
                ()=>
                {
                    return (string.IsNullOrWhiteSpace(this.SelectedClientId)) ? "Please select a vessel." : string.Empty;
                });
        }

        /// <summary>
        /// Snaps dates to month boundaries by assigning the corrected value back through the
        /// property setter. The re-entered call then sees an aligned date and stops. A from date
        /// becomes the 1st at midnight; a to date not on its month's last day becomes that last day
        /// at midnight.
        /// </summary>
        private void OnDateChanged(DateTime date, bool isFromDate)
        {
            if (isFromDate)
            {
                if (date.Day != 1 || date.TimeOfDay != TimeSpan.Zero)
                {
                    this.FromDate = new DateTime(date.Year, date.Month, 1);
                }
            }
            else
            {
                // Only the day is checked, so a to date already on the last day keeps its time,
                // such as the 23:59 derived from FromDate.
                int daysInMonth = DateTime.DaysInMonth(date.Year, date.Month);
                if (daysInMonth != date.Day)
                {
                    this.ToDate = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
                }
            }
        }

        /// <summary>
        /// A cleared lookup passes null, which leaves SelectedClientId null, so the client
        /// validation rule fails until another client is picked.
        /// </summary>
        private void OnClientSelectionChanged(PayrollClientLookupResponseViewModel selectedItem)
        {
            this.SelectedClientId = selectedItem?.ClientIdentifier;
        }

        /// <summary>
        /// Clears the level-zero selection. The selection callback ignores null, so level one keeps
        /// its current rows.
        /// </summary>
        private void ResetLevelZeroSelectedItem()
        {
            if (this.DrillDownLevelZero != null)
            {
                this.DrillDownLevelZero.SelectedItem = null;
            }
        }
        /// <summary>
        /// Queries the service only when every validation rule passes.
        /// </summary>
        private void Search()
        {
            if (this.Validate())
            {
               GetDrillDownLevelZeroData();
            }
        }

        /// <summary>
        /// async void so it can be started from the command; cancellations are swallowed, and the
        /// busy indicator is always released in the finally block.
        /// </summary>
        private async void GetDrillDownLevelZeroData()
        {
            // The previous results and header fields are cleared before the request, so an empty
            // or failed search leaves no stale rows or vessel name showing.
            if (this.DrillDownLevelZero != null)
            {
                this.DrillDownLevelZero.Cleanup();
                this.DrillDownLevelZero = null;
            }
            this.VesselName = null;
            this.CoyId = null;
            this.Currency = null;
            // Repeats the validation as a guard, also rejecting DateTime.MinValue, so a direct
            // call with incomplete criteria does nothing after the clearing above.
            if (!string.IsNullOrWhiteSpace(SelectedClientId) && FromDate != null && FromDate != DateTime.MinValue && ToDate != null && ToDate != DateTime.MinValue)
            {
                var requset = new PayrollSummaryRequest()
                {
                    ClientId = SelectedClientId,
                    FromDate = FromDate.Value,
                    ToDate = ToDate.Value
                };

                try
                {
                    AddIsBusy();
                    // Releases the previous token before taking a new one, so the request below
                    // runs under a fresh cancellation token.
                    ReleaseCurrentCancelationToken();
                    List<SummaryOfEarningsResponse> result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetSummaryOfEarningsList(requset, GetCurrentCancellationToken());

                    if (result != null && result.Any())
                    {
                        // Each response is wrapped in its own view model. The selection callback
                        // is attached to the new collection, since the old one was cleaned up.
                        this.DrillDownLevelZero = new SpecialisedObservableCollection<SummaryOfEarningsResponseViewModel>(NavigationContext, result.Select(x => new SummaryOfEarningsResponseViewModel(x, NavigationContext)));
                        this.DrillDownLevelZero.OnSelectedItemChanged = OnDrillDownLevelZeroSelectedItemChanged;
                        // Vessel, currency and company id are taken from the first row only; they
                        // feed the export file name and title.
                        var firstItem = result.FirstOrDefault();
                        this.VesselName = firstItem.VesselName;
                        this.Currency = firstItem.CurrencyId;
                        this.CoyId = firstItem.CoyId;
                    }
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// A null selection, as after ResetLevelZeroSelectedItem, neither loads nor clears level
        /// one. The load is started without being awaited.
        /// </summary>
        private void OnDrillDownLevelZeroSelectedItemChanged(SummaryOfEarningsResponseViewModel selectedItem)
        {
            if (selectedItem != null)
            {
                GetDrillDownLevelOneDate(selectedItem.CrewId);
            }
        }

        /// <summary>
        /// Fetches transaction detail for one crew member, using the same client and date range as
        /// the level-zero search.
        /// </summary>
        private async Task GetDrillDownLevelOneDate(string crewId)
        {
            if (this.DrillDownLevelOne != null)
            {
                this.DrillDownLevelOne.Cleanup();
                this.DrillDownLevelOne = null;
            }
            // Requires a crew id as well as the search criteria. If any is missing, level one is
            // left empty after the clearing above.
            if (!string.IsNullOrWhiteSpace(crewId) && !string.IsNullOrWhiteSpace(SelectedClientId) && FromDate != null && FromDate != DateTime.MinValue && ToDate != null && ToDate != DateTime.MinValue)
            {
                var requset = new PayrollSummaryRequest()
                {
                    ClientId = SelectedClientId,
                    FromDate = FromDate.Value,
                    ToDate = ToDate.Value,
                    CrewId = crewId
                };

                try
                {
                    AddIsBusy();
                    // Shares the view model's single current cancellation token with the
                    // level-zero search, so both loads draw on the same token handling.
                    ReleaseCurrentCancelationToken();
                    List<CrewPayscaleTransactionDetail> result = await VMService.DataService.GrossPayrollServiceCoreAPI.GetCrewEarningDetailList(requset, GetCurrentCancellationToken());

                    if (result != null && result.Any())
                    {
                        this.DrillDownLevelOne = new SpecialisedObservableCollection<CrewPayscaleTransactionDetailViewModel>(NavigationContext, result.Select(x => new CrewPayscaleTransactionDetailViewModel(x, NavigationContext)));
                    }
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Cleans up and drops the owned collections and the client lookup through their fields, so
        /// no property-change notifications are raised, then lets the base class finish.
        /// </summary>
        public override void Cleanup()
        {
            if (this._drillDownLevelZero != null)
            {
                this._drillDownLevelZero.Cleanup();
                this._drillDownLevelZero = null;
            }

            if (this._drillDownLevelOne != null)
            {
                this._drillDownLevelOne.Cleanup();
                this._drillDownLevelOne = null;
            }

            if (this._clientLookup != null)
            {
                this._clientLookup.Cleanup();
                this._clientLookup = null;
            }

            this._searchCommand = null;            
            this._resetLevelZeroSelectedItemCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}

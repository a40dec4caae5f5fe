/*
 * Loads inspection overview statistics for one vessel into a bindable collection and exports the
 * grid that shows them to an Excel workbook. The constructor stores the request and starts a
 * refresh, which fetches response records and wraps each in a row view model. A grid attached
 * through the DataGrid attached property is kept in a static field, so the export reads whatever
 * grid was registered last, across all instances. Export first loads the vessel header details,
 * switches the thread culture to the grid's language, builds and saves the workbook, and then
 * restores the culture in a finally block.
 */
using GalaSoft.MvvmLight.Command;
using Unity;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Common.Services;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Contracts.Custom.Inspections;
using System.Windows.Forms;

namespace EvraTo.Framework.Inspection.ViewModel.Data
{
    /// <summary>
    /// Row collection for the statistics detail grid, with the load logic and the Excel export that
    /// reads back from the registered grid.
    /// </summary>
    public class DashboardStatisticsDetailCollection : BaseEntityCollection<InspectionOverviewStatisticResponseViewModel>
    {
        /// <summary>
        /// A dependency property which holds the data grid object to work on.
        /// </summary>
        public static readonly DependencyProperty VGridViewProperty = DependencyProperty.RegisterAttached(
            "DataGrid",
            typeof(VGridView),
            typeof(DashboardStatisticsDetailCollection),
            new FrameworkPropertyMetadata(OnDataGridChanged));

        /// <summary>
        /// Static, so it is shared by every instance and replaced whenever any element's DataGrid
        /// property changes; the export always works on this grid.
        /// </summary>
        private static VGridView dataGrid = null;
        /// <summary>
        /// Holds the culture that was active before the export switched it; it is null when no
        /// switch happened, which makes RestoreCulture do nothing.
        /// </summary>
        private CultureInfo cultureToRestore;
        private InspectionOverviewStatisticRequest _request;

        /// <summary>
        /// Created on the first export and reused afterwards, with its VesselId updated before each
        /// refresh.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private string _vesselName;
        private string _vesselId;
        private RelayCommand _exportToExcelCommand;
        /// <summary>
        /// Bound vessel id; the export command can run only while it is not blank.
        /// </summary>
        public string VesselId
        {
            get
            {
                return _vesselId;
            }
            set
            {
                // Set raises property change so bound views see the new id.
                Set(() => VesselId, ref _vesselId, value);
            }
        }

        /// <summary>
        /// Call this method in the XAML code to register the data grid object to the view model.
        /// </summary>
        public static void SetDataGrid(DependencyObject element, VGridView value)
        { element.SetValue(VGridViewProperty, value); }

        /// <summary>
        /// Call this method in the view model to get the registered data grid object.
        /// </summary>
        public static VGridView GetDataGrid(DependencyObject element)
        { return (VGridView)element.GetValue(VGridViewProperty); }

        /// <summary>
        /// Whenever the data grid object is changed (usually it is initialized during the constructor) we store it so we have acess to it at this view model.
        /// </summary>
        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        { dataGrid = obj as VGridView; }

        /// <summary>
        /// Gets the ExportToExcelCommand.
        /// </summary>
        public RelayCommand ExportToExcelCommand
        {
            // The command is built lazily on the first read and then cached until Cleanup clears
            // the field.
            get
            {
                return _exportToExcelCommand
                    ?? (_exportToExcelCommand = new RelayCommand(
                    async () => await ExportToExcel(),//Execute
                    CanExportToExcel));//CanExecute
            }
        }

        /// <summary>
        /// The request is stored before Refresh is called because the Refresh override sends
        /// _request to the service.
        /// </summary>
        public DashboardStatisticsDetailCollection(INavigationContext context, InspectionOverviewStatisticRequest req, string vesselId): base(context)
        {
            this._request = req;
            VesselId = vesselId;
            Refresh();
        }

        /// <summary>
        /// Fetches statistic records for the stored request and appends them as row view models,
        /// keeping the busy indicator raised only for the service call.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            IEnumerable<InspectionOverviewStatisticResponse> response = null;
            AddIsBusy();
            try
            {
                // ConfigureAwait(true) resumes on the captured context, so the collection and
                // SelectedItem are updated there rather than on a pool thread.
                response = await VMService.DataService.VesselServiceCoreAPI.GetInspectionOverviewStatisticDetail(_request, token).ConfigureAwait(true);
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs on success, cancellation and failure alike, so the busy count stays
                // balanced; any exception other than cancellation still propagates after this.
                RemoveIsBusy();
            }
            // A cancelled call leaves response null, and an empty result adds nothing, so in both
            // cases the collection is left as it was.
            if (response != null && response.Any())
            {
                var data = response.Select(x => new InspectionOverviewStatisticResponseViewModel(x, NavigationContext)).ToList();

                // The first record is selected before the rows are added, so the selection is in
                // place when the new items appear.
                this.SelectedItem = data.FirstOrDefault();

                this.AddRange(new List<InspectionOverviewStatisticResponseViewModel>(data));
            }
        }

        /// <summary>
        /// Adds two identical sample entries built from fixed values, each wrapped with the current
        /// navigation context.
        /// </summary>
        private void GetDummyCollection()
        {
            this.Add(new InspectionOverviewStatisticResponseViewModel(new InspectionOverviewStatisticResponse
            {
                InspectionType = "Port State Control",
                OccuredDate = new DateTime(2020,7,1),
                NextDueDate = new DateTime(2020,8,1),
                FromLocation = "Atlantic",
                ToLocation = "Pasific",
                CompanyName = "Act company services",
                DefaultInterval = 1
            }, NavigationContext));
            this.Add(new InspectionOverviewStatisticResponseViewModel(new InspectionOverviewStatisticResponse
            {
                InspectionType = "Port State Control",
                OccuredDate = new DateTime(2020, 7, 1),
                NextDueDate = new DateTime(2020, 8, 1),
                FromLocation = "Atlantic",
                ToLocation = "Pasific",
                CompanyName = "Act company services",
                DefaultInterval = 1
            }, NavigationContext));
        }

        /// <summary>
        /// CanExecute for the export command: a null, empty or whitespace VesselId disables it.
        /// </summary>
        private bool CanExportToExcel()
        {
            return !String.IsNullOrWhiteSpace(VesselId);
        }

        /// <summary>
        /// Export flow: the vessel details are loaded first so SetHeaderDetail can print them, then
        /// the culture is switched so values turned into text follow the grid's language, then the
        /// user picks a file.
        /// </summary>
        private async Task ExportToExcel()
        {
            await GetVesselHeaderDetail();
            SetCulture();

            IWorkbookFormatProvider formatProvider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();
            SaveFileDialog dialog = new SaveFileDialog();
            // The default name joins the short date, with slashes and backslashes replaced by
            // dashes, and the hour, minute and second without zero padding; for example, 14:05:09
            // gives "14-5-9".
            dialog.FileName = String.Format("Inspection_Manager_Statistics_Details_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            // Passing null for {0} formats as an empty string, so the filter text begins with a
            // space; the pattern uses the first extension that the XLSX provider lists.
            dialog.Filter = String.Format("{0} Excel Files|*{1}", null, formatProvider.SupportedExtensions.First());
            try
            {
                // The workbook is built only after the user confirms a file, so a cancelled dialog
                // costs no export work.
                if (dialog.ShowDialog() != DialogResult.Cancel)
                {
                    using (Stream stream = dialog.OpenFile())
                    {
                        Workbook workbook = CreateWorkbook(dataGrid);
                        formatProvider.Export(workbook, stream);
                    }
                }
                else
                {
                    // Clearing the name on cancel is what keeps the success alert and the file
                    // opening below from running.
                    dialog.FileName = String.Empty;
                }
            }
            finally
            {
                // In the finally block, so the thread culture is put back even if building or
                // writing the workbook throws.
                RestoreCulture();
            }
            if (dialog != null && !String.IsNullOrEmpty(dialog.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported succesfully");
                // Process.Start with the file path opens the saved workbook in the program
                // registered for that file type.
                Process.Start(dialog.FileName);
            }
        }

        /// <summary>
        /// Loads the vessel header details for the current VesselId and caches the vessel name,
        /// raising the busy indicator for the duration.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (_vesselHeaderDetail == null)
            {
                _vesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            _vesselHeaderDetail.VesselId = VesselId;
            AddIsBusy();
            // If this call throws, RemoveIsBusy below is skipped, because there is no finally
            // block here.
            await _vesselHeaderDetail.RefreshDetail();
            if (_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null)
            {
                _vesselName = _vesselHeaderDetail.VesselDetail.Name;
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// Switches the thread culture only when the grid respects its localization language and
        /// that culture differs by name, ignoring case; otherwise cultureToRestore stays null.
        /// </summary>
        private void SetCulture()
        {
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo culture = null;
                // Converts the grid's XML language tag into a specific culture, which is needed to
                // format values.
                culture = dataGrid.Language.GetSpecificCulture();
                if (!String.Equals(Thread.CurrentThread.CurrentCulture.Name, culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }
        /// <summary>
        /// Puts back the culture saved by SetCulture once and clears it, so a second call has no
        /// effect.
        /// </summary>
        private void RestoreCulture()
        {
            if (cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = cultureToRestore;
                cultureToRestore = null;
            }
        }

        /// <summary>
        /// Builds a one-sheet workbook: named styles first, so cells can refer to them by name,
        /// then the image header, column widths and formats, the header row, the vessel details
        /// block and finally one row per grid item.
        /// </summary>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook workbook = new Workbook();
            var headerStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            // The helper's return value replaces the local, so the configured style is the one
            // kept.
            headerStyle = SpreadsheetHelper.SetGridHeaderRowStyle(headerStyle);

            var style = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            style = SpreadsheetHelper.SetGridDataRowStyle(style);

            CellStyle wrapStyle = workbook.Styles.Add("GridWrapDataRowStyle", CellStyleCategory.Custom, true);
            wrapStyle = SpreadsheetHelper.SetGridDataRowStyle(wrapStyle);
            // BeginUpdate and EndUpdate group the wrap, alignment and Arial font changes into a
            // single update of the style.
            wrapStyle.BeginUpdate();
            wrapStyle.IsWrapped = true;
            wrapStyle.HorizontalAlignment = RadHorizontalAlignment.Center;
            var fontFamily = new ThemableFontFamily(new FontFamily("Arial"));
            wrapStyle.FontFamily = fontFamily;
            wrapStyle.EndUpdate();

            Worksheet worksheet = workbook.Worksheets.Add();
            worksheet.Name = "Inspection Manager Statistics";
            // Turning history off means the cell edits made below are not recorded as undoable
            // steps.
            workbook.History.IsEnabled = false;

            // Only bound columns are exported, ordered by DisplayIndex so the sheet follows the
            // on-screen column order rather than the declaration order.
            var columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            worksheet = SpreadsheetHelper.AddImageHeader(worksheet, columns.Count);
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
            worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet, columns);
            int rowIndex = 0;
            if (grid.ShowColumnHeaders)
            {

                this.AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                // With headers shown, the data rows are shifted down by one so they start below
                // the header row.
                rowIndex = 1;
            }
            // startRowIndex and startColumnIndex are passed here, but the details block writes to
            // fixed rows 4 to 9 in columns 0 and 1.
            this.SetHeaderDetail(worksheet, rowIndex, 0, grid.Items, columns);
            this.AddDataRows(workbook, worksheet, rowIndex, grid.GroupDescriptors.Count, grid.Items, columns);

            return workbook;
        }

        /// <summary>
        /// Writes the column captions into fixed sheet row 10 with the header style, taking the
        /// text from the kind of header object each column has.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            // Header cells are shifted right by one column per group descriptor, as the data cells
            // are.
            int columnIndex = numberOfGroupDescriptors;
            // Row 10 height is set in pixels: 30.75 / 0.75 = 41.
            worksheet.Rows[10].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));
            // Set column headers.
            for (int i = 0; i < columns.Count; i++)
            {
                if (columns[i].Header is TextBlock)
                {
                    worksheet.Cells[10, columnIndex + i].SetValue((columns[i].Header as TextBlock).Text);
                }
                else if (columns[i].Header is Grid)
                {
                    // A header built as a Grid has no single text to read, so a fixed caption is
                    // written instead.
                    worksheet.Cells[10, columnIndex + i].SetValue("PORTAL LOGIN");
                }
                else
                {
                    // Any other header is written through ToString, so a null header would throw
                    // here.
                    worksheet.Cells[10, columnIndex + i].SetValue(columns[i].Header.ToString());
                }
                worksheet.Cells[10, columnIndex + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Converts points to pixels at 96 DPI, where one point is 4/3 of a pixel; for example, 15
        /// pt gives 20 px and 16 pt gives about 21.33.
        /// </summary>
        private double PointToPixelConverter(double point)
        {
            return ((point) / 0.75);
        }

        /// <summary>
        /// Lays out the title and vessel information above the grid: the title is merged across
        /// columns 0 and 1 in row 4, and rows 5 to 8 hold a bold label in column 0 and its value in
        /// column 1.
        /// </summary>
        private void SetHeaderDetail(Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items,
            IList<GridViewBoundColumnBase> columns)
        {
            worksheet.Rows[4].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[5].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[6].SetHeight(new RowHeight(PointToPixelConverter(15), true));
            worksheet.Rows[7].SetHeight(new RowHeight(PointToPixelConverter(15.75), true));
            worksheet.Rows[8].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));
            worksheet.Rows[9].SetHeight(new RowHeight(PointToPixelConverter(35.50), true));
            worksheet.Columns[0].SetWidth(new ColumnWidth(PointToPixelConverter(96.36), false));
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 1)].Merge();
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 1)].SetIsBold(true);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 1)].SetFontSize(PointToPixelConverter(16));
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 1)].SetValue("Inspection Manager Statistics Details");
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 1)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 1)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 0)].Merge();
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 0)].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 0)].SetValue("Vessel Name");
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            worksheet.Cells[new CellIndex(5, 1), new CellIndex(5, 1)].SetFontSize(PointToPixelConverter(9));
            // Each value falls back to an empty string when the header view model or its vessel
            // detail is null, for example when the detail refresh found nothing.
            worksheet.Cells[new CellIndex(5, 1), new CellIndex(5, 1)].SetValue(_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Name : "");
            worksheet.Cells[new CellIndex(5, 1), new CellIndex(5, 1)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(5, 1), new CellIndex(5, 1)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            worksheet.Cells[6, 0].SetIsBold(true);
            worksheet.Cells[6, 0].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[6, 0].SetValue("IMO Number");
            worksheet.Cells[6, 0].SetVerticalAlignment(RadVerticalAlignment.Top);
            worksheet.Cells[6, 0].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            worksheet.Cells[6, 1].SetIsBold(false);
            worksheet.Cells[6, 1].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[6, 1].SetValue(_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Imo : "");
            worksheet.Cells[6, 1].SetVerticalAlignment(RadVerticalAlignment.Top);
            worksheet.Cells[6, 1].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            worksheet.Cells[7, 0].SetIsBold(true);
            worksheet.Cells[7, 0].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[7, 0].SetValue("Type");
            worksheet.Cells[7, 0].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[7, 0].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            worksheet.Cells[7, 1].SetIsBold(false);
            worksheet.Cells[7, 1].SetFontSize(PointToPixelConverter(9));
            worksheet.Cells[7, 1].SetValue(_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Type : "");
            worksheet.Cells[7, 1].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[7, 1].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            worksheet.Cells[8, 0].SetIsBold(true);
            worksheet.Cells[8, 0].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[8, 0].SetValue("Status");
            worksheet.Cells[8, 0].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[8, 0].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            worksheet.Cells[8, 1].SetIsBold(false);
            worksheet.Cells[8, 1].SetFontSize(PointToPixelConverter(9));
            worksheet.Cells[8, 1].SetValue(_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Status : "");
            worksheet.Cells[8, 1].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[8, 1].SetHorizontalAlignment(RadHorizontalAlignment.Center);
        }

        /// <summary>
        /// Writes one sheet row per grid item, starting at row startRowIndex + 10 and column
        /// startColumnIndex, so the data is shifted right by one column per group descriptor,
        /// matching the header row.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items,
            IList<GridViewBoundColumnBase> columns)
        {
            for (int i = 0; i < items.Count; i++)
            {
                // The height is set on row 12 + i, a fixed offset that does not depend on
                // startRowIndex.
                worksheet.Rows[12 + i].SetHeight(new RowHeight(PointToPixelConverter(20.00), true));
                for (int j = 0; j < columns.Count; j++)
                {
                    var cellValue = columns[j].GetValueForItem(items[i]);
                    // For example, with headers shown (startRowIndex 1) the third item (i = 2)
                    // goes to row 13; without headers it goes to row 12.
                    int rowIndex = startRowIndex + i + 10;
                    int columnIndex = startColumnIndex + j;
                    // Null values become empty cells, booleans become "Yes" or "No", and every
                    // other value is written as its ToString text, which follows the culture set
                    // by SetCulture.
                    if (cellValue == null)
                    {
                        worksheet.Cells[rowIndex, columnIndex].SetValue(String.Empty);
                    }
                    else if (!Equals(cellValue.GetType(), typeof(bool)))
                    {
                        worksheet.Cells[rowIndex, columnIndex].SetValue(cellValue.ToString());
                    }
                    else
                    {
                        worksheet.Cells[rowIndex, columnIndex].SetValue((bool)cellValue? "Yes": "No");
                    }
                    worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// Release resources.
        /// </summary>
        public override void Cleanup()
        {
            // Drops the request and the cached command; reading ExportToExcelCommand afterwards
            // would build a new command.
            if (_request != null)
            {
                _request = null;
            }
            if (_exportToExcelCommand != null)
            {
                _exportToExcelCommand = null;
            }
            base.Cleanup();
        }

    }

}

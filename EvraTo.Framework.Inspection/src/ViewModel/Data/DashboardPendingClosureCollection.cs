/*
 * Exports the pending-closure inspection list for one vessel: the class loads rows from the vessel
 * service and offers an Excel export of a bound grid. The export command first refreshes the
 * vessel header details, then switches the thread culture to the grid's language if needed and
 * asks for a save path. It then builds a workbook with a vessel block on top, a header row and the
 * data rows, and writes it as xlsx. The culture is restored in a finally block, and a successful
 * save is reported and the file is opened. The captured culture and the lazily created header view
 * model are the state shared across these steps.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.Inspection.ViewModel.Data
{
    public class DashboardPendingClosureCollection : BaseEntityCollection<InspectionOverviewPendingClosureResponseViewModel>
    {
        /// <summary>
        /// Request passed to the service on every refresh; it is set once in the constructor and
        /// never replaced.
        /// </summary>
        private InspectionOverviewPendingClosureRequest _request;
        /// <summary>
        /// Created on the first export and reused after that; SetHeaderDetail reads its
        /// VesselDetail to fill the vessel block.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Holds the culture that SetCulture replaced, or null when nothing was changed;
        /// RestoreCulture puts it back and clears it.
        /// </summary>
        private CultureInfo cultureToRestore;
        private string _vesselName;
        private string _vesselId;
        /// <summary>
        /// Export is allowed only while this is non-blank; GetVesselHeaderDetail copies it into the
        /// header view model before each refresh.
        /// </summary>
        public string VesselId
        {
            get
            {
                return this._vesselId;
            }
            set
            {
                // Goes through the base Set helper rather than assigning the field directly.
                this.Set(() => this.VesselId, ref this._vesselId, value);
            }
        }

        #region Commands
        private RelayCommand<RadGridView> _exportToExcelCommand;
        public RelayCommand<RadGridView> ExportToExcelCommand
        {
            get
            {
                // Created on first access and cached; Cleanup drops the cache, so a later access
                // builds a new command.
                return _exportToExcelCommand ?? (_exportToExcelCommand = new RelayCommand<RadGridView>(ExportToExcel, CanExportToExcel));
            }

        }
        #endregion
        public DashboardPendingClosureCollection(INavigationContext context, InspectionOverviewPendingClosureRequest req, string vesselId) : base(context)
        {
            _request = req;
            // The refresh starts before VesselId is assigned; loading the rows depends only on
            // _request, not on VesselId.
            this.Refresh();
            this.VesselId = vesselId;
            
        }
        
        /// <summary>
        /// Loads the rows for _request and turns each response into a row view model bound to this
        /// navigation context.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            List<InspectionOverviewPendingClosureResponse> response = null;

            AddIsBusy();
            try
            {
                // A cancelled call is swallowed and leaves response null, so a cancelled refresh
                // adds nothing.
                response = await VMService.DataService.VesselServiceCoreAPI.GetIMOverviewPendingClosureDetail(_request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs even when the call throws, so the busy counter raised just above is always
                // lowered again.
                RemoveIsBusy();
            }

            // A null or empty response leaves the collection and SelectedItem unchanged.
            if (response != null && response.Any())
            {
                var data = response.Select(x => new InspectionOverviewPendingClosureResponseViewModel(x, NavigationContext)).ToList();
                // The first new row is selected before the rows are added. Rows are appended with
                // AddRange, and this method removes none.
                SelectedItem = data.FirstOrDefault();
                AddRange(new List<InspectionOverviewPendingClosureResponseViewModel>(data));
            }
            
        }
        private void GetDummyCollection()
        {
            if (true)
            {
                this.Add(new InspectionOverviewPendingClosureResponseViewModel(new InspectionOverviewPendingClosureResponse 
                {
                    InspectionType = "Port State Control",
                    OccuredDate = new DateTime(2020, 7, 1),
                    NextDueDate = new DateTime(2020, 8, 1),
                    FromLocation = "Atlantic",
                    ToLocation = "Pasific",
                    CompanyName = "Act company services",
                    DefaultInterval = 1
                }, NavigationContext, false));

                this.Add(new InspectionOverviewPendingClosureResponseViewModel(new InspectionOverviewPendingClosureResponse
                {
                    InspectionType = "Port State Control",
                    OccuredDate = new DateTime(2020, 7, 1),
                    NextDueDate = new DateTime(2020, 8, 1),
                    FromLocation = "Atlantic",
                    ToLocation = "Pasific",
                    CompanyName = "Act company services",
                    DefaultInterval = 1
                }, NavigationContext, false));

            }
        }

        /// <summary>
        /// Can-execute check for ExportToExcelCommand: it needs a grid to read columns and items
        /// from, and a vessel id for the header lookup.
        /// </summary>
        private bool CanExportToExcel(RadGridView dataGrid)
        {
            return dataGrid != null && !string.IsNullOrWhiteSpace(VesselId);
        }

        /// <summary>
        /// Runs the whole export. The header detail is awaited first because CreateWorkbook writes
        /// vessel name, IMO, type and status from it.
        /// </summary>
        private async void ExportToExcel(RadGridView dataGrid)
        {
            await this.GetVesselHeaderDetail();

            // Any change made here is undone by RestoreCulture in the finally block below.
            this.SetCulture(dataGrid);

            IWorkbookFormatProvider formatProvider = new XlsxFormatProvider();

            SaveFileDialog dialog = new SaveFileDialog();
            // Default name is the short date with slashes turned into dashes, then hour, minute
            // and second without zero padding; for example 9:05:07 gives "9-5-7".
            dialog.FileName = string.Format("Inspection_Manager_Pending_Closure_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            // The null argument formats as empty text, so the filter reads " Excel Files|*"
            // followed by the provider's first supported extension.
            dialog.Filter = string.Format("{0} Excel Files|*{1}", null, formatProvider.SupportedExtensions.First());
            try
            {
                if (dialog.ShowDialog() != DialogResult.Cancel)
                {
                    // OpenFile creates or overwrites the chosen file; the using block closes the
                    // stream even if the export throws.
                    using (Stream stream = dialog.OpenFile())
                    {
                        var workbook = this.CreateWorkbook(dataGrid);
                        formatProvider.Export(workbook, stream);
                    }
                }
                else
                {
                    // Clearing the name on cancel is what stops the success alert and
                    // Process.Start below.
                    dialog.FileName = string.Empty;
                }
            }
            finally
            {
                // Restored also when opening or writing the file throws.
                this.RestoreCulture(dataGrid);
            }
            // Reached only when no exception escaped the try block and the dialog was not
            // cancelled; the saved path is handed to Process.Start to open it.
            if (dialog != null && !string.IsNullOrEmpty(dialog.FileName))
            {
                this.VMService.DialogService.AlertOnUI(MessageType.INFO, "Data exported succesfully");
                Process.Start(dialog.FileName);
            }
        }

        /// <summary>
        /// Creates the header view model on first use with this collection's ID, points it at the
        /// current VesselId and refreshes it. The busy counter stays raised while it waits.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (this._vesselHeaderDetail == null)
            {
                this._vesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
            }
            this._vesselHeaderDetail.VesselId = this.VesselId;
            this.AddIsBusy();
            await this._vesselHeaderDetail.RefreshDetail();
            if (_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null)
            {
                // Kept unchanged when the refresh yields no detail, so an earlier name can remain.
                _vesselName = _vesselHeaderDetail.VesselDetail.Name;
            }
            this.RemoveIsBusy();
        }

        /// <summary>
        /// Only when the grid respects its localization language and that culture's name differs
        /// from the current one (ignoring case) does it swap cultures. It remembers the old one so
        /// RestoreCulture can undo the swap. Cell text later comes from ToString, so it follows the
        /// culture set here.
        /// </summary>
        private void SetCulture(RadGridView dataGrid)
        {
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo specificCulture = dataGrid.Language.GetSpecificCulture();
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, specificCulture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    this.cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = specificCulture;
                }
            }
        }

        /// <summary>
        /// Clearing the field after restoring makes a second call do nothing.
        /// </summary>
        private void RestoreCulture(RadGridView dataGrid)
        {
            if (this.cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = this.cultureToRestore;
                this.cultureToRestore = null;
            }
        }

        /// <summary>
        /// Builds the sheet layout: rows 4 to 8 hold the title and vessel block and row 10 holds
        /// the column headers. Data starts at row 10 plus startRow, and header and data are shifted
        /// right by the number of group descriptors.
        /// </summary>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook workbook = new Workbook();

            // Each named style is registered on the workbook so cells can refer to it later by
            // name in SetStyleName.
            CellStyle cellStyleForGridHeader = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            cellStyleForGridHeader = SpreadsheetHelper.SetGridHeaderRowStyle(cellStyleForGridHeader);

            CellStyle cellStyleForGridData = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            cellStyleForGridData = SpreadsheetHelper.SetGridDataRowStyle(cellStyleForGridData);

            CellStyle cellStyleForGridWrapData = workbook.Styles.Add("GridWrapDataRowStyle", CellStyleCategory.Custom, true);
            cellStyleForGridWrapData = SpreadsheetHelper.SetGridDataRowStyle(cellStyleForGridWrapData);
            // The wrap style starts as a copy of the data style. Its extra settings are batched
            // between BeginUpdate and EndUpdate.
            cellStyleForGridWrapData.BeginUpdate();
            cellStyleForGridWrapData.IsWrapped = true;
            cellStyleForGridWrapData.HorizontalAlignment = RadHorizontalAlignment.Left;
            var fontfamily = new ThemableFontFamily(new FontFamily("Arial"));
            cellStyleForGridWrapData.FontFamily = fontfamily;
            cellStyleForGridWrapData.EndUpdate();


            Worksheet worksheet = workbook.Worksheets.Add();
            worksheet.Name = "Insp. Manager Pending Closure";
            // Turns off undo history so the many cell edits below are not recorded.
            workbook.History.IsEnabled = false;
            // Only bound columns are exported, in on-screen order; other column kinds are skipped.
            var columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();

            worksheet = SpreadsheetHelper.AddImageHeader(worksheet, columns.Count);

            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);

            worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet, columns);

            // With column headers shown, the first data row moves one past the header row; with
            // startRow 1 and item 0, data lands in row 11.
            int startRow = 0;
            if (grid.ShowColumnHeaders)
            {
                this.AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                startRow = 1;
            }
            SetHeaderDetail(worksheet, startRow, 0, grid.Items, columns);
            this.AddDataRows(workbook, worksheet, startRow, grid.GroupDescriptors.Count, grid.Items, columns);

            return workbook;
        }

        /// <summary>
        /// Writes one header cell per exported column on row 10 with the header style. Example:
        /// with 2 group descriptors, column j=0 goes to cell (10, 2).
        /// </summary>
        private void AddHeaderRow(Workbook workbook,
                                    Worksheet worksheet,
                                    int numberOfGroupDescriptors,
                                    IList<GridViewBoundColumnBase> columns)
        {
            var startColumnIndex = numberOfGroupDescriptors;
            worksheet.Rows[10].SetHeight(new RowHeight(PointToPixelConverter(30.75), true)); //Configure height of row

            for (int j = 0; j < columns.Count; j++)
            {
                // A TextBlock header gives its Text, a Grid header gives a fixed label, and any
                // other header gives its ToString result.
                if (columns[j].Header is TextBlock)
                {
                    worksheet.Cells[10, startColumnIndex + j].SetValue((columns[j].Header as TextBlock).Text);
                }
                else if (columns[j].Header is Grid)
                {
                    worksheet.Cells[10, startColumnIndex + j].SetValue("PORTAL LOGIN");
                }
                else
                {
                    worksheet.Cells[10, startColumnIndex + j].SetValue(columns[j].Header.ToString());
                }
                worksheet.Cells[10, startColumnIndex + j].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Converts points to pixels at 96 pixels per inch, which is 4/3 pixels per point; for
        /// example 30.75 pt becomes 41 px and 15 pt becomes 20 px.
        /// </summary>
        private double PointToPixelConverter(double point)
        {
            return point / 0.75;
        }

        /// <summary>
        /// Fills the vessel block in columns A and B. Labels go in column 0 and values in column 1,
        /// and each value is empty when no vessel detail was loaded.
        /// </summary>
        private void SetHeaderDetail(Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            worksheet.Rows[4].SetHeight(new RowHeight(PointToPixelConverter(20.75), true)); //Configure height of row
            worksheet.Rows[5].SetHeight(new RowHeight(PointToPixelConverter(20.75), true)); //Configure height of row
            worksheet.Rows[6].SetHeight(new RowHeight(PointToPixelConverter(15), true)); //Configure height of row
            worksheet.Rows[7].SetHeight(new RowHeight(PointToPixelConverter(15.75), true)); //Configure height of row
            worksheet.Rows[8].SetHeight(new RowHeight(PointToPixelConverter(20.75), true)); //Configure height of row
            worksheet.Rows[9].SetHeight(new RowHeight(PointToPixelConverter(35.5), true)); //Configure height of row

            worksheet.Columns[0].SetWidth(new ColumnWidth(PointToPixelConverter(96.36), false)); //A

            // The title spans the first two columns of row 4.
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 1)].Merge(); //A
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 1)].SetIsBold(true);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 1)].SetFontSize(PointToPixelConverter(16));
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 1)].SetValue("Inspection Manager Pending Closure");
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 1)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 1)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 0)].Merge(); //A
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 0)].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 0)].SetValue("Vessel Name");
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            worksheet.Cells[new CellIndex(5, 1)].SetFontSize(PointToPixelConverter(9));
            worksheet.Cells[new CellIndex(5, 1)].SetValue(_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Name : "");
            worksheet.Cells[new CellIndex(5, 1)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(5, 1)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            worksheet.Cells[6, 0].SetIsBold(true);
            worksheet.Cells[6, 0].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[6, 0].SetValue("IMO Number");
            worksheet.Cells[6, 0].SetVerticalAlignment(RadVerticalAlignment.Bottom);
            worksheet.Cells[6, 0].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            worksheet.Cells[6, 1].SetIsBold(false);
            worksheet.Cells[6, 1].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[6, 1].SetValue(_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Imo : "");
            worksheet.Cells[6, 1].SetVerticalAlignment(RadVerticalAlignment.Bottom);
            worksheet.Cells[6, 1].SetHorizontalAlignment(RadHorizontalAlignment.Center);

            worksheet.Cells[7, 0].SetIsBold(true);
            worksheet.Cells[7, 0].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[7, 0].SetValue("Type");
            worksheet.Cells[7, 0].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[7, 0].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            worksheet.Cells[7, 1].SetIsBold(false);
            worksheet.Cells[7, 1].SetFontSize(PointToPixelConverter(9));
            worksheet.Cells[7, 1].SetValue(_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Type : "");
            worksheet.Cells[7, 1].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[7, 1].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            worksheet.Cells[8, 0].SetIsBold(true);
            worksheet.Cells[8, 0].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[8, 0].SetValue("Status");
            worksheet.Cells[8, 0].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[8, 0].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            worksheet.Cells[8, 1].SetIsBold(false);
            worksheet.Cells[8, 1].SetFontSize(PointToPixelConverter(9));
            worksheet.Cells[8, 1].SetValue(_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null ? _vesselHeaderDetail.VesselDetail.Status : "");
            worksheet.Cells[8, 1].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[8, 1].SetHorizontalAlignment(RadHorizontalAlignment.Left);
        }

        /// <summary>
        /// Writes one sheet row per grid item and one cell per exported column. It reads each value
        /// through the column's binding, so it matches what the grid shows.
        /// </summary>
        private void AddDataRows(Workbook workbook,
                                 Worksheet worksheet,
                                 int startRowIndex, int startColumnIndex,
                                 IList items, IList<GridViewBoundColumnBase> columns)
        {

            for (int i = 0; i < items.Count; i++)
            {
                worksheet.Rows[12+i].SetHeight(new RowHeight(PointToPixelConverter(20), true)); //Configure height of row

                for (int j = 0; j < columns.Count; j++)
                {
                    object cellValue = columns[j].GetValueForItem(items[i]);
                    // Example: with startRowIndex 1 and the third item (i=2), values go to row 13.
                    int row = startRowIndex + i + 10;
                    int column = startColumnIndex + j;

                    // A null value becomes empty text, a bool becomes "Yes" or "No", and any other
                    // value uses ToString under the current thread culture.
                    if (cellValue == null)
                        worksheet.Cells[row, column].SetValue(string.Empty);
                    else if (!cellValue.GetType().Equals(typeof(bool)))
                        worksheet.Cells[row, column].SetValue(cellValue.ToString());
                    else
                        worksheet.Cells[row, column].SetValue((bool)cellValue ? "Yes" : "No");

                    worksheet.Cells[row, column].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// Drops the cached export command before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_exportToExcelCommand != null)
            {
                _exportToExcelCommand = null;
            }
            base.Cleanup();
        }
    }
}

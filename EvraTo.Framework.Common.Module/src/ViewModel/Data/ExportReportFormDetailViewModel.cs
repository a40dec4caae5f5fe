/*
 * Exports the rows of a Telerik grid to an .xlsx file that the user picks in a save dialog, with a
 * report header block above the column headers and data. ExportToExcel switches the thread culture
 * to the grid's language when needed and cleans the form name for the suggested file name. After
 * the dialog it builds the workbook through CreateWorkbook, which writes vessel, form, component,
 * work-order and reporter lines via SetHeaderDetail, then the header row and the data rows. The
 * detail properties must be set before ExportToExcel for them to appear in the sheet. SetCulture
 * and RestoreCulture share _cultureToRestore, and after a saved export the user gets an alert and
 * the file is handed to Process.Start.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using System.Windows.Forms;
using System.Diagnostics;
using EvraTo.Framework.Resource.Helpers;
using VesselPreviewViewModel = EvraTo.Framework.Common.Module.ViewModel.VesselDashboard.VesselPreviewViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class ExportReportFormDetailViewModel : BaseViewModel
    {
        /// <summary>
        /// Holds the thread culture that SetCulture replaced, or null when nothing was switched, so
        /// RestoreCulture only undoes an actual change.
        /// </summary>
        private CultureInfo _cultureToRestore;
        /// <summary>
        /// Static, so one grid reference is shared by all instances and each constructor call
        /// replaces it.
        /// </summary>
        private static EvraTo.Framework.Resource.Controls.VGridView _dataGrid;
        /// <summary>
        /// Written into the sheet as the title line and, after cleaning, used as the suggested file
        /// name.
        /// </summary>
        private string _formName;

        /// <summary>
        /// Exports the given report form grid under the given form name.
        /// </summary>
        public ExportReportFormDetailViewModel(EvraTo.Framework.Resource.Controls.VGridView gridView, string formName)
        {
            _dataGrid = gridView;
            _formName = formName;
        }

        private VesselPreviewViewModel _vesselDetails;

        public VesselPreviewViewModel VesselDetails
        {
            get { return _vesselDetails; }
            set { Set(() => VesselDetails, ref _vesselDetails, value); }
        }

        private ComponentSearchResponseViewModel _componentDetails;

        public ComponentSearchResponseViewModel ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        private WorkOrderHeaderDetailViewModel _workOrderDetail;

        public WorkOrderHeaderDetailViewModel WorkOrderDetail
        {
            get { return _workOrderDetail; }
            set { Set(() => WorkOrderDetail, ref _workOrderDetail, value); }
        }

        private string _reportedBy;

        public string ReportedBy
        {
            get { return _reportedBy; }
            set { Set(() => ReportedBy, ref _reportedBy, value); }
        }

        private DateTime? _reportedOn;

        public DateTime? ReportedOn
        {
            get { return _reportedOn; }
            set { Set(() => ReportedOn, ref _reportedOn, value); }
        }

        public void ExportToExcel()
        {
            // Cell values are written below from ToString text, so numbers and dates are formatted
            // in the grid's culture while it is switched.
            SetCulture();

            IWorkbookFormatProvider formatProvider = null;
            formatProvider = new XlsxFormatProvider();
            //Clear any illegal character from File Name
            string formatName = _formName.Replace("<", "");
            // Strips the characters Windows rejects in file names; for example "Report: A/B?"
            // becomes "Report AB".
            formatName = formatName.Replace(">", "");
            formatName = formatName.Replace(":", "");
            formatName = formatName.Replace("\"", "");
            formatName = formatName.Replace("/", "");
            formatName = formatName.Replace("\\", "");
            formatName = formatName.Replace("|", "");
            formatName = formatName.Replace("?", "");
            formatName = formatName.Replace("*", "");

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            // Produces a name of the form "<form>_<short date> H-M-S", with "Report form" used
            // when the cleaned name is blank. The short date follows the culture set above, with
            // any "/" characters replaced by "-".
            saveFileDialog.FileName = string.Format("{0}_{1} {2}-{3}-{4}",
                string.IsNullOrWhiteSpace(formatName) ? "Report form" : formatName, DateTime.Now.ToShortDateString().Replace("/", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);

            // The filter pattern uses the first extension the format provider supports.
            saveFileDialog.Filter = string.Format("{0} Excel Files|*{1}", null, formatProvider.SupportedExtensions.First());
            // Any dialog result other than Cancel goes on to write the file.
            if (saveFileDialog.ShowDialog() != DialogResult.Cancel)
            {
                using (Stream stream = saveFileDialog.OpenFile())
                {
                    // The workbook is built only after the user confirms, and the stream is closed
                    // before the file is opened below.
                    Workbook workbook = CreateWorkbook(_dataGrid);
                    formatProvider.Export(workbook, stream);
                }
            }
            else
            {
                // Clearing the name on cancel is what skips the success alert and Process.Start
                // below.
                saveFileDialog.FileName = string.Empty;
            }

            // The culture is put back before the alert and before the file is opened, so both run
            // under the user's original culture.
            RestoreCulture();
            if (saveFileDialog != null && !string.IsNullOrEmpty(saveFileDialog.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Export to excel successfully.");
                // Hands the saved path to Process.Start, which opens the file with the application
                // associated with its extension.
                Process.Start(saveFileDialog.FileName);
            }
        }

        private void SetCulture()
        {
            // Switches only when the grid respects its localization language and that culture's
            // name differs, ignoring case, from the current one; otherwise nothing is saved and
            // RestoreCulture does nothing.
            if (_dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo cultureInfo = null;
                // GetSpecificCulture maps the grid's XML language tag to a specific culture, for
                // example a neutral "en" to a regional English culture.
                cultureInfo = _dataGrid.Language.GetSpecificCulture();
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, cultureInfo.Name, StringComparison.OrdinalIgnoreCase))
                {
                    this._cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = cultureInfo;
                }
            }
        }
        private void RestoreCulture()
        {
            if (this._cultureToRestore != null)
            {
                // Clearing the field afterwards makes a repeated call do nothing.
                Thread.CurrentThread.CurrentCulture = this._cultureToRestore;
                this._cultureToRestore = null;
            }
        }

        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            // Undo history is turned off so the bulk cell writes are not recorded.
            workbook.History.IsEnabled = false;

            // Only bound columns are exported, in on-screen display order, with hidden ones
            // removed; this list fixes the column count and order used by every later step.
            IList<GridViewBoundColumnBase> visibleColumns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            visibleColumns.RemoveAll(x => x.IsVisible == false);

            worksheet = SpreadsheetHelper.AddImageHeader(worksheet, visibleColumns.Count);
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, 0, visibleColumns.ToList());
            worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet, visibleColumns);

            // Rows 0 to 3 are left to the image header added above; the detail block starts at row
            // 4.
            var startRowIndex = 4;
            startRowIndex = SetHeaderDetail(worksheet, startRowIndex, 0, grid.Items, visibleColumns.ToList());
            // Leaves one empty row between the detail block and the grid header.
            startRowIndex++; //Blank Row

            // The header row is written only when the grid shows column headers; otherwise data
            // starts right after the blank row.
            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, worksheet, ref startRowIndex, 0, visibleColumns);
            }

            AddDataRows(workbook, worksheet, ref startRowIndex, 0, grid.Items, visibleColumns);

            return workbook;
        }

        /// <summary>
        /// Writes fixed rows and returns the index just past the block: vessel name, type and IMO
        /// on rows 4 to 6 when VesselDetails is set, the form name on row 8, then each present
        /// component, work-order, reported-by and reported-on line on the next row from 10. For
        /// example, with only component and reported-by set, these land on rows 10 and 11 and 12 is
        /// returned; CreateWorkbook then skips row 12 and writes the header on row 13.
        /// </summary>
        private int SetHeaderDetail(Worksheet worksheet, int startRowIndex, int startColumnIndex, System.Collections.IList items, IList<GridViewBoundColumnBase> columns)
        {
            if (VesselDetails != null)
            {
                // The vessel name is merged across every exported column; the type and IMO labels
                // sit in column 0 with their values merged over columns 1 and 2.
                SetCellsProperty
                    (
                        worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count - 1)],
                        VesselDetails.Name,
                        true,
                        10
                    );
                SetCellsProperty
                    (
                        worksheet.Cells[new CellIndex(5, 0)],
                        "Vessel Type",
                        true,
                        10

                    );
                SetCellsProperty
                    (
                        worksheet.Cells[new CellIndex(5, 1), new CellIndex(5, 2)],
                        VesselDetails.Type,
                        false,
                        9
                    );
                SetCellsProperty
                    (
                        worksheet.Cells[new CellIndex(6, 0)],
                        "IMO",
                        true,
                        10

                    );
                SetCellsProperty
                    (
                        worksheet.Cells[new CellIndex(6, 1), new CellIndex(6, 2)],
                        VesselDetails.Imo,
                        false,
                        9

                    );
            }

            // The form name is merged over columns 0 to 10 whatever the number of exported
            // columns.
            SetCellsProperty
                (
                    worksheet.Cells[new CellIndex(8, 0), new CellIndex(8, 10)],
                    _formName,
                    true,
                    11
                );

            var detailRowIndex = 9;
            // Parts are joined with "| "; maker and model are added only when not blank and the
            // warranty date only when present, formatted as day, abbreviated month and four-digit
            // year.
            if (ComponentDetails != null)
            {
                string result = "Component Name: " + ComponentDetails.ComponentName;
                if (!string.IsNullOrWhiteSpace(ComponentDetails.MakerName))
                {
                    result = result + "| Maker: " + ComponentDetails.MakerName;
                }

                if (!string.IsNullOrWhiteSpace(ComponentDetails.Model))
                {
                    result = result + "| Model: " + ComponentDetails.Model;
                }

                if (ComponentDetails.WarrantyDate.HasValue)
                {
                    result = result + "| Warranty Date: " + ComponentDetails.WarrantyDate.Value.ToString("dd MMM yyyy");
                }

                // Incremented before writing, so the first optional line lands on row 10 and row 9
                // stays empty.
                detailRowIndex = detailRowIndex + 1;
                SetCellsProperty
                    (
                        worksheet.Cells[new CellIndex(detailRowIndex, 0), new CellIndex(detailRowIndex, columns.Count - 1)],
                        result,
                        false,
                        9
                    );
            }

            var jobDeatil = string.Empty;
            if (WorkOrderDetail != null)
            {
                jobDeatil = "Job Name: " + WorkOrderDetail.JobName;
                if (!string.IsNullOrWhiteSpace(WorkOrderDetail.JobTypeDescription))
                {
                    jobDeatil = jobDeatil + "| Job Type: " + WorkOrderDetail.JobTypeDescription;
                }

                // The interval part is always added, whichever other optional parts are missing.
                jobDeatil = jobDeatil + "| Interval: " + WorkOrderDetail.IntervalValue.ToString() + " " + WorkOrderDetail.DueDateIntervalType;
                if (!string.IsNullOrWhiteSpace(WorkOrderDetail.WorkOrderStatus))
                {
                    jobDeatil = jobDeatil + "| WO Status: " + WorkOrderDetail.WorkOrderStatus;
                }

                // A due date equal to DateTime's minimum value, the default for an unset date, is
                // left out.
                if (WorkOrderDetail.DueDate != new DateTime(1, 1, 1))
                {
                    jobDeatil = jobDeatil + "| Current Due Date: " + WorkOrderDetail.DueDate.ToString("dd MMM yyyy");
                }

                detailRowIndex = detailRowIndex + 1;
                SetCellsProperty
                    (
                        worksheet.Cells[new CellIndex(detailRowIndex, 0), new CellIndex(detailRowIndex, columns.Count - 1)],
                        jobDeatil,
                        false,
                        9
                    );
            }

            if (!string.IsNullOrWhiteSpace(ReportedBy))
            {
                detailRowIndex = detailRowIndex + 1;
                SetCellsProperty
                    (
                        worksheet.Cells[new CellIndex(detailRowIndex, 0), new CellIndex(detailRowIndex, columns.Count - 1)],
                        "Reported By: " + ReportedBy,
                        false,
                        9
                    );
            }

            if (ReportedOn.HasValue)
            {
                // Only the date part is written, without the time of day.
                detailRowIndex = detailRowIndex + 1;
                SetCellsProperty
                    (
                        worksheet.Cells[new CellIndex(detailRowIndex, 0), new CellIndex(detailRowIndex, columns.Count - 1)],
                        "Reported On: " + ReportedOn.Value.Date.ToString("dd MMM yyyy"),
                        false,
                        9
                    );
            }

            // Moves past the last written row; the caller treats the returned index as the next
            // free row.
            detailRowIndex = detailRowIndex + 1; //Blank Row
            return detailRowIndex;
        }

        /// <summary>
        /// Merges the whole selection into one cell, applies Arial, the bold flag and left,
        /// vertically centred alignment, and converts the size from points; a null selection is
        /// ignored.
        /// </summary>
        private void SetCellsProperty(CellSelection cell, string value, bool isBold, double fontSize = 10)
        {
            if (cell != null)
            {
                ThemableFontFamily font = new ThemableFontFamily(new System.Windows.Media.FontFamily("Arial"));
                cell.SetFontFamily(font);
                cell.Merge();
                cell.SetFontSize(PointToPixelConverter(fontSize));
                cell.SetValue(value);
                cell.SetIsBold(isBold);
                cell.SetVerticalAlignment(RadVerticalAlignment.Center);
                cell.SetHorizontalAlignment(RadHorizontalAlignment.Left);
            }
        }

        /// <summary>
        /// Convert Point Unit to Pixel.
        /// </summary>
        private double PointToPixelConverter(double point)
        {
            // A pixel at 96 DPI is 0.75 point, so dividing converts points to pixels; 9 points
            // gives 12 pixels and 10 points about 13.33.
            point = point / 0.75;
            return point;
        }

        /// <summary>
        /// Add the header row to the given Worksheet.
        /// </summary>
        /// <param name="startRowIndex">Start row index.</param>
        /// <param name="headerColumnStartIndex">Header column start index.</param>
        /// <param name="columns">Data columns.</param>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, ref int startRowIndex, int headerColumnStartIndex, IList<GridViewBoundColumnBase> columns)
        {
            // 30.75 points converts to 41 pixels; the second argument marks the height as custom.
            worksheet.Rows[startRowIndex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));
            CellStyle style;
            // A style added by an earlier call is reused, and in either case SetGridHeaderRowStyle
            // then applies the header formatting to it.
            if (!workbook.Styles.Contains("GridHeaderRowStyle"))
            {
                style = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            }
            else
            {
                style = workbook.Styles.GetByName("GridHeaderRowStyle");
            }

            style = SpreadsheetHelper.SetGridHeaderRowStyle(style);

            for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
            {
                // Header text comes from a TextBlock header, else from a TextBlock that
                // FindChildByType finds inside a FrameworkElement header, else from
                // Convert.ToString, which turns a null header into an empty string.
                if (columns[columnIndex].Header is TextBlock)
                    worksheet.Cells[startRowIndex, headerColumnStartIndex + columnIndex].SetValue((columns[columnIndex].Header as TextBlock).Text);
                else if (columns[columnIndex].Header is FrameworkElement && (columns[columnIndex].Header as FrameworkElement).FindChildByType<TextBlock>() is TextBlock)
                    worksheet.Cells[startRowIndex, headerColumnStartIndex + columnIndex].SetValue((columns[columnIndex].Header as FrameworkElement).FindChildByType<TextBlock>().Text);
                else
                    worksheet.Cells[startRowIndex, headerColumnStartIndex + columnIndex].SetValue(Convert.ToString(columns[columnIndex].Header));
                worksheet.Cells[startRowIndex, headerColumnStartIndex + columnIndex].SetStyleName("GridHeaderRowStyle");
            }

            // Advances the caller's row index so the data rows start directly below the header.
            startRowIndex++;
        }

        /// <summary>
        /// Add the rows with data to the given Worksheet.
        /// </summary>
        /// <param name="startRowIndex">Start row index.</param>
        /// <param name="startColumnIndex">Start column index.</param>
        /// <param name="items">Collection of data rows to add to the worksheet.</param>
        /// <param name="columns">Data columns.</param>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, ref int startRowIndex, int startColumnIndex, System.Collections.IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Every data cell gets this style whether or not a value is written, so blank cells
            // are styled like filled ones.
            var style = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            style = SpreadsheetHelper.SetGridDataRowStyle(style);

            for (int rowIndex = 0; rowIndex < items.Count; rowIndex++)
            {
                // Each data row is 20 points high, about 26.67 pixels.
                worksheet.Rows[startRowIndex + rowIndex].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
                {
                    // Values come from each column's binding for the item; null values and nested
                    // view models are left blank, and everything else is written as its ToString
                    // text in the current thread culture.
                    object value = columns[columnIndex].GetValueForItem(items[rowIndex]);
                    if (value != null && !(value is BaseViewModel))
                    {
                        worksheet.Cells[startRowIndex + rowIndex, startColumnIndex + columnIndex].SetValue(value.ToString());
                    }

                    worksheet.Cells[startRowIndex + rowIndex, startColumnIndex + columnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }

        public override void Cleanup()
        {
            // Each nested view model is cleaned up before its reference is dropped, and the saved
            // culture is cleared as well.
            if (_vesselDetails != null)
            {
                _vesselDetails.Cleanup();
                _vesselDetails = null;
            }

            if (_componentDetails != null)
            {
                _componentDetails.Cleanup();
                _componentDetails = null;
            }
            if (_cultureToRestore != null)
            {
                _cultureToRestore = null;
            }

            if (_workOrderDetail != null)
            {
                _workOrderDetail.Cleanup();
                _workOrderDetail = null;
            }

            base.Cleanup();
        }
    }
}

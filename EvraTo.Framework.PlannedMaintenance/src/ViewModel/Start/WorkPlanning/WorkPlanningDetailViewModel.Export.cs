/*
 * Exports work-planning data in two ways: a control-of-work report rendered as PDF for one planned
 * job id, and an Excel (.xlsx) copy of a grid that the user saves and that is then opened. The PDF
 * path fetches a report definition, fills its job-id parameter, and hands it to the vessel report
 * service with a progress indicator that is attached for the call and detached afterwards. The
 * Excel path switches the thread culture to the grid's language and restores it after writing,
 * with the saved culture kept in _cultureToRestore. In between, CreateWorkbook lays out the sheet
 * from top to bottom: logo, column widths and formats, vessel details in rows 4 to 7, optional
 * group and column header rows, then the data rows.
 */
using System;
using System.IO;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Contracts.DtoClasses;
using System.Threading.Tasks;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.Model;
using EvraTo.Framework.Resource.Controls;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using System.Linq;
using System.Windows.Media;
using EvraTo.Framework.Resource.Helpers;
using System.Threading;
using Telerik.Windows.Documents.Spreadsheet.Model.DataValidation;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning
{
    public partial class WorkPlanningDetailViewModel : BaseScrollCollection<WorkPlannedDetailResponseViewModel>
    {
        /// <summary>
        /// Busy state is added first and removed in finally, so it is always balanced, even when
        /// the report is missing, the id is blank or the user cancels.
        /// </summary>
        public async Task PrintJobDetailReportAsync(string ppwId)
        {
            AddIsBusy();
            // The previous token is released before a new one is made, so only the latest print
            // request can be cancelled by closing the page.
            ReleaseCurrentCancelationToken();

            //Create a cancelation token and read it 
            var token = CreateCurrentCancelationToken();

            try
            {
                // The report is looked up by the file-name key of the control-of-work entry; a
                // null result skips the export but still runs the finally block.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.ControlOfWork), token); ;

                if (reportRequest != null && !String.IsNullOrWhiteSpace(ppwId))
                {
                    // The format is forced to PDF whatever the stored definition says.
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    foreach (var reportLightReportParameter in reportRequest.ReportParameters)
                    {
                        // Matching uses Contains, so any parameter whose name includes "@PPW_ID"
                        // receives the id, and a report with no such parameter is exported with
                        // that parameter left unset.
                        if( reportLightReportParameter.ParameterName.Contains("@PPW_ID"))
                        {
                            reportLightReportParameter.ValueToSet = new List<object>() { ppwId };
                        }
                    }

                    // The indicator must exist before the export call because Progress is passed
                    // into it.
                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
            }
            catch (OperationCanceledException)
            {
                // Cancellation has been called by the user by closing the page ...
            }
            finally
            {
                // CleanupProgess is also run by the ProgressComplete handler; the null check lets
                // it run twice without harm.
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// Only creates and subscribes when no indicator exists, so repeated calls never attach the
        /// handler twice.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Unsubscribing before nulling the field stops the old indicator from calling back into
        /// this view model.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        #region Export to Excel

        /// <summary>
        /// Export is allowed for any non-null grid, whatever its contents.
        /// </summary>
        private bool CanExportToExcel(VGridView dataGrid)
        {
            if (dataGrid != null)
                return true;

            return false;
        }

        /// <summary>
        /// Culture is switched before the workbook is built, so dates and numbers are formatted in
        /// the grid's language. It is restored after the dialog whether the user saved or
        /// cancelled.
        /// </summary>
        private void ExportToExcel(VGridView dataGrid)
        {
            SetCulture(dataGrid);

            IWorkbookFormatProvider provider = new XlsxFormatProvider();

            // The default name joins the short date string, with slashes and backslashes turned
            // into dashes, and the time without zero padding; for example, 9:05:07 gives "...
            // 9-5-7". The filter reads " Excel Files|*" plus the provider's first supported
            // extension.
            var dialog =
                new System.Windows.Forms.SaveFileDialog()
                {
                    FileName =
                        string.Format("Control Of Work_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second),
                    Filter = string.Format("{0} Excel Files|*{1}", "", provider.SupportedExtensions.First())
                };

            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
            {
                using (Stream stream = dialog.OpenFile())
                {
                    Workbook workbook = this.CreateWorkbook(dataGrid);
                    provider.Export(workbook, stream);
                }
            }
            else
            {
                // Clearing the name on cancel is what makes the check below skip the success alert
                // and the file launch.
                dialog.FileName = string.Empty;
            }

            RestoreCulture(dataGrid);

            if (dialog != null && !string.IsNullOrEmpty(dialog.FileName))
            {
                // The file is opened with the shell's default program for its extension once the
                // success alert has been shown.
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported succesfully");

                // View the Excel file
                Process.Start(dialog.FileName);
            }
        }
        /// <summary>
        /// Same rule as CanExportToExcel: any non-null grid can be exported.
        /// </summary>
        private bool CanExportJobHistoryToExcel(VGridView dataGrid)
        {
            if (dataGrid != null)
                return true;

            return false;
        }

        /// <summary>
        /// Follows the same steps as ExportToExcel and builds the same workbook layout; only the
        /// default file-name prefix differs.
        /// </summary>
        private void ExportJobHistoryToExcel(VGridView dataGrid)
        {
            SetCulture(dataGrid);

            IWorkbookFormatProvider provider = new XlsxFormatProvider();

            var dialog =
                new System.Windows.Forms.SaveFileDialog()
                {
                    FileName =
                        string.Format("Control Of Work_History_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second),
                    Filter = string.Format("{0} Excel Files|*{1}", "", provider.SupportedExtensions.First())
                };

            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
            {
                using (Stream stream = dialog.OpenFile())
                {
                    Workbook workbook = this.CreateWorkbook(dataGrid);
                    provider.Export(workbook, stream);
                }
            }
            else
            {
                dialog.FileName = string.Empty;
            }

            RestoreCulture(dataGrid);


            if (dialog != null && !string.IsNullOrEmpty(dialog.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Data exported succesfully");
                // View the Excel file
                Process.Start(dialog.FileName);
            }
        }
        /// <summary>
        /// The thread culture changes only when the grid respects its localization language and
        /// that culture's name differs from the current one, ignoring case. Otherwise
        /// _cultureToRestore stays null and RestoreCulture does nothing.
        /// </summary>
        private void SetCulture(VGridView dataGrid)
        {
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                var cultureInfo = dataGrid.Language.GetSpecificCulture();
                if (!string.Equals(Thread.CurrentThread.CurrentCulture.Name, cultureInfo.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = cultureInfo;
                }
            }
        }

        /// <summary>
        /// The grid argument is not read; the field alone decides whether a culture is put back,
        /// and clearing it makes a second call harmless.
        /// </summary>
        private void RestoreCulture(VGridView dataGrid)
        {
            if (_cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }
        /// <summary>
        /// The workbook is built in a fixed order because each helper writes at fixed rows: the
        /// logo and vessel details fill the rows above 7, so grid content starts at row 7 when
        /// headers are hidden and at row 9 when they are shown.
        /// </summary>
        private Workbook CreateWorkbook(VGridView grid)
        {
            Workbook workbook = new Workbook();
            // Undo history is switched off below because nothing here needs undo and every cell
            // edit would otherwise be recorded.
            Worksheet worksheet = workbook.Worksheets.Add();

            //Turn off history
            workbook.History.IsEnabled = false;

            //Get all the exportable columns
            var columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).Where(c =>c.Header.ToString() != "LINKS" && c.Header.ToString() != "REVIEW" ).ToList();

            //Add logo in excel sheet
            worksheet = SpreadsheetHelper.AddImageHeader(worksheet, columns.Count);

            //Set column width
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);

            //Set the column format
            worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet,  columns);

            // This starting value is overwritten before use; data placement depends only on the
            // assignments that follow.
            int rowIndex = 4;

              // Rows 7, 8 and 9 are used below whether or not vessel details were written, so
              // missing details leave blank rows rather than moving the grid up.
              SetHeaderDetail(worksheet, columns);
                rowIndex = 7  ;


            //If showing data grid headers then add them
            if (grid.ShowColumnHeaders)
            {
                //Add Group Headers
                AddGroupHeaderRow(workbook, worksheet, rowIndex, 2, this.GetGroupHeaderDetails(grid, columns));
                // Group headers start at column 2 of row 7, and column headers go in row 8.
                rowIndex = 8;
                //Add main headers
                AddHeaderRow(workbook, worksheet, rowIndex, columns);
                //Update starting row for data
                rowIndex = 9;
            }

                //Add data
                AddDataRows(workbook, worksheet, rowIndex, 0, grid.Items, columns);

            return workbook;
        }


        /// <summary>
        /// Writes nothing unless both the header and its vessel detail are set. Row 4 merges the
        /// vessel name across columns 0 to columns.Count, one cell wider than the exported columns.
        /// Rows 5 and 6 put a bold label in merged columns 0 to 1 and the value in merged columns 2
        /// to Count-1. Row 7 holds single cells: the labels Built and Age in columns 0 and 4, and
        /// their values in columns 1 and 5.
        /// </summary>
        private void SetHeaderDetail(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null)
            {
                worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count)].Merge();
                worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count)].SetIsBold(true);
                worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count)].SetFontSize(PointToPixelConverter(11));
                worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count)].SetValue(VesselHeaderDetail.VesselDetail.Name);
                worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 1)].Merge();
                worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 1)].SetIsBold(true);
                worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 1)].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 1)].SetValue("Vessel Type");
                worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 1)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 1)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                worksheet.Cells[new CellIndex(5, 2), new CellIndex(5, columns.Count - 1)].Merge();
                worksheet.Cells[new CellIndex(5, 2), new CellIndex(5, columns.Count - 1)].SetIsBold(false);
                worksheet.Cells[new CellIndex(5, 2), new CellIndex(5, columns.Count - 1)].SetFontSize(10);
                // A null type or IMO becomes an empty string, so the merged cell is still written
                // and styled.
                worksheet.Cells[new CellIndex(5, 2), new CellIndex(5, columns.Count - 1)].SetValue(VesselHeaderDetail.VesselDetail.Type != null ? VesselHeaderDetail.VesselDetail.Type : "");
                worksheet.Cells[new CellIndex(5, 2), new CellIndex(5, columns.Count - 1)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(5, 2), new CellIndex(5, columns.Count - 1)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 1)].Merge();
                worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 1)].SetIsBold(true);
                worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 1)].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 1)].SetValue("IMO");
                worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 1)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 1)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                worksheet.Cells[new CellIndex(6, 2), new CellIndex(6, columns.Count - 1)].Merge();
                worksheet.Cells[new CellIndex(6, 2), new CellIndex(6, columns.Count - 1)].SetIsBold(false);
                worksheet.Cells[new CellIndex(6, 2), new CellIndex(6, columns.Count - 1)].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[new CellIndex(6, 2), new CellIndex(6, columns.Count - 1)].SetValue(VesselHeaderDetail.VesselDetail.Imo != null ? VesselHeaderDetail.VesselDetail.Imo : "");
                worksheet.Cells[new CellIndex(6, 2), new CellIndex(6, columns.Count - 1)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(6, 2), new CellIndex(6, columns.Count - 1)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                worksheet.Cells[new CellIndex(7, 0)].SetIsBold(true);
                worksheet.Cells[new CellIndex(7, 0)].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[new CellIndex(7, 0)].SetValue("Built");
                worksheet.Cells[new CellIndex(7, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(7, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                worksheet.Cells[new CellIndex(7, 1)].SetFontSize(PointToPixelConverter(10));
                // The "d" format gives the short date pattern of the current thread culture, which
                // SetCulture may have switched to the grid's language.
                worksheet.Cells[new CellIndex(7, 1)].SetValue($"{VesselHeaderDetail.VesselDetail.VesselBuiltDate:d}");
                worksheet.Cells[new CellIndex(7, 1)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(7, 1)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                worksheet.Cells[new CellIndex(7, 4)].SetIsBold(true);
                worksheet.Cells[new CellIndex(7, 4)].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[new CellIndex(7, 4)].SetValue("Age");
                worksheet.Cells[new CellIndex(7, 4)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(7, 4)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                worksheet.Cells[new CellIndex(7, 5)].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[new CellIndex(7, 5)].SetValue(VesselHeaderDetail.VesselDetail.VesselAge);
                worksheet.Cells[new CellIndex(7, 5)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(7, 5)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            }
        }

        /// <summary>
        /// Returns null when the grid has no column groups, which AddGroupHeaderRow treats as
        /// nothing to draw. Otherwise each group name maps to its header text and the number of
        /// exported columns in that group; for example, three columns in group "A" with header
        /// "Engine" give "A" → ("Engine", 3). Columns with a blank group name are left out. Every
        /// remaining group name must exist in ColumnGroups, or the dictionary indexer throws.
        /// </summary>
        private Dictionary<string, Tuple<string, int>> GetGroupHeaderDetails(VGridView grid, IList<GridViewBoundColumnBase> columns)
        {
            Dictionary<string, Tuple<string, int>> groups = null;

            if (grid.ColumnGroups != null && grid.ColumnGroups.Count > 0)
            {
                //Get a groups and their names
                Dictionary<string, object> headerByGroupName = grid.ColumnGroups.ToDictionary(obj => obj.Name, obj => obj.Header);

                //Get groups and header count
                groups = columns
                    .GroupBy(obj => obj.ColumnGroupName)
                    .Where(obj => !string.IsNullOrWhiteSpace(obj.Key))
                    .ToDictionary(obj => obj.Key, obj => new Tuple<string, int>(headerByGroupName[obj.Key].ToString(), obj.ToList().Count));
            }

            return groups;
        }

        /// <summary>
        /// Each group fills a merged block as wide as its column count. The blocks are placed next
        /// to each other in the dictionary's enumeration order, starting at startColumnIndex. For
        /// example, with a start of 2, a group of 3 spans columns 2 to 4, and the next group starts
        /// at 5.
        /// </summary>
        private void AddGroupHeaderRow(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, Dictionary<string, Tuple<string, int>> groups)
        {
            if (groups != null && groups.Count > 0)
            {
                // The height is given in points, converted to pixels, and marked as custom so it
                // stays as set.
                worksheet.Rows[startRowIndex].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));

                //Get/create style
                CellStyle gridHeaderStyle;
                // The named style is reused when it already exists, since adding a name that is
                // already in the collection would conflict; its settings are reapplied either way.
                if (!workbook.Styles.Contains("GridHeaderRowStyle"))
                {
                    gridHeaderStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom);
                }
                else
                {
                    gridHeaderStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
                }

                gridHeaderStyle = SpreadsheetHelper.SetGridHeaderRowStyle(gridHeaderStyle);

                // Thin black left and right borders mark where one group ends and the next begins.
                CellBorder gridHeaderStyleCellBorder = new CellBorder(CellBorderStyle.Thin, new ThemableColor(Color.FromArgb(255, 0, 0, 0)));
                gridHeaderStyle.LeftBorder = gridHeaderStyleCellBorder;
                gridHeaderStyle.RightBorder = gridHeaderStyleCellBorder;

                CellIndex startIndex;
                CellIndex endIndex;

                //Add the group headers
                foreach (var group in groups)
                {
                    //Create new Index
                    startIndex = new CellIndex(startRowIndex, startColumnIndex);
                    // The compound assignment moves startColumnIndex to the group's last column,
                    // and the increment after the merge then moves it one more to the next free
                    // column; a count of 1 gives a single cell.
                    endIndex = new CellIndex(startRowIndex, startColumnIndex += (group.Value.Item2 - 1));

                    //Set group header value 
                    worksheet.Cells[startIndex, endIndex].SetValue(group.Value.Item1);

                    //Set board style around main header
                    worksheet.Cells[startIndex, endIndex].SetStyleName("GridHeaderRowStyle");

                    //set text font and size
                    worksheet.Cells[startIndex, endIndex].SetFontSize(PointToPixelConverter(11));

                    //Group cell(s)
                    worksheet.Cells[startIndex, endIndex].Merge();

                    //Update column index
                    startColumnIndex += 1;
                }
            }
        }

        #endregion
    }
}

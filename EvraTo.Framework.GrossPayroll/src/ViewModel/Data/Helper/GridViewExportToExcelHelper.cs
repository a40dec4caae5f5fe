/*
 * Builds a Telerik spreadsheet Workbook that copies a grid on screen, ready to be saved as an
 * Excel file. CreateWorkbook picks the visible bound columns in display order and writes client,
 * pay period and status into zero-based rows 1 to 3 of the first two columns. From row 5 down it
 * then lays out an optional group header row, a header row, one row per item and a footer row. A
 * single row counter is passed by ref through the row writers: the header writers move it past the
 * rows they add, while the data writer leaves it at the first data row, so the footer writer
 * places the footer at that row plus the item count. Three cell styles are registered by name on
 * the workbook and applied to cells by that name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Start;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data.Helper
{
    /// <summary>
    /// Contains helper methods for exporting a grid view to Excel.
    /// </summary>
    public static class GridViewExportToExcelHelper
    {
        /// <summary>
        /// Creates the work book.
        /// </summary>
        /// <param name="request">The grid view export to excel request.</param>
        /// <returns>WorkBook</returns>
        public static Workbook CreateWorkbook(GridViewExportToExcelRequest request)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            // Turning history off stops each cell edit below from being recorded as an undoable
            // step.
            workbook.History.IsEnabled = false;

            // Only visible columns derived from GridViewBoundColumnBase are exported, sorted by
            // DisplayIndex so the sheet follows the order the user sees; position i in this list
            // becomes sheet column i in every row written later.
            IList<GridViewBoundColumnBase> columns = request.VGrid.Columns
                .OfType<GridViewBoundColumnBase>()
                .Where(c => c.IsVisible)
                .OrderBy(c => c.DisplayIndex)
                .ToList<GridViewBoundColumnBase>();

            // The ERR column is matched whether its header is a TextBlock or a plain string
            // reading "ERR", and only the first match is removed.
            GridViewBoundColumnBase errorColumn = columns.FirstOrDefault(x =>
                x.Header is TextBlock ? ((TextBlock)x.Header).Text == "ERR" :
                x.Header is string ? x.Header.ToString() == "ERR" : false);

            if (errorColumn != null)
            {
                columns.Remove(errorColumn);
            }

            // The CT column is matched only when its header is a TextBlock, so a plain string
            // header "CT" stays in the export.
            GridViewBoundColumnBase ctColumn = columns.FirstOrDefault(x => x.Header is TextBlock ? ((TextBlock)x.Header).Text == "CT" : false);
            if (ctColumn != null)
            {
                columns.Remove(ctColumn);
            }

            //Set the width of the columns
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, 0, columns);

            //Set the data type of the Individual columns
            worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet, columns);

            //Set the width of the first two columns
            worksheet.Columns[0].SetWidth(new ColumnWidth(PointToPixelConverter(100), false));
            // These fixed widths are set after SetWidthOfColumns and replace what it set for
            // columns 0 and 1, which also hold the metadata labels and values; 150 points becomes
            // 200 pixels through PointToPixelConverter.
            worksheet.Columns[1].SetWidth(new ColumnWidth(PointToPixelConverter(150), false));

            // Setting Client Name, Payperiod, Status.
            worksheet.Cells[1, 0].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            worksheet.Cells[1, 0].SetIsBold(true);
            worksheet.Cells[1, 0].SetValue("Client Name");
            worksheet.Cells[1, 1].SetIsWrapped(false);
            worksheet.Cells[1, 1].SetValue(request.ClientName);

            worksheet.Cells[2, 0].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            worksheet.Cells[2, 0].SetIsBold(true);
            worksheet.Cells[2, 0].SetValue("Pay Period");
            worksheet.Cells[2, 1].SetIsWrapped(false);
            // TransactionDate must be set, because Value on a null DateTime? throws
            // InvalidOperationException; "MMM yy" gives the abbreviated month and two-digit year
            // in the current culture.
            worksheet.Cells[2, 1].SetValue(request.TransactionDate.Value.ToString("MMM yy"));

            worksheet.Cells[3, 0].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            worksheet.Cells[3, 0].SetIsBold(true);
            worksheet.Cells[3, 0].SetValue("Status");
            worksheet.Cells[3, 1].SetIsWrapped(false);
            // StatusId is turned into a PayrollStatus item name by EnumsHelper, parsed into the
            // enum, and written as that member's description instead of the raw id.
            worksheet.Cells[3, 1].SetValue(EnumsHelper.GetDescription((PayrollStatus)(Enum.Parse(typeof(PayrollStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PayrollStatus), request.StatusId)))));

            // Row 4 stays blank below the metadata and grid content starts at row 5. Example: a
            // group row and a header row take rows 5 and 6, so data starts at row 7; 10 items fill
            // rows 7 to 16 and the footer goes to row 17.
            int headerStartIndex = 5;
            if (request.VGrid.ShowColumnHeaders)
            {
                // When ShowColumnHeaders is false neither header row is written and data starts at
                // row 5. Groups are computed from the filtered column list, so group widths match
                // the exported columns.
                AddGroupHeaderRow(workbook, worksheet, ref headerStartIndex, 0, GetGroupHeaderDetails(request.VGrid, columns));
                AddHeaderRow(workbook, worksheet, ref headerStartIndex, 0, columns);
            }

            //Add data rows
            AddDataRows(workbook, worksheet, ref headerStartIndex, 0, request.VGrid.Items, columns);

            //Set Footer Rows
            SetFooterRows(workbook, worksheet, ref headerStartIndex, request.VGrid.Items, columns);

            return workbook;
        }

        /// <summary>
        /// Adds the header row.
        /// </summary>
        /// <param name="workbook">The workbook.</param>
        /// <param name="worksheet">The worksheet.</param>
        /// <param name="startRowIndex">Start index of the row.</param>
        /// <param name="headerColumnStartIndex">Start index of the header column.</param>
        /// <param name="columns">The columns.</param>
        private static void AddHeaderRow(Workbook workbook, Worksheet worksheet, ref int startRowIndex, int headerColumnStartIndex, IList<GridViewBoundColumnBase> columns)
        {
            //Increase the Height of the Row
            worksheet.Rows[startRowIndex].SetHeight(new RowHeight(SpreadsheetHelper.PointToPixelConverter(30.75), true));

            //Apply Style Definition
            CellStyle gridHeaderRowStyle;
            // The header style is shared by name with AddGroupHeaderRow, which may already have
            // added it, so it is looked up instead of added twice; the styling helper is reapplied
            // whichever branch ran.
            if (!workbook.Styles.Contains("GridHeaderRowStyle"))
            {
                gridHeaderRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Default, true);
            }
            else
            {
                gridHeaderRowStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
            }

            gridHeaderRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(gridHeaderRowStyle);

            for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
            {
                // Header text comes from a TextBlock header, else from the first TextBlock found
                // inside a FrameworkElement header, else from the header's ToString, so templated
                // headers still export as readable text.
                if (columns[columnIndex].Header is TextBlock)
                {
                    worksheet.Cells[startRowIndex, headerColumnStartIndex + columnIndex].SetValue((columns[columnIndex].Header as TextBlock).Text);
                }
                else if (columns[columnIndex].Header is FrameworkElement && (columns[columnIndex].Header as FrameworkElement).FindChildByType<TextBlock>() != null)
                {
                    worksheet.Cells[startRowIndex, headerColumnStartIndex + columnIndex].SetValue((columns[columnIndex].Header as FrameworkElement).FindChildByType<TextBlock>().Text);
                }
                else
                {
                    worksheet.Cells[startRowIndex, headerColumnStartIndex + columnIndex].SetValue(columns[columnIndex].Header.ToString());
                }

                worksheet.Cells[startRowIndex, headerColumnStartIndex + columnIndex].SetStyleName("GridHeaderRowStyle");
            }

            // Moves the shared row counter past the header row so the data rows start below it.
            startRowIndex++;
        }

        /// <summary>
        /// Adds the group header row.
        /// </summary>
        /// <param name="workbook">The workbook.</param>
        /// <param name="worksheet">The worksheet.</param>
        /// <param name="startRowIndex">Start index of the row.</param>
        /// <param name="startColumnIndex">Start index of the column.</param>
        /// <param name="groups">The groups.</param>
        private static void AddGroupHeaderRow(Workbook workbook, Worksheet worksheet, ref int startRowIndex, int startColumnIndex, Dictionary<string, Tuple<string, int>> groups)
        {
            // With no groups nothing is written and the counter is not advanced, so the header row
            // takes this row instead.
            if (groups != null && groups.Count > 0)
            {
                //Increase the Height of the Row
                worksheet.Rows[startRowIndex].SetHeight(new RowHeight(SpreadsheetHelper.PointToPixelConverter(30.75), true));

                //Apply Style Definition
                CellStyle gridHeaderRowStyle;
                if (!workbook.Styles.Contains("GridHeaderRowStyle"))
                {
                    gridHeaderRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Default, true);
                }
                else
                {
                    gridHeaderRowStyle = workbook.Styles.GetByName("GridHeaderRowStyle");
                }

                gridHeaderRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(gridHeaderRowStyle);

                // Groups are laid out left to right in dictionary order and are assumed to be
                // contiguous. Entries with an empty caption stand for ungrouped columns and are
                // skipped without a merge.
                foreach (var item in groups)
                {
                    if (string.IsNullOrEmpty(item.Value.Item1))
                    {
                        startColumnIndex += item.Value.Item2;
                        continue;
                    }
                    CellIndex startCell = new CellIndex(startRowIndex, startColumnIndex);
                    // The assignment inside the index moves startColumnIndex to the group's last
                    // column, and the increment after the merge steps to the first column after
                    // the group. Example: a blank entry of width 2 then a group of width 3 skips
                    // columns 0 and 1, merges 2 to 4 and leaves the index at 5.
                    CellIndex endCell = new CellIndex(startRowIndex, (startColumnIndex = startColumnIndex + (item.Value.Item2 - 1)));

                    worksheet.Cells[startCell, endCell].SetValue(item.Value.Item1);
                    worksheet.Cells[startCell, endCell].SetStyleName("GridHeaderRowStyle");
                    worksheet.Cells[startCell, endCell].SetFontSize(SpreadsheetHelper.PointToPixelConverter(11));
                    worksheet.Cells[startCell, endCell].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                    worksheet.Cells[startCell, endCell].Merge();

                    startColumnIndex++;
                }

                startRowIndex++;
            }
        }

        /// <summary>
        /// Adds the data rows.
        /// </summary>
        /// <param name="workbook">The workbook.</param>
        /// <param name="worksheet">The worksheet.</param>
        /// <param name="startRowIndex">Start index of the row.</param>
        /// <param name="startColumnIndex">Start index of the column.</param>
        /// <param name="items">The items.</param>
        /// <param name="columns">The columns.</param>
        private static void AddDataRows(Workbook workbook, Worksheet worksheet, ref int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Unlike the header style there is no existence check here; each call adds
            // GridDataRowStyle to the workbook.
            CellStyle gridDataRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Default, true);
            gridDataRowStyle = SpreadsheetHelper.SetGridDataRowStyle(gridDataRowStyle);
            // Rows go at startRowIndex plus the item index and startRowIndex itself is not
            // changed, which is why SetFooterRows adds items.Count to it.
            for (int rowIndex = 0; rowIndex < items.Count; rowIndex++)
            {
                //Increase the height of data rows
                worksheet.Rows[startRowIndex + rowIndex].SetHeight(new RowHeight(SpreadsheetHelper.PointToPixelConverter(20), true));
                for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
                {
                    // GetValueForItem gives the column's bound value for this item; a null value
                    // leaves the cell empty, but the cell still gets the data row style below.
                    object cellValue = columns[columnIndex].GetValueForItem(items[rowIndex]);
                    int valueRowIndex = startRowIndex + rowIndex;
                    int valueColumnIndex = startColumnIndex + columnIndex;

                    if (cellValue != null)
                    {
                        // BaseViewModel values are not written by this branch; such a value only
                        // gets content if it is a DeductionGenericColumn, handled below.
                        if (!(cellValue is BaseViewModel))
                        {
                            if (columns[columnIndex].DataType == typeof(decimal?) || columns[columnIndex].DataType == typeof(decimal))
                            {
                                double convertedValue = 0;
                                // Decimals pass through their string form to double and are
                                // rounded to two places with thousands separators, so 1234.567 is
                                // stored as 1234.57 and shown as 1,234.57.
                                convertedValue = Math.Round(Convert.ToDouble(cellValue.ToString()), 2);
                                worksheet.Cells[valueRowIndex, valueColumnIndex].SetFormat(new Telerik.Windows.Documents.Spreadsheet.Model.CellValueFormat("#,##0.00"));
                                worksheet.Cells[valueRowIndex, valueColumnIndex].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Right);
                                worksheet.Cells[valueRowIndex, valueColumnIndex].SetValue(convertedValue);
                            }
                            else
                            {
                                worksheet.Cells[valueRowIndex, valueColumnIndex].SetValue(cellValue.ToString());
                            }
                        }

                        // A DeductionGenericColumn is written as its Amount, with a null Amount
                        // written as 0, in the same two-decimal format and replacing anything the
                        // branch above set.
                        if (cellValue is DeductionGenericColumn)
                        {
                            double convertedValue = 0;
                            convertedValue = Math.Round(Convert.ToDouble(((DeductionGenericColumn)cellValue).Amount.GetValueOrDefault()), 2);
                            worksheet.Cells[valueRowIndex, valueColumnIndex].SetFormat(new Telerik.Windows.Documents.Spreadsheet.Model.CellValueFormat("#,##0.00"));
                            worksheet.Cells[valueRowIndex, valueColumnIndex].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Right);
                            worksheet.Cells[valueRowIndex, valueColumnIndex].SetValue(convertedValue);
                        }
                    }

                    worksheet.Cells[valueRowIndex, valueColumnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// Sets the footer rows.
        /// </summary>
        /// <param name="workbook">The workbook.</param>
        /// <param name="worksheet">The worksheet.</param>
        /// <param name="startRowIndex">Start index of the row.</param>
        /// <param name="items">The items.</param>
        /// <param name="columns">The columns.</param>
        private static void SetFooterRows(Workbook workbook, Worksheet worksheet, ref int startRowIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            // As with the data style, GridNumericFooterStyle is added with no existence check.
            CellStyle gridHeaderFooterStyle = workbook.Styles.Add("GridNumericFooterStyle", CellStyleCategory.Default, true);
            gridHeaderFooterStyle = SpreadsheetHelper.SetFooterStyle(gridHeaderFooterStyle);

            // The footer row is the row right after the last data row, or startRowIndex itself
            // when there are no items; every column's footer cell is styled and right-aligned even
            // when the column has no footer.
            for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
            {
                worksheet.Cells[startRowIndex + items.Count, columnIndex].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[startRowIndex + items.Count, columnIndex].SetStyleName("GridNumericFooterStyle");
                worksheet.Cells[startRowIndex + items.Count, columnIndex].SetHorizontalAlignment(RadHorizontalAlignment.Right);

                if (columns[columnIndex] != null && columns[columnIndex].Footer != null)
                {
                    if (columns[columnIndex].Footer is string)
                    {
                        decimal outvalue;
                        // A string footer that parses as a decimal is written as a rounded number
                        // in the #,##0.00 format; any other string is written as text.
                        if (columns[columnIndex].Footer is string && decimal.TryParse((string)columns[columnIndex].Footer, out outvalue))
                        {
                            double convertedValue = 0;
                            convertedValue = Math.Round(Convert.ToDouble(outvalue.ToString()), 2);
                            worksheet.Cells[startRowIndex + items.Count, columnIndex].SetFormat(new Telerik.Windows.Documents.Spreadsheet.Model.CellValueFormat("#,##0.00"));
                            worksheet.Cells[startRowIndex + items.Count, columnIndex].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Right);
                            worksheet.Cells[startRowIndex + items.Count, columnIndex].SetValue(convertedValue);
                        }
                        else
                        {
                            worksheet.Cells[startRowIndex + items.Count, columnIndex].SetValue(columns[columnIndex].Footer.ToString());
                        }
                    }
                    else if (((TextBlock)(((ContentControl)columns[columnIndex].Footer).Content)) != null)
                    {
                        // Any other footer is read as a ContentControl whose Content is a
                        // TextBlock, and that text is converted to a double rounded to two places.
                        double convertedValue = 0;
                        convertedValue = Math.Round(Convert.ToDouble(((TextBlock)(((ContentControl)columns[columnIndex].Footer).Content)).Text.ToString()), 2);
                        worksheet.Cells[startRowIndex + items.Count, columnIndex].SetFormat(new Telerik.Windows.Documents.Spreadsheet.Model.CellValueFormat("#,##0.00"));
                        worksheet.Cells[startRowIndex + items.Count, columnIndex].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Right);
                        worksheet.Cells[startRowIndex + items.Count, columnIndex].SetValue(convertedValue);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the group header details.
        /// </summary>
        /// <param name="grid">The grid.</param>
        /// <param name="columns">The columns.</param>
        /// <returns></returns>
        private static Dictionary<string, Tuple<string, int>> GetGroupHeaderDetails(RadGridView grid, IList<GridViewBoundColumnBase> columns)
        {
            // An empty dictionary is returned when the grid defines no column groups, and
            // AddGroupHeaderRow then writes nothing.
            Dictionary<string, Tuple<string, int>> groups = new Dictionary<string, Tuple<string, int>>();
            if (grid.ColumnGroups != null && grid.ColumnGroups.Count > 0)
            {
                // Maps each column group's Name to its Header so a caption can be found from a
                // column's ColumnGroupName.
                Dictionary<string, object> gridColumnGroupDetails = grid.ColumnGroups.ToDictionary(obj => obj.Name, obj => obj.Header);

                // GroupBy keeps groups in order of first appearance and columns with no group name
                // are left out; a group's width is its column count, so its columns are expected
                // to sit next to each other.
                var columnsGroupedData = columns.GroupBy(obj => obj.ColumnGroupName).Where(obj => !string.IsNullOrEmpty(obj.Key));

                if (columnsGroupedData != null && columnsGroupedData.Any())
                {
                    // Example: ungrouped columns 0 and 1, group Pay at 2 to 4 and group Tax at 5
                    // give a blank entry of width 2, Pay of width 3, then Tax of width 1, with no
                    // blank before Tax since its first index equals nextColumnIndex.
                    int nextColumnIndex = 0;
                    foreach (var item in columnsGroupedData)
                    {
                        if (item != null)
                        {
                            // Ungrouped columns before this group get an entry with an empty caption.
                            int firstColumnIndex = columns.IndexOf(item.First());
                            if (firstColumnIndex > nextColumnIndex)
                            {
                                // Blank entries are keyed by a new GUID so several gaps never
                                // collide with each other or with group captions.
                                groups.Add(Guid.NewGuid().ToString(), new Tuple<string, int>(string.Empty, firstColumnIndex - nextColumnIndex));
                            }

                            // Columns after the last group get no entry, so the group row simply
                            // ends at the last grouped column.
                            nextColumnIndex = firstColumnIndex + item.Count();
                            string groupHeaderName = gridColumnGroupDetails.Any(x => x.Key == item.Key) && gridColumnGroupDetails.Where(x => x.Key == item.Key).FirstOrDefault().Value != null ? gridColumnGroupDetails.Where(x => x.Key == item.Key).FirstOrDefault().Value.ToString() : "";

                            // A missing or blank group header falls back to the group name, and
                            // that caption is also the dictionary key.
                            groupHeaderName = string.IsNullOrWhiteSpace(groupHeaderName) ? item.Key : groupHeaderName;

                            groups.Add(!string.IsNullOrEmpty(item.Key) ? groupHeaderName : string.Empty, new Tuple<string, int>(!string.IsNullOrEmpty(item.Key) ? groupHeaderName : string.Empty, item.Count()));
                        }
                    }
                }
            }

            return groups;
        }

        /// <summary>
        /// Converts Pts to Pxs
        /// </summary>
        /// <param name="point">The point.</param>
        /// <returns></returns>
        private static double PointToPixelConverter(double point)
        {
            // One pixel is 0.75 point at 96 pixels per inch, so 100 points gives about 133.33
            // pixels.
            return point / 0.75;
        }
    }
}

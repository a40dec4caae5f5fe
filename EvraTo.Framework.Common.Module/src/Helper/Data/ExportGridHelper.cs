/*
 * Builds a Telerik spreadsheet Workbook from a RadGridView. The sheet has a title merged across
 * the top three rows, an optional column-header row in sheet row 3, and the grid's current items
 * below it. The CreateWorkbook overloads differ only in how they pick the column list. All of them
 * then run the same sequence: column widths, per-column formatting, header row, data rows.
 * AddHeaderRow and AddDataRows each register one named cell style, and every overload builds a
 * fresh Workbook before calling them, so each name is added once per workbook. Position j in the
 * column list is sheet column j throughout, which keeps formats, headers and values aligned.
 */
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Framework.Resource.Helpers;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace EvraTo.Framework.Common.Module.Helper.Data
{
    /// This class is used to export RadGridView with a file title and a complex header
    public static partial class ExportGridHelper
    {
        /// <summary>
        /// Uses the caller's column list as given. Its order becomes the sheet's column order, and
        /// invisible columns are still exported, as hidden sheet columns.
        /// </summary>
        public static Workbook CreateWorkbook(RadGridView grid, string fileHeader, IList<GridViewBoundColumnBase> columns)
        {
            // History is turned off before any cell is written, so the workbook does not record an
            // undo step for every formatting call and value.
            var workbook = new Workbook();
            var worksheet = workbook.Worksheets.Add();

            // disable history
            workbook.History.IsEnabled = false;

            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
            SetFormatForColumn(worksheet, columns);

            // add header file
            var headerIndex = 0;
            // headerIndex shifts the data down by one when a header row exists. With headers, row
            // 3 holds them and data starts at row 4. Without headers, data starts at row 3, right
            // under the title.
            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                headerIndex = 1;
            }

            // add data rows
            AddDataRows(workbook, worksheet, headerIndex, 0, grid.Items, columns, fileHeader);

            return workbook;
        }

        /// <summary>
        /// withFilters asks for the sheet's autofilter over the header row; the spreadsheet
        /// stand-in has no autofilter yet, so the rows exported are grid.Items, the rows the
        /// grid's own filters pass.
        /// </summary>
        public static Workbook CreateWorkbook(RadGridView grid, string fileHeader, bool removeFirstCol = false, bool removeLastCol = false, bool isFrozenColumnHeader = false, bool withFilters = false, bool showHeader = true, bool showFooter = true)
        {
            var workbook = new Workbook();
            var worksheet = workbook.Worksheets.Add();

            // disable history
            workbook.History.IsEnabled = false;

            // Only bound columns are exported, sorted by DisplayIndex so the sheet follows the
            // on-screen order even after the user reorders columns. ToList never returns null, so
            // the null checks below only guard against an empty list.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            if(columns != null && columns.Any() && removeFirstCol)
            {
                columns.Remove(columns.First());
            }
            // With a single column and both flags set, the first removal empties the list and this
            // branch is then skipped by Any().
            if (columns != null && columns.Any() && removeLastCol)
            {
                columns.Remove(columns.LastOrDefault());
            }

            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
            SetFormatForColumn(worksheet, columns);

            // add header file
            var headerIndex = 0;
            // The header row needs both the caller's showHeader flag and the grid's own
            // ShowColumnHeaders. If either is off, no header is written and freezing is skipped.
            if (showHeader && grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                headerIndex = 1;
                if (isFrozenColumnHeader)
                {
                    worksheet.ViewState.FreezePanes(1, 0);
                }
            }

            // add data rows
            AddDataRows(workbook, worksheet, headerIndex, 0, grid.Items, columns, fileHeader);

            return workbook;
        }

        /// <summary>
        /// columnIndex lists positions to drop from the bound columns after they are sorted by
        /// DisplayIndex. A null array throws when Count() is called on it.
        /// </summary>
        public static Workbook CreateWorkbook(RadGridView grid, string fileHeader, int[] columnIndex)
        {
            var workbook = new Workbook();
            var worksheet = workbook.Worksheets.Add();

            // disable history
            workbook.History.IsEnabled = false;

            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            if (columns != null && columns.Any() && columnIndex.Count() > 0)
            {
                // The indexes are sorted and removed from the largest down, so earlier removals
                // never shift positions still to be removed. For example, {2, 0} on [A, B, C, D]
                // removes C and then A, leaving [B, D].
                var sortedIndex = columnIndex.ToList();
                sortedIndex.Sort();
                int len = columnIndex.Count();
                for (int i = len - 1; i >= 0; i--)
                {
                    // An index outside the list throws ArgumentOutOfRangeException. A duplicated
                    // index removes two different columns, because the second removal hits
                    // whatever has shifted into that position.
                    columns.RemoveAt(sortedIndex[i]);
                }
            }
            

            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
            SetFormatForColumn(worksheet, columns);

            // add header file
            var headerIndex = 0;
            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                headerIndex = 1;
            }

            // add data rows
            AddDataRows(workbook, worksheet, headerIndex, 0, grid.Items, columns, fileHeader);

            return workbook;
        }

        static void SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            // Every exported column gets Arial, wrapped text and an 8 pt font set at column level,
            // so cells written later inherit these unless a style overrides them.
            var fontFamily = new ThemableFontFamily(new System.Windows.Media.FontFamily("Arial"));

            for (int i = 0; i < columns.Count; i++)
            {
                worksheet.Columns[i].SetFontFamily(fontFamily);
                worksheet.Columns[i].SetIsWrapped(true);
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8));
                // Hidden grid columns keep their sheet column and are only hidden, so the indexes
                // of later columns still match the list.
                worksheet.Columns[i].SetHidden(!columns[i].IsVisible);
                var alignmentType = columns[i].TextAlignment;
                // Center, Justify and any other alignment all fall through to centered cells.
                if (alignmentType == TextAlignment.Left)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                }
                else if (alignmentType == TextAlignment.Right)
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Right);
                }
                else
                {
                    worksheet.Columns[i].SetHorizontalAlignment(RadHorizontalAlignment.Center);
                }

            }
        }

        static void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            // The group count passed in is overwritten with 0, so headers always start in column 0
            // whatever grouping the grid has.
            numberOfGroupDescriptors = 0;
            var startIndex = numberOfGroupDescriptors;

            // Sets row 3 to 60 pt (80 px). AddDataRows runs afterwards and sets row 3 again, to 30
            // pt, so that later value is the one the sheet keeps.
            worksheet.Rows[3].SetHeight(new RowHeight(PointToPixelConverter(60), true));
            var columnHeaderStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom);
            columnHeaderStyle = SpreadsheetHelper.SetGridHeaderRowStyle(columnHeaderStyle);

            

            for (int i = 0; i < columns.Count; i++)
            {
                // The header text is taken from a TextBlock's Text, from the first TextBlock child
                // of a DockPanel, or from ToString() for any other non-null header object.
                if(columns[i].Header is TextBlock)
                {
                    worksheet.Cells[3, startIndex + i].SetValue((columns[i].Header as TextBlock).Text);
                }
                else if(columns[i].Header is DockPanel)
                {
                    if (columns[i].Header != null)
                    {
                        UIElementCollection children = (columns[i].Header as DockPanel).Children;

                        if (children != null && children.Count > 0)
                        {
                            foreach (var tp in children)
                            {
                                if (tp is TextBlock)
                                {
                                    worksheet.Cells[3, startIndex + i].SetValue((tp as TextBlock).Text);
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A null header leaves the cell empty, but the line after still applies the
                    // header style, so the header band stays unbroken.
                    if(columns[i].Header != null)
                        worksheet.Cells[3, startIndex + i].SetValue(columns[i].Header.ToString());
                }
                worksheet.Cells[3, startIndex + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        static void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns, string fileHeader)
        {
            // The data style is registered once per workbook and applied to each value cell at the
            // end of the inner loop.
            var rowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom);
            rowStyle = SpreadsheetHelper.SetGridDataRowStyle(rowStyle);

            //  FILE HEADER - TITLE THE FILE
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(2, columns.Count - 1)].Merge();
            // A1 holds the title. After the merge above it covers rows 0–2 across every exported
            // column. With an empty column list, the merge end column would be -1.
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetIsBold(true);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFontSize(16);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetValue(fileHeader);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetHorizontalAlignment(RadHorizontalAlignment.Center);
            // A solid white fill gives the title area a plain background independent of the
            // sheet's default styling.
            IFill fill = new PatternFill(PatternType.Solid, Colors.White, Colors.Transparent);
            worksheet.Cells[new CellIndex(0, 0), new CellIndex(0, 0)].SetFill(fill);

            // The outer loop runs items.Count + 3 times and sets the height of sheet rows 0 to
            // items.Count + 2. Values are written only while i < items.Count. For example, 2 items
            // give i = 0..4: five rows are sized, and values are written for i = 0 and 1.
            for (int i = 0; i <= (items.Count + 2); i++)
            {
                // Row 3 is the header row when headers are shown. This 30 pt height replaces the
                // 60 pt that AddHeaderRow set earlier.
                if (i == 3)
                {
                    // needs to be with this height to display complex grid (which has a header that spans multiple rows)
                    worksheet.Rows[i].SetHeight(new RowHeight(PointToPixelConverter(30), true));
                }
                else
                {
                    worksheet.Rows[i].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                }

                for (int j = 0; j < columns.Count && i < items.Count; j++)
                {
                    var value = columns[j].GetValueForItem(items[i]);

                    // The +3 skips the three title rows. With a header (startRowIndex 1), the
                    // first item lands in row 4; without one, it lands in row 3.
                    var rowIndex = startRowIndex + i + 3;
                    var columnIndex = startColumnIndex + j;

                    // Dates are written as the current culture's short date string. The cell holds
                    // text, not a date value, and any time part is dropped.
                    if (value != null && value is DateTime)
                    {
                        string shortDate = Convert.ToDateTime(value).Date.ToShortDateString();
                        worksheet.Cells[rowIndex, columnIndex].SetValue(shortDate);
                    }
                    else if (value != null && value is decimal)
                    {
                        // Decimals go through a string into a double in the current culture, are
                        // rounded to 2 places and shown with a thousands separator. For example,
                        // 1234.567m becomes 1234.57 and displays as 1,234.57.
                        double doubleFormat = 0;
                        doubleFormat = Math.Round(Convert.ToDouble(value.ToString()), 2);
                        worksheet.Cells[rowIndex, columnIndex].SetFormat(new CellValueFormat("#,##0.00"));
                        worksheet.Cells[rowIndex, columnIndex].SetValue(doubleFormat);
                    }
                    else
                    {
                        // The "@" text format makes the spreadsheet keep the value as text instead
                        // of reading numbers or dates out of it. A null value writes a null cell.
                        worksheet.Cells[rowIndex, columnIndex].SetFormat(new CellValueFormat("@"));
                        string regexSearch = "";
                        worksheet.Cells[rowIndex, columnIndex].SetValue(value != null ? Regex.Replace((value).ToString(), regexSearch, "", RegexOptions.Compiled) : null);
                    }

                    worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");
                }
            }
        }

        /// <summary>
        /// Points to pixels at 96 DPI: 1 pt is 0.75 px.
        /// </summary>
        private static double PointToPixelConverter(double point)
        {
            // Divides by 0.75. For example, 8 pt gives about 10.67 px and 60 pt gives 80 px.
            return point / .75;
        }
    }
}

/*
 * Exports a RadGridView to a Workbook as a plain table, with no title block. Column headers go in
 * sheet row 0 when the grid shows them, and the grid's current items follow directly below.
 * CreateWorkbook picks the bound columns in display order, then runs width setup, per-column
 * formatting, the header row and the data rows, in that order. Column j in the list is sheet
 * column j throughout, so headers and values stay aligned, and hidden grid columns are exported as
 * hidden sheet columns.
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
    /// This class is used to export RadGridView. It's not good if we use for complex grid (one who has a header with rowspan)
    public static partial class SimpleExportGridHelper
    {
        public static Workbook CreateWorkbook(RadGridView grid)
        {
            var workbook = new Workbook();
            var worksheet = workbook.Worksheets.Add();

            // disable history
            workbook.History.IsEnabled = false;

            // Only bound columns are exported, sorted by DisplayIndex so the sheet matches the
            // on-screen column order.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();

            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);
            SetFormatForColumn(worksheet, columns);

            // add header file
            var headerIndex = 0;
            // headerIndex moves the data down by one row when the header occupies row 0. Without
            // headers, the data starts at row 0.
            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                headerIndex = 1;
            }

            // add data rows
            AddDataRows(workbook, worksheet, headerIndex, 0, grid.Items, columns);

            return workbook;
        }

        static void SetFormatForColumn(Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            // Each exported column gets Arial, wrapped text and an 8 pt font at column level, and
            // cells written later inherit these settings.
            var fontFamily = new ThemableFontFamily(new System.Windows.Media.FontFamily("Arial"));

            for (int i = 0; i < columns.Count; i++)
            {
                worksheet.Columns[i].SetFontFamily(fontFamily);
                worksheet.Columns[i].SetIsWrapped(true);
                worksheet.Columns[i].SetFontSize(PointToPixelConverter(8));
                // Invisible grid columns keep their sheet column and are hidden there, so later
                // columns stay at the same index.
                worksheet.Columns[i].SetHidden(!columns[i].IsVisible);
                var alignmentType = columns[i].TextAlignment;
                // Left and Right map directly. Every other alignment, including Justify, becomes
                // centered.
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
            // The group count passed in is overwritten with 0, so headers always start in column
            // 0.
            numberOfGroupDescriptors = 0;
            var startIndex = numberOfGroupDescriptors;

            // Sets row 0 to 60 pt (80 px). When there is at least one item, AddDataRows later sets
            // row 0 again, to 30 pt.
            worksheet.Rows[0].SetHeight(new RowHeight(PointToPixelConverter(60), true));
            var columnHeaderStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom);
            columnHeaderStyle = SpreadsheetHelper.SetGridHeaderRowStyle(columnHeaderStyle);

            // The white fill and the 12 pt (16 px) font are assigned after SetGridHeaderRowStyle,
            // so they replace whatever that helper set for these two properties.
            IFill fill = new PatternFill(PatternType.Solid, Colors.White, Colors.Transparent); 	
            columnHeaderStyle.Fill = fill;
            columnHeaderStyle.FontSize = PointToPixelConverter(12);

            for (int i = 0; i < columns.Count; i++)
            {
                // Only a TextBlock header is unpacked. Any other non-null header, panels included,
                // is written through ToString().
                if (columns[i].Header is TextBlock)
                {
                    worksheet.Cells[0, startIndex + i].SetValue((columns[i].Header as TextBlock).Text);
                }
                else
                {
                    // A null header leaves the cell empty, but the header style is still applied
                    // to it below.
                    if (columns[i].Header != null)
                        worksheet.Cells[0, startIndex + i].SetValue(columns[i].Header.ToString());
                }

                worksheet.Cells[0, startIndex + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        static void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            // Heights are set on rows 0 to items.Count − 1, indexed by i rather than rowIndex.
            // With a header, 2 items size rows 0 and 1, while their values go to rows 1 and 2.
            for (int i = 0; i < items.Count; i++)
            {
                worksheet.Rows[i].SetHeight(new RowHeight(PointToPixelConverter(30), true));

                for (int j = 0; j < columns.Count; j++)
                {
                    var value = columns[j].GetValueForItem(items[i]);

                    // No title block is reserved here, so the data row is just startRowIndex + i.
                    // The first item sits at row 1 with a header and at row 0 without one.
                    var rowIndex = startRowIndex + i;
                    var columnIndex = startColumnIndex + j;

                    // Dates are written as the current culture's short date string, so the cell
                    // holds text and the time part is dropped.
                    if (value != null && value is DateTime)
                    {
                        string shortDate = Convert.ToDateTime(value).Date.ToShortDateString();
                        worksheet.Cells[rowIndex, columnIndex].SetValue(shortDate);
                    }
                    else if (value != null && value is decimal)
                    {
                        // Decimals pass through a string into a double in the current culture, are
                        // rounded to 2 places and formatted with a thousands separator. For
                        // example, 1234.567m displays as 1,234.57.
                        double doubleFormat = 0;
                        doubleFormat = Math.Round(Convert.ToDouble(value.ToString()), 2);
                        worksheet.Cells[rowIndex, columnIndex].SetFormat(new CellValueFormat("#,##0.00"));
                        worksheet.Cells[rowIndex, columnIndex].SetValue(doubleFormat);
                    }
                    else
                    {
                        // Unlike the titled export, these cells get no "@" text format and no data
                        // row style. A null value writes a null cell.
                        string regexSearch = "";
                        worksheet.Cells[rowIndex, columnIndex].SetValue(value != null ? Regex.Replace((value).ToString(), regexSearch, "", RegexOptions.Compiled) : null);
                    }
                }
            }
        }

        /// <summary>
        /// Points to pixels at 96 DPI: 1 pt is 0.75 px.
        /// </summary>
        private static double PointToPixelConverter(double point)
        {
            // Divides by 0.75. For example, 8 pt gives about 10.67 px and 12 pt gives 16 px.
            return point / .75;
        }
    }
}

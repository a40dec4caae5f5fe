using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;

namespace EvraTo.Framework.Resource.Helpers
{
    /// <summary>
    /// Layout of the grid exports: the header block, column widths and formats, and the styles of
    /// header, data and footer rows, as extension methods of worksheets and cell styles. Works on the
    /// spreadsheet model, which writes xlsx through ClosedXML.
    /// </summary>
    public static class SpreadsheetHelper
    {
        /// <summary>
        /// Rows above the grid's own rows that the header block takes (title and details).
        /// </summary>
        public const int HeaderBlockRows = 3;

        private const double DefaultColumnWidth = 100d;
        private const double StarColumnWidth = 150d;
        private const double PixelsPerPoint = 96d / 72d;

        private static readonly Color HeaderBackground = Color.FromRgb(0x3A, 0x52, 0x87);
        private static readonly Color FooterBackground = Color.FromRgb(0xE6, 0xE6, 0xE6);
        private static readonly Color BorderColor = Color.FromRgb(0xBF, 0xBF, 0xBF);

        /// <summary>
        /// Names and icon shapes of the export menu's commands.
        /// </summary>
        public static class Constant
        {
            public const string Print = "Print";

            public const string Refresh = "Refresh";

            public const string PrintGeometry = "M 3,0 L 13,0 L 13,5 L 16,5 L 16,13 L 13,13 L 13,16 L 3,16 L 3,13 L 0,13 L 0,5 L 3,5 Z";

            public const string RefreshGeometry = "M 8,1 A 7,7 0 1 1 1,8 L 3,8 A 5,5 0 1 0 8,3 L 8,6 L 4,2 L 8,-2 Z";
        }

        /// <summary>
        /// Converts a size in points to pixels (96 per inch); also usable as an extension ("12.5.PointToPixelConverter()").
        /// </summary>
        public static double PointToPixelConverter(this double points)
        {
            return points * PixelsPerPoint;
        }

        /// <summary>
        /// Sets each exported column's width from its grid column: its fixed width, a wider default
        /// for star columns, a default otherwise.
        /// </summary>
        public static Worksheet SetWidthOfColumns(this Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            if (worksheet == null || columns == null)
            {
                return worksheet;
            }

            for (int i = 0; i < columns.Count; i++)
            {
                worksheet.Columns[i].SetWidth(new ColumnWidth(GetWidth(columns[i]), true));
            }

            return worksheet;
        }

        /// <summary>
        /// Sets each exported column's font, wrapping, visibility and alignment from its grid column.
        /// </summary>
        public static Worksheet SetFormatForColumn(this Worksheet worksheet, IList<GridViewBoundColumnBase> columns)
        {
            if (worksheet == null || columns == null)
            {
                return worksheet;
            }

            var fontFamily = new ThemableFontFamily(new FontFamily("Arial"));
            for (int i = 0; i < columns.Count; i++)
            {
                ColumnSelection column = worksheet.Columns[i];
                column.SetFontFamily(fontFamily);
                column.SetIsWrapped(true);
                column.SetFontSize(PointToPixelConverter(8));
                column.SetHidden(!columns[i].IsVisible);
                column.SetHorizontalAlignment(ToHorizontalAlignment(columns[i].TextAlignment));
                if (!string.IsNullOrEmpty(columns[i].DataFormatString))
                {
                    string format = ToExcelFormat(columns[i].DataFormatString);
                    if (format != null)
                    {
                        column.SetFormat(new CellValueFormat(format));
                    }
                }
            }

            return worksheet;
        }

        /// <summary>
        /// Reserves the header block above the exported rows: rows of a fixed height merged across
        /// the exported columns.
        /// </summary>
        public static Worksheet AddImageHeader(this Worksheet worksheet, int columnCount)
        {
            if (worksheet == null)
            {
                return worksheet;
            }

            int lastColumn = Math.Max(columnCount, 1) - 1;
            for (int row = 0; row < HeaderBlockRows; row++)
            {
                worksheet.Rows[row].SetHeight(new RowHeight(PointToPixelConverter(row == 0 ? 30 : 15), true));
            }

            worksheet.Cells[0, 0, 0, lastColumn].Merge();
            worksheet.Cells[0, 0].SetIsBold(true);
            worksheet.Cells[0, 0].SetFontSize(PointToPixelConverter(14));
            return worksheet;
        }

        /// <summary>
        /// Styles the column header row: bold white text on the fleet colour, centred, wrapped, framed.
        /// </summary>
        public static CellStyle SetGridHeaderRowStyle(this CellStyle style)
        {
            if (style == null)
            {
                return null;
            }

            style.BeginUpdate();
            style.IsBold = true;
            style.FontSize = PointToPixelConverter(9);
            style.ForeColor = new ThemableColor(Colors.White);
            style.Fill = new PatternFill(PatternType.Solid, HeaderBackground, HeaderBackground);
            style.HorizontalAlignment = RadHorizontalAlignment.Center;
            style.VerticalAlignment = RadVerticalAlignment.Center;
            style.IsWrapped = true;
            SetThinBorders(style);
            style.EndUpdate();
            return style;
        }

        /// <summary>
        /// Styles the data rows: plain text, top aligned, wrapped, framed.
        /// </summary>
        public static CellStyle SetGridDataRowStyle(this CellStyle style)
        {
            if (style == null)
            {
                return null;
            }

            style.BeginUpdate();
            style.FontSize = PointToPixelConverter(8);
            style.VerticalAlignment = RadVerticalAlignment.Top;
            style.IsWrapped = true;
            SetThinBorders(style);
            style.EndUpdate();
            return style;
        }

        /// <summary>
        /// Styles the footer (totals) row: bold on light grey, framed.
        /// </summary>
        public static CellStyle SetFooterStyle(this CellStyle style)
        {
            if (style == null)
            {
                return null;
            }

            style.BeginUpdate();
            style.IsBold = true;
            style.FontSize = PointToPixelConverter(8);
            style.Fill = new PatternFill(PatternType.Solid, FooterBackground, FooterBackground);
            style.VerticalAlignment = RadVerticalAlignment.Center;
            SetThinBorders(style);
            style.EndUpdate();
            return style;
        }

        /// <summary>
        /// Writes the given columns and items into a new workbook: the header block with the title,
        /// the column headers (when shown) and one row per item.
        /// </summary>
        public static Workbook CreateWorkbook(string fileHeader, IList<GridViewBoundColumnBase> columns, IEnumerable<object> items, bool showColumnHeaders)
        {
            var workbook = new Workbook();
            workbook.History.IsEnabled = false;
            Worksheet worksheet = workbook.Worksheets.Add();

            AddImageHeader(worksheet, columns.Count);
            SetWidthOfColumns(worksheet, 0, columns);
            SetFormatForColumn(worksheet, columns);
            worksheet.Cells[0, 0].SetValue(fileHeader ?? string.Empty);

            int rowIndex = HeaderBlockRows;
            if (showColumnHeaders)
            {
                SetGridHeaderRowStyle(workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom));
                for (int i = 0; i < columns.Count; i++)
                {
                    worksheet.Cells[rowIndex, i].SetValue(GetHeaderText(columns[i].Header));
                    worksheet.Cells[rowIndex, i].SetStyleName("GridHeaderRowStyle");
                }

                rowIndex++;
            }

            SetGridDataRowStyle(workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom));
            foreach (object item in items ?? Enumerable.Empty<object>())
            {
                for (int i = 0; i < columns.Count; i++)
                {
                    SetCellValue(worksheet.Cells[rowIndex, i], columns[i].GetValueForItem(item));
                    worksheet.Cells[rowIndex, i].SetStyleName("GridDataRowStyle");
                }

                rowIndex++;
            }

            return workbook;
        }

        /// <summary>
        /// The text of a column header: a text, a text block, or the first text block of a panel.
        /// </summary>
        public static string GetHeaderText(object header)
        {
            switch (header)
            {
                case null:
                    return string.Empty;
                case string text:
                    return text;
                case TextBlock textBlock:
                    return textBlock.Text;
                case Panel panel:
                    return panel.Children.OfType<TextBlock>().Select(textBlock => textBlock.Text).FirstOrDefault() ?? string.Empty;
                case ContentControl contentControl:
                    return GetHeaderText(contentControl.Content);
                default:
                    return header.ToString();
            }
        }

        private static void SetCellValue(CellSelection cell, object value)
        {
            switch (value)
            {
                case null:
                    return;
                case DateTime date:
                    cell.SetValue(date);
                    return;
                case bool flag:
                    cell.SetValue(flag);
                    return;
                case string text:
                    cell.SetValue(text);
                    return;
            }

            if (value is IConvertible convertible && IsNumber(value))
            {
                cell.SetValue(convertible.ToDouble(CultureInfo.InvariantCulture));
                return;
            }

            cell.SetValue(value.ToString());
        }

        private static bool IsNumber(object value)
        {
            return value is byte || value is short || value is int || value is long || value is float || value is double || value is decimal
                || value is sbyte || value is ushort || value is uint || value is ulong;
        }

        private static double GetWidth(GridViewColumn column)
        {
            if (column.Width.IsAbsolute && column.Width.Value > 0)
            {
                return column.Width.Value;
            }

            return column.Width.IsStar ? StarColumnWidth : DefaultColumnWidth;
        }

        private static RadHorizontalAlignment ToHorizontalAlignment(TextAlignment alignment)
        {
            switch (alignment)
            {
                case TextAlignment.Right:
                    return RadHorizontalAlignment.Right;
                case TextAlignment.Center:
                    return RadHorizontalAlignment.Center;
                default:
                    return RadHorizontalAlignment.Left;
            }
        }

        /// <summary>
        /// Turns a .NET format string such as "{0:N2}" or "0.00" into a spreadsheet number format;
        /// null when it has no number format to give.
        /// </summary>
        private static string ToExcelFormat(string dataFormatString)
        {
            string format = dataFormatString.Trim();
            if (format.StartsWith("{}", StringComparison.Ordinal))
            {
                format = format.Substring(2);
            }

            int colon = format.IndexOf(':');
            if (format.StartsWith("{", StringComparison.Ordinal) && colon > 0 && format.EndsWith("}", StringComparison.Ordinal))
            {
                format = format.Substring(colon + 1, format.Length - colon - 2);
            }

            if (format.Length >= 1 && "NnFf".IndexOf(format[0]) >= 0)
            {
                int decimals;
                if (!int.TryParse(format.Substring(1), out decimals))
                {
                    decimals = 2;
                }

                string fraction = decimals > 0 ? "." + new string('0', decimals) : string.Empty;
                return (char.ToUpperInvariant(format[0]) == 'N' ? "#,##0" : "0") + fraction;
            }

            return format.IndexOfAny(new[] { '0', '#' }) >= 0 ? format : null;
        }

        private static void SetThinBorders(CellStyle style)
        {
            var border = new CellBorder(CellBorderStyle.Thin, new ThemableColor(BorderColor));
            style.LeftBorder = border;
            style.TopBorder = border;
            style.RightBorder = border;
            style.BottomBorder = border;
        }
    }
}

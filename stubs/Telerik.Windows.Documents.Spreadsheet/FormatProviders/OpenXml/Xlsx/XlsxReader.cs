// Stand-in for Telerik's spreadsheet document library: reads .xlsx into the workbook model with ClosedXML.
using System.IO;
using ClosedXML.Excel;
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx
{
    internal static class XlsxReader
    {
        /// <summary>Reads values, number formats, merged ranges, column widths, row heights and basic font settings.</summary>
        public static Workbook Read(Stream input)
        {
            var workbook = new Workbook();
            using (var book = new XLWorkbook(input))
            {
                foreach (var sheet in book.Worksheets)
                {
                    var worksheet = workbook.Worksheets.Add(sheet.Name);
                    ReadWorksheet(sheet, worksheet);
                    if (sheet.TabActive)
                    {
                        workbook.ActiveWorksheet = worksheet;
                    }
                }
            }

            return workbook;
        }

        /// <summary>
        /// Reads only values, number formats, bold, italic, wrap, merges, widths, heights and
        /// hidden state; fills, borders, alignment, font size and colour, validation and frozen
        /// panes are dropped, whereas Telerik's provider imports them.
        /// </summary>
        private static void ReadWorksheet(IXLWorksheet sheet, Worksheet worksheet)
        {
            foreach (var cell in sheet.CellsUsed(XLCellsUsedOptions.Contents))
            {
                var data = worksheet.GetOrAddCell(cell.Address.RowNumber - 1, cell.Address.ColumnNumber - 1);
                data.Value = ReadValue(cell);
                var format = cell.Style.NumberFormat.Format;
                if (!string.IsNullOrEmpty(format))
                {
                    data.Properties.Format = new CellValueFormat(format);
                }
                else if (cell.DataType == XLDataType.DateTime)
                {
                    data.Properties.Format = new CellValueFormat("dd/mm/yyyy");
                }

                if (cell.Style.Font.Bold)
                {
                    data.Properties.IsBold = true;
                }

                if (cell.Style.Font.Italic)
                {
                    data.Properties.IsItalic = true;
                }

                if (cell.Style.Alignment.WrapText)
                {
                    data.Properties.IsWrapped = true;
                }
            }

            foreach (var range in sheet.MergedRanges)
            {
                worksheet.AddMergedRange(new CellRange(
                    range.RangeAddress.FirstAddress.RowNumber - 1,
                    range.RangeAddress.FirstAddress.ColumnNumber - 1,
                    range.RangeAddress.LastAddress.RowNumber - 1,
                    range.RangeAddress.LastAddress.ColumnNumber - 1));
            }

            foreach (var column in sheet.ColumnsUsed())
            {
                var data = worksheet.GetOrAddColumn(column.ColumnNumber() - 1);
                data.Width = new ColumnWidth(column.Width * XlsxWriter.PixelsPerCharacter, true);
                data.IsHidden = column.IsHidden;
            }

            foreach (var row in sheet.RowsUsed())
            {
                var data = worksheet.GetOrAddRow(row.RowNumber() - 1);
                data.Height = new RowHeight(row.Height / XlsxWriter.PointsPerPixel, true);
                data.IsHidden = row.IsHidden;
            }
        }

        private static CellValue ReadValue(IXLCell cell)
        {
            // A formula with an up-to-date cached result imports as that plain value and loses the
            // formula, whereas Telerik keeps formulas on import.
            if (cell.HasFormula && !cell.NeedsRecalculation)
            {
                return ReadCachedValue(cell.CachedValue);
            }

            if (cell.HasFormula)
            {
                return CellValue.FromFormula("=" + cell.FormulaA1);
            }

            return ReadCachedValue(cell.Value);
        }

        private static CellValue ReadCachedValue(XLCellValue value)
        {
            switch (value.Type)
            {
                case XLDataType.Number:
                    return CellValue.FromNumber(value.GetNumber());
                case XLDataType.Boolean:
                    return CellValue.FromBoolean(value.GetBoolean());
                case XLDataType.DateTime:
                    return CellValue.FromNumber(value.GetDateTime().ToOADate());
                case XLDataType.TimeSpan:
                    return CellValue.FromNumber(value.GetTimeSpan().TotalDays);
                case XLDataType.Text:
                    return CellValue.FromText(value.GetText());
                case XLDataType.Error:
                    return CellValue.FromText(value.ToString());
                default:
                    return CellValue.Empty;
            }
        }
    }
}

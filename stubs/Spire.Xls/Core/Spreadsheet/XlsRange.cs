// Stand-in for Spire.XLS's XlsRange: a block of cells of a sheet (1-based bounds), read through ClosedXML.
using System.Globalization;
using System.Linq;
using ClosedXML.Excel;

namespace Spire.Xls.Core.Spreadsheet
{
    public class XlsRange
    {
        internal XlsRange(IXLWorksheet sheet, int firstRow, int firstColumn, int lastRow, int lastColumn)
        {
            Sheet = sheet;
            Row = firstRow;
            Column = firstColumn;
            LastRow = lastRow;
            LastColumn = lastColumn;
        }

        /// <summary>The first row, 1-based.</summary>
        public int Row { get; }

        /// <summary>The first column, 1-based.</summary>
        public int Column { get; }

        public int LastRow { get; }

        public int LastColumn { get; }

        /// <summary>True when no cell of the range holds a value or formula.</summary>
        public bool IsBlank
        {
            get
            {
                if (Row < 1 || Column < 1 || LastRow < Row || LastColumn < Column)
                {
                    return true;
                }

                return !Sheet.Range(Row, Column, LastRow, LastColumn).CellsUsed(XLCellsUsedOptions.Contents).Any();
            }
        }

        /// <summary>The value of the range's first cell as text; empty for a blank cell.</summary>
        public string Value
        {
            get { return ToText(Sheet.Cell(Row, Column).Value); }
        }

        /// <summary>The first cell's text as its number format shows it.</summary>
        public string DisplayedText
        {
            get { return Sheet.Cell(Row, Column).GetFormattedString(CultureInfo.CurrentCulture); }
        }

        internal IXLWorksheet Sheet { get; }

        internal static string ToText(XLCellValue value)
        {
            if (value.IsBlank)
            {
                return string.Empty;
            }

            if (value.IsText)
            {
                return value.GetText();
            }

            if (value.IsNumber)
            {
                double number = value.GetNumber();
                return number >= (double)decimal.MinValue && number <= (double)decimal.MaxValue
                    ? ((decimal)number).ToString(CultureInfo.CurrentCulture)
                    : number.ToString(CultureInfo.CurrentCulture);
            }

            if (value.IsDateTime)
            {
                return value.GetDateTime().ToString(CultureInfo.CurrentCulture);
            }

            if (value.IsBoolean)
            {
                return value.GetBoolean() ? bool.TrueString : bool.FalseString;
            }

            return value.ToString(CultureInfo.CurrentCulture);
        }
    }
}

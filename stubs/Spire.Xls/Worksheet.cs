// Stand-in for Spire.XLS's Worksheet: one sheet of a loaded workbook (1-based rows and columns), over ClosedXML.
using System;
using System.Collections.Generic;
using System.Data;
using ClosedXML.Excel;
using Spire.Xls.Core;
using Spire.Xls.Core.Spreadsheet;

namespace Spire.Xls
{
    public class Worksheet : IWorksheet
    {
        private readonly IXLWorksheet _sheet;

        internal Worksheet(IXLWorksheet sheet)
        {
            _sheet = sheet;
        }

        internal string Name
        {
            get { return _sheet.Name; }
        }

        public WorksheetVisibility Visibility
        {
            get
            {
                switch (_sheet.Visibility)
                {
                    case XLWorksheetVisibility.Hidden:
                        return WorksheetVisibility.Hidden;
                    case XLWorksheetVisibility.VeryHidden:
                        return WorksheetVisibility.StrongHidden;
                    default:
                        return WorksheetVisibility.Visible;
                }
            }
        }

        /// <summary>The sheet from A1 to its last used row and column.</summary>
        public CellRange Range
        {
            get { return new CellRange(_sheet, 1, 1, LastRow, LastColumn); }
        }

        /// <summary>One range per row from row 1 to the last used row, so the count is the last used row's number.</summary>
        public CellRange[] Rows
        {
            get
            {
                int lastRow = LastRow;
                int lastColumn = Math.Max(LastColumn, 1);
                var rows = new CellRange[lastRow];
                for (int row = 1; row <= lastRow; row++)
                {
                    rows[row - 1] = new CellRange(_sheet, row, 1, row, lastColumn);
                }

                return rows;
            }
        }

        /// <summary>One range per column from column 1 to the last used column.</summary>
        public CellRange[] Columns
        {
            get
            {
                int lastColumn = LastColumn;
                int lastRow = Math.Max(LastRow, 1);
                var columns = new CellRange[lastColumn];
                for (int column = 1; column <= lastColumn; column++)
                {
                    columns[column - 1] = new CellRange(_sheet, 1, column, lastRow, column);
                }

                return columns;
            }
        }

        private int LastRow
        {
            get { return _sheet.LastRowUsed(XLCellsUsedOptions.Contents)?.RowNumber() ?? 0; }
        }

        private int LastColumn
        {
            get { return _sheet.LastColumnUsed(XLCellsUsedOptions.Contents)?.ColumnNumber() ?? 0; }
        }

        public CellRange this[int row, int column]
        {
            get { return new CellRange(_sheet, row, column, row, column); }
        }

        /// <summary>Deletes a row (1-based); the rows below move up.</summary>
        public void DeleteRow(int row)
        {
            _sheet.Row(row).Delete();
        }

        /// <summary>Deletes a column (1-based); the columns to the right move left.</summary>
        public void DeleteColumn(int column)
        {
            _sheet.Column(column).Delete();
        }

        /// <summary>
        /// The used area as a table: its first row gives the column names, each later row a data row of text
        /// (a blank cell gives DBNull).
        /// </summary>
        public DataTable ExportDataTable()
        {
            var table = new DataTable(_sheet.Name);
            IXLRange used = _sheet.RangeUsed(XLCellsUsedOptions.Contents);
            if (used == null)
            {
                return table;
            }

            int firstRow = used.RangeAddress.FirstAddress.RowNumber;
            int lastRow = used.RangeAddress.LastAddress.RowNumber;
            int firstColumn = used.RangeAddress.FirstAddress.ColumnNumber;
            int lastColumn = used.RangeAddress.LastAddress.ColumnNumber;
            var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (int column = firstColumn; column <= lastColumn; column++)
            {
                string name = XlsRange.ToText(_sheet.Cell(firstRow, column).Value);
                if (string.IsNullOrWhiteSpace(name) || names.Contains(name))
                {
                    name = "Column" + (column - firstColumn + 1);
                }

                names.Add(name);
                table.Columns.Add(name, typeof(string));
            }

            for (int row = firstRow + 1; row <= lastRow; row++)
            {
                DataRow dataRow = table.NewRow();
                for (int column = firstColumn; column <= lastColumn; column++)
                {
                    string text = XlsRange.ToText(_sheet.Cell(row, column).Value);
                    dataRow[column - firstColumn] = text.Length == 0 ? (object)DBNull.Value : text;
                }

                table.Rows.Add(dataRow);
            }

            return table;
        }
    }
}

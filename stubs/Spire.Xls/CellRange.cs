// Stand-in for Spire.XLS's CellRange: a cell or block of cells; indexing it gives a single cell of the sheet.
using ClosedXML.Excel;
using Spire.Xls.Core.Spreadsheet;

namespace Spire.Xls
{
    public class CellRange : XlsRange
    {
        internal CellRange(IXLWorksheet sheet, int firstRow, int firstColumn, int lastRow, int lastColumn)
            : base(sheet, firstRow, firstColumn, lastRow, lastColumn)
        {
        }

        /// <summary>The cell at a 1-based row and column of the sheet.</summary>
        public CellRange this[int row, int column]
        {
            get { return new CellRange(Sheet, row, column, row, column); }
        }
    }
}

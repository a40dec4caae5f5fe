// Stand-in for Telerik's spreadsheet document library: the cells of a worksheet, indexed into selections.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    /// <summary>
    /// Every indexer ends in a new CellSelection over one CellRange; a single cell is a one-by-one
    /// range.
    /// </summary>
    public class Cells
    {
        private readonly Worksheet _worksheet;

        internal Cells(Worksheet worksheet)
        {
            _worksheet = worksheet;
        }

        public CellSelection this[int rowIndex, int columnIndex] => this[new CellRange(rowIndex, columnIndex, rowIndex, columnIndex)];

        public CellSelection this[CellIndex cellIndex] => this[cellIndex, cellIndex];

        public CellSelection this[CellIndex fromIndex, CellIndex toIndex] => this[new CellRange(fromIndex, toIndex)];

        public CellSelection this[int fromRowIndex, int fromColumnIndex, int toRowIndex, int toColumnIndex] =>
            this[new CellRange(fromRowIndex, fromColumnIndex, toRowIndex, toColumnIndex)];

        public CellSelection this[CellRange cellRange] => new CellSelection(_worksheet, new[] { cellRange });
    }
}

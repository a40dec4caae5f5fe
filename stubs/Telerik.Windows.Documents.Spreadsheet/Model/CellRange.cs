// Stand-in for Telerik's spreadsheet document library: a rectangle of cells.
using System;

namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    /// <summary>
    /// The corners are sorted: (5, 3) to (2, 1) becomes (2, 1) to (5, 3), giving RowCount 4 and
    /// ColumnCount 3.
    /// </summary>
    public class CellRange
    {
        public CellRange(int fromRowIndex, int fromColumnIndex, int toRowIndex, int toColumnIndex)
            : this(new CellIndex(fromRowIndex, fromColumnIndex), new CellIndex(toRowIndex, toColumnIndex))
        {
        }

        public CellRange(CellIndex fromIndex, CellIndex toIndex)
        {
            FromIndex = new CellIndex(Math.Min(fromIndex.RowIndex, toIndex.RowIndex), Math.Min(fromIndex.ColumnIndex, toIndex.ColumnIndex));
            ToIndex = new CellIndex(Math.Max(fromIndex.RowIndex, toIndex.RowIndex), Math.Max(fromIndex.ColumnIndex, toIndex.ColumnIndex));
        }

        internal CellIndex FromIndex { get; }

        internal CellIndex ToIndex { get; }

        public int RowCount => ToIndex.RowIndex - FromIndex.RowIndex + 1;

        public int ColumnCount => ToIndex.ColumnIndex - FromIndex.ColumnIndex + 1;

        internal bool Contains(int row, int column)
        {
            return row >= FromIndex.RowIndex && row <= ToIndex.RowIndex && column >= FromIndex.ColumnIndex && column <= ToIndex.ColumnIndex;
        }
    }
}

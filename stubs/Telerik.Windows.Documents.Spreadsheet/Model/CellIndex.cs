// Stand-in for Telerik's spreadsheet document library: a cell's zero-based row and column.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    /// <summary>
    /// An immutable position: Offset, MoveDown and MoveLeft return new indexes, and equality
    /// compares row and column. ToString is one-based, so (0, 0) gives "R1C1".
    /// </summary>
    public class CellIndex
    {
        public CellIndex(int rowIndex, int columnIndex)
        {
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
        }

        public int RowIndex { get; }

        public int ColumnIndex { get; }

        public CellIndex Offset(int rowOffset, int columnOffset)
        {
            return new CellIndex(RowIndex + rowOffset, ColumnIndex + columnOffset);
        }

        public CellIndex MoveDown(int rows)
        {
            return new CellIndex(RowIndex + rows, ColumnIndex);
        }

        public CellIndex MoveLeft(int columns)
        {
            return new CellIndex(RowIndex, ColumnIndex - columns);
        }

        public override bool Equals(object obj)
        {
            return obj is CellIndex other && other.RowIndex == RowIndex && other.ColumnIndex == ColumnIndex;
        }

        public override int GetHashCode()
        {
            return (RowIndex * 16411) ^ ColumnIndex;
        }

        public override string ToString()
        {
            return "R" + (RowIndex + 1) + "C" + (ColumnIndex + 1);
        }
    }
}

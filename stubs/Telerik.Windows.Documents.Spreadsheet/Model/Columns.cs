// Stand-in for Telerik's spreadsheet document library: the columns of a worksheet, indexed into selections.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public class Columns
    {
        private readonly Worksheet _worksheet;

        internal Columns(Worksheet worksheet)
        {
            _worksheet = worksheet;
        }

        public ColumnSelection this[int columnIndex] => new ColumnSelection(_worksheet, columnIndex, columnIndex);

        public ColumnSelection this[int fromIndex, int toIndex] => new ColumnSelection(_worksheet, fromIndex, toIndex);

        public ColumnSelection this[CellIndex cellIndex] => this[cellIndex.ColumnIndex];
    }
}

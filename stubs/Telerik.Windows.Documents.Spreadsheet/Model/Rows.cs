// Stand-in for Telerik's spreadsheet document library: the rows of a worksheet, indexed into selections.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public class Rows
    {
        private readonly Worksheet _worksheet;

        internal Rows(Worksheet worksheet)
        {
            _worksheet = worksheet;
        }

        /// <summary>The number of rows up to the last one used.</summary>
        public int Count => _worksheet.UsedCellRange.RowCount;

        public RowSelection this[int rowIndex] => new RowSelection(_worksheet, rowIndex, rowIndex);

        /// <summary>Inserts an empty row at the index; the rows from there on move down by one.</summary>
        public void Insert(int index)
        {
            _worksheet.InsertRows(index, 1);
        }
    }
}

// Stand-in for Telerik's spreadsheet document library: the stored cell, column and row records of a worksheet.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    internal sealed class CellData
    {
        public CellData(int row, int column)
        {
            Row = row;
            Column = column;
        }

        public int Row { get; }

        public int Column { get; }

        public CellValue Value { get; set; } = CellValue.Empty;

        public CellProperties Properties { get; } = new CellProperties();
    }

    internal sealed class ColumnData
    {
        public ColumnWidth Width { get; set; }

        public bool IsHidden { get; set; }

        public CellProperties Properties { get; } = new CellProperties();
    }

    internal sealed class RowData
    {
        public RowHeight Height { get; set; }

        public bool IsHidden { get; set; }

        public bool AutoFit { get; set; }

        public CellProperties Properties { get; } = new CellProperties();
    }
}

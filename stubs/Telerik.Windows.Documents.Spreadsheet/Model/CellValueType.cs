// Stand-in for Telerik's spreadsheet document library: the kinds of cell value.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public enum CellValueType
    {
        Empty,
        Number,
        Text,
        Boolean,
        Formula
    }
}

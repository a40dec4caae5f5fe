// Stand-in for Telerik's spreadsheet document library: vertical alignment of cell content.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public enum RadVerticalAlignment
    {
        Top,
        Center,
        Bottom,
        Justify,
        Distributed
    }
}

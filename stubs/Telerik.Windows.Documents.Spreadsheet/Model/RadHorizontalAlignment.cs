// Stand-in for Telerik's spreadsheet document library: horizontal alignment of cell content.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public enum RadHorizontalAlignment
    {
        General,
        Left,
        Center,
        Right,
        Justify,
        Fill,
        CenterContinuous,
        Distributed
    }
}

// Stand-in for Telerik's spreadsheet document library: one border of a cell.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public class CellBorder
    {
        public CellBorder(CellBorderStyle style, ThemableColor color)
        {
            Style = style;
            Color = color;
        }

        public CellBorderStyle Style { get; }

        public ThemableColor Color { get; }
    }
}

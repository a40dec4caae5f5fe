// Stand-in for Telerik's spreadsheet document library: border line styles.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public enum CellBorderStyle
    {
        None,
        Thin,
        Medium,
        Thick,
        Dashed,
        Dotted,
        Double
    }
}

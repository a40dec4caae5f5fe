// Stand-in for Telerik's spreadsheet document library: the categories of named cell styles.
namespace Telerik.Windows.Documents.Spreadsheet.PropertySystem
{
    public enum CellStyleCategory
    {
        Custom,
        Default,
        Normal,
        GoodBadAndNeutral,
        Standard
    }
}

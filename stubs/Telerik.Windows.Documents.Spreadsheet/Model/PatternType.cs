// Stand-in for Telerik's spreadsheet document library: fill patterns.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public enum PatternType
    {
        None,
        Solid,
        Gray125
    }
}

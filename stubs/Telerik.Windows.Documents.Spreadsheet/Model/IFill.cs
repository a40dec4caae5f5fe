// Stand-in for Telerik's spreadsheet document library: a cell fill.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public interface IFill
    {
    }
}

// Stand-in for Telerik's spreadsheet document library: underline kinds.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public enum UnderlineType
    {
        None,
        Single,
        Double
    }
}

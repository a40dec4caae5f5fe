// Stand-in for Telerik's spreadsheet document library: what a failed validation does.
namespace Telerik.Windows.Documents.Spreadsheet.Model.DataValidation
{
    public enum ErrorStyle
    {
        Stop,
        Warning,
        Information
    }
}

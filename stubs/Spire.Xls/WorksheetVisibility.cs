// Stand-in for Spire.XLS's WorksheetVisibility: whether a sheet is shown.
namespace Spire.Xls
{
    public enum WorksheetVisibility
    {
        Visible,
        Hidden,
        StrongHidden
    }
}

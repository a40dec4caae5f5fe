// Stand-in for Spire.XLS's IWorksheet: a sheet as the workbook's sheet list yields it, with the members this tree uses.
namespace Spire.Xls.Core
{
    public interface IWorksheet
    {
        WorksheetVisibility Visibility { get; }

        /// <summary>The cell at a 1-based row and column.</summary>
        CellRange this[int row, int column] { get; }
    }
}

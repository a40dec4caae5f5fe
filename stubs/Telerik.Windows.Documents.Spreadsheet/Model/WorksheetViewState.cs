// Stand-in for Telerik's spreadsheet document library: a worksheet's view settings (frozen panes).
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public class WorksheetViewState
    {
        internal WorksheetViewState()
        {
        }

        /// <summary>Rows above this row and columns left of this column stay in view.</summary>
        internal CellIndex FrozenTopLeftCellIndex { get; private set; }

        public void FreezePanes(int frozenRowsCount, int frozenColumnsCount)
        {
            FrozenTopLeftCellIndex = frozenRowsCount > 0 || frozenColumnsCount > 0 ? new CellIndex(frozenRowsCount, frozenColumnsCount) : null;
        }
    }
}

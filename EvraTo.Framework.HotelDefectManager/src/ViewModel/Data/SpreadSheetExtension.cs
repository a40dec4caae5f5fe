/*
 * Extension methods that shift a Telerik spreadsheet CellIndex by a number of rows or columns,
 * each one delegating to CellIndex.Offset with a row delta and a column delta.
 */
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    public static class SpreadSheetExtension
    {
        public static CellIndex MoveLeft(this CellIndex cellIndex, ushort position)
        {
            return cellIndex.Offset(0, position);
        }

        public static CellIndex MoveRight(this CellIndex cellIndex, ushort position)
        {
            return cellIndex.Offset(0, -position);
        }

        public static CellIndex MoveDown(this CellIndex cellIndex, ushort position)
        {
            // Adds position to the row index; for example, row 3 moved down by 2 gives row 5.
            return cellIndex.Offset(position, 0);
        }

        public static CellIndex MoveUp(this CellIndex cellIndex, ushort position)
        {
            // The ushort is promoted to int before negation, so for example a position of 2
            // becomes a row delta of -2.
            return cellIndex.Offset(-position, 0);
        }
    }
}

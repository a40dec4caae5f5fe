/*
 * Adds extension methods that shift a Telerik spreadsheet CellIndex by a whole number of rows or
 * columns through CellIndex.Offset.
 */
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
    public static class SpreadSheetExtension
    {
        public static CellIndex MoveLeft(this CellIndex cellIndex, ushort position)
        {
            return cellIndex.Offset(0, position);
        }

        public static CellIndex MoveRight(this CellIndex cellIndex, ushort position)
        {
            // Negating the ushort promotes it to int, so position 3 becomes a column delta of -3.
            return cellIndex.Offset(0, -position);
        }

        public static CellIndex MoveDown(this CellIndex cellIndex, ushort position)
        {
            return cellIndex.Offset(position, 0);
        }

        public static CellIndex MoveUp(this CellIndex cellIndex, ushort position)
        {
            return cellIndex.Offset(-position, 0);
        }
    }
}

// Stand-in for Telerik's spreadsheet document library: the borders of a cell range.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    /// <summary>
    /// Holds eight borders, fixed at construction; a null argument stays null.
    /// </summary>
    public class CellBorders
    {
        public CellBorders(CellBorder left, CellBorder top, CellBorder right, CellBorder bottom, CellBorder insideHorizontal, CellBorder insideVertical, CellBorder diagonalUp, CellBorder diagonalDown)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
            InsideHorizontal = insideHorizontal;
            InsideVertical = insideVertical;
            DiagonalUp = diagonalUp;
            DiagonalDown = diagonalDown;
        }

        public CellBorder Left { get; }

        public CellBorder Top { get; }

        public CellBorder Right { get; }

        public CellBorder Bottom { get; }

        public CellBorder InsideHorizontal { get; }

        public CellBorder InsideVertical { get; }

        public CellBorder DiagonalUp { get; }

        public CellBorder DiagonalDown { get; }
    }
}

// Stand-in for Telerik's spreadsheet document library: a picture placed over a worksheet.
using Telerik.Windows.Documents.Media;

namespace Telerik.Windows.Documents.Spreadsheet.Model.Shapes
{
    public class FloatingImage
    {
        public FloatingImage(Worksheet worksheet, CellIndex cellIndex, double offsetX, double offsetY)
        {
            Worksheet = worksheet;
            CellIndex = cellIndex;
            OffsetX = offsetX;
            OffsetY = offsetY;
        }

        public Worksheet Worksheet { get; }

        public CellIndex CellIndex { get; }

        public double OffsetX { get; }

        public double OffsetY { get; }

        public ImageSource ImageSource { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }
    }
}

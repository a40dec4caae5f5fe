// Stand-in for Telerik's spreadsheet document library: a colour.
using System.Windows.Media;

namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public class ThemableColor
    {
        public ThemableColor(Color color)
        {
            LocalValue = color;
        }

        public Color LocalValue { get; }
    }
}

// Stand-in for Telerik's spreadsheet document library: a pattern fill with pattern and background colours.
using System.Windows.Media;

namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public class PatternFill : IFill
    {
        public PatternFill(PatternType patternType, Color patternColor, Color backgroundColor)
            : this(patternType, new ThemableColor(patternColor), new ThemableColor(backgroundColor))
        {
        }

        public PatternFill(PatternType patternType, ThemableColor patternColor, ThemableColor backgroundColor)
        {
            PatternType = patternType;
            PatternColor = patternColor;
            BackgroundColor = backgroundColor;
        }

        public PatternType PatternType { get; }

        public ThemableColor PatternColor { get; }

        public ThemableColor BackgroundColor { get; }
    }
}

// Stand-in for Telerik's spreadsheet document library: the formatting a cell, column, row or named style carries; unset values stay null.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    /// <summary>
    /// Inherit fills only null values, so a value already set wins over the fallback. For example,
    /// IsBold false on a cell stays false over a column's true. Clone is shallow, so the copies
    /// share borders, colors and fills.
    /// </summary>
    internal sealed class CellProperties
    {
        public CellValueFormat Format { get; set; }

        public bool? IsBold { get; set; }

        public bool? IsItalic { get; set; }

        public UnderlineType? Underline { get; set; }

        public double? FontSize { get; set; }

        public ThemableFontFamily FontFamily { get; set; }

        public ThemableColor ForeColor { get; set; }

        public IFill Fill { get; set; }

        public RadHorizontalAlignment? HorizontalAlignment { get; set; }

        public RadVerticalAlignment? VerticalAlignment { get; set; }

        public bool? IsWrapped { get; set; }

        public bool? IsLocked { get; set; }

        public string StyleName { get; set; }

        public CellBorder LeftBorder { get; set; }

        public CellBorder TopBorder { get; set; }

        public CellBorder RightBorder { get; set; }

        public CellBorder BottomBorder { get; set; }

        /// <summary>Fills every unset value of this from <paramref name="fallback"/>.</summary>
        public void Inherit(CellProperties fallback)
        {
            if (fallback == null)
            {
                return;
            }

            Format = Format ?? fallback.Format;
            IsBold = IsBold ?? fallback.IsBold;
            IsItalic = IsItalic ?? fallback.IsItalic;
            Underline = Underline ?? fallback.Underline;
            FontSize = FontSize ?? fallback.FontSize;
            FontFamily = FontFamily ?? fallback.FontFamily;
            ForeColor = ForeColor ?? fallback.ForeColor;
            Fill = Fill ?? fallback.Fill;
            HorizontalAlignment = HorizontalAlignment ?? fallback.HorizontalAlignment;
            VerticalAlignment = VerticalAlignment ?? fallback.VerticalAlignment;
            IsWrapped = IsWrapped ?? fallback.IsWrapped;
            IsLocked = IsLocked ?? fallback.IsLocked;
            StyleName = StyleName ?? fallback.StyleName;
            LeftBorder = LeftBorder ?? fallback.LeftBorder;
            TopBorder = TopBorder ?? fallback.TopBorder;
            RightBorder = RightBorder ?? fallback.RightBorder;
            BottomBorder = BottomBorder ?? fallback.BottomBorder;
        }

        public CellProperties Clone()
        {
            return (CellProperties)MemberwiseClone();
        }
    }
}

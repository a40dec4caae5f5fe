// Stand-in for Telerik's spreadsheet document library: a named cell style of a workbook.
using Telerik.Windows.Documents.Spreadsheet.Model;

namespace Telerik.Windows.Documents.Spreadsheet.PropertySystem
{
    public class CellStyle
    {
        private int _updateDepth;

        internal CellStyle(string name, CellStyleCategory category, bool isRemovable)
        {
            Name = name;
            Category = category;
            IsRemovable = isRemovable;
        }

        public string Name { get; }

        public CellStyleCategory Category { get; }

        public bool IsRemovable { get; }

        internal CellProperties Properties { get; } = new CellProperties();

        public CellValueFormat Format
        {
            get => Properties.Format;
            set => Properties.Format = value;
        }

        public bool IsBold
        {
            get => Properties.IsBold ?? false;
            set => Properties.IsBold = value;
        }

        public bool IsItalic
        {
            get => Properties.IsItalic ?? false;
            set => Properties.IsItalic = value;
        }

        public UnderlineType Underline
        {
            get => Properties.Underline ?? UnderlineType.None;
            set => Properties.Underline = value;
        }

        public double FontSize
        {
            get => Properties.FontSize ?? 0;
            set => Properties.FontSize = value;
        }

        public ThemableFontFamily FontFamily
        {
            get => Properties.FontFamily;
            set => Properties.FontFamily = value;
        }

        public ThemableColor ForeColor
        {
            get => Properties.ForeColor;
            set => Properties.ForeColor = value;
        }

        public IFill Fill
        {
            get => Properties.Fill;
            set => Properties.Fill = value;
        }

        public RadHorizontalAlignment HorizontalAlignment
        {
            get => Properties.HorizontalAlignment ?? RadHorizontalAlignment.General;
            set => Properties.HorizontalAlignment = value;
        }

        public RadVerticalAlignment VerticalAlignment
        {
            get => Properties.VerticalAlignment ?? RadVerticalAlignment.Bottom;
            set => Properties.VerticalAlignment = value;
        }

        public bool IsWrapped
        {
            get => Properties.IsWrapped ?? false;
            set => Properties.IsWrapped = value;
        }

        public bool IsLocked
        {
            get => Properties.IsLocked ?? true;
            set => Properties.IsLocked = value;
        }

        public CellBorder LeftBorder
        {
            get => Properties.LeftBorder;
            set => Properties.LeftBorder = value;
        }

        public CellBorder TopBorder
        {
            get => Properties.TopBorder;
            set => Properties.TopBorder = value;
        }

        public CellBorder RightBorder
        {
            get => Properties.RightBorder;
            set => Properties.RightBorder = value;
        }

        public CellBorder BottomBorder
        {
            get => Properties.BottomBorder;
            set => Properties.BottomBorder = value;
        }

        /// <summary>
        /// Only counts how deeply the calls nest, and nothing is held back or grouped in this stub,
        /// whereas in Telerik the pair batches the style's changes into one update.
        /// </summary>
        public void BeginUpdate()
        {
            _updateDepth++;
        }

        public void EndUpdate()
        {
            if (_updateDepth > 0)
            {
                _updateDepth--;
            }
        }
    }
}

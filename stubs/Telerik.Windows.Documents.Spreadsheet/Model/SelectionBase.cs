// Stand-in for Telerik's spreadsheet document library: the formatting calls shared by cell, column and row selections.
using System;
using System.Collections.Generic;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;

namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public abstract class SelectionBase
    {
        protected SelectionBase(Worksheet worksheet)
        {
            Worksheet = worksheet ?? throw new ArgumentNullException(nameof(worksheet));
        }

        public Worksheet Worksheet { get; }

        /// <summary>The property sets the selection writes to (cells, columns or rows).</summary>
        internal abstract IEnumerable<CellProperties> GetTargets();

        private void Apply(Action<CellProperties> action)
        {
            foreach (var properties in GetTargets())
            {
                action(properties);
            }
        }

        public void SetFormat(CellValueFormat format)
        {
            Apply(p => p.Format = format);
        }

        public void SetIsBold(bool isBold)
        {
            Apply(p => p.IsBold = isBold);
        }

        public void SetUnderline(UnderlineType value)
        {
            Apply(p => p.Underline = value);
        }

        public void SetFontSize(double value)
        {
            Apply(p => p.FontSize = value);
        }

        public void SetFontFamily(ThemableFontFamily value)
        {
            Apply(p => p.FontFamily = value);
        }

        public void SetForeColor(ThemableColor value)
        {
            Apply(p => p.ForeColor = value);
        }

        public void SetFill(IFill value)
        {
            Apply(p => p.Fill = value);
        }

        public void SetHorizontalAlignment(RadHorizontalAlignment value)
        {
            Apply(p => p.HorizontalAlignment = value);
        }

        public void SetVerticalAlignment(RadVerticalAlignment value)
        {
            Apply(p => p.VerticalAlignment = value);
        }

        public void SetIsWrapped(bool value)
        {
            Apply(p => p.IsWrapped = value);
        }

        public void SetIsLocked(bool value)
        {
            Apply(p => p.IsLocked = value);
        }

        /// <summary>Applies a named style of the workbook; an unknown name throws, as styles must be added first.</summary>
        public void SetStyleName(string styleName)
        {
            if (!Worksheet.Workbook.Styles.Contains(styleName))
            {
                throw new ArgumentException("The workbook has no style named '" + styleName + "'.", nameof(styleName));
            }

            Apply(p => p.StyleName = styleName);
        }
    }
}

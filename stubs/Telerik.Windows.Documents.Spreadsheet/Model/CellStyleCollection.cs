// Stand-in for Telerik's spreadsheet document library: the named styles of a workbook.
using System;
using System.Collections.Generic;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;

namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public class CellStyleCollection
    {
        private readonly Dictionary<string, CellStyle> _styles = new Dictionary<string, CellStyle>(StringComparer.OrdinalIgnoreCase);

        internal CellStyleCollection()
        {
            // Only Normal is built in here, while Telerik's collection starts with its full set of
            // predefined styles.
            Add("Normal", CellStyleCategory.GoodBadAndNeutral, true);
        }

        public CellStyle Add(string styleName, CellStyleCategory category = CellStyleCategory.Custom, bool builtInStyle = false)
        {
            if (styleName == null)
            {
                throw new ArgumentNullException(nameof(styleName));
            }

            if (_styles.ContainsKey(styleName))
            {
                throw new InvalidOperationException("A style named '" + styleName + "' already exists.");
            }

            var style = new CellStyle(styleName, category, !builtInStyle);
            _styles.Add(styleName, style);
            return style;
        }

        public bool Contains(string styleName)
        {
            return styleName != null && _styles.ContainsKey(styleName);
        }

        public CellStyle GetByName(string styleName)
        {
            return styleName != null && _styles.TryGetValue(styleName, out var style) ? style : null;
        }
    }
}

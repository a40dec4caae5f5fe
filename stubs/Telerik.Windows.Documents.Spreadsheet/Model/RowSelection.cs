// Stand-in for Telerik's spreadsheet document library: a selection of whole rows.
using System.Collections.Generic;
using System.Linq;

namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public class RowSelection : SelectionBase
    {
        private readonly int _fromIndex;
        private readonly int _toIndex;

        internal RowSelection(Worksheet worksheet, int fromIndex, int toIndex)
            : base(worksheet)
        {
            _fromIndex = System.Math.Min(fromIndex, toIndex);
            _toIndex = System.Math.Max(fromIndex, toIndex);
        }

        private IEnumerable<RowData> Rows => Enumerable.Range(_fromIndex, _toIndex - _fromIndex + 1).Select(Worksheet.GetOrAddRow);

        /// <summary>Row formatting also goes to the cells already written in these rows, so it shows on them.</summary>
        internal override IEnumerable<CellProperties> GetTargets()
        {
            return Rows.Select(r => r.Properties).Concat(Worksheet.CellsInRows(_fromIndex, _toIndex).Select(c => c.Properties));
        }

        public void SetHeight(RowHeight height)
        {
            foreach (var row in Rows)
            {
                row.Height = height;
            }
        }

        public void SetHidden(bool value)
        {
            foreach (var row in Rows)
            {
                row.IsHidden = value;
            }
        }

        /// <summary>Drops any custom height so the rows size to their content when opened.</summary>
        public void AutoFitHeight()
        {
            foreach (var row in Rows)
            {
                row.Height = null;
                row.AutoFit = true;
            }
        }
    }
}

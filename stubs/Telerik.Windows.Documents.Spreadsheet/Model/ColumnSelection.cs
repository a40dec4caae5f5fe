// Stand-in for Telerik's spreadsheet document library: a selection of whole columns.
using System.Collections.Generic;
using System.Linq;

namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public class ColumnSelection : SelectionBase
    {
        private readonly int _fromIndex;
        private readonly int _toIndex;

        internal ColumnSelection(Worksheet worksheet, int fromIndex, int toIndex)
            : base(worksheet)
        {
            _fromIndex = System.Math.Min(fromIndex, toIndex);
            _toIndex = System.Math.Max(fromIndex, toIndex);
        }

        private IEnumerable<ColumnData> Columns => Enumerable.Range(_fromIndex, _toIndex - _fromIndex + 1).Select(Worksheet.GetOrAddColumn);

        /// <summary>Column formatting also goes to the cells already written in these columns, so it shows on them.</summary>
        internal override IEnumerable<CellProperties> GetTargets()
        {
            return Columns.Select(c => c.Properties).Concat(Worksheet.CellsInColumns(_fromIndex, _toIndex).Select(c => c.Properties));
        }

        public void SetWidth(ColumnWidth width)
        {
            foreach (var column in Columns)
            {
                column.Width = width;
            }
        }

        public void SetHidden(bool value)
        {
            foreach (var column in Columns)
            {
                column.IsHidden = value;
            }
        }
    }
}

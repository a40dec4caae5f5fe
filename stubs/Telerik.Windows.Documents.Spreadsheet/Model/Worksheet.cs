// Stand-in for Telerik's spreadsheet document library: a worksheet: cells, columns, rows, merged ranges, validation.
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Documents.Spreadsheet.Model.DataValidation;

namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public class Worksheet
    {
        private readonly Dictionary<long, CellData> _cells = new Dictionary<long, CellData>();
        private readonly Dictionary<int, ColumnData> _columns = new Dictionary<int, ColumnData>();
        private readonly Dictionary<int, RowData> _rows = new Dictionary<int, RowData>();
        private readonly List<CellRange> _mergedRanges = new List<CellRange>();
        private readonly List<KeyValuePair<CellRange, IDataValidationRule>> _validationRules = new List<KeyValuePair<CellRange, IDataValidationRule>>();
        private string _name;

        internal Worksheet(Workbook workbook, string name)
        {
            Workbook = workbook;
            _name = name;
            Cells = new Cells(this);
            Columns = new Columns(this);
            Rows = new Rows(this);
        }

        public Workbook Workbook { get; }

        public string Name
        {
            get => _name;
            set
            {
                if (string.IsNullOrWhiteSpace(value))
                {
                    throw new ArgumentException("A worksheet needs a name.", nameof(value));
                }

                _name = value;
            }
        }

        public Cells Cells { get; }

        public Columns Columns { get; }

        public Rows Rows { get; }

        public WorksheetViewState ViewState { get; } = new WorksheetViewState();

        /// <summary>From A1 to the last row and column that hold a value.</summary>
        public CellRange UsedCellRange
        {
            get
            {
                // Only cells that hold a value count here, unlike Telerik, whose UsedCellRange
                // also takes in cells that carry only formatting.
                var used = _cells.Values.Where(c => c.Value.ValueType != CellValueType.Empty).ToList();
                if (used.Count == 0)
                {
                    return new CellRange(0, 0, 0, 0);
                }

                return new CellRange(0, 0, used.Max(c => c.Row), used.Max(c => c.Column));
            }
        }

        internal IReadOnlyList<CellRange> MergedRanges => _mergedRanges;

        internal IReadOnlyList<KeyValuePair<CellRange, IDataValidationRule>> ValidationRules => _validationRules;

        internal IEnumerable<CellData> AllCells => _cells.Values;

        internal IEnumerable<KeyValuePair<int, ColumnData>> AllColumns => _columns;

        internal IEnumerable<KeyValuePair<int, RowData>> AllRows => _rows;

        private static long Key(int row, int column)
        {
            if (row < 0 || column < 0)
            {
                throw new ArgumentOutOfRangeException(row < 0 ? nameof(row) : nameof(column));
            }

            return ((long)row << 20) | (uint)column;
        }

        internal CellData GetCell(int row, int column)
        {
            return _cells.TryGetValue(Key(row, column), out var cell) ? cell : null;
        }

        internal CellData GetOrAddCell(int row, int column)
        {
            var key = Key(row, column);
            if (!_cells.TryGetValue(key, out var cell))
            {
                cell = new CellData(row, column);
                _cells.Add(key, cell);
            }

            return cell;
        }

        internal ColumnData GetOrAddColumn(int column)
        {
            if (!_columns.TryGetValue(column, out var data))
            {
                data = new ColumnData();
                _columns.Add(column, data);
            }

            return data;
        }

        internal RowData GetOrAddRow(int row)
        {
            if (!_rows.TryGetValue(row, out var data))
            {
                data = new RowData();
                _rows.Add(row, data);
            }

            return data;
        }

        internal IEnumerable<CellData> CellsInColumns(int from, int to)
        {
            return _cells.Values.Where(c => c.Column >= from && c.Column <= to).ToList();
        }

        internal IEnumerable<CellData> CellsInRows(int from, int to)
        {
            return _cells.Values.Where(c => c.Row >= from && c.Row <= to).ToList();
        }

        /// <summary>The cell's own formatting over its row's, its column's and then its named style's.</summary>
        internal CellProperties GetEffectiveProperties(int row, int column)
        {
            var result = GetCell(row, column)?.Properties.Clone() ?? new CellProperties();
            if (_rows.TryGetValue(row, out var rowData))
            {
                result.Inherit(rowData.Properties);
            }

            if (_columns.TryGetValue(column, out var columnData))
            {
                result.Inherit(columnData.Properties);
            }

            var style = Workbook.Styles.GetByName(result.StyleName);
            if (style != null)
            {
                result.Inherit(style.Properties);
            }

            return result;
        }

        /// <summary>Moves cells, row records, merged ranges and validation ranges at or below the index down by the count.</summary>
        internal void InsertRows(int index, int count)
        {
            var moved = _cells.Values.Where(c => c.Row >= index).ToList();
            foreach (var cell in moved)
            {
                _cells.Remove(Key(cell.Row, cell.Column));
            }

            foreach (var cell in moved)
            {
                // The value moves unchanged, and no formula anywhere has its references updated;
                // Telerik's row insert rewrites formula references that point at the shifted
                // cells.
                var copy = new CellData(cell.Row + count, cell.Column) { Value = cell.Value };
                copy.Properties.Inherit(cell.Properties);
                _cells[Key(copy.Row, copy.Column)] = copy;
            }

            var rows = _rows.Where(r => r.Key >= index).OrderByDescending(r => r.Key).ToList();
            foreach (var row in rows)
            {
                _rows.Remove(row.Key);
                _rows[row.Key + count] = row.Value;
            }

            for (var i = 0; i < _mergedRanges.Count; i++)
            {
                _mergedRanges[i] = ShiftDown(_mergedRanges[i], index, count);
            }

            for (var i = 0; i < _validationRules.Count; i++)
            {
                var rule = _validationRules[i];
                _validationRules[i] = new KeyValuePair<CellRange, IDataValidationRule>(ShiftDown(rule.Key, index, count), rule.Value);
            }
        }

        private static CellRange ShiftDown(CellRange range, int index, int count)
        {
            var from = range.FromIndex.RowIndex >= index ? range.FromIndex.RowIndex + count : range.FromIndex.RowIndex;
            var to = range.ToIndex.RowIndex >= index ? range.ToIndex.RowIndex + count : range.ToIndex.RowIndex;
            return new CellRange(from, range.FromIndex.ColumnIndex, to, range.ToIndex.ColumnIndex);
        }

        internal void AddMergedRange(CellRange range)
        {
            RemoveMergedRanges(range);
            _mergedRanges.Add(range);
        }

        internal void RemoveMergedRanges(CellRange range)
        {
            _mergedRanges.RemoveAll(m => Overlaps(m, range));
        }

        internal void AddDataValidationRule(CellRange range, IDataValidationRule rule)
        {
            // Any older rule whose range overlaps the new one is dropped from its whole range,
            // including cells outside the new range. Telerik keeps validation as a per-cell
            // property, so cells outside the new range keep their rule.
            _validationRules.RemoveAll(r => Overlaps(r.Key, range));
            if (rule != null)
            {
                _validationRules.Add(new KeyValuePair<CellRange, IDataValidationRule>(range, rule));
            }
        }

        private static bool Overlaps(CellRange a, CellRange b)
        {
            return a.FromIndex.RowIndex <= b.ToIndex.RowIndex && b.FromIndex.RowIndex <= a.ToIndex.RowIndex
                && a.FromIndex.ColumnIndex <= b.ToIndex.ColumnIndex && b.FromIndex.ColumnIndex <= a.ToIndex.ColumnIndex;
        }
    }
}

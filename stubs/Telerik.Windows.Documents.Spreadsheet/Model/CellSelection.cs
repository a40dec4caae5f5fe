// Stand-in for Telerik's spreadsheet document library: a selection of cell ranges: values, formats, merging, validation.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telerik.Windows.Documents.Spreadsheet.Model.DataValidation;

namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public class CellSelection : SelectionBase
    {
        internal CellSelection(Worksheet worksheet, IEnumerable<CellRange> ranges)
            : base(worksheet)
        {
            CellRanges = ranges.ToList();
        }

        internal IEnumerable<CellRange> CellRanges { get; }

        private IEnumerable<CellIndex> Indexes()
        {
            foreach (var range in CellRanges)
            {
                for (var row = range.FromIndex.RowIndex; row <= range.ToIndex.RowIndex; row++)
                {
                    for (var column = range.FromIndex.ColumnIndex; column <= range.ToIndex.ColumnIndex; column++)
                    {
                        yield return new CellIndex(row, column);
                    }
                }
            }
        }

        internal override IEnumerable<CellProperties> GetTargets()
        {
            return Indexes().Select(index => Worksheet.GetOrAddCell(index.RowIndex, index.ColumnIndex).Properties);
        }

        private void SetCellValue(CellValue value)
        {
            foreach (var index in Indexes())
            {
                Worksheet.GetOrAddCell(index.RowIndex, index.ColumnIndex).Value = value;
            }
        }

        /// <summary>Sets text; text starting with '=' is kept as a formula.</summary>
        public void SetValue(string value)
        {
            // Text that reads as a number, boolean or date is still stored as text here, whereas
            // Telerik's SetValue(string) parses the string and picks the value type.
            SetCellValue(value != null && value.Length > 1 && value[0] == '=' ? CellValue.FromFormula(value) : CellValue.FromText(value));
        }

        public void SetValue(double value)
        {
            SetCellValue(CellValue.FromNumber(value));
        }

        public void SetValue(bool value)
        {
            SetCellValue(CellValue.FromBoolean(value));
        }

        /// <summary>Stores the date as its serial number and gives unformatted cells a short-date format.</summary>
        public void SetValue(DateTime value)
        {
            SetCellValue(CellValue.FromNumber(value.ToOADate()));
            foreach (var properties in GetTargets())
            {
                if (properties.Format == null)
                {
                    properties.Format = new CellValueFormat(CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.Replace('M', 'm'));
                }
            }
        }

        public RangePropertyValue<ICellValue> GetValue()
        {
            // Only the first cell is read, and Telerik's RangePropertyValue can also report that
            // the selected cells differ, which this stub cannot say.
            var first = Indexes().First();
            return new RangePropertyValue<ICellValue>(Worksheet.GetCell(first.RowIndex, first.ColumnIndex)?.Value ?? CellValue.Empty);
        }

        public RangePropertyValue<CellValueFormat> GetFormat()
        {
            var first = Indexes().First();
            return new RangePropertyValue<CellValueFormat>(Worksheet.GetEffectiveProperties(first.RowIndex, first.ColumnIndex).Format ?? CellValueFormat.GeneralFormat);
        }

        /// <summary>Merges each range into one cell; ranges that overlap an earlier merge replace it.</summary>
        public void Merge()
        {
            foreach (var range in CellRanges)
            {
                if (range.RowCount > 1 || range.ColumnCount > 1)
                {
                    Worksheet.AddMergedRange(range);
                }
            }
        }

        public void SetBorders(CellBorders borders)
        {
            if (borders == null)
            {
                return;
            }

            foreach (var range in CellRanges)
            {
                foreach (var index in IndexesOf(range))
                {
                    var properties = Worksheet.GetOrAddCell(index.RowIndex, index.ColumnIndex).Properties;
                    var left = index.ColumnIndex == range.FromIndex.ColumnIndex ? borders.Left : borders.InsideVertical;
                    var right = index.ColumnIndex == range.ToIndex.ColumnIndex ? borders.Right : borders.InsideVertical;
                    var top = index.RowIndex == range.FromIndex.RowIndex ? borders.Top : borders.InsideHorizontal;
                    var bottom = index.RowIndex == range.ToIndex.RowIndex ? borders.Bottom : borders.InsideHorizontal;
                    properties.LeftBorder = left ?? properties.LeftBorder;
                    properties.RightBorder = right ?? properties.RightBorder;
                    properties.TopBorder = top ?? properties.TopBorder;
                    properties.BottomBorder = bottom ?? properties.BottomBorder;
                }
            }
        }

        public void SetDataValidationRule(IDataValidationRule rule)
        {
            foreach (var range in CellRanges)
            {
                Worksheet.AddDataValidationRule(range, rule);
            }
        }

        private static IEnumerable<CellIndex> IndexesOf(CellRange range)
        {
            for (var row = range.FromIndex.RowIndex; row <= range.ToIndex.RowIndex; row++)
            {
                for (var column = range.FromIndex.ColumnIndex; column <= range.ToIndex.ColumnIndex; column++)
                {
                    yield return new CellIndex(row, column);
                }
            }
        }
    }
}

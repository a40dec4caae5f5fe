// Stand-in for Telerik's spreadsheet document library: the cell values the workbook stores (empty, number, text, boolean, formula).
using System.Globalization;

namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    internal sealed class CellValue : ICellValue
    {
        public static readonly CellValue Empty = new CellValue(CellValueType.Empty, string.Empty, null);

        private CellValue(CellValueType valueType, string rawValue, double? number)
        {
            ValueType = valueType;
            RawValue = rawValue;
            Number = number;
        }

        public CellValueType ValueType { get; }

        public string RawValue { get; }

        public double? Number { get; }

        public static CellValue FromNumber(double value)
        {
            return new CellValue(CellValueType.Number, value.ToString("R", CultureInfo.InvariantCulture), value);
        }

        public static CellValue FromText(string value)
        {
            return value == null ? Empty : new CellValue(CellValueType.Text, value, null);
        }

        public static CellValue FromBoolean(bool value)
        {
            return new CellValue(CellValueType.Boolean, value ? "TRUE" : "FALSE", null);
        }

        public static CellValue FromFormula(string formula)
        {
            return new CellValue(CellValueType.Formula, formula, null);
        }

        /// <summary>
        /// Formulas are never evaluated here, so their result string is the formula text, whereas
        /// Telerik formats the computed result.
        /// </summary>
        public string GetResultValueAsString(CellValueFormat format)
        {
            return CellValueFormatter.Format(this, format?.FormatString);
        }

        public override string ToString()
        {
            return RawValue;
        }
    }
}

// Stand-in for Telerik's spreadsheet document library: an Excel number format.
using Telerik.Windows.Documents.Spreadsheet.Formatting.FormatStrings;

namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    /// <summary>
    /// A null or empty format string becomes "General". Equality compares the format strings,
    /// case-sensitively.
    /// </summary>
    public class CellValueFormat
    {
        public static readonly CellValueFormat GeneralFormat = new CellValueFormat("General");

        public CellValueFormat(string formatString)
        {
            FormatString = string.IsNullOrEmpty(formatString) ? "General" : formatString;
        }

        public string FormatString { get; }

        public CellValueFormatResult GetFormatResult(ICellValue cellValue)
        {
            var text = cellValue is CellValue value ? CellValueFormatter.Format(value, FormatString) : cellValue?.GetResultValueAsString(this) ?? string.Empty;
            return new CellValueFormatResult(text);
        }

        public override bool Equals(object obj)
        {
            return obj is CellValueFormat other && other.FormatString == FormatString;
        }

        public override int GetHashCode()
        {
            return FormatString.GetHashCode();
        }
    }
}

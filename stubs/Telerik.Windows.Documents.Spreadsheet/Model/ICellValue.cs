// Stand-in for Telerik's spreadsheet document library: a cell's value.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public interface ICellValue
    {
        CellValueType ValueType { get; }

        /// <summary>The value as stored: the number in invariant form, the text, TRUE/FALSE or the formula.</summary>
        string RawValue { get; }

        string GetResultValueAsString(CellValueFormat format);
    }
}

// Stand-in for Telerik's spreadsheet document library: a column width in device-independent pixels.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public class ColumnWidth
    {
        public ColumnWidth(double value, bool isCustom)
        {
            Value = value;
            IsCustom = isCustom;
        }

        public double Value { get; }

        public bool IsCustom { get; }
    }
}

// Stand-in for Telerik's spreadsheet document library: a row height in device-independent pixels.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public class RowHeight
    {
        public RowHeight(double value, bool isCustom)
        {
            Value = value;
            IsCustom = isCustom;
        }

        public double Value { get; }

        public bool IsCustom { get; }
    }
}

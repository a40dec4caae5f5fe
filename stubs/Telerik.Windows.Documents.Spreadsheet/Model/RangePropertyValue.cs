// Stand-in for Telerik's spreadsheet document library: a property value read from a range.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public class RangePropertyValue<T>
    {
        public RangePropertyValue(bool isIndeterminate, T value)
        {
            IsIndeterminate = isIndeterminate;
            Value = value;
        }

        /// <summary>True when the cells of the range hold different values; Value is then the first cell's.</summary>
        public bool IsIndeterminate { get; }

        public T Value { get; }
    }
}

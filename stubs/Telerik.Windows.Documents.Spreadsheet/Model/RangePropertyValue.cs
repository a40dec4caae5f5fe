// Stand-in for Telerik's spreadsheet document library: a property value read from a range.
namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public class RangePropertyValue<T>
    {
        internal RangePropertyValue(T value)
        {
            Value = value;
        }

        /// <summary>The value of the range's first cell.</summary>
        public T Value { get; }
    }
}

// Stand-in for Telerik UI for WPF's CategoricalDataPoint: a point with a category and a value.

namespace Telerik.Charting
{
    public class CategoricalDataPoint : DataPoint
    {
        public object Category { get; set; }

        public double? Value { get; set; }
    }
}

// Stand-in for Telerik UI for WPF's DataPoint: a point of a chart series.

namespace Telerik.Charting
{
    public abstract class DataPoint
    {
        public object DataItem { get; set; }
    }
}

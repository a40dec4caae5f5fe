// Stand-in for Telerik UI for WPF's QuadraticBezierSegmentData: a quadratic curve segment.

namespace Telerik.Windows.Controls.Map
{
    public class QuadraticBezierSegmentData : PathSegmentData
    {
        public Location Point1 { get; set; }

        public Location Point2 { get; set; }
    }
}

// Stand-in for Telerik UI for WPF's MapLine: a line between two points.
using System.Windows;

namespace Telerik.Windows.Controls.Map
{
    public class MapLine : MapShape
    {
        public static readonly DependencyProperty Point1Property =
            DependencyProperty.Register(nameof(Point1), typeof(Location), typeof(MapLine), new PropertyMetadata(default(Location)));

        public Location Point1
        {
            get { return (Location)GetValue(Point1Property); }
            set { SetValue(Point1Property, value); }
        }

        public static readonly DependencyProperty Point2Property =
            DependencyProperty.Register(nameof(Point2), typeof(Location), typeof(MapLine), new PropertyMetadata(default(Location)));

        public Location Point2
        {
            get { return (Location)GetValue(Point2Property); }
            set { SetValue(Point2Property, value); }
        }
    }
}

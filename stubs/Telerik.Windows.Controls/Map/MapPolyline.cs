// Stand-in for Telerik UI for WPF's MapPolyline: a line through several points.
using System.Windows;

namespace Telerik.Windows.Controls.Map
{
    public class MapPolyline : MapShape
    {
        public static readonly DependencyProperty PointsProperty =
            DependencyProperty.Register(nameof(Points), typeof(LocationCollection), typeof(MapPolyline), new PropertyMetadata(null));

        public LocationCollection Points
        {
            get { return (LocationCollection)GetValue(PointsProperty); }
            set { SetValue(PointsProperty, value); }
        }
    }
}

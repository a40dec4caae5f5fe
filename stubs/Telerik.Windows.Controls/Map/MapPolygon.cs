// Stand-in for Telerik UI for WPF's MapPolygon: a closed area.
using System.Windows;

namespace Telerik.Windows.Controls.Map
{
    public class MapPolygon : MapShape
    {
        public static readonly DependencyProperty PointsProperty =
            DependencyProperty.Register(nameof(Points), typeof(LocationCollection), typeof(MapPolygon), new PropertyMetadata(null));

        public LocationCollection Points
        {
            get { return (LocationCollection)GetValue(PointsProperty); }
            set { SetValue(PointsProperty, value); }
        }
    }
}

// Stand-in for Telerik UI for WPF's MapPolyline: a line through several points.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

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

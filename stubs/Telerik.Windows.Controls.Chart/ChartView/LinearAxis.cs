// Stand-in for Telerik UI for WPF's LinearAxis: a numeric axis.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Telerik.Windows.Controls.ChartView
{
    public class LinearAxis : Axis
    {
        public static readonly DependencyProperty HorizontalLocationProperty =
            DependencyProperty.Register(nameof(HorizontalLocation), typeof(AxisHorizontalLocation), typeof(LinearAxis), new PropertyMetadata(AxisHorizontalLocation.Left));

        public AxisHorizontalLocation HorizontalLocation
        {
            get { return (AxisHorizontalLocation)GetValue(HorizontalLocationProperty); }
            set { SetValue(HorizontalLocationProperty, value); }
        }
    }
}

// Stand-in for Telerik UI for WPF's LinearAxis: a numeric axis.
using System.Windows;

namespace Telerik.Windows.Controls.ChartView
{
    public class LinearAxis : Axis
    {
        public static readonly DependencyProperty HorizontalLocationProperty =
            DependencyProperty.Register(nameof(HorizontalLocation), typeof(AxisHorizontalLocation), typeof(LinearAxis), new PropertyMetadata(AxisHorizontalLocation.Left));

        /// <summary>
        /// Stored only, so nothing moves the axis here; Telerik draws a vertical axis on this side.
        /// </summary>
        public AxisHorizontalLocation HorizontalLocation
        {
            get { return (AxisHorizontalLocation)GetValue(HorizontalLocationProperty); }
            set { SetValue(HorizontalLocationProperty, value); }
        }
    }
}

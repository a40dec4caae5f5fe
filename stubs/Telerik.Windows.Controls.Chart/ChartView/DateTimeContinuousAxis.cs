// Stand-in for Telerik UI for WPF's DateTimeContinuousAxis: a date axis.
using System.Windows;

namespace Telerik.Windows.Controls.ChartView
{
    public class DateTimeContinuousAxis : Axis
    {
        public static readonly DependencyProperty LabelFormatProperty =
            DependencyProperty.Register(nameof(LabelFormat), typeof(string), typeof(DateTimeContinuousAxis), new PropertyMetadata(null));

        /// <summary>
        /// Stored only, so no labels are formatted here; Telerik applies this format to axis
        /// labels.
        /// </summary>
        public string LabelFormat
        {
            get { return (string)GetValue(LabelFormatProperty); }
            set { SetValue(LabelFormatProperty, value); }
        }
    }
}

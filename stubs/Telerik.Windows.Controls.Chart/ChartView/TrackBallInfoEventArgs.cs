// Stand-in for Telerik UI for WPF's TrackBallInfoEventArgs: the track ball's position over a chart.
using System.Windows;

namespace Telerik.Windows.Controls.ChartView
{
    public class TrackBallInfoEventArgs : RoutedEventArgs
    {
        public TrackBallInfoEventArgs(ChartDataContext context)
        {
            Context = context;
        }

        public ChartDataContext Context { get; }
    }
}

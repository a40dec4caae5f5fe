// Stand-in for Infragistics' geographic symbol series: symbols on a map; draws nothing.
using System.Windows;
using System.Windows.Controls;
using Infragistics.Controls.Charts;

namespace Infragistics.Controls.Maps
{
    public class GeographicSymbolSeries : Control
    {
        /// <summary>
        /// The map or chart that shows the series: the nearest one among its parents.
        /// </summary>
        public SeriesViewer SeriesViewer
        {
            get
            {
                DependencyObject current = this;
                while (current != null)
                {
                    current = LogicalTreeHelper.GetParent(current) ?? System.Windows.Media.VisualTreeHelper.GetParent(current);
                    SeriesViewer viewer = current as SeriesViewer;
                    if (viewer != null)
                        return viewer;
                }
                return null;
            }
        }
    }
}

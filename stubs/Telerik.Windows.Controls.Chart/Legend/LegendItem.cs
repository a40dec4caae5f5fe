// Stand-in for Telerik UI for WPF's LegendItem: an entry of a legend.
using System.Windows.Media;

namespace Telerik.Windows.Controls.Legend
{
    public class LegendItem
    {
        public object Title { get; set; }

        public Brush MarkerFill { get; set; }
    }
}

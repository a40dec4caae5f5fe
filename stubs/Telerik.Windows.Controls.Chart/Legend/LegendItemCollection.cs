// Stand-in for Telerik UI for WPF's LegendItemCollection: the entries of a legend.
using System.Collections.ObjectModel;

namespace Telerik.Windows.Controls.Legend
{
    public class LegendItemCollection : ObservableCollection<LegendItem>
    {
    }
}

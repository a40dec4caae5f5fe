// Stand-in for Infragistics' chart axis list.
using System.Collections.ObjectModel;

namespace Infragistics.Controls.Charts
{
    public class AxisCollection : ObservableCollection<Axis>
    {
    }
}

// Stand-in for Telerik UI for WPF's RadTabItem: a tab of a tab control.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadTabItem : TabItem
    {
    }
}

// Stand-in for Telerik UI for WPF's RadToolBar: a tool bar.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadToolBar : ToolBar
    {
    }
}

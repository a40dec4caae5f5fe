// Stand-in for Telerik UI for WPF's RadDockPanel: a dock panel.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadDockPanel : DockPanel
    {
    }
}

// Stand-in for Telerik UI for WPF's RadToggleButton: a two-state button.

namespace Telerik.Windows.Controls
{
    public class RadToggleButton : System.Windows.Controls.Primitives.ToggleButton
    {
    }
}

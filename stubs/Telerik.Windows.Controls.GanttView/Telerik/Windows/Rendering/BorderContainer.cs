// Stand-in for Telerik UI for WPF's BorderContainer: the visual of a task bar.
using System.Windows.Controls;

namespace Telerik.Windows.Rendering
{
    public class BorderContainer : Border
    {
    }
}

// Stand-in for Telerik UI for WPF's VisualizationLayer: a map layer of templated items.
using System.Windows.Controls;

namespace Telerik.Windows.Controls.Map
{
    public class VisualizationLayer : ItemsControl
    {
    }
}

// Stand-in for Telerik UI for WPF's InformationLayer: a map layer of shapes and items.
using System.Windows.Controls;

namespace Telerik.Windows.Controls.Map
{
    public class InformationLayer : ItemsControl
    {
    }
}

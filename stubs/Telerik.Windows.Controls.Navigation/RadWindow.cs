// Stand-in for Telerik UI for WPF's RadWindow: a window.
using System.Windows;

namespace Telerik.Windows.Controls
{
    public class RadWindow : Window
    {
    }
}

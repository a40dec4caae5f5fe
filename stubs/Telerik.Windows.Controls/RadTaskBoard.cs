// Stand-in for Telerik UI for WPF's RadTaskBoard: a task board showing its cards.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadTaskBoard : ItemsControl
    {
    }
}

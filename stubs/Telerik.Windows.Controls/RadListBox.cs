// Stand-in for Telerik UI for WPF's RadListBox: a list box.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadListBox : ListBox
    {
    }
}

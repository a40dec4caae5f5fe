// Stand-in for Telerik UI for WPF's RadComboBoxItem: an item of a combo box.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadComboBoxItem : ComboBoxItem
    {
    }
}

// Stand-in for Telerik UI for WPF's RadRibbonComboBoxItem: an item of a ribbon combo box.

namespace Telerik.Windows.Controls
{
    public class RadRibbonComboBoxItem : RadComboBoxItem
    {
    }
}

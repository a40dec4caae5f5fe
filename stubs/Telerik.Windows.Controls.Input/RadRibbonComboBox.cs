// Stand-in for Telerik UI for WPF's RadRibbonComboBox: a ribbon combo box.

namespace Telerik.Windows.Controls
{
    public class RadRibbonComboBox : RadComboBox
    {
    }
}

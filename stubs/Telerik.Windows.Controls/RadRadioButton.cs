// Stand-in for Telerik UI for WPF's RadRadioButton: a radio button.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadRadioButton : RadioButton
    {
    }
}

// Stand-in for Telerik UI for WPF's RadMaskedDateTimeInput: a masked date-time input.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadMaskedDateTimeInput : Control
    {
    }
}

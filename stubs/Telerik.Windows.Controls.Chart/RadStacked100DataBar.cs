// Stand-in for Telerik UI for WPF's RadStacked100DataBar: a stacked 100% data bar; a plain stand-in that draws nothing.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadStacked100DataBar : Control
    {
    }
}

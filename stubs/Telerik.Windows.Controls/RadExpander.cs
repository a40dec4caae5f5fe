// Stand-in for Telerik UI for WPF's RadExpander: an expander.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class RadExpander : Expander
    {
    }
}

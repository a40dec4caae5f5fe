// Stand-in for Telerik UI for WPF's DataControl: the base of the data-bound grids; its Items are the grid's view of the data.
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public abstract class DataControl : ItemsControl
    {
    }
}

// Stand-in for Telerik UI for WPF's GridViewCellBase: a cell of a grid row, header or footer.
using System.Windows.Controls;

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewCellBase : ContentControl
    {
        public GridViewColumn Column { get; internal set; }
    }
}

// Stand-in for Telerik UI for WPF's GridViewSearchPanel: a grid's search box.
using System.Windows.Controls;

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewSearchPanel : Control
    {
    }
}

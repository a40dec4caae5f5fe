// Stand-in for Telerik UI for WPF's RadGridView: a data grid with columns, selection, sorting, grouping and filtering.
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    public class RadGridView : GridViewDataControl
    {
    }
}

// Stand-in for Telerik UI for WPF's GridLinesVisibility: which grid lines are drawn.
namespace Telerik.Windows.Controls.GridView
{
    public enum GridLinesVisibility
    {
        None,
        Horizontal,
        Vertical,
        Both
    }
}

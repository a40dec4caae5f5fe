// Stand-in for Telerik UI for WPF's GridViewNewRowPosition: where a grid's new-row line is shown.
namespace Telerik.Windows.Controls.GridView
{
    public enum GridViewNewRowPosition
    {
        None,
        Top,
        Bottom
    }
}

// Stand-in for Telerik UI for WPF's GridViewRowDetailsVisibilityMode: when a row's details are shown.
namespace Telerik.Windows.Controls.GridView
{
    public enum GridViewRowDetailsVisibilityMode
    {
        Collapsed,
        Visible,
        VisibleWhenSelected
    }
}

// Stand-in for Telerik UI for WPF's GroupRenderMode: how grouped rows are laid out.
namespace Telerik.Windows.Controls.GridView
{
    public enum GroupRenderMode
    {
        Nested,
        Flat
    }
}

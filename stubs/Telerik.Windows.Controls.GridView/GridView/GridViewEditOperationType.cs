// Stand-in for Telerik UI for WPF's GridViewEditOperationType: whether an edit added a row or changed one.
namespace Telerik.Windows.Controls.GridView
{
    public enum GridViewEditOperationType
    {
        Insert,
        Edit
    }
}

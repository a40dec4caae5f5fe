// Stand-in for Telerik UI for WPF's SortingState: how a column is sorted.
namespace Telerik.Windows.Controls
{
    public enum SortingState
    {
        None,
        Ascending,
        Descending
    }
}

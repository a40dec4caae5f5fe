// Stand-in for the DevExpress WPF dashboard's view model of a grid column.
namespace DevExpress.DashboardWpf.Internal
{
    public class GridColumnViewModelXpf
    {
    }
}

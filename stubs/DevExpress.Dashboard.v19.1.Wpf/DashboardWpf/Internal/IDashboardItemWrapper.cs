// Stand-in for the DevExpress WPF dashboard's layout tree node as the view sees it.
namespace DevExpress.DashboardWpf.Internal
{
    public interface IDashboardItemWrapper
    {
    }
}

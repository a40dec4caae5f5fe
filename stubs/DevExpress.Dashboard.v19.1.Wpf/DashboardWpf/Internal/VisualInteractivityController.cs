// Stand-in for the DevExpress WPF dashboard's visual interactivity settings of an item.
namespace DevExpress.DashboardWpf.Internal
{
    public class VisualInteractivityController
    {
    }
}

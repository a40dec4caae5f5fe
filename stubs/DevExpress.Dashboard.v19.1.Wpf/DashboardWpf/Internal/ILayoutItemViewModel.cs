// Stand-in for the DevExpress WPF dashboard's view model of a layout place.
namespace DevExpress.DashboardWpf.Internal
{
    public interface ILayoutItemViewModel
    {
    }
}

// Stand-in for the DevExpress WPF dashboard's print preview settings of grid items: the item settings, with nothing added.
namespace DevExpress.DashboardWpf.Internal
{
    public class GridPrintPreviewPropertiesViewModel : DashboardItemPrintPreviewPropertiesViewModel
    {
    }
}

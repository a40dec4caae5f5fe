// Stand-in for the DevExpress WPF dashboard's print preview settings of chart and scatter chart items: the item settings, with nothing added.
namespace DevExpress.DashboardWpf.Internal
{
    public class ChartPrintPreviewPropertiesViewModel : DashboardItemPrintPreviewPropertiesViewModel
    {
    }
}

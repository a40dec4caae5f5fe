// Stand-in for the DevExpress WPF dashboard's print preview settings of gauge, card and KPI items: the item settings, with nothing added.
namespace DevExpress.DashboardWpf.Internal
{
    public class KpiPrintPreviewPropertiesViewModel : DashboardItemPrintPreviewPropertiesViewModel
    {
    }
}

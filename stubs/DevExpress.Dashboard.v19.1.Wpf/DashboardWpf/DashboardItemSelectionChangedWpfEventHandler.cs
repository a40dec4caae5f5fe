// Stand-in for the DevExpress WPF dashboard's item selection handler.
using DevExpress.DashboardCommon;

namespace DevExpress.DashboardWpf
{
    public delegate void DashboardItemSelectionChangedWpfEventHandler(object sender, DashboardItemEventArgs e);
}

// Stand-in for the DevExpress WPF dashboard's item mouse event handler.
using DevExpress.DashboardCommon;

namespace DevExpress.DashboardWpf
{
    public delegate void DashboardItemMouseWpfEventHandler(object sender, DashboardItemEventArgs e);
}

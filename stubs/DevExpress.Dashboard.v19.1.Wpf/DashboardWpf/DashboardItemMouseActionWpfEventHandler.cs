// Stand-in for the DevExpress WPF dashboard's item mouse action handler.
using DevExpress.DashboardCommon;

namespace DevExpress.DashboardWpf
{
    public delegate void DashboardItemMouseActionWpfEventHandler(object sender, DashboardItemEventArgs e);
}

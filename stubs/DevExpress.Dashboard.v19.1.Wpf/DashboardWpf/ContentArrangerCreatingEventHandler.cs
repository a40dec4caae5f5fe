// Stand-in for the DevExpress WPF dashboard's content arranger handler.
using DevExpress.DashboardCommon;

namespace DevExpress.DashboardWpf
{
    public delegate void ContentArrangerCreatingEventHandler(object sender, DashboardItemEventArgs e);
}

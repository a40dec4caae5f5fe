// Stand-in for the DevExpress WPF dashboard's visual interactivity handler.
using DevExpress.DashboardCommon;

namespace DevExpress.DashboardWpf
{
    public delegate void DashboardItemVisualInteractivityWpfEventHandler(object sender, DashboardItemEventArgs e);
}

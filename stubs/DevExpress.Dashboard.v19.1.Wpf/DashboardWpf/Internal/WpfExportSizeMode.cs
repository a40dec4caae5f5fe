// Stand-in for the DevExpress WPF dashboard's size modes of the export editor.
namespace DevExpress.DashboardWpf.Internal
{
    public enum WpfExportSizeMode
    {
        None,
        Stretch,
        Zoom
    }
}

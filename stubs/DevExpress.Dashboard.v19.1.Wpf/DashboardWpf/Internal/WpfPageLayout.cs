// Stand-in for the DevExpress WPF dashboard's page layout choices of the export editor.
namespace DevExpress.DashboardWpf.Internal
{
    public enum WpfPageLayout
    {
        Auto,
        Portrait,
        Landscape
    }
}

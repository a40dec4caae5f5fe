// Stand-in for the DevExpress WPF dashboard's state positions of the export editor.
namespace DevExpress.DashboardWpf.Internal
{
    public enum WpfStateExportPosition
    {
        None,
        StateAbove,
        StateBelow
    }
}

// Stand-in for the DevExpress WPF dashboard's paper sizes of the export editor (named as System.Drawing.Printing.PaperKind names them).
namespace DevExpress.DashboardWpf.Internal
{
    public enum WpfPaperKind
    {
        Letter,
        Legal,
        Executive,
        A5,
        A4,
        A3
    }
}

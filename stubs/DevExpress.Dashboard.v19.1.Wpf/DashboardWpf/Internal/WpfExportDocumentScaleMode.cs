// Stand-in for the DevExpress WPF dashboard's scale modes of the export editor.
namespace DevExpress.DashboardWpf.Internal
{
    public enum WpfExportDocumentScaleMode
    {
        None,
        UseScaleFactor,
        AutoFitToPagesWidth
    }
}

namespace EvraTo.Framework.DatabaseReplication.View.Monitoring.ImportExportDocumentTracking
{
    public partial class ImportExportDocumentTrackingView { public ImportExportDocumentTrackingView() { InitializeComponent(); } }
}

// Stand-in for the DevExpress dashboard model's DashboardExportDocumentScaleMode values (the ones this tree names).
namespace DevExpress.DashboardCommon
{
    public enum DashboardExportDocumentScaleMode
    {
        None,
        UseScaleFactor,
        AutoFitToPagesWidth
    }
}

// Stand-in for the DevExpress dashboard model's print preview settings.
using DevExpress.Utils;

namespace DevExpress.DashboardCommon
{
    public class DashboardPrintPreviewOptions
    {
        public DefaultBoolean ShowTitle { get; set; }

        public bool ExportFilters { get; set; }

        public bool ExportParameters { get; set; }

        public DashboardStateExportPosition DashboardStatePosition { get; set; }
    }
}

// Stand-in for the DevExpress dashboard export's request: what to export, how, and from which state.
using DevExpress.DashboardCommon;
using DevExpress.DashboardCommon.Native;

namespace DevExpress.DashboardExport
{
    public class ExportInfo
    {
        public Dashboard Dashboard { get; set; }

        public string ItemName { get; set; }

        public string Title { get; set; }

        public ExtendedExportFormat Format { get; set; }

        public DashboardExportMode Mode { get; set; }

        public DashboardState State { get; set; }

        public ViewerState ViewerState { get; set; }

        public IDashboardExportOptions Options { get; set; }

        public object Tag { get; set; }
    }
}

// Stand-in for the DevExpress dashboard model's PDF export settings.
using System.Drawing.Printing;
using DevExpress.Utils;

namespace DevExpress.DashboardCommon
{
    /// <summary>
    /// A plain settings bag with no checks: the constructor picks Letter paper, scale 1, one
    /// auto-fit page and automatic layout for dashboard, chart, map, range filter and treemap, and
    /// everything else keeps its type default, such as Portrait and no state position.
    /// </summary>
    public class DashboardPdfExportOptions : IDashboardExportOptions
    {
        public DashboardPdfExportOptions()
        {
            PaperKind = PaperKind.Letter;
            ShowTitle = DefaultBoolean.Default;
            ScaleFactor = 1f;
            AutoFitPageCount = 1;
            DashboardAutomaticPageLayout = true;
            ChartAutomaticPageLayout = true;
            MapAutomaticPageLayout = true;
            RangeFilterAutomaticPageLayout = true;
            TreemapAutomaticPageLayout = true;
        }

        public DashboardExportPageLayout PageLayout { get; set; }

        public PaperKind PaperKind { get; set; }

        public DefaultBoolean ShowTitle { get; set; }

        public DashboardExportDocumentScaleMode DocumentScaleMode { get; set; }

        public float ScaleFactor { get; set; }

        public int AutoFitPageCount { get; set; }

        public bool ExportFilters { get; set; }

        public bool ExportParameters { get; set; }

        public DashboardStateExportPosition DashboardStatePosition { get; set; }

        public bool DashboardAutomaticPageLayout { get; set; }

        public bool ChartAutomaticPageLayout { get; set; }

        public bool MapAutomaticPageLayout { get; set; }

        public bool RangeFilterAutomaticPageLayout { get; set; }

        public bool TreemapAutomaticPageLayout { get; set; }

        public ChartExportSizeMode ChartSizeMode { get; set; }

        public MapExportSizeMode MapSizeMode { get; set; }

        public RangeFilterExportSizeMode RangeFilterSizeMode { get; set; }

        public TreemapExportSizeMode TreemapSizeMode { get; set; }

        public bool GridFitToPageWidth { get; set; }

        public bool GridPrintHeadersOnEveryPage { get; set; }

        public bool PivotPrintHeadersOnEveryPage { get; set; }

        public bool CardAutoArrangeContent { get; set; }

        public bool GaugeAutoArrangeContent { get; set; }

        public bool PieAutoArrangeContent { get; set; }
    }
}

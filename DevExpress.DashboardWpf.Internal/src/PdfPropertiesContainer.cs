/*
 * Backs the PDF export settings page with bindable properties. Initialize fills them from the
 * dashboard control's PdfExportOptions, and Assign writes them back. The names from GetProperties
 * steer almost every decision: which layout fields are read and written, which item's
 * automatic-layout flag wins, and which rule makes DocumentScaleMode read-only. The static name
 * lists group the settings for each item kind. ScaleFactor and AutoFitPageCount depend on whether
 * DocumentScaleMode is read-only, so IsReadonly calls itself once for them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Linq;
using DevExpress.DashboardCommon;
using DevExpress.DashboardCommon.Localization;
using DevExpress.DashboardExport;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
namespace DevExpress.DashboardWpf.Internal {
    public class PdfPropertiesContainer : ExportPropertiesContainerBase<DashboardPdfExportOptions> {
        /// <summary>
        /// The five per-item layout properties share one display name and radio-list editor; Assign
        /// reads back only those whose names GetProperties returns.
        /// </summary>
        [NotifyParentProperty(true)]
        [PropertyGridEditor(TemplateKey = "RadioList")]
        [DashboardDisplayName(DashboardStringId.ExportSettingsPageLayout, ": ")]
        public virtual WpfPageLayout DashboardPageLayout { get; set; }

        [NotifyParentProperty(true)]
        [PropertyGridEditor(TemplateKey = "RadioList")]
        [DashboardDisplayName(DashboardStringId.ExportSettingsPageLayout, ": ")]
        public virtual WpfPageLayout ChartPageLayout { get; set; }

        [NotifyParentProperty(true)]
        [PropertyGridEditor(TemplateKey = "RadioList")]
        [DashboardDisplayName(DashboardStringId.ExportSettingsPageLayout, ": ")]
        public virtual WpfPageLayout RangeFilterPageLayout { get; set; }

        [NotifyParentProperty(true)]
        [PropertyGridEditor(TemplateKey = "RadioList")]
        [DashboardDisplayName(DashboardStringId.ExportSettingsPageLayout, ": ")]
        public virtual WpfPageLayout MapPageLayout { get; set; }

        [NotifyParentProperty(true)]
        [PropertyGridEditor(TemplateKey = "RadioList")]
        [DashboardDisplayName(DashboardStringId.ExportSettingsPageLayout, ": ")]
        public virtual WpfPageLayout TreemapPageLayout { get; set; }

        /// <summary>
        /// This is the general layout for elements without a dedicated layout property; unlike the
        /// per-item ones, it goes through PageLayoutFilterConverter.
        /// </summary>
        [TypeConverter(typeof(PageLayoutFilterConverter))]
        [PropertyGridEditor(TemplateKey = "RadioList")]
        [DashboardDisplayName(DashboardStringId.ExportSettingsPageLayout, ": ")]
        public virtual WpfPageLayout PageLayout { get; set; }

        [PropertyGridEditor(TemplateKey = "ComboList")]
        [DashboardDisplayName(DashboardStringId.ExportSettingsPaperKind, ": ")]
        public virtual WpfPaperKind PaperKind { get; set; }

        [NotifyParentProperty(true)]
        [DashboardDisplayName(DashboardStringId.ExportSettingsPrintTitle, ": ")]
        public virtual bool ShowTitle { get; set; }

        [PropertyGridEditor(TemplateKey = "ComboList")]
        [NotifyParentProperty(true)]
        [DashboardDisplayName(DashboardStringId.ExportSettingsDocumentScaleMode, ": ")]
        public virtual WpfExportDocumentScaleMode DocumentScaleMode { get; set; }
        /// <summary>
        /// It is editable only while DocumentScaleMode is UseScaleFactor and DocumentScaleMode
        /// itself is not read-only; see IsReadonly.
        /// </summary>
        [PropertyGridEditor(TemplateKey = "Numeric")]
        [DashboardDisplayName(DashboardStringId.ExportSettingsScaleFactor, ": ")]
        public virtual float ScaleFactor { get; set; }
        /// <summary>
        /// It is editable only while DocumentScaleMode is AutoFitToPagesWidth and DocumentScaleMode
        /// itself is not read-only.
        /// </summary>
        [PropertyGridEditor(TemplateKey = "Numeric")]
        [DashboardDisplayName(DashboardStringId.ExportSettingsAutoFitPageCount, ": ")]
        public virtual int AutoFitPageCount { get; set; }

        [NotifyParentProperty(true)]
        [DashboardDisplayName(DashboardStringId.ExportSettingsExportParameters, ": ", "Include ")]
        public virtual bool ExportParameters { get; set; }

        [NotifyParentProperty(true)]
        [DashboardDisplayName(DashboardStringId.ExportSettingsExportFilters, ": ", "Include ")]
        public virtual bool ExportFilters { get; set; }

        /// <summary>
        /// It is read-only while neither ExportFilters nor ExportParameters is set.
        /// </summary>
        [PropertyGridEditor(TemplateKey = "ComboList")]
        [DashboardDisplayName(DashboardStringId.ExportSettingsDashboardStatePosition, ": ")]
        public virtual WpfStateExportPosition DashboardStatePosition { get; set; }

        [DashboardDisplayName(DashboardStringId.ExportSettingsPrintHeadersOnEveryPage, ": ")]
        public virtual bool PivotPrintHeadersOnEveryPage { get; set; }

        [DashboardDisplayName(DashboardStringId.ExportSettingsPrintHeadersOnEveryPage, ": ")]
        public virtual bool GridPrintHeadersOnEveryPage { get; set; }

        [NotifyParentProperty(true)]
        [DashboardDisplayName(DashboardStringId.ExportSettingsGridFitToWidth, ": ")]
        public virtual bool GridFitToPageWidth { get; set; }

        /// <summary>
        /// The treemap and map size modes pass through ExportSizeModeFilterConverter; the chart and
        /// range filter size modes do not.
        /// </summary>
        [TypeConverter(typeof(ExportSizeModeFilterConverter))]
        [PropertyGridEditor(TemplateKey = "RadioList")]
        [DashboardDisplayName(DashboardStringId.ExportSettingsSizeMode, ": ")]
        public virtual WpfExportSizeMode TreemapSizeMode { get; set; }

        [PropertyGridEditor(TemplateKey = "RadioList")]
        [DashboardDisplayName(DashboardStringId.ExportSettingsSizeMode, ": ")]
        public virtual WpfExportSizeMode RangeFilterSizeMode { get; set; }

        [TypeConverter(typeof(ExportSizeModeFilterConverter))]
        [PropertyGridEditor(TemplateKey = "RadioList")]
        [DashboardDisplayName(DashboardStringId.ExportSettingsSizeMode, ": ")]
        public virtual WpfExportSizeMode MapSizeMode { get; set; }

        [PropertyGridEditor(TemplateKey = "RadioList")]
        [DashboardDisplayName(DashboardStringId.ExportSettingsSizeMode, ": ")]
        public virtual WpfExportSizeMode ChartSizeMode { get; set; }

        /// <summary>
        /// When an auto-arrange flag is true and its name is among the exposed properties,
        /// IsReadonly locks DocumentScaleMode.
        /// </summary>
        [NotifyParentProperty(true)]
        [DashboardDisplayName(DashboardStringId.ExportSettingsAutoArrangeContent, ": ")]
        public virtual bool PieAutoArrangeContent { get; set; }

        [NotifyParentProperty(true)]
        [DashboardDisplayName(DashboardStringId.ExportSettingsAutoArrangeContent, ": ")]
        public virtual bool GaugeAutoArrangeContent { get; set; }

        [NotifyParentProperty(true)]
        [DashboardDisplayName(DashboardStringId.ExportSettingsAutoArrangeContent, ": ")]
        public virtual bool CardAutoArrangeContent { get; set; }

        /// <summary>
        /// Each list holds plain property-name strings, the same ones that Assign, IsReadonly and
        /// GetPageLayout look for with Contains. Arrays exposed as IList are fixed-size, so Add or
        /// Remove throws NotSupportedException.
        /// </summary>
        public static IList<string> ExportToPdfDashboardOptions = new string[] {
            "DashboardPageLayout", "PaperKind", "ShowTitle", "Title",
            "DocumentScaleMode", "ScaleFactor", "AutoFitPageCount", "ExportFilters", "ExportParameters",
            "DashboardStatePosition"
        };
        public static IList<string> ExportToPdfPivotOptions = new string[] {
            "PageLayout", "PaperKind", "ShowTitle", "Title", "PivotPrintHeadersOnEveryPage",
            "DocumentScaleMode", "ScaleFactor", "AutoFitPageCount", "ExportFilters", "ExportParameters",
            "DashboardStatePosition"
        };
        public static IList<string> ExportToPdfGridOptions = new string[] {
            "PageLayout", "PaperKind", "ShowTitle", "Title", "GridPrintHeadersOnEveryPage", "GridFitToPageWidth",
            "DocumentScaleMode", "ScaleFactor", "AutoFitPageCount", "ExportFilters", "ExportParameters",
            "DashboardStatePosition"
        };
        public static IList<string> ExportToPdfCardsOptions = new string[] {
            "PageLayout", "PaperKind", "ShowTitle", "Title", "CardAutoArrangeContent",
            "DocumentScaleMode", "ScaleFactor", "AutoFitPageCount", "ExportFilters", "ExportParameters",
            "DashboardStatePosition"
        };
        public static IList<string> ExportToPdfGaugesOptions = new string[] {
            "PageLayout", "PaperKind", "ShowTitle", "Title", "GaugeAutoArrangeContent",
            "DocumentScaleMode", "ScaleFactor", "AutoFitPageCount", "ExportFilters", "ExportParameters",
            "DashboardStatePosition"
        };
        public static IList<string> ExportToPdfPiesOptions = new string[] {
            "PageLayout", "PaperKind", "ShowTitle", "Title", "PieAutoArrangeContent",
            "DocumentScaleMode", "ScaleFactor", "AutoFitPageCount", "ExportFilters", "ExportParameters",
            "DashboardStatePosition"
        };
        /// <summary>
        /// The chart, range filter, map and treemap lists carry their own layout and size-mode
        /// keys. They omit DocumentScaleMode, ScaleFactor and AutoFitPageCount.
        /// </summary>
        public static IList<string> ExportToPdfChartOptions = new string[] {
            "ChartPageLayout", "PaperKind", "ShowTitle", "Title", "ChartSizeMode", "ExportFilters", "ExportParameters",
            "DashboardStatePosition"
        };
        public static IList<string> ExportToPdfRangeFilterOptions = new string[] {
            "RangeFilterPageLayout", "PaperKind", "ShowTitle", "Title", "RangeFilterSizeMode", "ExportFilters", "ExportParameters",
            "DashboardStatePosition"
        };
        public static IList<string> ExportToPdfMapOptions = new string[] {
            "MapPageLayout", "PaperKind", "ShowTitle", "Title", "MapSizeMode", "ExportFilters", "ExportParameters",
            "DashboardStatePosition"
        };
        public static IList<string> ExportToPdfTreemapOptions = new string[] {
            "TreemapPageLayout", "PaperKind", "ShowTitle", "Title", "TreemapSizeMode", "ExportFilters", "ExportParameters",
            "DashboardStatePosition"
        };
        /// <summary>
        /// Image elements get only layout, paper size and title settings, with no scaling or
        /// filter-state entries.
        /// </summary>
        public static IList<string> ExportToPdfImageOptions = new string[] {
            "PageLayout", "PaperKind", "ShowTitle", "Title"
        };
        public static IList<string> ExportToPdfBoundImageOptions = new string[] {
            "PageLayout", "PaperKind", "ShowTitle", "Title",
            "DocumentScaleMode", "ScaleFactor", "AutoFitPageCount", "ExportFilters", "ExportParameters",
            "DashboardStatePosition"
        };
        public static IList<string> ExportToPdfTextBoxOptions = new string[] {
            "PageLayout", "PaperKind", "ShowTitle", "Title", "ExportFilters", "ExportParameters",
            "DashboardStatePosition"
        };


        /// <summary>
        /// The caption reads as the localized PDF format name, a dash, then the current Title.
        /// </summary>
        protected override string Caption { get { return string.Format("{0} - {1}", DashboardLocalizer.GetString(DashboardStringId.ExportFormatPdf), Title); } }
        protected override DashboardExportFormat ExportFormat { get { return DashboardExportFormat.PDF; } }

        public PdfPropertiesContainer(ExportViewModel model)
            : base(model) {
        }

        /// <summary>
        /// Copies every option into the editable properties after base initialization, converting
        /// core enums to the Wpf enums with ToEnum. ShowTitle is false only for
        /// DefaultBoolean.False, so Default counts as shown. All six layout properties receive the
        /// same GetPageLayout result.
        /// </summary>
        protected override void Initialize() {
            base.Initialize();
            DashboardPdfExportOptions options = GetOptions();
            GridFitToPageWidth = options.GridFitToPageWidth;
            ExportParameters = options.ExportParameters;
            ExportFilters = options.ExportFilters;
            TreemapSizeMode = options.TreemapSizeMode.ToEnum<TreemapExportSizeMode, WpfExportSizeMode>();
            RangeFilterSizeMode = options.RangeFilterSizeMode.ToEnum<RangeFilterExportSizeMode, WpfExportSizeMode>();
            PivotPrintHeadersOnEveryPage = options.PivotPrintHeadersOnEveryPage;
            PieAutoArrangeContent = options.PieAutoArrangeContent;
            MapSizeMode = options.MapSizeMode.ToEnum<MapExportSizeMode, WpfExportSizeMode>();
            GridPrintHeadersOnEveryPage = options.GridPrintHeadersOnEveryPage;
            GaugeAutoArrangeContent = options.GaugeAutoArrangeContent;
            ChartSizeMode = options.ChartSizeMode.ToEnum<ChartExportSizeMode, WpfExportSizeMode>();
            CardAutoArrangeContent = options.CardAutoArrangeContent;
            DashboardStatePosition = options.DashboardStatePosition.ToEnum<DashboardStateExportPosition, WpfStateExportPosition>();
            ShowTitle = !(options.ShowTitle == DefaultBoolean.False);
            AutoFitPageCount = options.AutoFitPageCount;
            ScaleFactor = options.ScaleFactor;
            DocumentScaleMode = options.DocumentScaleMode.ToEnum<DashboardExportDocumentScaleMode, WpfExportDocumentScaleMode>();
            // Paper kind goes through GetPaperKind rather than ToEnum, so sizes outside the
            // supported six appear as Letter.
            PaperKind = GetPaperKind(options.PaperKind);
            DashboardPageLayout = GetPageLayout(options);
            ChartPageLayout = GetPageLayout(options);
            RangeFilterPageLayout = GetPageLayout(options);
            MapPageLayout = GetPageLayout(options);
            TreemapPageLayout = GetPageLayout(options);
            PageLayout = GetPageLayout(options);
        }

        /// <summary>
        /// Writes the edited values straight into the object returned by GetOptions; ShowTitle is
        /// stored as an explicit True or False, never Default. The per-item layout keys are checked
        /// after the generic PageLayout, so a non-Auto item layout overwrites options.PageLayout.
        /// Example: with "ChartPageLayout" set to Landscape, ChartAutomaticPageLayout becomes false
        /// and PageLayout becomes Landscape. With it set to Auto, the flag becomes true and
        /// PageLayout keeps its previous value.
        /// </summary>
        protected override void Assign() {
            DashboardPdfExportOptions options = GetOptions();
            options.GridFitToPageWidth = GridFitToPageWidth;
            options.ExportParameters = ExportParameters;
            options.ExportFilters = ExportFilters;
            options.TreemapSizeMode = TreemapSizeMode.ToEnum<WpfExportSizeMode, TreemapExportSizeMode>();
            options.RangeFilterSizeMode = RangeFilterSizeMode.ToEnum<WpfExportSizeMode, RangeFilterExportSizeMode>();
            options.PivotPrintHeadersOnEveryPage = PivotPrintHeadersOnEveryPage;
            options.PieAutoArrangeContent = PieAutoArrangeContent;
            options.MapSizeMode = MapSizeMode.ToEnum<WpfExportSizeMode, MapExportSizeMode>();
            options.GridPrintHeadersOnEveryPage = GridPrintHeadersOnEveryPage;
            options.GaugeAutoArrangeContent = GaugeAutoArrangeContent;
            options.ChartSizeMode = ChartSizeMode.ToEnum<WpfExportSizeMode, ChartExportSizeMode>();
            options.CardAutoArrangeContent = CardAutoArrangeContent;
            options.DashboardStatePosition = DashboardStatePosition.ToEnum<WpfStateExportPosition, DashboardStateExportPosition>();
            options.ShowTitle = ShowTitle ? DefaultBoolean.True : DefaultBoolean.False;
            options.AutoFitPageCount = AutoFitPageCount;
            options.ScaleFactor = ScaleFactor;
            options.DocumentScaleMode = DocumentScaleMode.ToEnum<WpfExportDocumentScaleMode, DashboardExportDocumentScaleMode>();
            // The reverse conversion uses ToEnum directly, not a switch like GetPaperKind.
            options.PaperKind = PaperKind.ToEnum<WpfPaperKind, System.Drawing.Printing.PaperKind>();

            // The generic layout is written only when the element exposes it, so elements with
            // their own layout key leave it to the blocks below.
            if(GetProperties().Contains("PageLayout"))
                options.PageLayout = PageLayout.ToEnum<WpfPageLayout, DashboardExportPageLayout>();

            if(GetProperties().Contains("DashboardPageLayout")) {
                // Auto is not an orientation; it sets the automatic flag and leaves
                // options.PageLayout unchanged.
                options.DashboardAutomaticPageLayout = DashboardPageLayout == WpfPageLayout.Auto;
                if(!options.DashboardAutomaticPageLayout)
                    options.PageLayout = DashboardPageLayout.ToEnum<WpfPageLayout, DashboardExportPageLayout>();
            }
            if(GetProperties().Contains("MapPageLayout")) {
                options.MapAutomaticPageLayout = MapPageLayout == WpfPageLayout.Auto;
                if(!options.MapAutomaticPageLayout)
                    options.PageLayout = MapPageLayout.ToEnum<WpfPageLayout, DashboardExportPageLayout>();
            }
            if(GetProperties().Contains("ChartPageLayout")) {
                options.ChartAutomaticPageLayout = ChartPageLayout == WpfPageLayout.Auto;
                if(!options.ChartAutomaticPageLayout)
                    options.PageLayout = ChartPageLayout.ToEnum<WpfPageLayout, DashboardExportPageLayout>();
            }
            if(GetProperties().Contains("RangeFilterPageLayout")) {
                options.RangeFilterAutomaticPageLayout = RangeFilterPageLayout == WpfPageLayout.Auto;
                if(!options.RangeFilterAutomaticPageLayout)
                    options.PageLayout = RangeFilterPageLayout.ToEnum<WpfPageLayout, DashboardExportPageLayout>();
            }
            if(GetProperties().Contains("TreemapPageLayout")) {
                options.TreemapAutomaticPageLayout = TreemapPageLayout == WpfPageLayout.Auto;
                if(!options.TreemapAutomaticPageLayout)
                    options.PageLayout = TreemapPageLayout.ToEnum<WpfPageLayout, DashboardExportPageLayout>();
            }
        }

        /// <summary>
        /// Each call reads the control's PdfExportOptions, so Initialize and Assign work on
        /// whatever that property returns at call time.
        /// </summary>
        protected override DashboardPdfExportOptions GetOptions() {
            return DashboardViewModel.DashboardControl.PdfExportOptions;
        }

        /// <summary>
        /// The save dialog filters are built for the PDF format from the current options.
        /// </summary>
        protected override string GetSaveDialogFilters() {
            return FileFiltersBase.GetFileFilters(DashboardExportFormat.PDF, null, GetOptions(), null);
        }

       /// <summary>
       /// These names come from the element model and drive every Contains check in this class;
       /// GetPageLayout, Assign and IsReadonly call it once per check.
       /// </summary>
       protected override IList<string> GetProperties() {
            return ElementModel.GetPdfProperties();
        }

        /// <summary>
        /// The rules are tried top to bottom, and the first DocumentScaleMode rule whose key is
        /// exposed decides. If none of the listed keys is exposed, DocumentScaleMode stays
        /// editable. Example: a card element with CardAutoArrangeContent true makes
        /// DocumentScaleMode read-only, and therefore ScaleFactor and AutoFitPageCount as well.
        /// </summary>
        protected override bool IsReadonly(string propertyName) {
            if(propertyName == "Title")
                return !ShowTitle;
            if(propertyName == "DashboardStatePosition")
                return !ExportFilters && !ExportParameters;
            // Each rule locks DocumentScaleMode while its setting is on: auto-arrange true,
            // fit-to-width true, or that item's layout at Auto.
            if(propertyName == "DocumentScaleMode" && GetProperties().Contains("PieAutoArrangeContent"))
                return PieAutoArrangeContent;
            if(propertyName == "DocumentScaleMode" && GetProperties().Contains("CardAutoArrangeContent"))
                return CardAutoArrangeContent;
            if(propertyName == "DocumentScaleMode" && GetProperties().Contains("GaugeAutoArrangeContent"))
                return GaugeAutoArrangeContent;
            if(propertyName == "DocumentScaleMode" && GetProperties().Contains("GridFitToPageWidth"))
                return GridFitToPageWidth;
            if(propertyName == "DocumentScaleMode" && GetProperties().Contains("TreemapPageLayout"))
                return TreemapPageLayout == WpfPageLayout.Auto;
            if(propertyName == "DocumentScaleMode" && GetProperties().Contains("RangeFilterPageLayout"))
                return RangeFilterPageLayout == WpfPageLayout.Auto;
            if(propertyName == "DocumentScaleMode" && GetProperties().Contains("MapPageLayout"))
                return MapPageLayout == WpfPageLayout.Auto;
            if(propertyName == "DocumentScaleMode" && GetProperties().Contains("ChartPageLayout"))
                return ChartPageLayout == WpfPageLayout.Auto;
            if(propertyName == "DocumentScaleMode" && GetProperties().Contains("DashboardPageLayout"))
                return DashboardPageLayout == WpfPageLayout.Auto;
            // Calls the DocumentScaleMode rule once. If it is read-only there, this is read-only
            // too; otherwise it is editable only in UseScaleFactor mode.
            if(propertyName == "ScaleFactor")
                return IsReadonly("DocumentScaleMode") ? true : !(DocumentScaleMode == WpfExportDocumentScaleMode.UseScaleFactor);
            // The same pattern applies, except that the editable mode is AutoFitToPagesWidth.
            if(propertyName == "AutoFitPageCount")
                return IsReadonly("DocumentScaleMode") ? true : !(DocumentScaleMode == WpfExportDocumentScaleMode.AutoFitToPagesWidth);
            return false;
        }

        /// <summary>
        /// Checks the item layout keys in a fixed order (dashboard, treemap, range filter, map,
        /// chart) and returns Auto for the first one that is exposed and flagged automatic.
        /// Otherwise Portrait maps to Portrait and any other value to Landscape. Example:
        /// "MapPageLayout" with MapAutomaticPageLayout true gives Auto. With the flag false and
        /// PageLayout Portrait, it gives Portrait.
        /// </summary>
        WpfPageLayout GetPageLayout(DashboardPdfExportOptions options) {
            if(GetProperties().Contains("DashboardPageLayout") && options.DashboardAutomaticPageLayout) return WpfPageLayout.Auto;
            if(GetProperties().Contains("TreemapPageLayout") && options.TreemapAutomaticPageLayout) return WpfPageLayout.Auto;
            if(GetProperties().Contains("RangeFilterPageLayout") && options.RangeFilterAutomaticPageLayout) return WpfPageLayout.Auto;
            if(GetProperties().Contains("MapPageLayout") && options.MapAutomaticPageLayout) return WpfPageLayout.Auto;
            if(GetProperties().Contains("ChartPageLayout") && options.ChartAutomaticPageLayout) return WpfPageLayout.Auto;
            return options.PageLayout == DashboardExportPageLayout.Portrait ? WpfPageLayout.Portrait : WpfPageLayout.Landscape;
        }

        /// <summary>
        /// Maps the six supported paper sizes one to one; any other size, such as B5 or a custom
        /// size, becomes Letter.
        /// </summary>
        WpfPaperKind GetPaperKind(System.Drawing.Printing.PaperKind option) {
            switch(option) {
                case System.Drawing.Printing.PaperKind.Letter:
                    return WpfPaperKind.Letter;
                case System.Drawing.Printing.PaperKind.Legal:
                    return WpfPaperKind.Legal;
                case System.Drawing.Printing.PaperKind.Executive:
                    return WpfPaperKind.Executive;
                case System.Drawing.Printing.PaperKind.A5:
                    return WpfPaperKind.A5;
                case System.Drawing.Printing.PaperKind.A4:
                    return WpfPaperKind.A4;
                case System.Drawing.Printing.PaperKind.A3:
                    return WpfPaperKind.A3;
                default:
                    return WpfPaperKind.Letter;
            }
        }

        /// <summary>
        /// Builds a fresh container over the same view model.
        /// </summary>
        protected override object Create(ExportViewModel model) {
            return new PdfPropertiesContainer(model);
        }
    }
}

// Stand-in for the DevExpress dashboard model's DashboardStringId values (the ones this tree names).
namespace DevExpress.DashboardCommon.Localization
{
    /// <summary>
    /// These values are numbered by their order here, so they need not match the DevExpress enum's
    /// numbers.
    /// </summary>
    public enum DashboardStringId
    {
        ExportFormatPdf,
        ExportSettingsAutoArrangeContent,
        ExportSettingsAutoFitPageCount,
        ExportSettingsDashboardStatePosition,
        ExportSettingsDocumentScaleMode,
        ExportSettingsExportFilters,
        ExportSettingsExportParameters,
        ExportSettingsGridFitToWidth,
        ExportSettingsPageLayout,
        ExportSettingsPaperKind,
        ExportSettingsPrintHeadersOnEveryPage,
        ExportSettingsPrintTitle,
        ExportSettingsScaleFactor,
        ExportSettingsSizeMode,
        ExportSettingsTitle
    }
}

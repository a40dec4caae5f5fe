namespace EvraTo.Framework.GeneralMaintenance.Properties.ResourceDescriptions.Views.Maintenance.Report
{
    /// <summary>
    /// Texts of the report maintainer views, read through x:Static.
    /// </summary>
    public static class ReportMaintainer
    {
        public static string ReportTemplateList => "Report Template List";
    }
}

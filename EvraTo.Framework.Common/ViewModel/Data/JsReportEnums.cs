namespace EvraTo.Framework.Common.ViewModel.Data
{
    /// <summary>
    /// The values of a request to the report server: how a report is rendered and which report it is.
    /// </summary>
    public static class JsReportEnums
    {
        /// <summary>
        /// How the report server renders a report.
        /// </summary>
        public enum Recipe
        {
            ChromePdf,
            chrome_pdf,
            PDF
        }

        /// <summary>
        /// The reports the program asks the report server for.
        /// </summary>
        public enum ReportShortId
        {
            ProjectCodeAnalysis,
            StoredOrders
        }
    }
}

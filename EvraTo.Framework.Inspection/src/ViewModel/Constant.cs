/*
 * Holds string constants shared by the inspection view models: tokens whose value repeats their
 * own name, file-name and file-dialog filter patterns with composite-format placeholders, fixed
 * type ids and user-facing texts. Every member is a compile-time const, so C# copies each value
 * into every assembly that reads it, and a changed value reaches other assemblies only once they
 * are rebuilt. Because the tokens are compared as text, a one-letter difference makes a separate
 * token.
 */
namespace EvraTo.Framework.Inspection.ViewModel
{
    public static class Constant
    {
        /// <summary>
        /// Takes two format arguments: {0} fills the description and {1} follows the "*", so
        /// String.Format(ExcelFileFormat, "Excel 2007", ".xlsx") gives "Excel 2007 Excel
        /// Files|*.xlsx", one description|pattern pair in file-dialog filter syntax.
        /// </summary>
        public const string ExcelFileFormat = "{0} Excel Files|*{1}";
        public const string PrintInspOverviewReport = "PrintInspOverviewReport";

        public const string PrintInspectorDetailsReport = "PrintInspectorDetailsReport";
        public const string PrintInspectionSummaryReport = "PrintInspectionSummaryReport";
        public const string PrintTMSAReport = "PrintTMSAReport";


        /// <summary>
        /// Its name and value differ from PrintInspectionSummaryReport by one letter, so the two
        /// are separate tokens and neither ever matches the other.
        /// </summary>
        public const string PrintInspctionSummaryReport = "PrintInspctionSummaryReport";
        public const string PrintInspectionReport = "PrintInspectionReport";
        /// <summary>
        /// Token to update tabs.
        /// </summary>
        public const string RefreshTabsToken = "RefreshTabsToken";

        /// <summary>
        /// Selects a specific tab.
        /// </summary>
        public const string SetSelectedTabToken = "SetSelectedTabToken";

        /// <summary>
        /// Refresh Header Stats
        /// </summary>
        public const string RefreshHeaderStats = "RefreshHeaderStats";

        /// <summary>
        /// Refreshes the inspection side list.
        /// </summary>
        public const string RefreshSideList = "RefreshSideList";
        /// <summary>
        /// Oil Major Vetting type id 
        /// </summary>
        public const string OilMajorVettingTypeId = "17";
        /// <summary>
        /// Oil Major Screening type id 
        /// </summary>
        public const string OilMajorScreeningTypeId = "9A";

        /// <summary>
        /// Inspection Outstanding Findings Report File Name
        /// </summary>
        public const string VesselOustandingFindingsReportFileName = "Inspection Outstanding Findings";

        /// <summary>
        /// Inspection Report File Name
        /// </summary>
        public const string VesselInspectionReportFileName = "Inspection Summary";

        public const string ReportSummaryFileName = "Print Report Summary";

        public const string ReportPhotographFileName = "Print Report Photograph";

        /// <summary>
        /// Inspection Findings Report File Name
        /// </summary>
        public const string VesselInspectionFindingsReportFileName = "Inspection Findings";

        public const string ClearActionMessage = "This finding cannot be cleared without adding at least one Direct & Root Cause.";

        /// <summary>
        /// Adding and editing share the same captions for findings and screenings, but each is its
        /// own constant, so one caption can change without the others.
        /// </summary>
        public const string AddFindingSaveAndCloseButtonText = "Save and Close";
        public const string EditFindingSaveAndCloseButtonText = "Save";

        public const string AddScreeningSaveAndCloseButtonText = "Save and Close";
        public const string EditScreeningSaveAndCloseButtonText = "Save";

        public const string InspectionGeometry = "InspectionGeometry";
        /// <summary>
        /// Holds the upper-case text "YES", so an ordinal comparison against it does not match
        /// "Yes" or "yes".
        /// </summary>
        public const string NextDueDateMandatoryFlag = "YES";
        public const string NextVisitDateMessage = "Please enter Next Due Date";
        public const string ExportToPdfAndExcelFormat = "ExportToPdfAndExcelFormat";
        public const string NeverDoneDetail = "Never Done Details";
        public const string RefreshExecutiveSummary = "RefreshExecutiveSummary";
        public const string Total = "TOTAL";
        public const string Average = "AVERAGE";

        public const string SIREDocumentType = "4401";
		/// <summary>
		/// Five description|pattern pairs joined by "|", with ";" between extensions inside each
		/// pattern list. Only the last pair lists *.gif, so GIF files appear only under "All
		/// supported graphics".
		/// </summary>
		public const string ImageFilesFilter = "JPEG (*.jpg;*.jpeg;*.jpe;*.jfif)|*.jpg;*.jpeg;*.jpe;*.jfif|Portable Network Graphic (*.png)|*.png|Bitmaps (*.bmp)|*.bmp|TIFF files (*.tif;*.tiff)|*.tif;*.tiff|All supported graphics (*.jpg;*.jpeg;*.jpe;*.jfif;*.png;*.gif;*.bmp;*.tif;*.tiff)|*.jpg;*.jpeg;*.jpe;*.jfif;*.png;*.gif;*.bmp;*.tif;*.tiff";
        public const string InspectionSummary = "InspectionSummary";
        public const string RefreshInspectionSideList = "RefreshInspectionSideList";
        public const string RefreshSelectedInspection = "RefreshSelectedInspection";
        public const string RefreshOverviewPageFromReportTab = "RefreshOverviewPageFromReportTab";
        /// <summary>
        /// Print Report Detail File Name
        /// </summary>
        public const string PrintReportDetail = "Print Report Detail";
        /// <summary>
        /// Takes four placeholders: String.Format(InspectionStatisticsFileName, "A", 1, 2, 3) gives
        /// "Inspection_Manager_Statistics_Details_A 1-2-3". The planning and pending-closure names
        /// below take the same four arguments.
        /// </summary>
        public const string InspectionStatisticsFileName = "Inspection_Manager_Statistics_Details_{0} {1}-{2}-{3}";
        public const string InspectionPanningFileName = "Inspection_Manager_Planning_Details_{0} {1}-{2}-{3}";
        public const string InspectionPendingClosureFileName = "Inspection_Manager_Pending_Closure_{0} {1}-{2}-{3}";
        public const string SelectSubSectionMsg = "Select sub section area to get component list.";
        public const string DefaultNoItemsLabelMsg = "No items found.";
        /// <summary>
        /// From here down to Status, each key's value is the same text as its own identifier.
        /// </summary>
        public const string FindingId = "FindingId";
        public const string InspectionId = "InspectionId";
        public const string InspectionTypeId = "InspectionTypeId";
        public const string VesselId = "VesselId";
        public const string FromDate = "FromDate";
        public const string ToDate = "ToDate";
        public const string InspectionStatus = "InspectionStatus";
        public const string FromDateIntervalType = "FromDateIntervalType";
        public const string FromDateInterval = "FromDateInterval";
        public const string InspectionFilterList = "InspectionFilterList";
        public const string InspectionType = "InspectionType";
        public const string Status = "Status";
        public const string RefreshLinkedListing = "RefreshLinkedListing";
        public const string NoNewFindingsCanBeAddedMessage = "As the review is complete no new findings can be added.";
        /// <summary>
        /// Has one placeholder: String.Format(FindingsCanBeManagedByMessage, x) puts the text of x
        /// after "managed by ".
        /// </summary>
        public const string FindingsCanBeManagedByMessage = "Currently findings can only be managed by {0}. You can add findings against section from report tab.";
        public const string COCFilterText = "COC";
        /// <summary>
        /// This "All" is also the KeyValue of COCFilter.All in Enumerations, so changing it changes
        /// that enum key as well.
        /// </summary>
        public const string All = "All";
        public const string Alert = "Alert";
        /// <summary>
        /// nameof yields the identifier's own text, so these two values equal
        /// "OpenNewChatInInspectionView" and "RefreshInspectionVChat" and follow any rename of the
        /// constant.
        /// </summary>
        public const string OpenNewChatInInspectionView = nameof(OpenNewChatInInspectionView);
        public const string RefreshInspectionVChat = nameof(RefreshInspectionVChat);

    }

}

/*
 * Holds the fixed text and numbers that the Hotel Defect Manager module shares: export file name
 * patterns, window titles, labels, filter names, key strings for geometry resources and tokens,
 * and upper limits used when components are recalculated. The fields come in two kinds. Those
 * declared const are copied into each referencing assembly when it is compiled. Those declared
 * static string are read at runtime and can be reassigned by any code, and every later reader sees
 * the new text. Callers match most entries by their text, not by the field name, so two fields
 * with equal text act as the same key.
 */
namespace EvraTo.Framework.HotelDefectManager
{
    /// <summary>
    /// Constant used in Hotel Defect Manager.
    /// </summary>
    public static class Constant
    {
        #region ExportFileNames

        /// <summary>
        /// Over view export file name.
        /// </summary>
        public const string OverViewFileName = "HMM_ HOD Overview_{0} {1}-{2}-{3}";

        /// <summary>
        /// Maintenance history export file name.
        /// </summary>
        public const string MaintenanceHistoryFileName = "HMM_Maintenance History_{0} {1}-{2}-{3}";

        /// <summary>
        /// My tasks export file name.
        /// </summary>
        public const string MyTasksFileName = "HMM_My Tasks_{0} {1}-{2}-{3}";

        /// <summary>
        /// Excel file extension.
        /// </summary>
        public const string ExcelFileFormat = "{0} Excel Files|*{1}";

        #endregion ExportFileNames

        #region spreadsheet

        /// <summary>
        /// Multiplying a value by 0.75 maps 16 to 12, and dividing by it maps 12 to 16. Which of
        /// the two a caller does decides whether sizes shrink or grow, so mixing them up scales a
        /// size by 0.5625 or by about 1.78.
        /// </summary>
        public const double PointToPixelConvertorValue = 0.75;

        #endregion spreadsheet

        #region << Window Titles >>

        /// <summary>
        /// These titles are user-visible text, so editing them changes what the window shows and
        /// nothing else in this class.
        /// </summary>
        public const string AddNewPartTitle = "Add New Part";

        public const string FindSparesTitle = "Find Spares";

        #endregion << Window Titles >>

        #region << Summary Ids >>

        /// <summary>
        /// This is a short identifier and not a label. Any code that compares against the literal
        /// "serv" stops matching if the text changes.
        /// </summary>
        public const string ServiceTypeId = "serv";

        public const string MapSpareFromComponent = "MapSpareFromComponent";

        #endregion << Summary Ids >>

        #region << Component Recalculation >>

        /// <summary>
        /// These are upper bounds for recalculation inputs. Because they are const ints, changing
        /// one has no effect on other assemblies until those assemblies are rebuilt.
        /// </summary>
        public const int MaxCalendarValue = 240;
        public const int MaxDays = 30;
        public const int MaxWeekValue = 6;
        public const int MaxRunningHoursValue = 99999;
        /// <summary>
        /// At nine digits, 999,999,999 fits in an int, whose maximum is 2,147,483,647. The sum of
        /// two such values, 1,999,999,998, still fits, but adding a third overflows.
        /// </summary>
        public const int MaxRevolutionValue = 999999999;
        public const int MaxEvents = 9999;

        #endregion << Component Recalculation >>

        #region << Tokens >>

        /// <summary>
        /// These tokens use their own field names as their text, so another constant with the same
        /// text would be treated as the same token.
        /// </summary>
        public const string HdmRemoveAllComponentsToken = "HdmRemoveAllComponentsToken";
        public const string HdmIsAllComponentsCalendarBasedToken = "HdmIsAllComponentsCalendarBasedToken";
        public const string HdmClearComponentTabViewToken = "HdmClearComponentTabViewToken";
        public const string HdmCheckIntervalTypes = "HdmCheckIntervalTypes";

        #endregion << Tokens >>

        #region << Buttons And Labels >>

        public const string SelectComponentsTitle = "Select Components";

        public const string SelectCabinTitle = "Select Cabins";

        public const string Edit = "Edit";

        /// <summary>
        /// The field name is View, but the displayed text is "View Defect".
        /// </summary>
        public const string View = "View Defect";

        public const string AddComponent = "Add Component";

        public const string ViewComponent = "View Component";

        public const string EditComponent = "Edit Component";

        public const string RefreshTaskList = "RefreshTaskList";

        public const string SelectedCrewMembers = "SelectedCrewMembers";

        public const string SelectionChanged = "SelectionChanged";

        public const string RefreshDefectListToken = "RefreshDefectListToken";

        public const string RequestRevisionGeometry = "RequestRevisionGeometry";

        public const string ShowAllDefects = "Show All Defects";

        public const string ShowAllSTGeometry = "ShowAllSTGeometry";

        public const string SendToOfficeGeometry = "SendToOfficeGeometry";

        public const string ChangeResponsibilityGeometry = "ChangeResponsibilityGeometry";

        public const string HdmAttachmentUploaded = "HdmAttachmentUploaded";

        /// <summary>
        /// This names a style key and not visible text, even though it sits among the labels.
        /// </summary>
        public const string HeaderCellStyleWithoutBorders = "HeaderCellStyleWithoutBorders";

        public const string HdmReportAttachmentUploaded = "HdmReportAttachmentUploaded";

        public const string ResponsibilityChange = "ResponsibilityChange";

        public const string RescheduleWorkOrderGeometry = "RescheduleWorkOrderGeometry";

        public const string AuthorisedGeometry = "AuthorisedGeometry";

        public const string ComponentGeometry = "ComponentGeometry";

        public const string RenameHierarchyGeometry = "RenameHierarchyGeometry";

        public const string Retrieve = "Retrieve";

        public const string RetrieveComponent = "RetrieveComponent";

        public const string RetrieveGeometry = "RetrieveGeometry";

        public const string Add = "Add";

        public const string PlusGeometry = "PlusGeometry";

        public const string ConfirmPopupNoButtonText = "No";

        public const string ConfirmPopupYesButtonText = "Yes";

        public const string RefreshCountValue = "RefreshCountValue";

        public const string ReportWorkDoneToken = "ReportWorkDoneToken";

        public const string RefreshPurchaseBasketCountToken = "RefreshPurchaseBasketCountToken";

        public const string Present = "Present";

        public const string MostRecent = "Most Recent";

        public const string Previous = "Previous";

        public const string OfficeJobDescription = "Office";

        public const string VesselGuidelines = "VesselGuidelines";

        public const string RelatedJobHse = "RelatedJobHse";

        public const string WorkOrderRefreshToken = "WorkOrderRefreshToken";

        public const string AddDocument = "AddDocument";

        public const string DeleteRejectDefect = "DeleteRejectDefect";

        public const string DeleleComment = "Delete Comment";

        public const string RejectComment = "Reject Comment";

        public const string RefreshPendingReviews = "RefreshPendingReviews";

        public const string GridHeaderRowStyle = "GridHeaderRowStyle";

        public const string GridDataRowStyle = "GridDataRowStyle";
        
        /// <summary>
        /// This uses the same four-placeholder pattern as the export file names above. Formatting
        /// it with ("A", 1, 2, 3) gives "Auto_Assign_Departments_A 1-2-3". With string.Format,
        /// passing fewer than four arguments throws FormatException.
        /// </summary>
        public const string AutoAssignDepartmentsExcelFileName = "Auto_Assign_Departments_{0} {1}-{2}-{3}";

        public const string RegenerateEquipmentCodeCount = "Regenerate Equipment Count";

        public const string RegenerateRequestGeomtery = "RegenerateRequestGeomtery";

        public const string CopyMultipleHDMComponentsAcrossCabins = "Copy across cabins/spaces";

        public const string UnlinkLabel = "Unlink";

        /// <summary>
        /// The stored key is "UnMapGeometry", not the field name. Lookups by resource key must use
        /// that text.
        /// </summary>
        public const string UnMapComponentGeometry = "UnMapGeometry";

        public const string LinkRequisitions = "LinkRequisitions";

        public const string LinkedRequisition = "LinkedRequisition";

        public const string MapGeometry = "MapGeometry";

        public const string TechnicalDefect = "Technical Defect";

        public const string ShowTechnicalDefect = "Show Technical Defect";

        /// <summary>
        /// This resolves to the "NotesGeometry" resource, so the technical defect icon is whatever
        /// that resource defines.
        /// </summary>
        public const string ShowTechnicalDefectGeometry = "NotesGeometry";

        public const string CopyMultipleComponentsTitle = "Copy Multiple Components";

        #endregion << Buttons And Labels >>

        #region << Headers >>
        /// <summary>
        /// The header text is all upper case, as written here.
        /// </summary>
        public const string DefecDetails = "DEFECT DETAILS";

        #endregion << Headers >>

        #region << Titles >>

        /// <summary>
        /// From here on the fields are static string and not const. As a result they cannot appear
        /// in switch case labels or attribute arguments, and assigning to them at runtime changes
        /// them for the whole process.
        /// </summary>
        public static string AddJobSystemAreaToken = "AddJobSystemAreaToken";

        public static string EditJobTitle = "Edit Job";

        public static string AddJobTitle = "Add Job";

        public static string ViewJobTitle = "View Job";

        public static string ViewWODetailsTitle = "View Defect Details";

        public static string EditRWDTitle = "Edit Report Work Done";

        /// <summary>
        /// The filter names here supply the text shown for each filter. Code that matches a filter
        /// by name must use the same text.
        /// </summary>
        public static string PriorityFilterName = "Priority";

        public static string DepartmentFilterName = "Department";

        /// <summary>
        /// Any comparison against this text is case-sensitive under ordinal string equality, so
        /// "all" would not match.
        /// </summary>
        public static string All = "All";

        public static string StatusFilterName = "Status";

        public static string PlannedForFilterName = "Planned For";

        public static string TypeFilterName = "Type";

        #endregion << Titles >>

        #region << Command Bar Labels >>

        public static string ReportWorkDoneLabel = "Report Work Done";

        public static string AssignToTaskList = "Assign To Task List";

        public static string AssignResponsibility = "Assign Responsibility";

        public static string EditGeometry = "EditGeometry";

        public static string ReportWorkDoneGeometry = "ReportWorkDoneGeometry";

        /// <summary>
        /// This has the same text as SendToOfficeGeometry, so the Assign To Task List command shows
        /// the Send To Office icon.
        /// </summary>
        public static string AssignToTaskListGeometry = "SendToOfficeGeometry";

        #endregion << Command Bar Labels >>

        #region << Filters >>

        public static string SectionFilterName = "Section";

        public static string ShowDue = "Show Due";

        public static string DueGeometry = "DueGeometry";

        public static string ShowOverdue = "Show Overdue";

        public static string Critical = "Critical";

        /// <summary>
        /// The field is named TemporaryFix, but the visible label is "Fixed Temporarily".
        /// </summary>
        public static string TemporaryFix = "Fixed Temporarily";

        public static string AssignedToMe = "Assigned To Me";

        /// <summary>
        /// The field is named ReportedByMe, but the label reads "Added By Me".
        /// </summary>
        public static string ReportedByMe = "Added By Me";

        public static string Unassigned = "Unassigned";

        public static string OverdueGeometry = "OverdueGeometry";

        /// <summary>
        /// This resolves to "CriticalWorkOrderGeometry", not "CriticalGeometry".
        /// </summary>
        public static string CriticalGeometry = "CriticalWorkOrderGeometry";

        public static string HmmTemporaryGeometry = "HmmTemporaryGeometry";

        public static string TemporaryFixedDefectGeometry = "TemporaryFixedDefectGeometry";

        /// <summary>
        /// Both this key and the one below differ from their field names: "AssignedToMeGeometry"
        /// and "AddedByMeGeometry".
        /// </summary>
        public static string AssignedGeometry = "AssignedToMeGeometry";

        public static string ReportedGeometry = "AddedByMeGeometry";

        public static string CrewNotAssignedGeometry = "CrewNotAssignedGeometry";

        #endregion << Filters >>

        #region << wizard titles and geometry >>

        /// <summary>
        /// These wizard labels are plain display text. The Geometry entries below are the matching
        /// icon keys.
        /// </summary>
        public static string SelfAssigned = "Self Assigned";

        public static string Reject = "Reject";

        public static string Reopen = "Reopen";

        public static string Complete = "Complete";

        public static string Close = "Close";

        public static string Delete = "Delete";

        public static string Reschedule = "Reschedule";

        public static string ApproveReschedule = "Approve Reschedule";

        public static string MarkAsPreferredGeometry = "MarkAsPreferredGeometry";

        public static string MarkAsIgnoredGeometry = "MarkAsIgnoredGeometry";

        public static string ReopenWorkOrderGeometry = "ReopenWorkOrderGeometry";

        public static string CompleteWorkOrderGeometry = "CompleteWorkOrderGeometry";

        public static string CloseWorkOrderGeometry = "CloseWorkOrderGeometry";

        public static string DeleteGeometry = "DeleteGeometry";

        #endregion << wizard titles and geometry >>

        #region << Screen Names >>

        public static string PlanningScreen = "Planning Screen";

        #endregion << Screen Names >>

        #region << Manifest >>

        public static string ManifestGeometry = "ManifestGeometry";

        #endregion << Manifest >>

        #region << Red Dot Icons >>

        /// <summary>
        /// The Master entry resolves to the "HodOverviewGeometry" resource.
        /// </summary>
        public static string MasterGeometry = "HodOverviewGeometry";

        public static string TaskListGeometry = "TaskListGeometry";

        #endregion << Red Dot Icons >>

        #region Token

        public static string ComponentSelectedToken = "ComponentSelectedToken";

        public static string CopyComponentToken = "CopyComponentToken";

        public static string RetrieveComponentToken = "RetrieveComponentToken";

        public static string FromHotelDefectHod = "FromHotelDefectHod";

        public static string FromHotelDefectMyTasks = "FromHotelDefectMyTasks";

        public static string FilterGeometry = "FilterGeometry";

        #endregion Token

        #region << Department >>

        /// <summary>
        /// This has the same text as DepartmentFilterName, so the two are interchangeable wherever
        /// text is compared.
        /// </summary>
        public static string Department = "Department";

        public static string Galley = "Galley";
        public static string DeckNavigation = "Deck/Navigation";

        public static string Engineering = "Engineering";
        public static string Offshore = "Offshore";
        public static string Purser = "Purser";

        #endregion << Department >>

        public static string Print = "Print";

        public static string PrintGeometry = "PrintGeometry";

        public static string Refresh = "Refresh";

        public static string RefreshGeometry = "RefreshGeometry";

        public static string Rescheduled = "Rescheduled";

        public static string RescheduledWorkOrderGeometry = "RescheduledWorkOrderGeometry";

        public static string UpdateReportFormsListToken = "UpdateReportFormsListToken";

        /// <summary>
        /// The token text is "SetTopLevelIdToken", which does not contain the word in the field
        /// name. Senders and receivers must agree on that text.
        /// </summary>
        public static string SetTopLevelComponetIdToken = "SetTopLevelIdToken";

        public static string ComponentParameterRefreshToken = "ComponentParameterRefreshToken";

        #region << Status >>

        /// <summary>
        /// This has the same text as the const TechnicalDefect. A status compared against either
        /// field matches the same value, but only this one can be changed at runtime.
        /// </summary>
        public static string Tec01 = "Technical Defect";
        public static string Deleted = "Deleted";
        public static string AssignChangeResponsibility = "Assign / Change Responsibility";
        #endregion << Status >>
    }
}

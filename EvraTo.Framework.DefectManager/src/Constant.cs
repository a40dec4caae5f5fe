using System.Windows;

namespace EvraTo.Framework.DefectManager
{
    using EvraTo.Framework.Resource;

    /// <summary>
    ///     Constant for defect manage.
    /// </summary>
    public static class Constant
    {
        /// <summary>
        ///     The defect work orders file name
        /// </summary>
        public const string DefectWorkOrdersFileName = "DefectWorkOrders_{0} {1}-{2}-{3}";

        /// <summary>
        ///     System Area
        /// </summary>
        public const string SystemArea = "SystemArea";

        /// <summary>
        ///     AddDefect
        /// </summary>
        public const string AddDefect = "Add Defect";

        /// <summary>
        ///     Edit String
        /// </summary>
        public const string Edit = "Edit";

        /// <summary>
        ///     UnlinkLabel.
        /// </summary>
        public const string UnlinkLabel = "Unlink";

        /// <summary>
        ///     UnMapComponentGeometry.
        /// </summary>
        public const string UnMapComponentGeometry = "UnMapGeometry";

        /// <summary>
        ///     StatusWorkOrderId.
        /// </summary>
        public const string StatusWorkOrderId = "GLAS00000029";

        /// <summary>
        ///     Tec01FormGeometry.
        /// </summary>
        public const string DamageFormGeometry = "Tec01FormGeometry";

        /// <summary>
        ///     AdditionalJobMapped.
        /// </summary>
        public const string AdditionalJobMapped = "AdditionalJobMapped";

        /// <summary>
        ///     NewAdditionalJob.
        /// </summary>
        public const string NewAdditionalJob = "NewAdditionalJob";

        /// <summary>
        ///     LinkRequisitions.
        /// </summary>
        public const string LinkRequisitions = "LinkRequisitions";

        /// <summary>
        ///     LinkedRequisition.
        /// </summary>
        public const string LinkedRequisition = "LinkedRequisition";

        /// <summary>
        ///     NewDefectAdded.
        /// </summary>
        public const string NewDefectAdded = "NewDefectAdded";

        /// <summary>
        ///     AddDocument.
        /// </summary>
        public const string AddDocument = "AddDocument";

        /// <summary>
        ///     ShoreStaff
        /// </summary>
        public const string ShoreStaff = "Shore Staff";

        /// <summary>
        ///     EditHSEAssessmentTitle.
        /// </summary>
        public const string EditHSEAssessmentTitle = "Edit HSE Assessment";

        /// <summary>
        ///     AddHSEAssessmentTitle.
        /// </summary>
        public const string AddHSEAssessmentTitle = "Add HSE Assessment";

        /// <summary>
        ///     HSEAddEdit.
        /// </summary>
        public const string HSEAddEdit = "HSEAddEdit";

        /// <summary>
        ///     AdditionalHSEAddEdit.
        /// </summary>
        public const string AdditionalHSEAddEdit = "AdditionalHSEAddEdit";

        /// <summary>
        ///     AdditionalJobHSE.
        /// </summary>
        public const string AdditionalJobHSE = "AdditionalJobHSE";

        /// <summary>
        ///     DefectReportWorkDoneToken.
        /// </summary>
        public const string DefectReportWorkDoneToken = "DefectReportWorkDoneToken";

        /// <summary>
        ///     ViewDefectHistoryTitle.
        /// </summary>
        public const string ViewDefectHistoryTitle = "View Defect History";

        /// <summary>
        ///     ViewGeometry.
        /// </summary>
        public const string ViewGeometry = "ViewGeometry";

        /// <summary>
        ///     CloseButtonText.
        /// </summary>
        public const string CloseButtonText = "Close";

        /// <summary>
        ///     CancelButtonText.
        /// </summary>
        public const string CancelButtonText = "Cancel";

        /// <summary>
        ///     AddTaskTitle.
        /// </summary>
        public const string AddTaskTitle = "Add Task";

        /// <summary>
        ///     EditTaskTitle.
        /// </summary>
        public const string EditTaskTitle = "Edit Task";

        /// <summary>
        ///     RefreshTaskList.
        /// </summary>
        public const string RefreshTaskList = "RefreshTaskList";

        /// <summary>
        ///     AddActionTitle.
        /// </summary>
        public const string AddActionTitle = "Add Action";

        /// <summary>
        ///     EditActionTitle.
        /// </summary>
        public const string EditActionTitle = "Edit Action";

        /// <summary>
        ///     ActionAddEditToken.
        /// </summary>
        public const string ActionAddEditToken = "ActionAddEditToken";

        /// <summary>
        ///     ShipStaff
        /// </summary>
        public const string ShipStaff = "Ship Staff";

        /// <summary>
        ///     Add String
        /// </summary>
        public const string Add = "Add";

        /// <summary>
        ///     defect
        /// </summary>
        public const string Defect = "Defect";

        /// <summary>
        ///     guaranteeClaim
        /// </summary>
        public const string GuaranteeClaim = "Guarantee Claim";

        /// <summary>
        ///     Off Hire
        /// </summary>
        public const string OffHire = "Off Hire";

        /// <summary>
        ///     PlusGeometry.
        /// </summary>
        public const string PlusGeometry = "PlusGeometry";

        /// <summary>
        ///     Add Guarantee Claim
        /// </summary>
        public const string AddGuaranteeClaim = "Add Guarantee Claim";

        /// <summary>
        ///     Edit Guarantee Claim
        /// </summary>
        public const string EditGuaranteeClaim = "Edit Guarantee Claim";

        /// <summary>
        ///     GuaranteeGeometry.
        /// </summary>
        public const string GuaranteeGeometry = "GuaranteeGeometry";

        /// <summary>
        ///     GuaranteeClaimGeometry.
        /// </summary>
        public const string GuaranteeClaimGeometry = "GuaranteeClaimGeometry";

        /// <summary>
        ///     DefectVesselGeometry.
        /// </summary>
        public const string DefectVesselGeometry = "DefectVesselGeometry";

        /// <summary>
        ///     VesselPerformanceGeometry.
        /// </summary>
        public const string VesselPerformanceGeometry = "VesselPerformanceGeometry";

        /// <summary>
        ///     Defect Details.
        /// </summary>
        public const string DefectDetails = "Defect Details";

        /// <summary>
        ///     GuaranteeClaim Details.
        /// </summary>
        public const string GuaranteeClaimDetails = "Guarantee Claim Details";

        /// <summary>
        ///     AcceptClaim.
        /// </summary>
        public const string AcceptClaim = "Accept Claim";

        /// <summary>
        ///     RejectClaim.
        /// </summary>
        public const string RejectClaim = "Reject Claim";

        /// <summary>
        ///     CloseGeometry.
        /// </summary>
        public const string CloseGeometry = "CloseGeometry";

        /// <summary>
        ///     GuaranteeClaimApproval
        /// </summary>
        public const string GuaranteeClaimApproval = "GuaranteeClaimApproval";

        /// <summary>
        /// The refresh title
        /// </summary>
        public const string RefreshTitle = "Refresh";

        /// <summary>
        /// The refresh geometry
        /// </summary>
        public const string RefreshGeometry = "RefreshGeometry";

        /// <summary>
        ///     AccessoryVessel
        /// </summary>
        public const string AccessoryVessel = "GLAS00000057";

        /// <summary>
        ///     AccessoryUserDefined
        /// </summary>
        public const string AccessoryUserDefined = "GLAS00000058";

        /// <summary>
        ///     ChangeDueDateGeometry.
        /// </summary>
        public const string ChangeDueDateGeometry = "ChangeDueDateGeometry";

        /// <summary>
        ///     Locate Defect
        /// </summary>
        public const string LocateDefect = "Locate Defect";

        /// <summary>
        ///     LocationGeometry.
        /// </summary>
        public const string LocationGeometry = "LocationGeometry";

        /// <summary>
        ///     LinkSupplier.
        /// </summary>
        public const string LinkSupplier = "LinkSupplier";

        /// <summary>
        ///     Print Defect DropDown label
        /// </summary>
        public const string PrintDropDownLabel = "Defects";

        /// <summary>
        ///     PrintGeometry.
        /// </summary>
        public const string PrintGeometry = "PrintGeometry";

        /// <summary>
        ///     DefectDetailsLabel.
        /// </summary>
        public const string DefectDetailsLabel = "Defect Details";

        /// <summary>
        ///     DefectListLabel.
        /// </summary>
        public const string DefectListLabel = "Defect List";

        /// <summary>
        ///     RejectDefectWorkOrder.
        /// </summary>
        public const string RejectDefectWorkOrder = "RejectDefectWorkOrder";

        /// <summary>
        ///     SelectedItemChanged.
        /// </summary>
        public const string SelectedItemChanged = "SelectedItemChanged";

        /// <summary>
        ///     DwoId.
        /// </summary>
        public const string DwoId = "DwoId";

        /// <summary>
        ///     VesselId.
        /// </summary>
        public const string VesselId = "VesselId";

        /// <summary>
        ///     IsOverdue.
        /// </summary>
        public const string IsOverdue = "IsOverdue";

        /// <summary>
        ///     IsCritical.
        /// </summary>
        public const string IsCritical = "IsCritical";

        /// <summary>
        /// cocrequired note
        /// </summary>
        public const string CocRequiredNote = "This defect created for {0} may require class/flag approval. Work on this defect cannot be reported until clarification on approval is provided by the office.";

        /// <summary>
        ///     OpenCocFiter
        /// </summary>
        public const string OpenCocFiter = "Awaiting COC Approval";

        /// <summary>
        ///     ApprovedCocFiter
        /// </summary>
        public const string ApprovedCocFiter = "Approved COC";

        /// <summary>
        ///     ShowRescheduledFiter
        /// </summary>
        public const string ShowRescheduledFiter = "Show Rescheduled Defects";

        /// <summary>
        ///     SetIsCocRequiredFlag.
        /// </summary>
        public const string SetIsCocRequiredFlag = "SetIsCocRequiredFlag";

        /// <summary>
        ///     DefectManager Detail label
        /// </summary>
        public const string DefectDamageDetailLabel = "Defect Damage Detail";

        /// <summary>
        ///     DefectManager List label
        /// </summary>
        public const string DefectDamageListLabel = "Defect Damage List";

        /// <summary>
        ///     ThirityDaysLabel
        /// </summary>
        public const string ThirtyDaysLabel = "Reported In 30 Days";

        /// <summary>
        ///     SixtyDaysLabel
        /// </summary>
        public const string SixtyDaysLabel = "Reported In 60 Days";

        /// <summary>
        ///     NinetyDaysLabel
        /// </summary>
        public const string NinetyDaysLabel = "Reported In 90 Days";

        /// <summary>
        ///     OneTwentyDaysLabel
        /// </summary>
        public const string OneTwentyDaysLabel = "Reported In 120 Days";

        /// <summary>
        ///     OneEightyDaysLabel
        /// </summary>
        public const string OneEightyDaysLabel = "Reported In 180 Days";

        /// <summary>
        ///     ReportedDateLabel
        /// </summary>
        public const string ReportedDateLabel = "Reported Date";

        /// <summary>
        ///     ThirityDays
        /// </summary>
        public const int ThirtyDays = 30;

        /// <summary>
        ///     SixtyDays
        /// </summary>
        public const int SixtyDays = 60;

        /// <summary>
        ///     NinetyDays
        /// </summary>
        public const int NinetyDays = 90;

        /// <summary>
        ///     OneTwentyDays
        /// </summary>
        public const int OneTwentyDays = 120;

        /// <summary>
        ///     OneEightyDays
        /// </summary>
        public const int OneEightyDays = 180;

        /// <summary>
        ///     AwaitingCoC
        /// </summary>
        public const string AwaitingCoC = "Awaiting COC";

        /// <summary>
        ///     AwaitingFlag
        /// </summary>
        public const string AwaitingFlag = "Awaiting Flag";

        /// <summary>
        ///     ApprovedFlag
        /// </summary>
        public const string ApprovedFlag = "Approved Flag";

        /// <summary>
        ///     LessThanFourVOI
        /// </summary>
        public const string LessThanFourVOI = "< 4 VOI";

        /// <summary>
        ///     ApprovedCoC
        /// </summary>
        public const string ApprovedCoC = "Approved COC";

        /// <summary>
        ///     Open
        /// </summary>
        public const string Open = "Open";

        /// <summary>
        ///     Overdue
        /// </summary>
        public const string Overdue = "Overdue";

        /// <summary>
        ///     DueInThirtyDays
        /// </summary>
        public const string DueInThirtyDays = "Due In 30 days";

        /// <summary>
        ///     Alert
        /// </summary>
        public const string Alert = "Alert";

        /// <summary>
        ///     MapRAButtonContent
        /// </summary>
        public const string MapRAButtonContent = "Map RA";

        /// <summary>
        ///     GoToCorrectiveAction
        /// </summary>
        public const string GoToCorrectiveAction = "Go To Corrective Action";

        /// <summary>
        ///     ExternalContractorRequiredGeometry
        /// </summary>
        public const string ExternalContractorRequiredGeometry = "ExternalContractorRequiredGeometry";

        /// <summary>
        /// Update Causation And Action
        /// </summary>
        public const string UpdateCausationAndActionLabel = "Update Causation and Action";

        /// <summary>
        ///     Start Date
        /// </summary>
        public const string StartDate = "StartDate";

        /// <summary>
        ///     End Date
        /// </summary>
        public const string EndDate = "EndDate";

        /// <summary>
        ///     Assign email type for Defect Manager report
        /// </summary>
        public const string DefectManagerRescheduleRequest = "Defect Manager Reschedule Request";

        /// <summary>
        ///     Priority
        /// </summary>
        public static string PriorityFilterName = "Priority";

        /// <summary>
        ///     Specifics
        /// </summary>
        public static string Specifics = "SPECIFICS";

        /// <summary>
        ///     AdvOdDays
        /// </summary>
        public static string AdvOdDays = "ADV(+)/\nOD DAYS(-)";

        /// <summary>
        ///     All
        /// </summary>
        public static string All = "All";

        /// <summary>
        ///     Status
        /// </summary>
        public static string StatusFilterName = "Status";

        /// <summary>
        ///     TypeFilterName
        /// </summary>
        public static string TypeFilterName = "Planned For";

        /// <summary>
        ///     Category
        /// </summary>
        public static string CategoryFilterName = "Category";

        /// <summary>
        ///     System Area
        /// </summary>
        public static string SystemAreaFilterName = "System Area";

        /// <summary>
        ///     vessel Operational Index.
        /// </summary>
        public static string VOIFilterName = "VOI";

        /// <summary>
        ///     ShowDue
        /// </summary>
        public static string ShowDue = "Show Due";

        /// <summary>
        ///     DueGeometry.
        /// </summary>
        public static string DueGeometry = "DueGeometry";

        /// <summary>
        ///     ShowOverdue
        /// </summary>
        public static string ShowOverdue = "Show Overdue";

        /// <summary>
        ///     OverdueGeometry.
        /// </summary>
        public static string OverdueGeometry = "OverdueGeometry";

        /// <summary>
        ///     TEC01 code
        /// </summary>
        public static string Tec01 = "External Contractor";

        /// <summary>
        ///     CheckGeometry.
        /// </summary>
        public static string CheckGeometry = "CheckGeometry";

        /// <summary>
        ///     AcceptClaimGeometry
        /// </summary>
        public static string AcceptClaimGeometry = "AcceptClaimGeometry";

        /// <summary>
        ///     RejectClaimGeometry
        /// </summary>
        public static string RejectClaimGeometry = "RejectClaimGeometry";

        /// <summary>
        ///     Critical
        /// </summary>
        public static string Critical = "Critical";

        /// <summary>
        ///     HazOcsGeometry.
        /// </summary>
        public static string HazOcsGeometry = "AlertGeometry";

        /// <summary>
        ///     Edit DefectManager
        /// </summary>
        public static string EditLabel = "Edit Defect";

        /// <summary>
        ///     View DefectManager
        /// </summary>
        public static string ViewLabel = "View Defect";

        /// <summary>
        ///     ReportWorkDone
        /// </summary>
        public static string ReportWorkDoneLabel = "Report Work Done";

        /// <summary>
        ///     Close
        /// </summary>
        public static string CloseLabel = "Close";

        /// <summary>
        ///     Re-open
        /// </summary>
        public static string ReopenLabel = "Re-open";

        /// <summary>
        ///     Approve Reschedule
        /// </summary>
        public static string ApproveRescheduleLabel = "Approve Reschedule";

        /// <summary>
        /// move to layover label
        /// </summary>
        public static string MoveToLayover = "Move To Layover";

        /// <summary>
        /// move to drydock label
        /// </summary>
        public static string MoveToDrydock = "Move To Drydock";

        /// <summary>
        ///     Assign To Task List
        /// </summary>
        public static string AssignToTaskList = "Assign To Task List";

        /// <summary>
        ///     EditGeometry.
        /// </summary>
        public static string EditGeometry = "EditGeometry";

        /// <summary>
        ///     ReportWorkGeometry.
        /// </summary>
        public static string ReportWorkDoneGeometry = "ReportWorkDoneGeometry";

        /// <summary>
        ///     CloseGeometry.
        /// </summary>
        public static string CompleteWorkOrderGeometry = "CompleteWorkOrderGeometry";

        /// <summary>
        ///     ReopenGeometry.
        /// </summary>
        public static string ReopenWorkOrderGeometry = "ReopenWorkOrderGeometry";

        /// <summary>
        ///     ApproveRescheduleGeometry.
        /// </summary>
        public static string ApproveRescheduleWorkOrderGeometry = "AuthorisedGeometry";

        /// <summary>
        ///     AssignToTaskListGeometry.
        /// </summary>
        public static string AssignToTaskListGeometry = "SendToOfficeGeometry";

        /// <summary>
        ///     MoveToLayoverGeometry.
        /// </summary>
        public static string MoveToLayoverGeometry = "MoveToLayupGeometry";

        /// <summary>
        ///     MoveToDrydockGeometry.
        /// </summary>
        public static string MoveToDrydockGeometry = "MoveToDrydockGeometry";

        /// <summary>
        ///     Reschedule Work Order
        /// </summary>
        public static string RescheduleLabel = "Reschedule";

        /// <summary>
        ///     RescheduleWorkOrderGeometry
        /// </summary>
        public static string RescheduleWorkOrderGeometry = "RescheduleWorkOrderGeometry";

        /// <summary>
        ///     ResponsibilitiesMenuItem
        /// </summary>
        public static string ResponsibilitiesMenuItem = "Responsibilities";

        /// <summary>
        ///     InLastDays
        /// </summary>
        public static int InLastDays = 30;

        /// <summary>
        ///     View defect
        /// </summary>
        public static string ViewDefect = "View Defect";

        /// <summary>
        ///     DefectManager Details
        /// </summary>
        public static string Details = "Details";

        /// <summary>
        ///     ChangeDueDate
        /// </summary>
        public static string ChangeDueDateTitle = "Change Due Date";

        /// <summary>
        ///     RequireCocApproval.
        /// </summary>
        public static string RequireCocApprovalLabel = "Require COC Approval";

        /// <summary>
        /// RequireCOC success message
        /// </summary>
        public static string RequireCocApprovalSuccessMessage = "Coc request generated successfully.";

        /// <summary>
        /// RequireCOC failure message
        /// </summary>
        public static string RequireCocApprovalFailureMessage = "Failed to generate coc request.";

        /// <summary>
        ///     UpdateVOI.
        /// </summary>
        public static string UpdateVOI = "Update VOI";
    }
}

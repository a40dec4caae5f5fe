namespace EvraTo.Framework.DefectManager
{
    /// <summary>
    ///     Constant for Defect Manager Role Rights Based Action.
    /// </summary>
    public class RoleRightsBasedAction
    {
        /// <summary>
        /// Add guarantee claim
        /// </summary>
        public const string AddDefectGuaranteeClaim = "51C96FEF-C2D0-464A-8BC3-51837DC18280";

        /// <summary>
        /// Edit guarantee claim
        /// </summary>
        public const string EditDefectGuaranteeClaim = "02D1AE79-46BC-4417-B4B9-BD2135B1AE45";

        /// <summary>
        /// ReportDefect GauranteeClaim
        /// </summary>
        public const string ReportDefectGauranteeClaim = "37CBAF77-465E-4DBC-A238-D138D8123BFB";

        /// <summary>
        /// CloseDefectGauranteeClaim
        /// </summary>
        public const string CloseDefectGauranteeClaim = "431CDCDE-5274-4266-A719-0245E568AD06";
        /// <summary>
        /// Update COC details
        /// </summary>
        public const string UpdateCOCDetails = "EC1301DB-C952-4EC5-A6B9-0EACFE92E2FC";

        /// <summary>
        /// Approve reschedule defect
        /// </summary>
        public const string ApproveRescheduleOfDefect = "E95C9BFD-BCEC-495A-8AB0-96FFB76C1679";

        /// <summary>
        /// Add task
        /// </summary>
        public const string AddNewTask = "276AF4D4-9605-46BA-BE9D-732DAC511BB2";

        /// <summary>
        /// Reschedule defect
        /// </summary>
        public const string RescheduleDefect = "12161429-E026-4BD9-B26C-3002CA76CD88";

        /// <summary>
        /// Assign defect to task list
        /// </summary>
        public const string AssignDefectToTaskList = "DE7734EA-6144-45B1-8F6D-C9B85FE41CE6";

        /// <summary>
        /// Change Due Date
        /// </summary>
        public const string ChangeDueDate = "C1CADE8E-EF48-42A1-AE2D-F113D8046912";

        /// <summary>
        /// Reject defect
        /// </summary>
        public const string RejectDefect = "1835F08F-BA0C-41A9-9753-256B55EB893C";

        /// <summary>
        /// Reject guarantee claim
        /// </summary>
        public const string RejectClaim = "6FB56381-07F8-4533-B321-327D1C4B38FD";

        /// <summary>
        /// Accept guarantee claim
        /// </summary>
        public const string AcceptClaim = "7BE997BE-1CA2-4305-B7B7-C63012EB9016";

        /// <summary>
        /// User right to Require COC Approval
        /// </summary>
        public const string RequireCOCApproval = "6C624EFE-D58D-4233-AF66-030B1E10CC76";

        /// <summary>
        /// User right to update VOI
        /// </summary>
        public const string UpdateVOI = "D228AA40-ABD5-4CE5-B83D-C54B047072F8";

        /// <summary>
        /// User right to reopen reported defect work orders
        /// </summary>
        public const string ReopenReportedDefect = "1A51BE14-ED2E-42C7-9B68-9F5373517B63";

        /// <summary>
        /// User right to view defect with open orders
        /// </summary>
        public const string ViewDefectWithOpenOrders = "2065AAD6-AEC3-4070-9BAD-F0A64722CE92";
        /// <summary>
        ///  Role Right to view the Defect Manager Report Causation Tab
        /// </summary>
        public const string DefectManagerCausationTab = "B4872B05-AF12-42F2-B9F8-BB88FA631382";

        /// <summary>
        /// Role Right to view the notification required Option
        /// </summary>
        public const string DefectManagerNotificationRequired = "D3164ABA-1F3A-44BD-BF20-02F40CF9B277";

        /// <summary>
        /// User right to view defect with open actions
        /// </summary>
        public const string ViewDefectWithOpenActions = "E44866A1-4C02-447A-8A99-30AC9F007E47";

        /// <summary>
        /// User right to To update the corrective Action Closure Control.
        /// </summary>
        public const string CorrectiveActionClosureControl = "D0463C15-9EC0-4C01-A853-CAE47C0221B0";

        /// <summary>
        /// User right to To update the corrective Action with zero links.
        /// </summary>
        public const string CorrectiveActionDeleteControl = "8CF969C5-7A68-49FD-97A6-8CDA940EA659";

        /// <summary>
        /// User right to To update the defect reported date for rescheduled defects.
        /// </summary>
        public const string EditDefectReportedDate = "C8645639-AA55-4AF0-98E7-779AC69E66DA";

        /// <summary>
        /// User right to update the Causation and action
        /// </summary>
        public const string UpdateCausationAction = "0130143F-7853-44B6-9DD8-DD523A404530";

        /// <summary>
        /// Role Right to view the Defectmanager Reschedule RequestReport
        /// </summary>
        public const string DefectManagerRescheduleRequestRpt = "F2FF0D1B-C009-4A6F-A35C-F40AE715722F";

        /// <summary>
        /// Role Right to view the Defect manager Vchat.
        /// </summary>
        public const string DefectManagerVChat = "77797FF9-FC29-4BE8-BB70-4DCDA9414443";
    }
}

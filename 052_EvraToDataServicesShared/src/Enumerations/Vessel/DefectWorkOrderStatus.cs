using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    [DataContract]
    public class DefectWorkOrderStatus
    {
        public static string Open { get; set; }
        public static string Closed { get; set; }
        public static string Completed { get; set; }
        public static string Reopen { get; set; }
        public static string Rescheduled { get; set; }
        public static string WorkDone { get; set; }
        public static string Cancelled { get; set; }
        public static string Close { get; set; }
        public static string PendingVerification { get; set; }
        public static string Reopened { get; set; }
        public static string InProgress { get; set; }
        public static string EvraToPMLead { get; set; }
        public static string Investigation { get; set; }
        public static string New { get; set; }
        public static string Planned { get; set; }
        public static string Postponed { get; set; }
        public static string Assigned { get; set; }
        public static string AwaitingAction { get; set; }
        public static string Complete { get; set; }
        public static string NotWorking { get; set; }
        public static string Old { get; set; }
        public static string OnBoardCompletion { get; set; }
        public static string Overdue { get; set; }
        public static string Rejected { get; set; }
        public static string ReportToOffice { get; set; }
        public static string Reschedule { get; set; }
        public static string WaitingForVerification { get; set; }
        public static string Actioned { get; set; }
        public static string AwaitingClosure { get; set; }
        public static string AwaitingVerification { get; set; }
        public static string CallbackCompleted { get; set; }
        public static string ClosedByMonitor { get; set; }
        public static string Created { get; set; }
        public static string Deleted { get; set; }
        public static string Draft { get; set; }
        public static string DraftWorkOrder { get; set; }
        public static string Due { get; set; }
        public static string FutureDue { get; set; }
        public static string Monitor { get; set; }
        public static string NewPendingDefect { get; set; }
        public static string NoApprovalRequired { get; set; }
        public static string Processing { get; set; }
        public static string ReOpen { get; set; }
        public static string Ready { get; set; }
        public static string Submitted { get; set; }
        public static string UnderReview { get; set; }
        public static string VesselAccepted { get; set; }
        public static string VesselReOpen { get; set; }
        public static string Approved { get; set; }
        public static string Duplicate { get; set; }
    }
}

using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model
{
    [DataContract]
    public class MarineVesselMapping
    {
        public static string Folder { get; set; }
        public static string OverdueMCJob { get; set; }
        public static string PMSAuditAndDraftJobs { get; set; }
        public static string PMSHold { get; set; }
        public static string PMSLVD { get; set; }
        public static string PMSOperationToolInspectionRepair { get; set; }
        public static string PendingJob { get; set; }
        public static string PlannedMaintenanceJob { get; set; }
        public static string PortOfRegistry { get; set; }
    }
}

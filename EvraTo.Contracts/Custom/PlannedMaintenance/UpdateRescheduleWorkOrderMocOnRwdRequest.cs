/*
 * Carries a ModId with remarks, an optional report-work-done date and the vessel id in one
 * request; the date may be omitted and then stays null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class UpdateRescheduleWorkOrderMocOnRwdRequest
    {
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public DateTime? ReportWorkDoneDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

/*
 * Groups four string identifiers sent with a work-planning on-hold request. Any member missing
 * from the message deserializes as null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WorkPlanningJobOnHoldRequest
    {
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string PpwId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

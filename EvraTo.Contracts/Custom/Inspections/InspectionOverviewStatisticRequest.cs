/*
 * Data contract of statistic filters: optional date bounds, a VesselId, an IsDetention flag, and a
 * single InspectionTypeId string rather than the list that the pending-closure and planning
 * requests take.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionOverviewStatisticRequest
    {
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public string InspectionTypeId { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public bool IsDetention { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

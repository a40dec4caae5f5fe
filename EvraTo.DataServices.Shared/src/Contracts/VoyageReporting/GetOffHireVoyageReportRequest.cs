/*
 * Serializable request for a vessel's off-hire voyage report between FromDate and ToDate. Both
 * dates are non-nullable.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.VoyageReporting
{
    [DataContract]
    public class GetOffHireVoyageReportRequest
    {
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

/*
 * A request for the defect work orders of one vessel, bounded by FromDate and ToDate, either of
 * which may be null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class DefectWorkOrderDetailRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
    }
}

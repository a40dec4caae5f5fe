/*
 * Requests drydock detail by vessel id and VdiId, with FromDate and ToDate nullable so that either
 * may be null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Drydock
{
    [DataContract]
    public class DrydockDetailRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public string VdiId { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
    }
}

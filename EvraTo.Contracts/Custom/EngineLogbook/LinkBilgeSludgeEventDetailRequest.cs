/*
 * Requests event details by EntId and vessel id, with nullable from and to dates that may each be
 * null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EngineLogbook
{
    [DataContract]
    public class LinkBilgeSludgeEventDetailRequest
    {
        [DataMember]
        public string EntId { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

/*
 * Identifies a vessel and a required date range, together with the requesting user's id and
 * free-text remarks. Unset dates arrive as DateTime.MinValue.
 */
using System.Runtime.Serialization;
using System;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class SeempDetailRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string LoginUserId { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public DateTime FromDate { get; set; }

        [DataMember]
        public DateTime ToDate { get; set; }
    }
}

/*
 * Carries the inputs of an off-signer work-and-rest check as a serializable contract: two optional
 * dates, plus vessel and WrkId strings.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class OffSignersWorkAndRestCheckRequest
    {
        [DataMember]
        public DateTime? SignOffDate { get; set; }
        [DataMember]
        public DateTime? SignOnDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WrkId { get; set; }
    }
}

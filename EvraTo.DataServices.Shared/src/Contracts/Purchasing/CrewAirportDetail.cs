/*
 * Holds one airport entry for a crew member, with its code, description and type.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class CrewAirportDetail
    {
        [DataMember]
        public string CapId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string AirportCodeId { get; set; }
        [DataMember]
        public string AirportCodeDesc { get; set; }
        /// <summary>
        /// AirportTypeId is a nullable int, so the type may be left unset.
        /// </summary>
        [DataMember]
        public int? AirportTypeId { get; set; }
        [DataMember]
        public string AirportTypeDesc { get; set; }
        /// <summary>
        /// IsPrimary and IsCancelled are plain bools and arrive as false when omitted.
        /// </summary>
        [DataMember]
        public bool IsPrimary { get; set; }
        [DataMember]
        public bool IsCancelled { get; set; }
    }
}

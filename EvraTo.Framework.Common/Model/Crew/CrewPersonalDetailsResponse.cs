/*
 * Holds one crew member's personal details as a data contract; both dates are nullable, so a
 * missing date serializes as null instead of a default DateTime.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewPersonalDetailsResponse
    {
        [DataMember]
        public string SurName { get; set; }
        [DataMember]
        public string ForeName { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string NatId { get; set; }
        [DataMember]
        public DateTime? OwnerStartDate { get; set; }
        [DataMember]
        public string PId { get; set; }
        [DataMember]
        public DateTime? SeniorityDate { get; set; }
    }
}

/*
 * One landing form row for a port call, with crew, status, type and reference fields and a
 * TotalItems count.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class PortLandingFormDetails
    {
        [DataMember]
        public string CrewForeName { get; set; }
        [DataMember]
        public string CrewRankDescription { get; set; }
        [DataMember]
        public string CrewSurname { get; set; }
        [DataMember]
        public DateTime? LandingDate { get; set; }
        [DataMember]
        public string ReferenceNumber { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        /// <summary>
        /// TotalItems is a plain int that reads as 0 when unset, while LandingDate is nullable.
        /// </summary>
        [DataMember]
        public int TotalItems { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PpaId { get; set; }
        /// <summary>
        /// Serialized as posId with a lower-case p, since the data member takes the property's name
        /// as written.
        /// </summary>
        [DataMember]
        public string posId { get; set; }
        [DataMember]
        public string LfdId { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// Both the LandingType text and its LandingTypeId are carried, as are StatusDescription
        /// and LandingStatusId; this type does not keep either pair consistent.
        /// </summary>
        [DataMember]
        public string LandingType { get; set; }
        [DataMember]
        public string LandingStatusId { get; set; }
        [DataMember]
        public string CrewRankId { get; set; }
        [DataMember]
        public string LandingTypeId { get; set; }
    }
}

/*
 * Describes one off-signing crew member's ids, rank, department, nationality, name parts and
 * sign-on and sign-off dates as a data contract.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class OffsignerWorkAndRestDetailResponse
    {
        [DataMember]
        public string WrkId { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string CrwIdTp { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        /// <summary>
        /// Serialized member names match the property names as written, so renaming either
        /// department member changes the wire contract.
        /// </summary>
        [DataMember]
        public string DemartmentShortCode { get; set; }
        [DataMember]
        public string DemartmentName { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewSurname { get; set; }
        /// <summary>
        /// RankSequenceNumber is a plain int, so an unset value serializes as 0 rather than null,
        /// unlike the nullable dates below.
        /// </summary>
        [DataMember]
        public int RankSequenceNumber { get; set; }
        [DataMember]
        public DateTime? SignOnDate { get; set; }
        [DataMember]
        public DateTime? SignOffDate { get; set; }
    }
}

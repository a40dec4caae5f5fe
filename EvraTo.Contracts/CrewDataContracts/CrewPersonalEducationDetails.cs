/*
 * Carries one education record keyed by CedId and linked to CrwId and CntId, with institute,
 * level, specialty and date details.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.CrewDataContracts
{
    [DataContract]
    public class CrewPersonalEducationDetails
    {
        /// <summary>
        /// CedCancelled is a plain bool, so false is sent whenever it is not set.
        /// </summary>
        [DataMember]
        public bool CedCancelled { get; set; }
        [DataMember]
        public string CedCity { get; set; }
        [DataMember]
        public DateTime? CedGraduationDate { get; set; }
        /// <summary>
        /// CedGraduationScore is a string, not a number, so no range or format is checked here.
        /// </summary>
        [DataMember]
        public string CedGraduationScore { get; set; }
        [DataMember]
        public string CedId { get; set; }
        [DataMember]
        public string CedLevel { get; set; }
        [DataMember]
        public string CedName { get; set; }
        [DataMember]
        public string CedPartnerInstituteId { get; set; }
        [DataMember]
        public string CedSpecialty { get; set; }
        [DataMember]
        public DateTime? CedStartDate { get; set; }
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public string CrwId { get; set; }
    }
}

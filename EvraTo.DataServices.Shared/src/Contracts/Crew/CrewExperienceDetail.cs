/*
 * Serializable record of one crew experience entry: a code with short and long descriptions, a
 * type, an optional date range, a day count and a current-rank flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Crew
{
    [DataContract]
    public class CrewExperienceDetail
    {
        /// <summary>
        /// Stored as sent; nothing here derives it from StartDate and EndDate, so the two can
        /// disagree.
        /// </summary>
        [DataMember]
        public int ExperienceInDays { get; set; }
        [DataMember]
        public string ExperienceCode { get; set; }
        [DataMember]
        public string ExperienceType { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string ExperienceCodeShortDescription { get; set; }
        [DataMember]
        public string ExperienceCodeDescription { get; set; }
        [DataMember]
        public bool IsCurrentRank { get; set; }
    }
}

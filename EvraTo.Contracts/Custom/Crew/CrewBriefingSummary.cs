/*
 * Serializable summary of one briefing: two ids, the briefer's rank and name, a type description
 * and a date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewBriefingSummary
    {
        [DataMember]
        public string CjbId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string BriefingByRankDesc { get; set; }
        [DataMember]
        public string BriefingByName { get; set; }
        [DataMember]
        public string BriefingTypeDesc { get; set; }
        /// <summary>
        /// Nullable, null when no date is supplied.
        /// </summary>
        [DataMember]
        public DateTime? BriefingDate { get; set; }
    }
}

/*
 * Holds one relief rule line that pairs two crew ranks with a day gap, belonging to the template
 * named by TemplateId, as a serializable record.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewReliefRulesDetail
    {
        [DataMember]
        public string DetailId { get; set; }
        [DataMember]
        public string FirstCrewRankId { get; set; }
        [DataMember]
        public string SecondCrewRankId { get; set; }
        /// <summary>
        /// Nullable, so null means no gap was set, while 0 is a real value.
        /// </summary>
        [DataMember]
        public int? DaysDiffrence { get; set; }
        /// <summary>
        /// Deletion is carried as a flag on the row rather than by leaving the row out.
        /// </summary>
        [DataMember]
        public bool IsDetailDeleted { get; set; }
        [DataMember]
        public string TemplateId { get; set; }
    }
}

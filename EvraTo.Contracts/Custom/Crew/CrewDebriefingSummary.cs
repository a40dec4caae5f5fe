/*
 * Data contract carrying two counts, due and overdue; each is a non-nullable int that reads 0 when
 * not sent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewDebriefingSummary
    {
        [DataMember]
        public int DebriefingDueCount { get; set; }
        [DataMember]
        public int DebriefingOverdueCount { get; set; }
    }
}

/*
 * Data contract for one experience entry: a type and subtype, a whole-month count, and a range
 * held as free text.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewExperienceResponse
    {
        [DataMember]
        public string ExperienceType { get; set; }
        [DataMember]
        public int ExperienceMonths { get; set; }
        [DataMember]
        public string ExperienceRange { get; set; }
        [DataMember]
        public string ExperienceSubType { get; set; }
    }
}

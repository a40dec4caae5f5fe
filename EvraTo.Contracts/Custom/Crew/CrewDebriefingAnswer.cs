/*
 * Data contract for one answer: a DbaId, the CdbId and DbqId it links to, answer and remarks as
 * text, and an IsCancelled flag that defaults to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewDebriefingAnswer
    {
        [DataMember]
        public string DbaId { get; set; }
        [DataMember]
        public string CdbId { get; set; }
        [DataMember]
        public string DbqId { get; set; }
        [DataMember]
        public string Answer { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public bool IsCancelled { get; set; }
    }
}

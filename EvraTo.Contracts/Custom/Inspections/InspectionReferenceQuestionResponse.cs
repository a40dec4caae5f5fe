/*
 * Data contract of one reference question: descriptions, ids, a potential risk value, and chapter
 * and question numbers.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionReferenceQuestionResponse
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string InspectionReferenceNumber { get; set; }
        [DataMember]
        public string NtyId { get; set; }
        /// <summary>
        /// PotensialRiskDescription, with this spelling, is the wire name. Changing the spelling
        /// renames the serialized member.
        /// </summary>
        [DataMember]
        public string PotensialRiskDescription { get; set; }
        [DataMember]
        public int PotentialRisk { get; set; }
        [DataMember]
        public string PotentialRiskId { get; set; }
        [DataMember]
        public string ViqId { get; set; }
        [DataMember]
        public string ViqTmsakpi { get; set; }
        /// <summary>
        /// Chapter and QuestionNumber are ints here but strings on
        /// InspectionChapterReferenceResponse.
        /// </summary>
        [DataMember]
        public int Chapter { get; set; }
        [DataMember]
        public int QuestionNumber { get; set; }
    }
}

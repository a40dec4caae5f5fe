using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class ComplianceOutcome
    {
        [DataMember]
        public string OutcomeStatus { get; set; }
        [DataMember]
        public string CrewDocumentRecord { get; set; }
        [DataMember]
        public string AppliedMatrix { get; set; }
        [DataMember]
        public string DocumentType { get; set; }
    }
}

using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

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
        public DocumentType DocumentType { get; set; }
    }
}

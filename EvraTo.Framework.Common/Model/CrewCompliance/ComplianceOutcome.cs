/*
 * Groups one compliance result for serialization: the sign-on and sign-off status, the crew
 * document record, the matrix applied and the document type, each a separate nested contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class ComplianceOutcome
    {
        [DataMember]
        public ComplianceOutcomeStatus OutcomeStatus { get; set; }
        [DataMember]
        public ComplianceCrewDocumentRecord CrewDocumentRecord { get; set; }
        [DataMember]
        public ComplianceAppliedMatrix AppliedMatrix { get; set; }
        [DataMember]
        public ComplianceDocumentType DocumentType { get; set; }
    }
}

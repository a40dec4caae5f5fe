/*
 * Data contract linking a matrix header template, by id and name, to one matrix compliance entry
 * and its description.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class ComplianceAppliedMatrix
    {
        [DataMember]
        public string MatrixHeaderTemplateId { get; set; }
        [DataMember]
        public string MatrixHeaderTemplateName { get; set; }
        [DataMember]
        public string MatrixComplianceId { get; set; }
        [DataMember]
        public string ComplianceDescription { get; set; }
    }
}

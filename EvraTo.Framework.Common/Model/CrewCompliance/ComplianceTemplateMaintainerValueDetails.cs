/*
 * Links a template to one matched value, given by an id and a match type from the shared crew
 * enumeration, and carries a cancelled flag.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class ComplianceTemplateMaintainerValueDetails
    {
        [DataMember]
        public string FKMatchId { get; set; }
        [DataMember]
        public CrewTrainingMatrixTemplateValueType FKMatchType { get; set; }
        [DataMember]
        public bool IsCancelled { get; set; }
        [DataMember]
        public string TemplateId { get; set; }
    }
}

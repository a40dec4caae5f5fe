/*
 * Maps a template form field name under TmpId to a nullable CffId, with a cancelled flag that
 * defaults to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.CrewContractTemplateMainTypes
{
    [DataContract]
    public class CrewFormFieldTemplateMapping
    {
        [DataMember]
        public int? CffId { get; set; }
        [DataMember]
        public string TemplateFormFieldName { get; set; }
        [DataMember]
        public string TmpId { get; set; }
        [DataMember]
        public bool IsCancelled { get; set; }
    }
}

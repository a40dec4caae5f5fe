/*
 * Names a group of crew document types with a description, an ordering Sequence that reads 0 when
 * absent, and a critical-qualification flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CrewDocumentTypeGroup
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string CrewDocumentTypeGroupId { get; set; }
        [DataMember]
        public bool IsCriticalQualification { get; set; }
        [DataMember]
        public int Sequence { get; set; }
    }
}

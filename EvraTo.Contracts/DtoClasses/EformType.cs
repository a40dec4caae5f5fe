/*
 * Pairs an EformTypeId with its Description as a minimal serializable lookup entry.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class EformType
    {
        [DataMember]
        public string EformTypeId { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}

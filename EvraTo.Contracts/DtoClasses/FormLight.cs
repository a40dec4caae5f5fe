/*
 * Identifies a form by FormId and Name, with an IsActive flag that is false unless set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class FormLight
    {
        [DataMember]
        public string FormId { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
    }
}
